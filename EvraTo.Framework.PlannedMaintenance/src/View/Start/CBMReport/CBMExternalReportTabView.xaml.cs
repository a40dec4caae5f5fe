/*
 * Code-behind for a WPF user control that only loads the layout declared in its XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CBMReport
{
    /// <summary>
    /// Interaction logic for CBMExternalReportTabView.xaml
    /// </summary>
    public partial class CbmExternalReportTabView : UserControl
    {
        public CbmExternalReportTabView()
        {
            InitializeComponent();
        }
    }
}
