/*
 * Runs a set of Entity SQL demos against a conceptual model through the EntityClient provider and
 * prints the results to the console. Main calls the demos one after another, and each demo opens
 * and disposes its own EntityConnection, so no state passes between them. Most demos execute an
 * EntityCommand and then read rows from a sequential reader. Each demo ends by printing a dashed
 * separator line.
 */
using System;
using System.Data;
using System.Data.EntityClient;

class Program
{
    /// <summary>
    /// EntityConnection treats "Name=..." as the name of a connection string in the application
    /// configuration, and that entry must supply the model metadata and the store provider.
    /// </summary>
    private const string CONNECTION_STRING = "Name=Northwind";

    static void Main(string[] args)
    {
        SimpleQuery();
        QueryWithParams();
        FetchWholeEntities();
        Inheritance_PolymorphicResultSets();
        Inheritance_FilterByType();
        RelationshipTraversal();
        RegularInnerJoin();
        CrossApply();
        CrossApplyWithAggregate();
        NestedResultSets();
        Aggregate();
    }

    static void SimpleQuery()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // Entity SQL addresses the model rather than the tables: Northwind is the entity
            // container, Categories is an entity set, and c.CategoryName is an entity property.
            var cmd = new EntityCommand(@"SELECT c.CategoryName, c.Description FROM Northwind.Categories AS c ORDER BY c.CategoryName", conn);
            // With SequentialAccess, columns must be read in ascending ordinal order, and reading
            // reader[0] before reader[1] keeps to that.
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}\t{1}", reader[0], reader[1]);
            }
        }
        Separator();
    }

    static void QueryWithParams()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();

            var cmd = new EntityCommand(@"SELECT c.CategoryName, c.Description FROM Northwind.Categories AS c WHERE c.CategoryID = @id", conn);
            // The parameter is added without the @ prefix, while the query refers to it as @id; if
            // no category has id 1, the loop body never runs.
            cmd.Parameters.AddWithValue("id", 1);

            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}\t{1}", reader[0], reader[1]);
            }
        }
        Separator();
    }

    static void FetchWholeEntities()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            var cmd = new EntityCommand(@"SELECT c FROM Northwind.Categories AS c", conn);
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                var r = (System.Data.Common.DbDataRecord)reader["c"];
                Console.WriteLine("{0}\t{1}", r["CategoryName"], r["Description"]);
            }
            reader.Close();

            Console.WriteLine();
            Console.WriteLine("Now without the record wrapper around each entity:");
            // SELECT VALUE returns the entities themselves, so their properties become the
            // reader's own columns and no unwrapping is needed.
            cmd.CommandText = "SELECT VALUE c FROM Northwind.Categories AS c";
            reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}\t{1}", reader["CategoryName"], reader["Description"]);
            }
        }
        Separator();
    }

    static void Inheritance_PolymorphicResultSets()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            var cmd = new EntityCommand(@"SELECT VALUE p FROM Northwind.Products AS p", conn);
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                // Products may hold derived entities, and IExtendedDataRecord exposes each row's
                // actual EDM type; the check compares only the short type name, so UnitsInStock is
                // printed only for DiscontinuedProduct rows.
                var er = (IExtendedDataRecord)reader;
                Console.Write("{0}\t{1}", er["ProductName"], er["UnitPrice"]);
                if (er.DataRecordInfo.RecordType.EdmType.Name == "DiscontinuedProduct")
                    Console.WriteLine("\t{0}", reader["UnitsInStock"]);
                else
                    Console.WriteLine();
            }
        }
        Separator();
    }

    static void Inheritance_FilterByType()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // IS OF keeps only rows of DiscontinuedProduct or a type derived from it, so every row
            // returned carries UnitsInStock and can be read without a type check.
            var cmd = new EntityCommand(@"SELECT VALUE p FROM Northwind.Products AS p WHERE p IS OF (NorthwindLib.DiscontinuedProduct)", conn);
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}\t{1}\t{2}", reader["ProductName"], reader["UnitPrice"], reader["UnitsInStock"]);
            }
        }
        Separator();
    }

    static void RelationshipTraversal()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // NAVIGATE follows the Category_Product association from a product to its category, so
            // only products whose category name equals @name ("Beverages") are returned.
            var cmd = new EntityCommand(@"SELECT VALUE p FROM Northwind.Products AS p WHERE NAVIGATE(p, NorthwindLib.Category_Product).CategoryName = @name", conn);
            cmd.Parameters.AddWithValue("name", "Beverages");
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}", reader["ProductName"]);
            }
        }
        Separator();
    }

    static void CrossApply()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // CROSS APPLY evaluates c.Products once per category, giving one row per category and
            // product pair, and a category with no products yields no rows.
            var cmd = new EntityCommand(@"SELECT c.CategoryName, p.ProductName FROM Northwind.Categories AS c CROSS APPLY c.Products AS p ", conn);
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}\t{1}", reader["CategoryName"], reader["ProductName"]);
            }
        }
        Separator();
    }

    static void CrossApplyWithAggregate()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // Groups the category and product pairs by name and averages UnitPrice with the
            // SqlServer store function; for example, products priced 10 and 20 give aup 15.
            var cmd = new EntityCommand(@"SELECT c.CategoryName, SqlServer.AVG(p.UnitPrice) as aup FROM Northwind.Categories AS c CROSS APPLY c.Products AS p GROUP BY c.CategoryName", conn);
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}\t{1}", reader["CategoryName"], reader["aup"]);
            }
        }
        Separator();
    }

    static void RegularInnerJoin()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // Expresses the Beverages filter with an explicit join on the CategoryID properties
            // instead of navigation.
            var cmd = new EntityCommand(@"SELECT VALUE p FROM Northwind.Products AS p INNER JOIN Northwind.Categories AS c ON p.CategoryID = c.CategoryID WHERE c.CategoryName = @name", conn);
            cmd.Parameters.AddWithValue("name", "Beverages");
        }
        Separator();
    }

    static void NestedResultSets()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // Each row holds the category entity plus a nested collection, and DEREF turns the
            // product references produced by NAVIGATE into full entities.
            var cmd = new EntityCommand(@"SELECT c, (SELECT VALUE DEREF(p) FROM NAVIGATE(c, NorthwindLib.Category_Product) AS p) AS Products FROM Northwind.Categories AS c", conn);
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                var category = (System.Data.Common.DbDataRecord)reader.GetValue(0);
                Console.WriteLine(category["CategoryName"]);
                // GetData returns a nested reader over this category's products, and it is read
                // after column 0 to keep sequential order.
                var products = reader.GetData(1);
                while (products.Read())
                {
                    Console.WriteLine("\t" + products["ProductName"]);
                }
            }
        }
        Separator();
    }

    static void Aggregate()
    {
        using (var conn = new EntityConnection(CONNECTION_STRING))
        {
            conn.Open();
            // Groups products by their navigated category name, and COUNT(1) gives the number of
            // products in each group; for example, three Beverages products print "Beverages 3".
            var cmd = new EntityCommand(@"SELECT Name, SqlServer.COUNT(1) AS Count FROM Northwind.Products AS p GROUP BY NAVIGATE(p, NorthwindLib.Category_Product).CategoryName AS Name", conn);
            var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                Console.WriteLine("{0}\t{1}", reader[0], reader[1]);
            }
        }
        Separator();
    }

    /// <summary>
    /// Prints the line that marks the end of each demo's output.
    /// </summary>
    static void Separator() { Console.WriteLine("------------------------------------------------"); }
}
