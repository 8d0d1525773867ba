// Stand-in for DevExpress XPO: a session saves objects at once and loads them with an identity map,
// so a query hands back the instance it already loaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using DevExpress.Data.Filtering;
using Mono.Data.Sqlite;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Unlike XPO's Session, this one does not implement IDisposable, so a using block around it
    /// does not compile.
    /// </summary>
    public class Session
    {
        /// <summary>Set while this thread builds a loaded object, so its constructor skips AfterConstruction.</summary>
        [ThreadStatic]
        private static Session loadingSession;

        private readonly IDataLayer dataLayer;
        private readonly Dictionary<Type, Dictionary<int, XPObject>> identityMap = new Dictionary<Type, Dictionary<int, XPObject>>();

        /// <summary>
        /// This constructor is internal here. XPO's Session has public constructors, including one
        /// without arguments that uses XpoDefault.DataLayer.
        /// </summary>
        internal Session(IDataLayer dataLayer)
        {
            this.dataLayer = dataLayer;
        }

        /// <summary>
        /// The first object of class T (lowest key) that meets the criteria, or null. An object this
        /// session has loaded or saved before is returned as the same instance.
        /// </summary>
        public T FindObject<T>(CriteriaOperator criteria)
        {
            ClassMap map = ClassMap.Get(typeof(T));
            XpoDefault.SQLiteDataLayer layer = Layer;
            using (SqliteConnection connection = layer.Open())
            {
                layer.PrepareTable(map, connection);
                using (SqliteCommand command = connection.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder("SELECT \"OID\"");
                    foreach (MemberMap member in map.Members)
                    {
                        sql.Append(", ").Append(Quote(member.Name));
                    }
                    sql.Append(" FROM ").Append(Quote(map.Table));
                    // A null criteria throws a NullReferenceException on Conditions here, whereas
                    // XPO's FindObject takes null to mean any object of the class.
                    for (int i = 0; i < criteria.Conditions.Count; i++)
                    {
                        KeyValuePair<string, object> condition = criteria.Conditions[i];
                        MemberMap member = map.Find(condition.Key);
                        if (member == null)
                        {
                            throw new ArgumentException(string.Format("{0} has no persistent member '{1}'.", map.Type.Name, condition.Key));
                        }
                        sql.Append(i == 0 ? " WHERE " : " AND ");
                        object value = member.ToDb(condition.Value);
                        if (value == DBNull.Value)
                        {
                            sql.Append(Quote(member.Name)).Append(" IS NULL");
                        }
                        else
                        {
                            string parameter = "@p" + i.ToString(CultureInfo.InvariantCulture);
                            sql.Append(Quote(member.Name)).Append(" = ").Append(parameter);
                            command.Parameters.Add(new SqliteParameter(parameter, value));
                        }
                    }
                    sql.Append(" ORDER BY \"OID\" LIMIT 1");
                    command.CommandText = sql.ToString();

                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            return default(T);
                        }
                        int key = Convert.ToInt32(reader.GetValue(0), CultureInfo.InvariantCulture);
                        XPObject known = Lookup(map.Type, key);
                        if (known != null)
                        {
                            return (T)(object)known;
                        }
                        XPObject loaded = Construct(map);
                        loaded.xpoKey = key;
                        for (int i = 0; i < map.Members.Count; i++)
                        {
                            map.Members[i].SetValue(loaded, map.Members[i].FromDb(reader.GetValue(i + 1)));
                        }
                        Register(map.Type, key, loaded);
                        return (T)(object)loaded;
                    }
                }
            }
        }

        /// <summary>Inserts the object (giving it its key) or updates its row.</summary>
        internal void Save(XPObject obj)
        {
            // Save is internal here, whereas XPO's Session.Save is public and takes any persistent
            // object.
            ClassMap map = ClassMap.Get(obj.GetType());
            XpoDefault.SQLiteDataLayer layer = Layer;
            using (SqliteConnection connection = layer.Open())
            {
                layer.PrepareTable(map, connection);
                using (SqliteCommand command = connection.CreateCommand())
                {
                    StringBuilder sql = new StringBuilder();
                    for (int i = 0; i < map.Members.Count; i++)
                    {
                        command.Parameters.Add(new SqliteParameter("@p" + i.ToString(CultureInfo.InvariantCulture), map.Members[i].ToDb(map.Members[i].GetValue(obj))));
                    }
                    if (obj.xpoKey == 0)
                    {
                        StringBuilder values = new StringBuilder();
                        sql.Append("INSERT INTO ").Append(Quote(map.Table)).Append(" (");
                        for (int i = 0; i < map.Members.Count; i++)
                        {
                            sql.Append(i == 0 ? "" : ", ").Append(Quote(map.Members[i].Name));
                            values.Append(i == 0 ? "" : ", ").Append("@p").Append(i.ToString(CultureInfo.InvariantCulture));
                        }
                        sql.Append(") VALUES (").Append(values).Append("); SELECT last_insert_rowid();");
                        command.CommandText = sql.ToString();
                        obj.xpoKey = Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                        Register(map.Type, obj.xpoKey, obj);
                    }
                    else
                    {
                        sql.Append("UPDATE ").Append(Quote(map.Table)).Append(" SET ");
                        for (int i = 0; i < map.Members.Count; i++)
                        {
                            sql.Append(i == 0 ? "" : ", ").Append(Quote(map.Members[i].Name)).Append(" = @p").Append(i.ToString(CultureInfo.InvariantCulture));
                        }
                        sql.Append(" WHERE \"OID\" = @key");
                        command.Parameters.Add(new SqliteParameter("@key", obj.xpoKey));
                        command.CommandText = sql.ToString();
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>True (once) when the object now being constructed is one this session loads.</summary>
        internal bool TakeLoadingMark()
        {
            if (ReferenceEquals(loadingSession, this))
            {
                loadingSession = null;
                return true;
            }
            return false;
        }

        private XpoDefault.SQLiteDataLayer Layer
        {
            get
            {
                XpoDefault.SQLiteDataLayer layer = (dataLayer ?? XpoDefault.DataLayer) as XpoDefault.SQLiteDataLayer;
                if (layer == null)
                {
                    throw new InvalidOperationException("XpoDefault.DataLayer is not set to a data layer from XpoDefault.GetDataLayer.");
                }
                return layer;
            }
        }

        /// <summary>Builds a loaded object through the class's (Session) constructor, public or not.</summary>
        private XPObject Construct(ClassMap map)
        {
            ConstructorInfo constructor = map.Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(Session) }, null);
            if (constructor == null)
            {
                throw new InvalidOperationException(string.Format("{0} has no constructor that takes a Session.", map.Type.Name));
            }
            loadingSession = this;
            try
            {
                return (XPObject)constructor.Invoke(new object[] { this });
            }
            finally
            {
                loadingSession = null;
            }
        }

        private XPObject Lookup(Type type, int key)
        {
            Dictionary<int, XPObject> objects;
            XPObject obj;
            if (identityMap.TryGetValue(type, out objects) && objects.TryGetValue(key, out obj))
            {
                return obj;
            }
            return null;
        }

        private void Register(Type type, int key, XPObject obj)
        {
            Dictionary<int, XPObject> objects;
            if (!identityMap.TryGetValue(type, out objects))
            {
                objects = new Dictionary<int, XPObject>();
                identityMap.Add(type, objects);
            }
            objects[key] = obj;
        }

        internal static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// A persistent class's table: its public read/write fields and properties of scalar type
        /// (text, int, bool, enums as int, DateTime) that are not [NonPersistent].
        /// </summary>
        internal sealed class ClassMap
        {
            private static readonly Dictionary<Type, ClassMap> maps = new Dictionary<Type, ClassMap>();

            internal readonly Type Type;
            internal readonly string Table;
            internal readonly List<MemberMap> Members = new List<MemberMap>();

            private ClassMap(Type type)
            {
                // Only classes derived from XPObject are accepted here. XPO also persists classes
                // built on other bases, such as XPLiteObject.
                if (!typeof(XPObject).IsAssignableFrom(type) || type == typeof(XPObject))
                {
                    throw new ArgumentException(string.Format("{0} is not a persistent class (derived from XPObject).", type.Name));
                }
                Type = type;
                Table = type.Name;
                HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "OID" };
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (!field.IsInitOnly && IsMapped(field, field.FieldType) && names.Add(field.Name))
                    {
                        Members.Add(new MemberMap(field, field.FieldType));
                    }
                }
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (property.GetGetMethod() != null && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0
                        && IsMapped(property, property.PropertyType) && names.Add(property.Name))
                    {
                        Members.Add(new MemberMap(property, property.PropertyType));
                    }
                }
            }

            internal static ClassMap Get(Type type)
            {
                lock (maps)
                {
                    ClassMap map;
                    if (!maps.TryGetValue(type, out map))
                    {
                        map = new ClassMap(type);
                        maps.Add(type, map);
                    }
                    return map;
                }
            }

            internal MemberMap Find(string name)
            {
                return Members.Find(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
            }

            private static bool IsMapped(MemberInfo member, Type memberType)
            {
                return typeof(XPObject).IsAssignableFrom(member.DeclaringType) && member.DeclaringType != typeof(XPObject)
                    && !member.IsDefined(typeof(NonPersistentAttribute), true)
                    && MemberMap.IsScalar(memberType);
            }
        }

        /// <summary>One column: how a member's value is read, written and stored.</summary>
        internal sealed class MemberMap
        {
            internal readonly string Name;
            internal readonly string ColumnType;
            private readonly FieldInfo field;
            private readonly PropertyInfo property;
            private readonly Type memberType;

            internal MemberMap(MemberInfo member, Type memberType)
            {
                Name = member.Name;
                field = member as FieldInfo;
                property = member as PropertyInfo;
                this.memberType = memberType;

                if (memberType == typeof(string))
                {
                    SizeAttribute size = (SizeAttribute)Attribute.GetCustomAttribute(member, typeof(SizeAttribute), true);
                    int length = size == null ? 100 : size.Size;
                    ColumnType = length < 0 ? "TEXT" : "VARCHAR(" + length.ToString(CultureInfo.InvariantCulture) + ")";
                }
                else
                {
                    ColumnType = memberType == typeof(DateTime) ? "TEXT" : "INTEGER";
                }
            }

            /// <summary>
            /// Members of any other type, such as double, decimal, Guid or references to other
            /// persistent objects, are left out of the table without an error. XPO stores those as
            /// well.
            /// </summary>
            internal static bool IsScalar(Type type)
            {
                return type.IsEnum || type == typeof(string) || type == typeof(bool) || type == typeof(int) || type == typeof(DateTime);
            }

            internal object GetValue(object obj)
            {
                return field != null ? field.GetValue(obj) : property.GetValue(obj, null);
            }

            internal void SetValue(object obj, object value)
            {
                if (field != null)
                {
                    field.SetValue(obj, value);
                }
                else
                {
                    property.SetValue(obj, value, null);
                }
            }

            /// <summary>The value as stored: text, or a number for bool, int and enums; DBNull for null.</summary>
            internal object ToDb(object value)
            {
                if (value == null)
                {
                    return DBNull.Value;
                }
                if (memberType == typeof(string))
                {
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                if (memberType == typeof(DateTime))
                {
                    return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                }
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }

            /// <summary>The member's value for a stored value.</summary>
            internal object FromDb(object value)
            {
                if (value == null || value == DBNull.Value)
                {
                    return memberType.IsValueType ? Activator.CreateInstance(memberType) : null;
                }
                if (memberType == typeof(string))
                {
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                if (memberType == typeof(DateTime))
                {
                    return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
                long number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                if (memberType == typeof(bool))
                {
                    return number != 0;
                }
                if (memberType.IsEnum)
                {
                    return Enum.ToObject(memberType, number);
                }
                return (int)number;
            }
        }
    }
}
