/*
 * Code-behind for a WPF user control; all of its content lives in XAML, loaded by the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CBMReport
{
    /// <summary>
    /// Interaction logic for CBMExternalReportView.xaml
    /// </summary>
    public partial class CbmExternalReportView : UserControl
    {
        public CbmExternalReportView()
        {
            InitializeComponent();
        }
    }
}
