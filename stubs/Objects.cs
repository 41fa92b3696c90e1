// Part of the stand-in for the object-relational framework: object services, tracking entity objects over the store.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.EntityClient;
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using System.Linq;

namespace System.Data.Objects
{
    public class ObjectContext : IDisposable
    {
        readonly EntityConnection connection;
        readonly List<Entity> entities = new List<Entity>();

        public ObjectContext(string connectionString, string defaultContainerName)
            : this(new EntityConnection(connectionString), null)
        {
            DefaultContainerName = defaultContainerName;
        }

        /// <summary>
        /// The connection carries the model, so the workspace is not read again.
        /// </summary>
        public ObjectContext(DbConnection connection, MetadataWorkspace workspace)
        {
            // The workspace argument is ignored, and the connection is opened at once and left
            // open, whereas the framework opens it only for a query or a save and closes it
            // afterwards.
            this.connection = (EntityConnection)connection;
            if (this.connection.State != ConnectionState.Open)
                this.connection.Open();
        }

        /// <summary>
        /// The container whose sets a query may name without it.
        /// </summary>
        public string DefaultContainerName { get; set; }

        Store Store
        {
            get { return connection.Store; }
        }

        public ObjectQuery<T> CreateQuery<T>(string queryString, params ObjectParameter[] parameters)
        {
            return new ObjectQuery<T>(this, queryString, parameters.ToDictionary(p => p.Name, p => p.Value, StringComparer.OrdinalIgnoreCase));
        }

        internal IEnumerable<object> Execute(string queryString, IDictionary<string, object> parameters)
        {
            return EntitySql.Execute(queryString, Store, DefaultContainerName, parameters).Select(Materialize);
        }

        /// <summary>
        /// A row becomes the object that this context tracks for it, made when there is none yet.
        /// </summary>
        object Materialize(object item)
        {
            var row = item as Row;
            if (row == null)
                return item is Record ? EntityDataReader.RecordOf(item) : item;
            Entity entity = Find(row.Type.SetName, row.Key);
            if (entity != null)
                return entity;
            entity = (Entity)Activator.CreateInstance(GetType().Assembly.GetTypes().First(t => EdmTypeOf(t) == row.Type));
            foreach (EdmMember property in row.Type.Properties.Where(p => row.Get(p.Name) != null))
                entity.Set(property.Name, row.Get(property.Name));
            Attach(entity, EntityState.Unchanged);
            return entity;
        }

        EdmType EdmTypeOf(Type type)
        {
            var attribute = (EntityTypeAttribute)Attribute.GetCustomAttribute(type, typeof(EntityTypeAttribute), false);
            return attribute == null ? null : Store.Workspace.Type(attribute.TypeName);
        }

        Entity Find(string set, object key)
        {
            return entities.FirstOrDefault(e => e.Type.SetName == set && Equals(e.Key, key));
        }

        void Attach(Entity entity, EntityState state)
        {
            entity.Context = this;
            entity.Type = EdmTypeOf(entity.GetType());
            entity.State = state;
            entities.Add(entity);
        }

        public void AddObject(object entity)
        {
            Attach((Entity)entity, EntityState.Added);
        }

        public void DeleteObject(object entity)
        {
            var e = (Entity)entity;
            e.Relationships.Clear();
            // An object that is still Added is only marked Deleted here, whereas the framework
            // detaches such an object.
            e.State = EntityState.Deleted;
        }

        public ObjectKey CreateKey(Type type, params KeyValuePair<string, object>[] key)
        {
            return new ObjectKey(EdmTypeOf(type).SetName, key[0].Value);
        }

        public object GetObjectByKey(ObjectKey key)
        {
            return (object)Find(key.Set, key.Value) ?? Materialize(Store.Find(key.Set, key.Value));
        }

        internal List<Entity> Load(Entity owner, RelationshipNavigation navigation)
        {
            EdmMember member = owner.Type.AllMembers.First(m => m.Relationship == navigation.RelationshipName && m.ToRole == navigation.ToRole);
            object related = Store.Navigate(Store.Find(owner.Type.SetName, owner.Key), member);
            return EntitySql.Items(related).Select(Materialize).Cast<Entity>().ToList();
        }

