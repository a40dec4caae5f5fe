/*
 * A WPF user control whose layout and behavior are defined entirely in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityInvoiceDetailTabView.xaml
    /// </summary>
    public partial class EntityInvoiceDetailTabView : UserControl
    {
        public EntityInvoiceDetailTabView()
        {
            // Builds the control's visual tree from its XAML, so it must run before anything
            // touches its named elements.
            this.InitializeComponent();
        }
    }
}
