/*
 * Code-behind for a WPF user control whose constructor only builds the content declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for JobDescriptionTabView.xaml
    /// </summary>
    public partial class JobDescriptionTabView : UserControl
    {
        public JobDescriptionTabView()
        {
            InitializeComponent();
        }
    }
}
