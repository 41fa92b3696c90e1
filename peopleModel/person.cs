/*
 * Represents one person row as a tracked entity keyed by id, with nullable first name, last name
 * and age. Each property setter reports the change before and after storing the value, passing it
 * through StructuralObject.SetValidValue on the way. Both constructors call DoFinalConstruction
 * only when the runtime type is exactly person, so a derived type skips that call here.
 */
namespace peopleModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [EntityType(SchemaName="peopleModel", TypeName="person")]
    [DataContract]
    public class person : Entity
    {
        #region Constructors
    
        public person()
        {
            if (base.GetType() == typeof(person))
            {
                base.DoFinalConstruction();
            }
        }

        /// <summary>
        /// Create a new person object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        public person(global::System.Int32 id)
        {
            // Assigning through the property, not the field, means the change reports run before
            // DoFinalConstruction is reached.
            this.id = id;
            if (base.GetType() == typeof(person))
            {
                base.DoFinalConstruction();
            }
        }

        #endregion

        #region Primitive Properties
    
        [EntityKeyProperty]
        [Nullable(false)]
        [DataMember()]
        public global::System.Int32 id
        {
            get
            {
                return _id;
            }
            set
            {
                // The old value goes to ReportPropertyChanging and the new one to
                // ReportPropertyChanged; the backing field changes only between the two calls.
                this.ReportPropertyChanging("id", _id);
                this._id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("id", _id);
            }
        }
        /// <summary>
        /// Written only by the id setter, after SetValidValue.
        /// </summary>
        private global::System.Int32 _id;
    
        [EdmScalarProperty()]
        [Nullable(true)]
        [DataMember()]
        public global::System.String firstname
        {
            get
            {
                return _firstname;
            }
            set
            {
                this.ReportPropertyChanging("firstname", _firstname);
                // Both string setters pass the same arguments to SetValidValue, so firstname and
                // lastname are validated alike.
                this._firstname = StructuralObject.SetValidValue(value, true, 4000, true);
                this.ReportPropertyChanged("firstname", _firstname);
            }
        }
        private global::System.String _firstname;
    
        [EdmScalarProperty()]
        [Nullable(true)]
        [DataMember()]
        public global::System.String lastname
        {
            get
            {
                return _lastname;
            }
            set
            {
                this.ReportPropertyChanging("lastname", _lastname);
                this._lastname = StructuralObject.SetValidValue(value, true, 4000, true);
                this.ReportPropertyChanged("lastname", _lastname);
            }
        }
        private global::System.String _lastname;
    
        [EdmScalarProperty()]
        [Nullable(true)]
        [DataMember()]
        public global::System.Nullable<global::System.Int32> age
        {
            get
            {
                return _age;
            }
            set
            {
                this.ReportPropertyChanging("age", _age);
                // age is Nullable<int>, so null can be assigned here, matching the Nullable(true)
                // attribute above.
                this._age = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("age", _age);
            }
        }
        private global::System.Nullable<global::System.Int32> _age;

        #endregion
    }
}
