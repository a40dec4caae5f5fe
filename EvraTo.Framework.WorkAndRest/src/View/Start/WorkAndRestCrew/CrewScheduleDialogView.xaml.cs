namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// Interaction logic for CrewScheduleDialogView.xaml
    /// </summary>
    public partial class CrewScheduleDialogView
    {
        /// <summary>
        /// Layout only: the grid declares one column per hour, 00 to 23, in XAML.
        /// </summary>
        public CrewScheduleDialogView()
        {
            InitializeComponent();
        }
    }
}
