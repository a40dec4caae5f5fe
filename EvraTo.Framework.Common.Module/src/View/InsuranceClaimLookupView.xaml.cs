/*
 * Code-behind that loads the XAML for the insurance claim lookup and sets its data context.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for InsuranceClaimLookupView.xaml
    /// </summary>
    public partial class InsuranceClaimLookupView : UserControl
    {
        public InsuranceClaimLookupView()
        {
            InitializeComponent();
            // Bindings declared in the XAML resolve against whatever the view model's static
            // Instance returns.
            DataContext = InsuranceClaimLookupViewModel.Instance;
        }
    }
}
