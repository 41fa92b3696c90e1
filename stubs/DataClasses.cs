// Part of the stand-in for the object-relational framework: entity classes, their relationships and attributes.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Metadata.Edm;
using System.Linq;

namespace System.Data.Objects.DataClasses
{
    public interface IEntity
    {
    }

    public interface IRelatedEnd
    {
    }

    public delegate IRelatedEnd Navigate(IEntity entity);

    public abstract class StructuralObject
    {
        public static T SetValidValue<T>(T value)
        {
            return value;
        }

        public static string SetValidValue(string value, bool isNullable, int maxLength, bool isUnicode)
        {
            if (value == null && !isNullable)
                throw new ConstraintException("The value may not be null.");
            if (value != null && value.Length > maxLength)
                throw new ArgumentException("The value is longer than " + maxLength + " characters.");
            return value;
        }

        public static decimal? SetValidValue(decimal? value, int precision, int scale)
        {
            if (value.HasValue && (decimal.Round(value.Value, scale) != value.Value || Math.Abs(value.Value) >= (decimal)Math.Pow(10, precision - scale)))
                throw new ArgumentException("The value does not fit precision " + precision + " and scale " + scale + ".");
            return value;
        }

        public static DateTime? SetValidValue(DateTime? value, DateTimeKind kind, bool isNullable)
        {
            if (value.HasValue ? value.Value.Kind != kind : !isNullable)
                throw new ArgumentException("The value must be a date of kind " + kind + (isNullable ? "" : ", not null") + ".");
            return value;
        }
    }

    /// <summary>
    /// An entity object: the context that tracks it, its state, and the values its changed properties had before.
    /// </summary>
    public abstract class Entity : StructuralObject, IEntity
    {
        internal ObjectContext Context;
        internal EdmType Type;
        internal EntityState State;
        internal readonly Dictionary<string, object> Original = new Dictionary<string, object>();
        RelationshipManager relationships;

        protected void DoFinalConstruction()
        {
            relationships = new RelationshipManager(this);
        }

        [Browsable(false)]
        public RelationshipManager Relationships
        {
            get { return relationships; }
        }

        public void Delete()
        {
            Context.DeleteObject(this);
        }

        protected void ReportPropertyChanging(string property, object value)
        {
            if (Context != null && State != EntityState.Added && !Original.ContainsKey(property))
                Original.Add(property, value);
        }

        protected void ReportPropertyChanged(string property, object value)
        {
            if (Context != null && State == EntityState.Unchanged)
                State = EntityState.Modified;
        }

        internal object Key
        {
            get { return Get(Type.KeyName); }
        }

        internal object Get(string property)
        {
            return GetType().GetProperty(property).GetValue(this, null);
        }

        internal void Set(string property, object value)
        {
            GetType().GetProperty(property).SetValue(this, value, null);
        }

        internal object OriginalValue(string property)
        {
            object value;
            return Original.TryGetValue(property, out value) ? value : Get(property);
        }
    }

    /// <summary>
    /// The ends of an entity's relationships, one for each navigation.
    /// </summary>
    public class RelationshipManager
    {
        readonly Entity owner;
        readonly Dictionary<string, RelatedEnd> ends = new Dictionary<string, RelatedEnd>();

        internal RelationshipManager(Entity owner)
        {
            this.owner = owner;
        }

        public EntityReference<T> GetRelatedReference<T>(RelationshipNavigation navigation) where T : Entity
        {
            return (EntityReference<T>)End(navigation, () => new EntityReference<T>());
        }

        public EntityCollection<T> GetRelatedCollection<T>(RelationshipNavigation navigation) where T : Entity
        {
            return (EntityCollection<T>)End(navigation, () => new EntityCollection<T>());
        }

        RelatedEnd End(RelationshipNavigation navigation, Func<RelatedEnd> create)
        {
            RelatedEnd end;
            if (!ends.TryGetValue(navigation.RelationshipName + "/" + navigation.ToRole, out end))
            {
                end = create();
                end.Owner = owner;
                end.Navigation = navigation;
                ends.Add(navigation.RelationshipName + "/" + navigation.ToRole, end);
            }
            return end;
        }

        internal RelatedEnd Find(EdmMember navigation)
        {
            RelatedEnd end;
            ends.TryGetValue(navigation.Relationship + "/" + navigation.ToRole, out end);
            return end;
        }

