/*
 * Runs the built ObjectServicesWalkthrough program and compares its output piece by piece, then
 * uses the Northwind model classes directly. Those direct tests cover property setters that refuse
 * values, loading a customer–order link from either end, and a null product given to
 * Category_Product.GetCategory.
 */
using System;
using System.Linq;
using NorthwindLib;
using Xunit;

namespace Tests
{
    public class ObjectServicesWalkthroughTests
    {
        const string Beverages = "Chai\nChang\nGuarana Fantastica\nCote de Blaye\nChartreuse verte\nIpoh Coffee\n";

        [Fact]
        public void RunsItsNineStepsOnTheShippedData()
        {
            string[] steps = Programs.Steps(Programs.Run(Programs.OutputOf("ObjectServicesWalkthrough"), "ObjectServicesWalkthrough.exe"));

            // Thirteen pieces mean twelve separator lines in the output.
            Assert.Equal(13, steps.Length);
            Assert.StartsWith("Beverages\tSoft drinks, coffees, teas, beers, and ales\nCondiments\t", steps[0]);
            // The first two pieces must match exactly, character for character.
            Assert.Equal(steps[0], steps[1]);
            Assert.Equal("Beverages\tSoft drinks, coffees, teas, beers, and ales\n", steps[2]);
            Assert.StartsWith("Chai\t18.0000\nChang\t19.0000\n", steps[3]);
            Assert.Contains("\nMishi Kobe Niku\t97.0000\t29\n", steps[3]);
            Assert.Contains("[Not discontinued]\tChai\t18.0000\n", steps[4]);
            Assert.Contains("[Discontinued, remaining stock: 29]\tMishi Kobe Niku\t97.0000\n", steps[4]);
            Assert.Equal("Chef Anton's Gumbo Mix\t21.3500\t0\nMishi Kobe Niku\t97.0000\t29\nAlice Mutton\t39.0000\t0\nGuarana Fantastica\t4.5000\t20\n", steps[5]);
            Assert.Equal(Beverages, steps[6]);
            // Replace puts a category line after each name, so the expected text begins
            // "Chai\n\tCategory: Beverages\nChang\n".
            Assert.Equal(Beverages.Replace("\n", "\n\tCategory: Beverages\n"), steps[7]);
            // TrimEnd drops the last newline so that Replace indents only between names, and the
            // final "\n" is added back; the expected text is "Beverages (...)\n\tChai\n\tChang ...
            // \tIpoh Coffee\n".
            Assert.Equal("Beverages (Soft drinks, coffees, teas, beers, and ales)\n\t" + Beverages.TrimEnd('\n').Replace("\n", "\n\t") + "\n", steps[8]);
            Assert.Equal("Cote de Blaye\t263.5000\nIpoh Coffee\t46.0000\n", steps[9]);
            Assert.Equal("New product created, ProductID: 44\n", steps[10]);
            Assert.Equal("Update conflict successfully detected\n", steps[11]);
        }

        [Fact]
        public void SetValidValueRefusesWhatTheDesignerForbids()
        {
            Assert.ThrowsAny<Exception>(() => new Category { CategoryName = null });
            // The string is sixteen characters long, which the setter must refuse just as it
            // refuses null.
            Assert.ThrowsAny<Exception>(() => new Category { CategoryName = "Sixteen letters!" });
        }

        [Fact]
        public void CustomerOrderLoadsFromBothEnds()
        {
            // The connection string names the model and data files by relative path, so they are
            // found from the test process's current directory.
            using (var db = new Northwind("metadata=Northwind.csdl;provider connection string=\"Data Source=Northwind.xml\""))
            {
                SalesOrder order = db.CreateQuery<SalesOrder>("SELECT VALUE o FROM SalesOrders AS o WHERE o.OrderID = 10355").First();
                order.CustomerReference.Load();
                Assert.Equal("AROUT", order.Customer.CustomerID);

                Customer customer = db.CreateQuery<Customer>("SELECT VALUE c FROM Customers AS c WHERE c.CustomerID = 'ALFKI'").First();
                customer.SalesOrders.Load();
                // The two order numbers are expected in this order, which is the order the rows
                // come back in.
                Assert.Equal(new[] { 10643, 10692 }, customer.SalesOrders.Select(o => o.OrderID));
            }
        }

        [Fact]
        public void CategoryOfNoProductIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => Category_Product.GetCategory(null));
        }
    }
}
