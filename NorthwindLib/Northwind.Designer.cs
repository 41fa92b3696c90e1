using System.Data.Objects; 
using System.Data.Metadata.Edm; 
using System; 
using System.Data.Common;
using System.Data.Objects.DataClasses; 
using System.Xml.Serialization; 
namespace NorthwindLib
{
/// <summary> 
/// There are no comments for Northwind in the schema. 
/// </summary> 
public class Northwind : global::System.Data.Objects.ObjectContext
{
    /// <summary> 
    /// Initialize a new Northwind object. 
    /// </summary> 
    public Northwind() : 
            base("name=Northwind", "Northwind")
    {
    }
    /// <summary> 
    /// Initialize a new Northwind object. 
    /// </summary> 
    public Northwind(string connectionString) : 
            base(connectionString, "Northwind")
    {
    }
    /// <summary> 
    /// Initialize a new Northwind object. 
    /// </summary> 
    public Northwind(DbConnection connection, MetadataWorkspace workspace) : 
            base(connection, workspace)
    {
        this.DefaultContainerName = "Northwind";
    }
    /// <summary> 
    /// There are no comments for Categories in the schema. 
    /// </summary> 
    public ObjectQuery<Category> Categories
    {
        get
        {
            return base.CreateQuery<Category>("Categories");
        }
    }
    /// <summary> 
    /// There are no comments for Products in the schema. 
    /// </summary> 
    public ObjectQuery<Product> Products
    {
        get
        {
            return base.CreateQuery<Product>("Products");
        }
    }
    /// <summary> 
    /// There are no comments for Customers in the schema. 
    /// </summary> 
    public ObjectQuery<Customer> Customers
    {
        get
        {
            return base.CreateQuery<Customer>("Customers");
        }
    }
    /// <summary> 
    /// There are no comments for SalesOrders in the schema. 
    /// </summary> 
    public ObjectQuery<SalesOrder> SalesOrders
    {
        get
        {
            return base.CreateQuery<SalesOrder>("SalesOrders");
        }
    }
}
/// <summary> 
/// There are no comments for NorthwindLib.Category in the schema. 
/// </summary> 
[global::System.Data.Objects.DataClasses.EntityTypeAttribute(SchemaName="NorthwindLib", TypeName="Category")]
public class Category : global::System.Data.Objects.DataClasses.Entity
{
    /// <summary> 
    /// Create a new Category object. 
    /// </summary> 
    public Category()
    {
        if (base.GetType() == typeof(Category))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// Create a new Category object. 
    /// </summary> 
    /// <param name="categoryID">Initial value of CategoryID.</param> 
    /// <param name="categoryName">Initial value of CategoryName.</param> 
    public Category(int categoryID, string categoryName)
    {
        CategoryID = categoryID;
        CategoryName = categoryName;
        if (base.GetType() == typeof(Category))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EntityKeyPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(false)]
    public int CategoryID
    {
        get
        {
            return _CategoryID;
        }
        set
        {
            this.ReportPropertyChanging("CategoryID", this._CategoryID);
            this._CategoryID = StructuralObject.SetValidValue(value);
            this.ReportPropertyChanged("CategoryID", this._CategoryID);
        }
    }

    private int _CategoryID;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(false)]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    public string CategoryName
    {
        get
        {
            return _CategoryName;
        }
        set
        {
            this.ReportPropertyChanging("CategoryName", this._CategoryName);
            this._CategoryName = StructuralObject.SetValidValue(value, false, 15, true);
            this.ReportPropertyChanged("CategoryName", this._CategoryName);
        }
    }

    private string _CategoryName = string.Empty;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    public string Description
    {
        get
        {
            return _Description;
        }
        set
        {
            this.ReportPropertyChanging("Description", this._Description);
            this._Description = StructuralObject.SetValidValue(value, true, 255, true);
            this.ReportPropertyChanged("Description", this._Description);
        }
    }

    private string _Description;

