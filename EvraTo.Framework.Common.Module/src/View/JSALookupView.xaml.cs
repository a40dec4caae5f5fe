/*
 * Code-behind for the JSA lookup control: it loads its XAML and sets the data context.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for JSALookupView.xaml
    /// </summary>
    public partial class JSALookupView : UserControl
    {
        public JSALookupView()
        {
            InitializeComponent();
            // The XAML bindings read from the object returned by JSALookupViewModel.Instance.
            DataContext = JSALookupViewModel.Instance;
        }
    }
}
