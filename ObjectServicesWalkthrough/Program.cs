/*
 * Runs a fixed sequence of Entity SQL demonstrations against the Northwind object context,
 * printing results to the console with a separator line after each step. Each method creates its
 * own Northwind contexts in using blocks and runs queries through CreateQuery, either
 * materializing entities or returning plain data records. Early steps read, project, parameterize
 * and filter by entity type. Later steps walk relationships and load related entities explicitly.
 * The last two write to the database: one inserts and then deletes a product, and one creates a
 * category, provokes a concurrency conflict on it and deletes it again.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Objects;
using System.Data.EntityClient;
using System.Data.Common;
using System.Collections.Generic;
using NorthwindLib;

class Program
{
    static void Main(string[] args)
    {
        SimpleQuery();
        Projection();
        QueryWithParams();

        Inheritance_PolymorphicResultSets();
        Inheritance_FilterByType();

        RelationshipTraversal();
        LazyLoadingRelatedEntities();

        UpdatesAndFixUps();

        OptimisticConcurrency();
    }

    static void SimpleQuery()
    {
        const string eSQL = "SELECT VALUE c FROM Categories AS c ORDER BY c.CategoryName";

        using (var db = new Northwind())
        {
            ObjectQuery<Category> categories = db.CreateQuery<Category>(eSQL);

            foreach (Category c in categories)
                Console.WriteLine("{0}\t{1}", c.CategoryName, c.Description);
        }

        Separator();
    }

    static void Projection()
    {
        const string eSQL = "SELECT c.CategoryName, c.Description FROM Categories AS c ORDER BY c.CategoryName";

        using (var db = new Northwind())
        {
            // Without VALUE the SELECT yields rows rather than Category entities, so results are
            // read as DbDataRecord and columns are accessed by name.
            ObjectQuery<DbDataRecord> categories = db.CreateQuery<DbDataRecord>(eSQL);

            foreach (DbDataRecord c in categories)
                Console.WriteLine("{0}\t{1}", c["CategoryName"], c["Description"]);
        }

        Separator();
    }

    static void QueryWithParams()
    {
        const string eSQL = "SELECT VALUE c FROM Categories AS c WHERE c.CategoryID = @id";

        using (var db = new Northwind())
        {
            // The @id in the text binds to the ObjectParameter named "id", which is given without
            // the @ prefix.
            ObjectQuery<Category> categories = db.CreateQuery<Category>(eSQL, new ObjectParameter("id", 1));

            foreach (Category c in categories)
                Console.WriteLine("{0}\t{1}", c.CategoryName, c.Description);
        }

        Separator();
    }

    static void Inheritance_PolymorphicResultSets()
    {
        const string eSQL = "SELECT VALUE p FROM Products AS p";

        using (var db = new Northwind())
        {
            ObjectQuery<Product> products = db.CreateQuery<Product>(eSQL);

            foreach (Product p in products)
            {
                Console.Write("{0}\t{1}", p.ProductName, p.UnitPrice);

                // Rows of the subtype come back as DiscontinuedProduct objects, so the type check
                // picks them out to print the extra UnitsInStock column.
                if (p is DiscontinuedProduct)
                    Console.WriteLine("\t{0}", ((DiscontinuedProduct)p).UnitsInStock);
                else
                    Console.WriteLine();
            }

            Separator();

            // Enumerating the same ObjectQuery again runs the query again.
            foreach (Product p in products)
                Console.WriteLine("{0}\t{1}\t{2}", p.GetStockInfo(), p.ProductName, p.UnitPrice);
        }

        Separator();
    }

    static void Inheritance_FilterByType()
    {
        const string eSQL = "SELECT VALUE p FROM Products AS p WHERE p IS OF (NorthwindLib.DiscontinuedProduct)";

        using (var db = new Northwind())
        {
            ObjectQuery<Product> products = db.CreateQuery<Product>(eSQL);

            // The foreach casts every element to DiscontinuedProduct, and the IS OF filter is what
            // keeps that cast from failing on a plain Product.
            foreach (DiscontinuedProduct p in products)
                Console.WriteLine("{0}\t{1}\t{2}", p.ProductName, p.UnitPrice, p.UnitsInStock);
        }

        Separator();
    }

    static void RelationshipTraversal()
    {
        // The navigation p.Category.CategoryName is resolved inside the query, so categories are
        // filtered by the store without being loaded.
        const string eSQL = "SELECT VALUE p FROM Products AS p WHERE p.Category.CategoryName = @name";

        using (var db = new Northwind())
        {
            ObjectQuery<Product> products = db.CreateQuery<Product>(eSQL, new ObjectParameter("name", "Beverages"));

            foreach (Product p in products)
                Console.WriteLine(p.ProductName);
        }

        Separator();
    }

    static void LazyLoadingRelatedEntities()
    {
        const string productByCategoryNameSQL = "SELECT VALUE p FROM Products AS p WHERE p.Category.CategoryName = @name";

        const string categoryByIdSQL = "SELECT VALUE c FROM Categories AS c WHERE c.CategoryID = @id";

        using (var db = new Northwind())
        {
            ObjectQuery<Product> products = db.CreateQuery<Product>(productByCategoryNameSQL, new ObjectParameter("name", "Beverages"));

            foreach (Product p in products)
            {
                Console.WriteLine(p.ProductName);
                // The related category is not fetched with the product, so Load runs a query for
                // each product before p.Category is read.
                p.CategoryReference.Load();

                Console.WriteLine("\tCategory: {0}", p.Category.CategoryName);
            }

            Separator();

            // First() runs the query and throws if no category has ID 1.
            Category c = db.CreateQuery<Category>(categoryByIdSQL, new ObjectParameter("id", 1)).First();

            Console.WriteLine("{0} ({1})", c.CategoryName, c.Description);
            // The Products collection stays empty until Load fills it from the store.
            c.Products.Load();
            
            foreach (Product p in c.Products)
                Console.WriteLine("\t" + p.ProductName);

            Separator();

            // Source gives a query over the related products, so the filter runs in the store; for
            // example a product at 21 is returned and one at 18 is not.
            ObjectQuery<Product> filteredProducts = c.Products.Source.Where("it.UnitPrice > 20");

            foreach (Product p in filteredProducts)
                Console.WriteLine("{0}\t{1}", p.ProductName, p.UnitPrice);
        }

        Separator();
    }

    static void UpdatesAndFixUps()
    {
        int pid;

        using (var db = new Northwind())
        {
            const string categoryByIdSQL = "SELECT VALUE c FROM Categories AS c WHERE c.CategoryID = @id";

            Category c = db.CreateQuery<Category>(categoryByIdSQL, new ObjectParameter("id", 1)).First();

            var p = new Product() { ProductName = "ADO.NET Branded Cola :)", UnitPrice = 1.99M };
            // Linking the new product to a category the context already tracks brings the product
            // into the context, so SaveChanges inserts it without an AddObject call.
            p.Category = c;
            
            db.SaveChanges();

            Console.WriteLine("New product created, ProductID: " + p.ProductID);
            // The ID is carried out of this context so that a fresh context can fetch the same
            // row.
            pid = p.ProductID;
        }

        using (var db = new Northwind())
        {
            // GetObjectByKey throws if no product with this ID exists.
            var p = (Product)db.GetObjectByKey(db.CreateKey(typeof(Product), new KeyValuePair<string, object>("ProductID", pid)));
            p.CategoryReference.Load();
            
            // Delete product and perform fixups on category (we have to load it)
            db.DeleteObject(p);
            db.SaveChanges();
        }

        Separator();
    }

    static void OptimisticConcurrency()
    {
        int cid;

        using (var db = new Northwind())
        {
            Category c = new Category() { CategoryName = "SampleCateg", Description = "This is an example" };
            db.AddObject(c);
            db.SaveChanges();

            cid = c.CategoryID;
        }

        using (var db1 = new Northwind())
        using (var db2 = new Northwind())
        {
            const string categoryByIdSQL = "SELECT VALUE c FROM Categories AS c WHERE c.CategoryID = @id";

            // Each context holds its own copy of the same category row.
            Category c1 = db1.CreateQuery<Category>(categoryByIdSQL, new ObjectParameter("id", cid)).First();
            Category c2 = db2.CreateQuery<Category>(categoryByIdSQL, new ObjectParameter("id", cid)).First();

            c1.CategoryName = "from db1";
            c2.CategoryName = "from db2";

            // db2 saves first and changes the row, so db1's save afterwards is expected to fail
            // with OptimisticConcurrencyException.
            db2.SaveChanges();

            bool updateConflict = false;
            try
            {
                db1.SaveChanges();
            }
            catch (OptimisticConcurrencyException)
            {
                updateConflict = true;
                Console.WriteLine("Update conflict successfully detected");
            }

            // A missing conflict is treated as a failure and stops the run.
            if (!updateConflict)
                throw new Exception("Didn't catch update conflict");

            // Clean up: delete the sample category through the db2 context
            db2.DeleteObject(c2);
            // The delete goes through db2, whose copy holds the saved values; db1's rejected
            // change is discarded when its context is disposed.
            db2.SaveChanges();
        }

        Separator();
    }

    static void Separator()
    {
        Console.WriteLine("------------------------------------------------");
    }
}
