using DevExpress.Xpo;

namespace SynchPST
{
    /// <summary>
    /// Persisted by XPO into the SQLite settings database opened at startup. Its properties become
    /// columns, and the schema is created from them.
    /// </summary>
    public class clsPstProperty : XPObject
    {

        private string _PstFileName;

        private string _Password;

        public clsPstProperty()
            : base()
        {
            // This constructor is used when an object is loaded from a persistent storage.
            // Do not place any code here or place it only when the IsLoading property is false:
            // if (!IsLoading){
            //  It is now OK to place your initialization code here.
            // }
            // or as an alternative, move your initialization code into the AfterConstruction method.
        }
        /// <summary>
        /// Size(-1) maps the path to an unlimited-length column instead of XPO's default string
        /// length.
        /// </summary>
        [Size(-1)]
        public string PstFileName
        {
            get
            {
                return _PstFileName;
            }
            set
            {
                // SetPropertyValue raises the change notification XPO uses to know the field must
                // be saved.
                SetPropertyValue<string>("PstFileName", ref _PstFileName, value);
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                SetPropertyValue<string>("Password", ref _Password, value);
            }
        }

        public clsPstProperty(Session session)
            : base(session)
        {
        }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }


    }
}
