// Part of the stand-in for the object-relational framework: the in-memory store in place of the database, read from a data file.
using System.Collections.Generic;
using System.Data.Metadata.Edm;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.Data.EntityClient
{
    /// <summary>
    /// Every row is held in memory and shared by all contexts in the process that name the same
    /// data file. Unlike a database, nothing is written back to the file, so each process starts
    /// from the data as shipped.
    /// </summary>
    internal class Store
    {
        static readonly Dictionary<string, Store> Opened = new Dictionary<string, Store>();

        internal readonly MetadataWorkspace Workspace;
        readonly Dictionary<string, List<Row>> sets = new Dictionary<string, List<Row>>(StringComparer.OrdinalIgnoreCase);

        Store(MetadataWorkspace workspace, string dataPath)
        {
            Workspace = workspace;
            foreach (EdmType type in workspace.Types.Values.Where(t => t.Set != null))
                sets.Add(type.Set, new List<Row>());
            foreach (XElement set in XDocument.Load(dataPath).Root.Elements())
            {
                foreach (XElement element in set.Elements())
                {
                    var row = new Row(workspace.Type(element.Name.LocalName));
                    foreach (XAttribute attribute in element.Attributes())
                    {
                        EdmMember member = row.Type.Member(attribute.Name.LocalName);
                        if (member.Relationship != null)
                            member = member.Target.Member(member.Target.KeyName);
                        row.Values[attribute.Name.LocalName] = Convert.ChangeType(attribute.Value, member.ClrType, CultureInfo.InvariantCulture);
                    }
                    sets[set.Name.LocalName].Add(row);
                }
            }
        }

        /// <summary>
        /// The one store of a data file in this process, loaded on first use with the model of the metadata file.
        /// </summary>
        internal static Store Get(string metadataPath, string dataPath)
        {
            dataPath = Path.GetFullPath(dataPath);
            lock (Opened)
            {
                Store store;
                if (!Opened.TryGetValue(dataPath, out store))
                    Opened.Add(dataPath, store = new Store(new MetadataWorkspace(metadataPath), dataPath));
                return store;
            }
        }

        internal List<object> Rows(string set)
        {
            return sets[set].ToList<object>();
        }

        internal Row Find(string set, object key)
        {
            return sets[set].FirstOrDefault(r => Equals(r.Key, key));
        }

        internal void Add(Row row)
        {
            sets[row.Type.SetName].Add(row);
        }

        internal void Remove(Row row)
        {
            sets[row.Type.SetName].Remove(row);
        }

        /// <summary>
        /// A property of an entity, or the entity (to one) or entities (to many) that a navigation property leads to.
        /// </summary>
        internal object Member(object entity, string name)
        {
            var row = (Row)entity;
            if (row == null)
                return null;
            EdmMember member = row.Type.Member(name);
            if (member == null)
                throw new EvaluateException("'" + name + "' is not a member of " + row.Type.Name + ".");
            return member.Relationship == null ? row.Get(member.Name) : Navigate(row, member);
        }

        internal object Navigate(object entity, string association)
        {
            var row = entity as Row;
            return row == null ? null : Navigate(row, row.Type.AllMembers.First(m => string.Equals(m.Relationship, association, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Links are held at the many end, under the name of its navigation property.
        /// </summary>
        internal object Navigate(Row row, EdmMember navigation)
        {
            if (row == null)
                return null;
            if (!navigation.Many)
                return Find(navigation.Target.SetName, row.Get(navigation.Name));
            EdmMember link = navigation.Target.AllMembers.First(m => m.Relationship == navigation.Relationship && m.FromRole == navigation.ToRole);
            return sets[navigation.Target.SetName].Where(r => r.Type.IsA(navigation.Target) && Equals(r.Get(link.Name), row.Key)).ToList<object>();
        }
    }

    internal class Row
    {
        internal readonly EdmType Type;
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal Row(EdmType type)
        {
            Type = type;
        }

        internal object Key
        {
            get { return Get(Type.KeyName); }
        }

        internal object Get(string name)
        {
            object value;
            Values.TryGetValue(name, out value);
            return value;
        }

        internal Record ToRecord()
        {
            string[] names = Type.Properties.Select(p => p.Name).ToArray();
            return new Record(names, names.Select(Get).ToArray(), Type);
        }
    }

    internal class Record
    {
        internal readonly string[] Names;
        internal readonly object[] Values;
        internal readonly EdmType Type;

        internal Record(string[] names, object[] values, EdmType type)
        {
            Names = names;
            Values = values;
            Type = type;
        }
    }
}
