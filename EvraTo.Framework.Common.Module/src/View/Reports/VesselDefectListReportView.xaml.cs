/*
 * Creates the user control from its markup. No DataContext is assigned here, so its bindings use
 * one set elsewhere or inherited.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for VesselDefectListReportView.xaml
    /// </summary>
    public partial class VesselDefectListReportView : UserControl
    {
        public VesselDefectListReportView()
        {
            InitializeComponent();
        }
    }
}
