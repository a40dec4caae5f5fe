/*
 * Code-behind for a WPF user control that adds nothing beyond loading its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for AttachmentTabView.xaml
    /// </summary>
    public partial class AttachmentTabView : UserControl
    {
        public AttachmentTabView()
        {
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
