/*
 * Code-behind for a XAML view; all elements and layout are declared in its markup.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAddEditCurrenciesView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAddEditCurrenciesView
    {
        public CompanyMaintainerCommonAddEditCurrenciesView()
        {
            // Builds the element tree; named elements are unavailable until this runs.
            InitializeComponent();
        }
    }
}
