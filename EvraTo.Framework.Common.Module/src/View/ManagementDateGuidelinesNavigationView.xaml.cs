/*
 * Code-behind for the management date guidelines navigation control: it loads its XAML and sets
 * the data context.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for ManagementDateGuidelinesNavigationView.xaml
    /// </summary>
    public partial class ManagementDateGuidelinesNavigationView : UserControl
    {
        public ManagementDateGuidelinesNavigationView()
        {
            InitializeComponent();
            // The bindings resolve against ManagementDateGuidelinesNavigationViewModel.Instance,
            // which is taken from the Vessel view model namespace.
            DataContext = ManagementDateGuidelinesNavigationViewModel.Instance;
        }
    }
}
