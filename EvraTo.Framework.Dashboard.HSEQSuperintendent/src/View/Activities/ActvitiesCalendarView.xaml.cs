namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities
{
    /// <summary>
    /// Interaction logic for ActvitiesCalendarView.xaml
    /// </summary>
    public partial class ActvitiesCalendarView
    {
        public ActvitiesCalendarView()
        {
            // Builds the calendar tab view from its XAML.
            this.InitializeComponent();
        }
    }
}
