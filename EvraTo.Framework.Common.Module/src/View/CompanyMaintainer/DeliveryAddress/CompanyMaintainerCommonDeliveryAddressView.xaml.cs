/*
 * Code-behind for a WPF user control whose code only constructs it; its visuals and bindings are
 * declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.DeliveryAddress
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonDeliveryAddressView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonDeliveryAddressView : UserControl
    {
        public CompanyMaintainerCommonDeliveryAddressView()
        {
            // Loads that XAML into this instance.
            this.InitializeComponent();
        }
    }
}
