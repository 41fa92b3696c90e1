/*
 * Checks that a grid bound through EntityBindingSource offers no row deletion, even though the
 * list under it allows removal.
 */
using System.ComponentModel;
using System.Windows.Forms;
using RichClient;
using Xunit;

namespace Tests
{
    public class RichClientTests
    {
        [Fact]
        public void GridBoundThroughEntityBindingSourceRefusesDeletes()
        {
            using (var components = new Container())
            using (var form = new Form())
            {
                var list = new BindingList<string> { "Beverages" };
                var grid = new DataGridView { DataSource = new EntityBindingSource(components) { DataSource = list } };
                form.Controls.Add(grid);

                Assert.True(((IBindingList)list).AllowRemove);
                // The list allows removal, so it must be EntityBindingSource that keeps the grid
                // from deleting rows.
                Assert.False(grid.AllowUserToDeleteRows);
            }
        }
    }
}
