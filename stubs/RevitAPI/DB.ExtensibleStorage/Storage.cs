// Stand-in for Revit's API (extensible storage: schemas, fields and entities kept per element), written from the add-in's callers.
using System;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>
    /// Only Public exists in this stub; Revit's AccessLevel also has Vendor and Application, and
    /// the access levels set on SchemaBuilder are never enforced here.
    /// </summary>
    public enum AccessLevel { Public }

    public class Schema
    {
        internal static readonly Dictionary<Guid, Schema> s_schemas = new Dictionary<Guid, Schema>();
        internal List<Field> m_fields = new List<Field>();
        internal Guid GUID { get; set; }
        internal string SchemaName { get; set; }
        public static Schema Lookup(Guid g) => s_schemas.TryGetValue(g, out Schema s) ? s : null;
        public Field GetField(string name) => m_fields.FirstOrDefault(f => f.FieldName == name);
    }

    public class Field
    {
        internal Field(Schema s, string name, Type value, Type key, ContainerType c) { Schema = s; FieldName = name; ValueType = value; KeyType = key; ContainerType = c; }
        internal Schema Schema { get; }
        internal string FieldName { get; }
        internal Type ValueType { get; }
        internal Type KeyType { get; }
        internal ContainerType ContainerType { get; }
    }
    enum ContainerType { Simple, Map }

    public class FieldBuilder
    {
        internal readonly string m_name; internal readonly Type m_value, m_key; internal readonly ContainerType m_container; internal UnitType m_unit = UnitType.UT_Undefined; internal string m_doc;
        internal FieldBuilder(string name, Type value, Type key, ContainerType c) { m_name = name; m_value = value; m_key = key; m_container = c; }
        public FieldBuilder SetUnitType(UnitType u) { m_unit = u; return this; }
        public FieldBuilder SetDocumentation(string d) { m_doc = d; return this; }
    }

    public class SchemaBuilder
    {
        readonly Guid m_guid; readonly List<FieldBuilder> m_fields = new List<FieldBuilder>();
        string m_name, m_vendor; AccessLevel m_read = AccessLevel.Public, m_write = AccessLevel.Public;
        public SchemaBuilder(Guid g) { m_guid = g; }
        public SchemaBuilder SetSchemaName(string n) { m_name = n; return this; }
        public SchemaBuilder SetVendorId(string v) { m_vendor = v; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel a) { m_read = a; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel a) { m_write = a; return this; }
        FieldBuilder Add(FieldBuilder f) { if (m_fields.Any(x => x.m_name == f.m_name)) throw new Exceptions.ArgumentException("The field " + f.m_name + " already exists."); m_fields.Add(f); return f; }
        public FieldBuilder AddSimpleField(string name, Type t) => Add(new FieldBuilder(name, t, null, ContainerType.Simple));
        public FieldBuilder AddMapField(string name, Type key, Type value) => Add(new FieldBuilder(name, value, key, ContainerType.Map));
        public Schema Finish()
        {
            if (Schema.s_schemas.TryGetValue(m_guid, out Schema old)) return old;
            var s = new Schema { GUID = m_guid, SchemaName = m_name };
            s.m_fields = m_fields.Select(f => new Field(s, f.m_name, f.m_value, f.m_key, f.m_container)).ToList();
            Schema.s_schemas[m_guid] = s; return s;
        }
    }

    public class Entity
    {
        internal Dictionary<string, object> m_values = new Dictionary<string, object>();
        public Entity() { }
        public Entity(Schema s) { Schema = s; }
        public Schema Schema { get; private set; }
        public bool IsValid() => Schema != null;
        Field F(string name) { var f = Schema?.GetField(name); if (f == null) throw new Exceptions.ArgumentException("The field " + name + " is not in the schema."); return f; }
        public T Get<T>(string field) => Get<T>(F(field));
        public T Get<T>(string field, DisplayUnitType u) => Get<T>(F(field), u);
        /// <summary>
        /// The display unit is ignored and the stored value returned unchanged, whereas Revit
        /// converts between internal units and the given display unit; the Set overloads ignore it
        /// the same way.
        /// </summary>
        public T Get<T>(Field f, DisplayUnitType u) => Get<T>(f);
        public T Get<T>(Field f)
        {
            if (!IsValid()) throw new Exceptions.ApplicationException("The entity is not valid.");
            if (m_values.TryGetValue(f.FieldName, out object v)) return (T)v;
            if (f.ContainerType == ContainerType.Map) return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(f.KeyType, f.ValueType));
            return f.ValueType == typeof(string) ? (T)(object)"" : default(T);
        }
        public void Set<T>(string field, T v) => Set(F(field), v);
        public void Set<T>(string field, T v, DisplayUnitType u) => Set(F(field), v);
        public void Set<T>(Field f, T v, DisplayUnitType u) => Set(f, v);
        public void Set<T>(Field f, T v)
        {
            if (!IsValid()) throw new Exceptions.ApplicationException("The entity is not valid.");
            object o = v;
            if (f.ContainerType == ContainerType.Map && v != null) o = Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(f.KeyType, f.ValueType), v);
            m_values[f.FieldName] = o;
        }
        internal Entity Copy() { var e = new Entity(Schema); foreach (var kv in m_values) e.m_values[kv.Key] = kv.Value; return e; }
    }
}
