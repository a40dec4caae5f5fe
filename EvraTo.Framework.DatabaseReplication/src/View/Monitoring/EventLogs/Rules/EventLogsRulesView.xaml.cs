namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.EventLogs.Rules
{
    #region using...

    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for EventLogsRulesView.xaml
    /// </summary>
    public partial class EventLogsRulesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventLogsRulesView"/> class.
        /// </summary>
        public EventLogsRulesView()
        {
            // InitializeComponent loads the XAML and assigns the named elements, so code in this
            // control must not touch them before this call returns.
            this.InitializeComponent();
        }
    }
}
