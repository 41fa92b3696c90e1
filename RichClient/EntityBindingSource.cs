/*
 * Binding source whose AllowRemove always reports false, whatever list it binds.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq.Expressions;
namespace RichClient {
    class EntityBindingSource : BindingSource {

        public EntityBindingSource(IContainer container) : base(container) { }
        /// <summary>
        /// Ignores whether the underlying list supports removal.
        /// </summary>
        public override bool AllowRemove { get { return false; } }
    }
}
