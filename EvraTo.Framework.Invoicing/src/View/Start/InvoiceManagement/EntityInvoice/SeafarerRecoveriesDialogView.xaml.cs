/*
 * Code-behind for a dialog view user control that adds no behavior; its constructor only loads the
 * layout defined in the matching XAML.
 */
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Interaction logic for SeafarerRecoveriesDialogView.xaml
    /// </summary>
    public partial class SeafarerRecoveriesDialogView : System.Windows.Controls.UserControl
    {
        public SeafarerRecoveriesDialogView()
        {
            this.InitializeComponent();
        }
    }
}
