#region Using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RescheduledLogSubTabView.xaml
    /// </summary>
    public partial class RescheduledLogSubTabView : UserControl
    {
        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="RescheduledLogSubTabView"/> class.
        /// </summary>
        public RescheduledLogSubTabView()
        {
            // Builds a presenter that renders the bound reschedule history through its data
            // template.
            InitializeComponent();
        }

        #endregion
    }
}
