/*
 * Code-behind for a XAML view whose whole visual content comes from its markup.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAddEditContractsView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAddEditContractsView
    {
        public CompanyMaintainerCommonAddEditContractsView()
        {
            // Parses the markup, creating the elements and wiring any declared event handlers.
            InitializeComponent();
        }
    }
}
