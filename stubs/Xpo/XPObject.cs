// Stand-in for DevExpress XPO: the base class of persistent classes, stored by the Session it
// belongs to in a SQLite table named after the class, with an integer key.
using System.Collections.Generic;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public class XPObject
    {
        /// <summary>The session that saves this object and hands it out from its identity map.</summary>
        internal readonly Session xpoSession;

        /// <summary>Integer key of the object's row; 0 until it is first saved.</summary>
        internal int xpoKey;

        /// <summary>A new object in XpoDefault.Session.</summary>
        public XPObject()
            : this(XpoDefault.Session)
        {
        }

        /// <summary>
        /// A new object in the given session, or an object the session is loading (then
        /// AfterConstruction is not called and the saved values are filled in afterwards).
        /// </summary>
        public XPObject(Session session)
        {
            xpoSession = session ?? XpoDefault.Session;
            if (!xpoSession.TakeLoadingMark())
            {
                AfterConstruction();
            }
        }

        public XPObject(Session session, XPClassInfo classInfo)
            : this(session)
        {
        }

        /// <summary>Called once for a newly created object, not for a loaded one.</summary>
        public virtual void AfterConstruction()
        {
        }

        /// <summary>Writes the object's persistent fields and properties to the database at once.</summary>
        public void Save()
        {
            xpoSession.Save(this);
        }

        /// <summary>Sets a property's backing field; true when the value changed.</summary>
        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue))
            {
                return false;
            }
            propertyValueHolder = newValue;
            return true;
        }
    }
}
