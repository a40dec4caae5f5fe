/*
 * User control built purely from XAML; the generated InitializeComponent call is the constructor's
 * only work.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for VesselInspectionListReportView.xaml
    /// </summary>
    public partial class VesselInspectionListReportView : UserControl
    {
        public VesselInspectionListReportView()
        {
            // Without this call the control would stay empty, since nothing else creates its
            // content.
            InitializeComponent();
        }
    }
}
