using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CompanyLookupView.xaml
    /// </summary>
    public partial class CompanyLookupView : UserControl
    {
        public CompanyLookupView()
        {
            // Builds the company search filters, company grid and select/cancel buttons from XAML.
            InitializeComponent();
        }
    }
}
