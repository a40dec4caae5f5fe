#region Using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for LogsTabView.xaml
    /// </summary>
    public partial class LogsTabView : UserControl
    {
        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="LogsTabView"/> class.
        /// </summary>
        public LogsTabView()
        {
            // Hosts the audit and reschedule sub-tabs, which inherit this view's DataContext.
            InitializeComponent();
        }

        #endregion
    }
}
