/*
 * Code-behind for a WPF user control for the dialog view of tools and jigs mapped to a schedule
 * task; all content comes from its markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MappedToolsAndJigsWithScheduleTaskDialogView.xaml
    /// </summary>
    public partial class MappedToolsAndJigsWithScheduleTaskDialogView : UserControl
    {
        /// <summary>
        /// Constructor
        /// MappedToolsAndJigsWithScheduleTaskDialogView
        /// </summary>
        public MappedToolsAndJigsWithScheduleTaskDialogView()
        {
            // Loads the matching .xaml markup; code touching named elements must run after this.
            this.InitializeComponent();
        }
    }
}
