/*
 * Holds the code-behind of a WPF user control that adds no behaviour besides loading its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews
{
    /// <summary>
    /// Interaction logic for ReportMaintainerMapParametersView.xaml
    /// </summary>
    public partial class ReportMaintainerMapParametersView : UserControl
    {
        public ReportMaintainerMapParametersView()
        {
            // InitializeComponent loads the XAML, so it must run before any code uses the
            // control's named elements.
            InitializeComponent();
        }
    }
}
