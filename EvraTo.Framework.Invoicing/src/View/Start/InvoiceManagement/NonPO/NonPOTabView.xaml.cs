/*
 * A WPF user control's code-behind whose constructor does nothing but build the visual tree
 * declared in the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

using EvraTo.Framework.Resource;

using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO
{
    /// <summary>
    /// Interaction logic for NonPOTabView.xaml
    /// </summary>
    public partial class NonPOTabView : UserControl
    {
        public NonPOTabView()
        {
            // Builds the tree from the markup; any named elements from the markup are unset until
            // this call returns.
            this.InitializeComponent();
        }
    }
}
