/*
 * Code-behind for a WPF user control defined by its XAML markup, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews.ReportAddEditViews
{
    /// <summary>
    /// Interaction logic for AddReportGroupView.xaml
    /// </summary>
    public partial class AddReportGroupView : UserControl
    {
        public AddReportGroupView()
        {
            // Loads the XAML and creates the elements it declares.
            InitializeComponent();
        }
    }
}
