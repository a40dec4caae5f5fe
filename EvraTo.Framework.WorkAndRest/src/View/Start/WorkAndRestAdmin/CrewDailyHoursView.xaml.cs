/*
 * Code-behind for a WPF view; its only logic is loading the layout declared in its XAML.
 */
namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for CrewDailyHoursView.xaml
    /// </summary>
    public partial class CrewDailyHoursView
    {
        #region Constructor
        public CrewDailyHoursView()
        {
            // Builds the elements from the markup; named elements stay null until this runs.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
