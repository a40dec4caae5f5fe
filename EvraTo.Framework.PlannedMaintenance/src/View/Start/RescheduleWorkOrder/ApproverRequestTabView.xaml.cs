/*
 * WPF user control whose code-behind only loads its XAML, so any behaviour lives in the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for ApproverRequestTabView.xaml
    /// </summary>
    public partial class ApproverRequestTabView : UserControl
    {
        public ApproverRequestTabView()
        {
            // Must run before the control's named elements can be used.
            InitializeComponent();
        }
    }
}
