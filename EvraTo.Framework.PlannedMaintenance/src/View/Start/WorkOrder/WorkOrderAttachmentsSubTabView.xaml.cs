/*
 * Code-behind for a WPF user control whose whole behavior comes from its XAML; the constructor
 * only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for WorkOrderAttachmentsSubTabView.xaml
    /// </summary>
    public partial class WorkOrderAttachmentsSubTabView : UserControl
    {
        public WorkOrderAttachmentsSubTabView()
        {
            InitializeComponent();
        }
    }
}
