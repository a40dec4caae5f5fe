/*
 * Code-behind whose single job is to instantiate the visual tree declared in the matching XAML
 * file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for VesselOrderStatusReportView.xaml
    /// </summary>
    public partial class VesselOrderStatusReportView : UserControl
    {
        public VesselOrderStatusReportView()
        {
            InitializeComponent();
        }
    }
}
