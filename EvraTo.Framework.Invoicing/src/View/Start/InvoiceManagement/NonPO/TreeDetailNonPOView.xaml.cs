/*
 * A WPF user control's code-behind whose constructor does nothing but build the visual tree
 * declared in the paired XAML markup, so its layout and bindings are in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq.Expressions;
using System.Windows.Threading;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO
{
    /// <summary>
    /// Interaction logic for TreeDetailNonPOView.xaml
    /// </summary>
    public partial class TreeDetailNonPOView : UserControl
    {
        public TreeDetailNonPOView()
        {
            // Loads the markup and connects its named elements to this instance; anything that
            // reads those elements must run after this call.
            this.InitializeComponent();
        }
    }
}
