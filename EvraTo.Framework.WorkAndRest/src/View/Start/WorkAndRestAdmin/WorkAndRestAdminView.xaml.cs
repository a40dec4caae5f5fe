namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for WorkAndRestAdminView.xaml
    /// </summary>
    public partial class WorkAndRestAdminView
    {
        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkAndRestAdminView"/> class.
        /// </summary>
        public WorkAndRestAdminView()
        {
            // Loads the XAML-defined controls and bindings; named elements stay null until this
            // call has run.
            InitializeComponent();
        }

        #endregion Public Constructor
    }
}
