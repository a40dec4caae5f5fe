/*
 * Code-behind for a user control whose constructor only loads its XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Interaction logic for HdmAuditLogsTabView.xaml
    /// </summary>
    public partial class HdmAuditLogsTabView : UserControl
    {
        public HdmAuditLogsTabView()
        {
            // Without this call the control displays nothing.
            this.InitializeComponent();
        }
    }
}
