namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using System.Windows.Controls;

    /// <summary>
    /// User Control for Survey Schedule
    /// </summary>
    public partial class SurveyScheduleView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SurveyScheduleView" /> class.
        /// </summary>
        public SurveyScheduleView()
        {
            // Grid and Gantt chart are both declared in one cell, so which one shows must be
            // switched by something outside this constructor.
            this.InitializeComponent();
        }
    }
}