    /// <summary> 
    /// There are no comments for Products in the schema. 
    /// </summary> 
    [XmlIgnoreAttribute()]
    [global::System.Data.Objects.DataClasses.RelationshipPropertyAttribute(SchemaName="NorthwindLib", RelationshipName="Category_Product", TargetEndName="Product")]
    public EntityCollection<Product> Products
    {
        get
        {
            return Category_Product.GetProducts(this);
        }
    }
}
/// <summary> 
/// There are no comments for NorthwindLib.Customer in the schema. 
/// </summary> 
[global::System.Data.Objects.DataClasses.EntityTypeAttribute(SchemaName="NorthwindLib", TypeName="Customer")]
public class Customer : global::System.Data.Objects.DataClasses.Entity
{
    /// <summary> 
    /// Create a new Customer object. 
    /// </summary> 
    public Customer()
    {
        if (base.GetType() == typeof(Customer))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// Create a new Customer object. 
    /// </summary> 
    /// <param name="customerID">Initial value of CustomerID.</param> 
    /// <param name="companyName">Initial value of CompanyName.</param> 
    public Customer(string customerID, string companyName)
    {
        CustomerID = customerID;
        CompanyName = companyName;
        if (base.GetType() == typeof(Customer))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(false)]
    [global::System.Data.Objects.DataClasses.EntityKeyPropertyAttribute()]
    public string CustomerID
    {
        get
        {
            return _CustomerID;
        }
        set
        {
            this.ReportPropertyChanging("CustomerID", this._CustomerID);
            this._CustomerID = StructuralObject.SetValidValue(value, false, 5, true);
            this.ReportPropertyChanged("CustomerID", this._CustomerID);
        }
    }

    private string _CustomerID = string.Empty;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(false)]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    public string CompanyName
    {
        get
        {
            return _CompanyName;
        }
        set
        {
            this.ReportPropertyChanging("CompanyName", this._CompanyName);
            this._CompanyName = StructuralObject.SetValidValue(value, false, 40, true);
            this.ReportPropertyChanged("CompanyName", this._CompanyName);
        }
    }

    private string _CompanyName = string.Empty;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    public string ContactName
    {
        get
        {
            return _ContactName;
        }
        set
        {
            this.ReportPropertyChanging("ContactName", this._ContactName);
            this._ContactName = StructuralObject.SetValidValue(value, true, 30, true);
            this.ReportPropertyChanged("ContactName", this._ContactName);
        }
    }

    private string _ContactName;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    public string City
    {
        get
        {
            return _City;
        }
        set
        {
            this.ReportPropertyChanging("City", this._City);
            this._City = StructuralObject.SetValidValue(value, true, 15, true);
            this.ReportPropertyChanged("City", this._City);
        }
    }

    private string _City;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    public string Country
    {
        get
        {
            return _Country;
        }
        set
        {
            this.ReportPropertyChanging("Country", this._Country);
            this._Country = StructuralObject.SetValidValue(value, true, 15, true);
            this.ReportPropertyChanged("Country", this._Country);
        }
    }

    private string _Country;

