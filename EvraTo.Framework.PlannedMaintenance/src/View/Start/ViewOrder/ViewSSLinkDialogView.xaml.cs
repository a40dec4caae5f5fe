/*
 * Code-behind for a WPF control showing an order number and title in two text boxes, each paired
 * with a copy item enabled only when that box has selected text.
 */
using System.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewSSLinkDialogView.xaml
    /// </summary>
    public partial class ViewSSLinkDialogView : UserControl
    {
        public ViewSSLinkDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An empty SelectedText disables the number's copy item; any selection enables it.
        /// </summary>
        private void TextBoxOrderNumberOpened(object sender, RoutedEventArgs args)
        {
            if (this.TextBoxOrderNumber.SelectedText == "")
                this.OrderNumberItemCopy.IsEnabled = false;
            else
                this.OrderNumberItemCopy.IsEnabled = true;
        }
        private void TextBoxOrderTitleOpened(object sender, RoutedEventArgs args)
        {
            if (this.TextBoxOrderTitle.SelectedText == "")
                this.OrderTitleItemCopy.IsEnabled = false;
            else
                this.OrderTitleItemCopy.IsEnabled = true;
        }

        /// <summary>
        /// TextBox.Copy places the current selection on the clipboard, the same selection the
        /// enable check tested.
        /// </summary>
        private void ClickCopyNumber(object sender, RoutedEventArgs args)
        {
            this.TextBoxOrderNumber.Copy();
        }
        private void ClickCopyTitle(object sender, RoutedEventArgs args)
        {
            this.TextBoxOrderTitle.Copy();
        }
    }
}
