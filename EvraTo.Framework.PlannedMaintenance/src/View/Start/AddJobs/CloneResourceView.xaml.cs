/*
 * User control that adds no logic in code; its content is defined by its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for CloneResourceView.xaml
    /// </summary>
    public partial class CloneResourceView : UserControl
    {
        public CloneResourceView()
        {
            // Without this call the control stays empty.
            InitializeComponent();
        }
    }
}
