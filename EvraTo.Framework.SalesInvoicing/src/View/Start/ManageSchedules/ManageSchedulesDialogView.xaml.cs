namespace EvraTo.Framework.SalesInvoicing.View.Start.ManageSchedules
{
    /// <summary>
    /// Interaction logic for Manage Schedules dialog view.
    /// </summary>
    public partial class ManageSchedulesDialogView
    {
        /// <summary>
        /// Named controls such as VGridViewManageSchedule stay null until InitializeComponent loads
        /// the markup.
        /// </summary>
        public ManageSchedulesDialogView()
        {
            InitializeComponent();
        }
    }
}
