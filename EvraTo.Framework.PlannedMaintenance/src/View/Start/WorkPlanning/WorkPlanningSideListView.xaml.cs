/*
 * WPF user control with no logic of its own; the constructor only builds the visual tree declared
 * in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    public partial class WorkPlanningSideListView : UserControl
    {
        public WorkPlanningSideListView()
        {
            this.InitializeComponent();
        }
    }
}