    /// <summary> 
    /// There are no comments for SalesOrders in the schema. 
    /// </summary> 
    [XmlIgnoreAttribute()]
    [global::System.Data.Objects.DataClasses.RelationshipPropertyAttribute(SchemaName="NorthwindLib", RelationshipName="Customer_Order", TargetEndName="SalesOrder")]
    public EntityCollection<SalesOrder> SalesOrders
    {
        get
        {
            return Customer_Order.GetSalesOrders(this);
        }
    }
}
/// <summary> 
/// There are no comments for NorthwindLib.DiscontinuedProduct in the schema. 
/// </summary> 
[global::System.Data.Objects.DataClasses.EntityTypeAttribute(SchemaName="NorthwindLib", TypeName="DiscontinuedProduct")]
public class DiscontinuedProduct : Product
{
    /// <summary> 
    /// Create a new DiscontinuedProduct object. 
    /// </summary> 
    public DiscontinuedProduct()
    {
        if (base.GetType() == typeof(DiscontinuedProduct))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// Create a new DiscontinuedProduct object. 
    /// </summary> 
    /// <param name="productID">Initial value of ProductID.</param> 
    /// <param name="productName">Initial value of ProductName.</param> 
    public DiscontinuedProduct(int productID, string productName) : 
            base(productID, productName)
    {
        if (base.GetType() == typeof(DiscontinuedProduct))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    public Nullable<short> UnitsInStock
    {
        get
        {
            return _UnitsInStock;
        }
        set
        {
            this.ReportPropertyChanging("UnitsInStock", this._UnitsInStock);
            this._UnitsInStock = StructuralObject.SetValidValue(value);
            this.ReportPropertyChanged("UnitsInStock", this._UnitsInStock);
        }
    }

    private Nullable<short> _UnitsInStock;

    public override string GetStockInfo()
    {
        return "[Discontinued, remaining stock: " + UnitsInStock + "]";
    }
}
/// <summary> 
/// There are no comments for NorthwindLib.Product in the schema. 
/// </summary> 
[global::System.Data.Objects.DataClasses.EntityTypeAttribute(SchemaName="NorthwindLib", TypeName="Product")]
public partial class Product : global::System.Data.Objects.DataClasses.Entity
{
    /// <summary> 
    /// Create a new Product object. 
    /// </summary> 
    public Product()
    {
        if (base.GetType() == typeof(Product))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// Create a new Product object. 
    /// </summary> 
    /// <param name="productID">Initial value of ProductID.</param> 
    /// <param name="productName">Initial value of ProductName.</param> 
    public Product(int productID, string productName)
    {
        ProductID = productID;
        ProductName = productName;
        if (base.GetType() == typeof(Product))
        {
            base.DoFinalConstruction();
        }
    }
    public virtual string GetStockInfo()
    {
        return "[Not discontinued]";
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(false)]
    [global::System.Data.Objects.DataClasses.EntityKeyPropertyAttribute()]
    public int ProductID
    {
        get
        {
            return _ProductID;
        }
        set
        {
            this.ReportPropertyChanging("ProductID", this._ProductID);
            this._ProductID = StructuralObject.SetValidValue(value);
            this.ReportPropertyChanged("ProductID", this._ProductID);
        }
    }

    private int _ProductID;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(false)]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    public string ProductName
    {
        get
        {
            return _ProductName;
        }
        set
        {
            this.ReportPropertyChanging("ProductName", this._ProductName);
            this._ProductName = StructuralObject.SetValidValue(value, false, 40, true);
            this.ReportPropertyChanged("ProductName", this._ProductName);
        }
    }

    private string _ProductName = string.Empty;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    public Nullable<decimal> UnitPrice
    {
        get
        {
            return _UnitPrice;
        }
        set
        {
            this.ReportPropertyChanging("UnitPrice", this._UnitPrice);
            this._UnitPrice = StructuralObject.SetValidValue(value, 10, 4);
            this.ReportPropertyChanged("UnitPrice", this._UnitPrice);
        }
    }

    private Nullable<decimal> _UnitPrice;

    /// <summary> 
    /// There are no comments for Category in the schema. 
    /// </summary>
    [XmlIgnoreAttribute()]
    [global::System.Data.Objects.DataClasses.RelationshipPropertyAttribute(SchemaName="NorthwindLib", RelationshipName="Category_Product", TargetEndName="Category")]
    public Category Category
    {
        get
        {
            return Category_Product.GetCategory(this);
        }
        set
        {
            Category_Product.GetCategoryReference(this).Value = value;
        }
    }
}
/// <summary> 
/// There are no comments for NorthwindLib.SalesOrder in the schema. 
/// </summary> 
[global::System.Data.Objects.DataClasses.EntityTypeAttribute(SchemaName="NorthwindLib", TypeName="SalesOrder")]
public partial class SalesOrder : global::System.Data.Objects.DataClasses.Entity
{
    /// <summary> 
    /// Create a new SalesOrder object. 
    /// </summary> 
    public SalesOrder()
    {
        if (base.GetType() == typeof(SalesOrder))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// Create a new SalesOrder object. 
    /// </summary> 
    /// <param name="orderID">Initial value of OrderID.</param> 
    public SalesOrder(int orderID)
    {
        OrderID = orderID;
        if (base.GetType() == typeof(SalesOrder))
        {
            base.DoFinalConstruction();
        }
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(false)]
    [global::System.Data.Objects.DataClasses.EntityKeyPropertyAttribute()]
    public int OrderID
    {
        get
        {
            return _OrderID;
        }
        set
        {
            this.ReportPropertyChanging("OrderID", this._OrderID);
            this._OrderID = StructuralObject.SetValidValue(value);
            this.ReportPropertyChanged("OrderID", this._OrderID);
        }
    }

    private int _OrderID;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    public Nullable<global::System.DateTime> OrderDate
    {
        get
        {
            return _OrderDate;
        }
        set
        {
            this.ReportPropertyChanging("OrderDate", this._OrderDate);
            this._OrderDate = StructuralObject.SetValidValue(value, DateTimeKind.Unspecified, true);
            this.ReportPropertyChanged("OrderDate", this._OrderDate);
        }
    }

    private Nullable<global::System.DateTime> _OrderDate;

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    public string ShipCity
    {
        get
        {
            return _ShipCity;
        }
        set
        {
            this.ReportPropertyChanging("ShipCity", this._ShipCity);
            this._ShipCity = StructuralObject.SetValidValue(value, true, 15, true);
            this.ReportPropertyChanged("ShipCity", this._ShipCity);
        }
    }

    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute()]
    [global::System.Data.Objects.DataClasses.NullableAttribute(true)]
    public string ShipCountry
    {
        get
        {
            return _ShipCountry;
        }
        set
        {
            this.ReportPropertyChanging("ShipCountry", this._ShipCountry);
            this._ShipCountry = StructuralObject.SetValidValue(value, true, 15, true);
            this.ReportPropertyChanged("ShipCountry", this._ShipCountry);
        }
    }

    /// <summary> 
    /// There are no comments for Customer in the schema. 
    /// </summary> 
    [XmlIgnoreAttribute()]
    [global::System.Data.Objects.DataClasses.RelationshipPropertyAttribute(SchemaName="NorthwindLib", RelationshipName="Customer_Order", TargetEndName="Customer")]
    public Customer Customer
    {
        get
        {
            return Customer_Order.GetCustomer(this);
        }
        set
        {
            Customer_Order.GetCustomerReference(this).Value = value;
        }
    }

    private string _ShipCity;
    private string _ShipCountry;
}
/// <summary> 
/// There are no comments for NorthwindLib.Customer_Order in the schema. 
/// </summary>
[global::System.Data.Objects.DataClasses.RelationshipAttribute(Kind = global::System.Data.Objects.DataClasses.RelationshipKind.Association)]
public static class Customer_Order
{
    private static IRelatedEnd GetRelatedCustomerReference(IEntity salesOrder)
    {
        return GetCustomerReference(((SalesOrder)(salesOrder)));
    }
    private static IRelatedEnd GetRelatedSalesOrders(IEntity customer)
    {
        return GetSalesOrders(((Customer)(customer)));
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    /// <param name="salesOrder">The related End instance.</param> 
    public static Customer GetCustomer(SalesOrder salesOrder)
    {
        if ((salesOrder == null))
        {
            throw new ArgumentNullException("salesOrder");
        }
        return GetCustomerReference(salesOrder).Value;
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    /// <param name="salesOrder">The source object for the navigation.</param> 
    public static EntityReference<Customer> GetCustomerReference(SalesOrder salesOrder)
    {
        if ((salesOrder == null))
        {
            throw new ArgumentNullException("salesOrder");
        }
        return salesOrder.Relationships.GetRelatedReference<Customer>(CustomerToSalesOrder.Reverse);
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    /// <param name="customer">The source object for the navigation.</param> 
    public static EntityCollection<SalesOrder> GetSalesOrders(Customer customer)
    {
        if ((customer == null))
        {
            throw new ArgumentNullException("customer");
        }
        return customer.Relationships.GetRelatedCollection<SalesOrder>(CustomerToSalesOrder);
    }
    private static RelationshipNavigation CustomerToSalesOrder = new RelationshipNavigation("NorthwindLib.Customer_Order", "Customer", "SalesOrder", new Navigate(GetRelatedCustomerReference), new Navigate(GetRelatedSalesOrders));
}
/// <summary> 
/// There are no comments for NorthwindLib.Category_Product in the schema. 
/// </summary> 
[global::System.Data.Objects.DataClasses.RelationshipAttribute(Kind = global::System.Data.Objects.DataClasses.RelationshipKind.Association)]
public static class Category_Product
{
    private static IRelatedEnd GetRelatedCategoryReference(IEntity product)
    {
        return GetCategoryReference(((Product)(product)));
    }
    private static IRelatedEnd GetRelatedProducts(IEntity category)
    {
        return GetProducts(((Category)(category)));
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    /// <param name="product">The related End instance.</param> 
    public static Category GetCategory(Product product)
    {
        if ((product == null))
        {
            throw new ArgumentNullException("product");
        }
        return GetCategoryReference(product).Value;
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    /// <param name="product">The source object for the navigation.</param> 
    public static EntityReference<Category> GetCategoryReference(Product product)
    {
        if ((product == null))
        {
            throw new ArgumentNullException("product");
        }
        return product.Relationships.GetRelatedReference<Category>(CategoryToProduct.Reverse);
    }
    /// <summary> 
    /// No Metadata Documentation available. 
    /// </summary> 
    /// <param name="category">The source object for the navigation.</param> 
    public static EntityCollection<Product> GetProducts(Category category)
    {
        if ((category == null))
        {
            throw new ArgumentNullException("category");
        }
        return category.Relationships.GetRelatedCollection<Product>(CategoryToProduct);
    }
    private static RelationshipNavigation CategoryToProduct = new RelationshipNavigation("NorthwindLib.Category_Product", "Category", "Product", new Navigate(GetRelatedCategoryReference), new Navigate(GetRelatedProducts));
}
}
