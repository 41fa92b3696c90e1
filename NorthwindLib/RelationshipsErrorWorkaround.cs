using System.Data.Objects.DataClasses;
using System.Xml.Serialization;

namespace NorthwindLib
{
    /// <summary> 
    /// Exposes the reference end of the Category_Product relationship. 
    /// </summary> 
    public partial class Product
    {
        /// <summary>
        /// Excluded from XML serialization so only scalar properties are written.
        /// </summary>
        [XmlIgnoreAttribute()]
        public EntityReference<Category> CategoryReference
        {
            // The Category_Product static helper throws ArgumentNullException on a null product;
            // the reference it returns is the one the Category setter writes through.
            get { return Category_Product.GetCategoryReference(this); }
        }
    }

    /// <summary> 
    /// Exposes the reference end of the Customer_Order relationship. 
    /// </summary> 
    public partial class SalesOrder
    {
        [XmlIgnoreAttribute()]
        public EntityReference<Customer> CustomerReference
        {
            get { return Customer_Order.GetCustomerReference(this); }
        }
    }
}
