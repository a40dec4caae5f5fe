/*
 * Backs a WPF user control whose constructor does nothing beyond loading the matching XAML markup
 * into the instance.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews
{
    /// <summary>
    /// Interaction logic for ReportMaintainerEditNavigationView.xaml
    /// </summary>
    public partial class ReportMaintainerEditNavigationView : UserControl
    {
        public ReportMaintainerEditNavigationView()
        {
            // This call builds the element tree declared in XAML; touching named elements before
            // it would find them unset.
            InitializeComponent();
        }
    }
}
