/*
 * Shows the Northwind categories in a grid that fills a plain window, bound through an
 * EntityBindingSource created with a component container, until the window closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NorthwindLib;

namespace RichClient {
    static class Program {
        [STAThread]
        static void Main() {
            // These are disposed in reverse order, form first and container last, once
            // Application.Run returns.
            using (var components = new Container())
            using (var db = new Northwind())
            using (var form = new Form()) {
                var categories = new EntityBindingSource(components);
                categories.DataSource = db.Categories;
                form.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = categories });
                Application.Run(form);
            }
        }
    }
}
