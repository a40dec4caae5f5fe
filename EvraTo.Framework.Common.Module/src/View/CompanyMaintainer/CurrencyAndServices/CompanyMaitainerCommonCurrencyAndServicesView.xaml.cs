/*
 * Code-behind for a XAML view; the constructor only loads the markup that defines its content.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for CompanyMaitainerCommonCurrencyAndServicesView.xaml
    /// </summary>
    public partial class CompanyMaitainerCommonCurrencyAndServicesView
    {
       

        public CompanyMaitainerCommonCurrencyAndServicesView()
        {
            // Creates the elements declared in markup; named fields are null before this call.
            InitializeComponent();
           
        }
    }
}
