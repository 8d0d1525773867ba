/*
 * Names the stages of a sync session's setup, from initialization through opened source and target
 * stores, valued 0 to 7.
 */
using System.Security.Permissions;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraNavBar;
using Gurock.SmartInspect;

namespace SynchPST
{
    public enum SyncState
    {
        Initializing,
        LocalSessionCreated,
        RemoteSessionCreated,
        ProfileCreated,
        LoggedOnLocal,
        LoggedOnRemote,
        SourceStoreOpened,
        TargetStoreOpened
    }
}
