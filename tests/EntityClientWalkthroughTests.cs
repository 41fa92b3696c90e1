/*
 * Runs the built EntityClientWalkthrough program and checks its printed output one piece at a
 * time, where a piece is the text between two dashed separator lines as cut by Programs.Steps.
 */
using Xunit;

namespace Tests
{
    public class EntityClientWalkthroughTests
    {
        [Fact]
        public void RunsItsElevenStepsOnTheShippedData()
        {
            string[] steps = Programs.Steps(Programs.Run(Programs.OutputOf("EntityClientWalkthrough"), "EntityClientWalkthrough.exe"));

            // Splitting gives one piece more than there are separator lines, so twelve pieces mean
            // the output held eleven separators.
            Assert.Equal(12, steps.Length);
            Assert.StartsWith("Beverages\tSoft drinks, coffees, teas, beers, and ales\nCondiments\t", steps[0]);
            Assert.Contains("Meat/Poultry\tPrepared meats\nProduce\t\nSeafood\t", steps[0]);
            Assert.Equal("Beverages\tSoft drinks, coffees, teas, beers, and ales\n", steps[1]);
            Assert.Contains("\nNow without the record wrapper around each entity:\nBeverages\t", steps[2]);
            // Prices are expected with four decimal places, as in 18.0000, so a change in how the
            // program formats them fails these checks.
            Assert.StartsWith("Chai\t18.0000\nChang\t19.0000\n", steps[3]);
            Assert.Contains("\nChef Anton's Gumbo Mix\t21.3500\t0\n", steps[3]);
            Assert.Equal("Chef Anton's Gumbo Mix\t21.3500\t0\nMishi Kobe Niku\t97.0000\t29\nAlice Mutton\t39.0000\t0\nGuarana Fantastica\t4.5000\t20\n", steps[4]);
            Assert.Equal("Chai\nChang\nGuarana Fantastica\nCote de Blaye\nChartreuse verte\nIpoh Coffee\n", steps[5]);
            // An empty piece means two separator lines were printed with nothing between them.
            Assert.Equal("", steps[6]);
            Assert.Contains("Beverages\tIpoh Coffee\nCondiments\tAniseed Syrup\n", steps[7]);
            Assert.DoesNotContain("Produce", steps[7]);
            Assert.StartsWith("Beverages\t61.5000\n", steps[8]);
            Assert.Contains("\nMeat/Poultry\t68.0000\n", steps[8]);
            Assert.Contains("Condiments\n\tAniseed Syrup\n\tChef Anton's Cajun Seasoning\n\tChef Anton's Gumbo Mix\nConfections\n", steps[9]);
            Assert.Contains("\nProduce\nSeafood\n\tIkura\n", steps[9]);
            Assert.StartsWith("Beverages\t6\nCondiments\t3\nMeat/Poultry\t2\n", steps[10]);
        }
    }
}
