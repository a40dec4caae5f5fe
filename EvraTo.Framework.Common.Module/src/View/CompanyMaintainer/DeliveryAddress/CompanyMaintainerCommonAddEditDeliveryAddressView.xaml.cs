/*
 * WPF code-behind for a user control; everything it displays and binds is declared in the XAML
 * that InitializeComponent loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.DeliveryAddress
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAddEditDeliveryAddressView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAddEditDeliveryAddressView : UserControl
    {
        public CompanyMaintainerCommonAddEditDeliveryAddressView()
        {
            this.InitializeComponent();
        }
    }
}
