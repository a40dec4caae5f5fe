/*
 * Code-behind for a XAML view whose content, layout and bindings come from its paired markup.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAddEditServiceView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAddEditServiceView
    {
      
        public CompanyMaintainerCommonAddEditServiceView()
        {
            // Loads the markup and assigns named fields before anything else touches them.
            InitializeComponent();
        }
    }
}
