/*
 * Code-behind for the maintainer component lookup: it builds the control from XAML and then
 * assigns its data context.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MaintainerComponentLookupView.xaml
    /// </summary>
    public partial class MaintainerComponentLookupView : UserControl
    {
        public MaintainerComponentLookupView()
        {
            InitializeComponent();
            // DataContext is set after InitializeComponent, so the bindings built from the XAML
            // resolve against this view model's Instance.
            DataContext = MaintainerComponentLookupViewModel.Instance;
        }
    }
}
