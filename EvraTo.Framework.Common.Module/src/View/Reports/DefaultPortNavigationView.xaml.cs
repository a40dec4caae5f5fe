/*
 * Code-behind for the default-port navigation view. The constructor loads the XAML, binds the
 * passed view model and sets the view language from the thread culture. It shows the two lookup
 * columns only under a debugger and preselects two radio buttons.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for DefaultPortNavigationView.xaml
    /// </summary>
    public partial class DefaultPortNavigationView : UserControl
    {
        public DefaultPortNavigationView(EvraTo.Framework.Common.Module.ViewModel.Reports.DefaultPortNavigationViewModel defaultPortNavigationModelView)
        {
            InitializeComponent();
            base.DataContext = defaultPortNavigationModelView;
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(
                System.Threading.Thread.CurrentThread.CurrentCulture.ToString());


            // Both lookup columns are visible only when a debugger is attached and collapsed in
            // normal runs.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                GridViewDataColumnForLookupCountry.Visibility = Visibility.Visible;
                GridViewDataColumnForLookupPort.Visibility = Visibility.Visible;
            }
            else
            {
                GridViewDataColumnForLookupCountry.Visibility = Visibility.Collapsed;
                GridViewDataColumnForLookupPort.Visibility = Visibility.Collapsed;
            }
            
            // Both radio buttons are checked on every construction, giving fixed initial
            // selections.
            RadioButtonPort.IsChecked = true;
            RadioButtonPrimary.IsChecked = true;
        }
    }
}
