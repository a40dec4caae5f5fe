/*
 * Code-behind for the marine project lookup control: it loads the XAML layout and assigns the data
 * context.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MarineProjectLookupView.xaml
    /// </summary>

    public partial class MarineProjectLookupView : UserControl
    {
        public MarineProjectLookupView()
        {
            InitializeComponent();
            // Bindings in the XAML read their values from the object returned by
            // MarineProjectLookupViewModel.Instance.
            DataContext = MarineProjectLookupViewModel.Instance;
        }
    }
}
