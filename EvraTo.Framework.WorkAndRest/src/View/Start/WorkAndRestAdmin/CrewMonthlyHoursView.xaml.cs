namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin {
    /// <summary>
    /// Interaction logic for CrewMonthlyHoursView.xaml
    /// </summary>
    public partial class CrewMonthlyHoursView
    {
        /// <summary>
        /// Builds the controls declared in the XAML, so named elements such as GridViewWorkAndRest
        /// stay null until InitializeComponent returns.
        /// </summary>
        public CrewMonthlyHoursView()
        {
            InitializeComponent();
        }
    }
}
