/*
 * Runs the built ProcedureProj program to check its before and after listings, then runs a copy
 * whose data file has been changed so that an insert collides with an existing id.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class ProcedureProjTests
    {
        const string Before = "Before...\n1\tSmith\tJohn\t35\n2\tJones\tMary\t41\n";

        [Fact]
        public void DeletesUpdatesAndInsertsInOneScope()
        {
            string output = Programs.Run(Programs.OutputOf("ProcedureProj"), "ProcedureProj.exe");

            // Against the first listing, row 1 is gone, row 2's last field goes from 41 to 89, and
            // a row with id 3 appears.
            Assert.Equal(Before + "4\tBrown\tAnn\t29\nAfter...\n2\tJones\tMary\t89\n4\tBrown\tAnn\t29\n3\tJacobs\tFred\t42\n", output);
        }

        [Fact]
        public void RefusesToAddAnIdThatIsTaken()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Programs.OutputOf("ProcedureProj")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            string data = Path.Combine(folder, "peopleModel.xml");
            // Renaming id 4 to 3 in the copied data makes the later insert of id 3 clash, so the
            // program must stop before printing "After..." and show the refusal naming key 3.
            File.WriteAllText(data, File.ReadAllText(data).Replace("id=\"4\"", "id=\"3\""));

            string output = Programs.Run(folder, "ProcedureProj.exe");

            Assert.StartsWith(Before + "3\tBrown\tAnn\t29\n", output);
            Assert.Contains("key 3", output);
            Assert.DoesNotContain("After...", output);
            Directory.Delete(folder, true);
        }
    }
}