        internal ObjectQuery<T> Source<T>(Entity owner, RelationshipNavigation navigation)
        {
            var parameters = new Dictionary<string, object> { { "source", Store.Find(owner.Type.SetName, owner.Key) } };
            return new ObjectQuery<T>(this, "NAVIGATE(@source, " + navigation.RelationshipName + ")", parameters);
        }

        /// <summary>
        /// Checks every change against the store before it writes any, then writes them all and accepts them.
        /// </summary>
        public int SaveChanges()
        {
            List<Entity> changed = entities.Where(e => e.State != EntityState.Unchanged).ToList();
            foreach (Entity e in changed.Where(e => e.State != EntityState.Added))
            {
                Row row = Store.Find(e.Type.SetName, e.OriginalValue(e.Type.KeyName));
                if (row == null || e.Type.Properties.Any(p => p.Fixed && !Equals(row.Get(p.Name), e.OriginalValue(p.Name))))
                    throw new OptimisticConcurrencyException("The " + e.Type.Name + " " + e.Key + " was changed or deleted in the store since it was read.");
            }
            List<Entity> added = changed.Where(e => e.State == EntityState.Added).ToList();
            foreach (Entity e in added.Where(e => !e.Type.Member(e.Type.KeyName).Identity))
            {
                if (Store.Find(e.Type.SetName, e.Key) != null)
                    throw new InvalidOperationException("The set " + e.Type.SetName + " holds the key " + e.Key + " already.");
            }

            var lastKeys = new Dictionary<string, int>();
            foreach (Entity e in added.Where(e => e.Type.Member(e.Type.KeyName).Identity))
            {
                int key;
                if (!lastKeys.TryGetValue(e.Type.SetName, out key))
                    key = Store.Rows(e.Type.SetName).Select(r => Convert.ToInt32(((Row)r).Key)).DefaultIfEmpty().Max();
                lastKeys[e.Type.SetName] = ++key;
                e.Set(e.Type.KeyName, key);
            }

            foreach (Entity e in changed)
            {
                Row row = e.State == EntityState.Added ? new Row(e.Type) : Store.Find(e.Type.SetName, e.OriginalValue(e.Type.KeyName));
                if (e.State == EntityState.Deleted)
                {
                    Store.Remove(row);
                    continue;
                }
                foreach (EdmMember member in e.Type.AllMembers.Where(m => !m.Many))
                {
                    if (member.Relationship == null)
                        row.Values[member.Name] = e.Get(member.Name);
                    else
                    {
                        RelatedEnd end = e.Relationships.Find(member);
                        if (end != null && end.Known)
                            row.Values[member.Name] = end.Related.Select(r => r.Key).FirstOrDefault();
                    }
                }
                if (e.State == EntityState.Added)
                    Store.Add(row);
            }

            foreach (Entity e in changed)
            {
                e.Original.Clear();
                if (e.State == EntityState.Deleted)
                {
                    entities.Remove(e);
                    e.Context = null;
                }
                e.State = EntityState.Unchanged;
            }
            return changed.Count;
        }

        public void Dispose()
        {
            // The connection is disposed even when it was passed in, whereas the framework
            // disposes only a connection it created itself.
            connection.Dispose();
        }
    }

    /// <summary>
    /// This enum is internal here and has no Detached value, unlike the framework's public flags
    /// enum.
    /// </summary>
    internal enum EntityState
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }

    public class ObjectQuery<T> : IEnumerable<T>
    {
        readonly ObjectContext context;
        readonly string commandText;
        readonly IDictionary<string, object> parameters;

        internal ObjectQuery(ObjectContext context, string commandText, IDictionary<string, object> parameters)
        {
            this.context = context;
            this.commandText = commandText;
            this.parameters = parameters;
        }

        /// <summary>
        /// A new query over this one, whose element the predicate names "it".
        /// </summary>
        public ObjectQuery<T> Where(string predicate)
        {
            return new ObjectQuery<T>(context, "SELECT VALUE it FROM (" + commandText + ") AS it WHERE " + predicate, parameters);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return context.Execute(commandText, parameters).Cast<T>().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ObjectParameter
    {
        public ObjectParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Names an object by its entity set and key.
    /// </summary>
    public class ObjectKey
    {
        internal readonly string Set;
        internal readonly object Value;

        internal ObjectKey(string set, object value)
        {
            Set = set;
            Value = value;
        }
    }
}
