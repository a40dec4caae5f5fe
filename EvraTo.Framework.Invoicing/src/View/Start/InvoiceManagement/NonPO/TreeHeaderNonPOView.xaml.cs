/*
 * A WPF user control's code-behind whose constructor does nothing but build the visual tree from
 * its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.DragDrop;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO
{
    /// <summary>
    /// Interaction logic for TreeHeaderNonPOView.xaml
    /// </summary>
    public partial class TreeHeaderNonPOView : UserControl
    {
        public TreeHeaderNonPOView()
        {
            // Named elements from the markup are unset until this call completes.
            this.InitializeComponent();
        }
    }
}
