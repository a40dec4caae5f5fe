namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for AttachmentsTabView.xaml
    /// </summary>
    public partial class AttachmentsTabView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentsTabView"/> class.
        /// </summary>
        public AttachmentsTabView()
        {
            // Builds the attachments grid; each row's View button reaches the UserControl's
            // DataContext for its command.
            InitializeComponent();
        }
        #endregion
    }
}
