namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WorkHistoryDetailsView.xaml
    /// </summary>
    public partial class WorkHistoryDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkHistoryDetailsView"/> class.
        /// </summary>
        public WorkHistoryDetailsView()
        {
            // InitializeComponent builds the element tree from the XAML, so the named buttons and
            // panels exist only after this call returns.
            this.InitializeComponent();
        }
    }
}
