/*
 * Code-behind for the maker lookup control: it loads the XAML and binds it to its view model.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MakerLookupView.xaml
    /// </summary>
    public partial class MakerLookupView : UserControl
    {
        public MakerLookupView()
        {
            InitializeComponent();
            // XAML bindings resolve against the object returned by the MakerLookupViewModel's
            // static Instance member.
            DataContext = MakerLookupViewModel.Instance;
        }
    }
}