        internal void Clear()
        {
            foreach (RelatedEnd end in ends.Values)
                foreach (Entity entity in end.Related.ToList())
                    end.Unlink(entity);
        }
    }

    public abstract class RelatedEnd : IRelatedEnd
    {
        internal Entity Owner;
        internal RelationshipNavigation Navigation;
        internal bool Known;

        internal abstract IEnumerable<Entity> Related { get; }

        internal abstract void Attach(Entity entity);

        internal abstract void Detach(Entity entity);

        RelatedEnd Opposite(Entity entity)
        {
            return (RelatedEnd)Navigation.TowardFrom(entity);
        }

        /// <summary>
        /// Links both ends; a new object linked to a tracked one joins its context as added.
        /// </summary>
        internal void Link(Entity entity)
        {
            Attach(entity);
            Opposite(entity).Attach(Owner);
            if (Owner.Context == null && entity.Context != null)
                entity.Context.AddObject(Owner);
            else if (entity.Context == null && Owner.Context != null)
                Owner.Context.AddObject(entity);
        }

        internal void Unlink(Entity entity)
        {
            Detach(entity);
            Opposite(entity).Detach(Owner);
        }

        /// <summary>
        /// Needs a tracked owner: with no context this stub fails with a NullReferenceException,
        /// where the framework's Load throws InvalidOperationException for a source that is not
        /// attached.
        /// </summary>
        public void Load()
        {
            foreach (Entity entity in Owner.Context.Load(Owner, Navigation).Except(Related))
                Link(entity);
        }
    }

    public class EntityReference<T> : RelatedEnd where T : Entity
    {
        T value;

        public T Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                if (this.value != null)
                    Unlink(this.value);
                if (value != null)
                    Link(value);
            }
        }

        internal override IEnumerable<Entity> Related
        {
            get { return value == null ? new Entity[0] : new Entity[] { value }; }
        }

        internal override void Attach(Entity entity)
        {
            value = (T)entity;
            Known = true;
        }

        internal override void Detach(Entity entity)
        {
            if (value == entity)
                value = null;
            Known = true;
        }
    }

    public class EntityCollection<T> : RelatedEnd, IEnumerable<T> where T : Entity
    {
        readonly List<T> items = new List<T>();

        /// <summary>
        /// A query over the related objects in the store.
        /// </summary>
        public ObjectQuery<T> Source
        {
            get { return Owner.Context.Source<T>(Owner, Navigation); }
        }

        internal override IEnumerable<Entity> Related
        {
            get { return items; }
        }

        internal override void Attach(Entity entity)
        {
            if (!items.Contains((T)entity))
                items.Add((T)entity);
        }

        internal override void Detach(Entity entity)
        {
            items.Remove((T)entity);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One direction of an association: for an entity at either end, a delegate gives its end toward the other.
    /// </summary>
    public class RelationshipNavigation
    {
        internal readonly string RelationshipName, FromRole, ToRole;
        internal readonly Navigate TowardFrom, TowardTo;

        public RelationshipNavigation(string relationshipName, string fromRole, string toRole, Navigate towardFrom, Navigate towardTo)
        {
            RelationshipName = relationshipName;
            FromRole = fromRole;
            ToRole = toRole;
            TowardFrom = towardFrom;
            TowardTo = towardTo;
        }

        public RelationshipNavigation Reverse
        {
            get { return new RelationshipNavigation(RelationshipName, ToRole, FromRole, TowardTo, TowardFrom); }
        }
    }

    public enum RelationshipKind
    {
        Association
    }

    public sealed class EntityTypeAttribute : Attribute
    {
        public string SchemaName { get; set; }
        public string TypeName { get; set; }
    }

    public sealed class EntityKeyPropertyAttribute : Attribute
    {
    }

    public sealed class NullableAttribute : Attribute
    {
        public NullableAttribute(bool isNullable)
        {
            IsNullable = isNullable;
        }

        public bool IsNullable { get; private set; }
    }

    /// <summary>
    /// Carries no settings in this stub, while the framework's EdmScalarPropertyAttribute has
    /// EntityKeyProperty and IsNullable properties.
    /// </summary>
    public sealed class EdmScalarPropertyAttribute : Attribute
    {
    }

    public sealed class RelationshipPropertyAttribute : Attribute
    {
        public string SchemaName { get; set; }
        public string RelationshipName { get; set; }
        public string TargetEndName { get; set; }
    }

    public sealed class RelationshipAttribute : Attribute
    {
        public RelationshipKind Kind { get; set; }
    }
}
