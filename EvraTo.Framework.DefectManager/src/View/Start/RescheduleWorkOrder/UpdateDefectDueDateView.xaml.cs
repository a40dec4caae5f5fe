/*
 * A WPF user control with no own logic; its constructor just loads the layout from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for UpdateDefectDueDateView.xaml
    /// </summary>
    public partial class UpdateDefectDueDateView : UserControl
    {
        public UpdateDefectDueDateView()
        {
            // This builds the element tree from the XAML so the control has content to show.
            InitializeComponent();
        }
    }
}
