/*
 * Holds the program's settings in one shared, synchronized instance reached through Default. Each
 * property reads and writes the base class's store under its own name. User-scoped properties are
 * read-write and are kept per user once Save is called on the instance. Application-scoped ones
 * have only getters and come from the application configuration. When nothing is stored, the base
 * class converts the text of the DefaultSettingValue attribute to the property's type. The two
 * geometry strings use clsFormTools' format, and the web addresses feed clsGlobal's Open methods.
 */
namespace SynchPST.Properties {
    /// <summary>
    /// The user settings of the program (user.config), and as application settings (app.config)
    /// the web addresses it opens, which point at this machine until app.config names others.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Created once, when the class is first used. Synchronized wraps it so that reads and
        /// writes from several threads go through a lock on the settings store.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Every caller shares this one instance, so a value set anywhere in the process is seen
        /// everywhere, whether or not it has been saved yet.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Starts true for a new user and stays true until other code sets it false and saves;
        /// nothing in this class changes it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CallUpgrade {
            get {
                // The indexer returns object, so each getter casts or unboxes the value the base
                // class holds under that key. The key string must match the property name exactly,
                // or the lookup finds no such setting.
                return ((bool)(this["CallUpgrade"]));
            }
            set {
                this["CallUpgrade"] = value;
            }
        }

        /// <summary>
        /// Text made by clsFormTools.GeometryToString for the main window, such as
        /// "100|50|800|600|Normal". The empty default makes GeometryFromString leave the window as
        /// it is.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GeometryFrmMain {
            get {
                return ((string)(this["GeometryFrmMain"]));
            }
            set {
                this["GeometryFrmMain"] = value;
            }
        }

        /// <summary>
        /// The same format and the same empty default, for the preview window.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GeometryFrmPreview {
            get {
                return ((string)(this["GeometryFrmPreview"]));
            }
            set {
                this["GeometryFrmPreview"] = value;
            }
        }

        /// <summary>
        /// Stored as a plain integer, with 0 for a new user; this class places no range on it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastSynchronizationMode {
            get {
                return ((int)(this["LastSynchronizationMode"]));
            }
            set {
                this["LastSynchronizationMode"] = value;
            }
        }

        /// <summary>
        /// The default text is converted to midnight of that day, which is what a new user reads
        /// until a value is stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime LastUpdateCheck {
            get {
                return ((global::System.DateTime)(this["LastUpdateCheck"]));
            }
            set {
                this["LastUpdateCheck"] = value;
            }
        }

        /// <summary>
        /// Empty for a new user; the class does not check that the directory still exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedDirectory {
            get {
                return ((string)(this["LastUsedDirectory"]));
            }
            set {
                this["LastUsedDirectory"] = value;
            }
        }

        /// <summary>
        /// Kept as one string; the class neither splits nor checks it, so its inner format is set
        /// wholly by the code that writes it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedPstFiles {
            get {
                return ((string)(this["LastUsedPstFiles"]));
            }
            set {
                this["LastUsedPstFiles"] = value;
            }
        }

        /// <summary>
        /// Empty for a new user, like RightFolderPath below; neither is checked against the folders
        /// that actually exist.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LeftFolderPath {
            get {
                return ((string)(this["LeftFolderPath"]));
            }
            set {
                this["LeftFolderPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RightFolderPath {
            get {
                return ((string)(this["RightFolderPath"]));
            }
            set {
                this["RightFolderPath"] = value;
            }
        }

        /// <summary>
        /// The base class turns the default text "True" into the bool true, so a new user starts
        /// with this on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LoadLastSession {
            get {
                return ((bool)(this["LoadLastSession"]));
            }
            set {
                this["LoadLastSession"] = value;
            }
        }

        /// <summary>
        /// Off for a new user; like every user-scoped value, a change lasts past the current run
        /// only once it is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogDebug {
            get {
                return ((bool)(this["LogDebug"]));
            }
            set {
                this["LogDebug"] = value;
            }
        }

        /// <summary>
        /// On for a new user.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ScanDeeply {
            get {
                return ((bool)(this["ScanDeeply"]));
            }
            set {
                this["ScanDeeply"] = value;
            }
        }

        /// <summary>
        /// On for a new user.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowPreview {
            get {
                return ((bool)(this["ShowPreview"]));
            }
            set {
                this["ShowPreview"] = value;
            }
        }

        /// <summary>
        /// Off for a new user.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StartWithNewLogFile {
            get {
                return ((bool)(this["StartWithNewLogFile"]));
            }
            set {
                this["StartWithNewLogFile"] = value;
            }
        }

        /// <summary>
        /// Empty by default; an empty name is stored and returned as it is, with no fallback in
        /// this class.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SynchronizationProblemsFolderName {
            get {
                return ((string)(this["SynchronizationProblemsFolderName"]));
            }
            set {
                this["SynchronizationProblemsFolderName"] = value;
            }
        }

        /// <summary>
        /// On for a new user.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseActiveHelp {
            get {
                return ((bool)(this["UseActiveHelp"]));
            }
            set {
                this["UseActiveHelp"] = value;
            }
        }

        /// <summary>
        /// Kept per user exactly as entered; no format is checked.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserName {
            get {
                return ((string)(this["UserName"]));
            }
            set {
                this["UserName"] = value;
            }
        }

        /// <summary>
        /// Stored as plain text, with no check that it is a well-formed e-mail address.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserEmailAddress {
            get {
                return ((string)(this["UserEmailAddress"]));
            }
            set {
                this["UserEmailAddress"] = value;
            }
        }

        /// <summary>
        /// Application-scoped and without a setter, so code cannot change it at run time. It is
        /// read by clsGlobal.OpenHomePage and comes from the application configuration when that
        /// names one, otherwise from this default.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/")]
        public string HomePageUrl {
            get {
                return ((string)(this["HomePageUrl"]));
            }
        }

        /// <summary>
        /// Read by clsGlobal.OpenDownloadPage, which reports a failure with the download page's
        /// messages.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/download")]
        public string DownloadPageUrl {
            get {
                return ((string)(this["DownloadPageUrl"]));
            }
        }

        /// <summary>
        /// This and the four Buy addresses after it match the members of clsGlobal.BuyNowArguments
        /// by name: Home, Professional, Upgrade, HomeRenewal and ProfessionalRenewal. No code in
        /// this class maps one to the other.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/buy/home")]
        public string BuyHomeUrl {
            get {
                return ((string)(this["BuyHomeUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/buy/professional")]
        public string BuyProfessionalUrl {
            get {
                return ((string)(this["BuyProfessionalUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/buy/upgrade")]
        public string BuyUpgradeUrl {
            get {
                return ((string)(this["BuyUpgradeUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/buy/home-renewal")]
        public string BuyHomeRenewalUrl {
            get {
                return ((string)(this["BuyHomeRenewalUrl"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/buy/professional-renewal")]
        public string BuyProfessionalRenewalUrl {
            get {
                return ((string)(this["BuyProfessionalRenewalUrl"]));
            }
        }

        /// <summary>
        /// Read by clsGlobal.OpenBuyRenewalPage, which reports a failure with the home page's
        /// caption and text.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/renewal")]
        public string RenewalPageUrl {
            get {
                return ((string)(this["RenewalPageUrl"]));
            }
        }

        /// <summary>
        /// Holds only the address; nothing in this class fetches from it or compares versions.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8765/synchpst/version")]
        public string UpdateCheckUrl {
            get {
                return ((string)(this["UpdateCheckUrl"]));
            }
        }

        /// <summary>
        /// An e-mail address rather than a web address, and read-only like the addresses above.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("support@localhost")]
        public string SupportEmailAddress {
            get {
                return ((string)(this["SupportEmailAddress"]));
            }
        }
    }
}
