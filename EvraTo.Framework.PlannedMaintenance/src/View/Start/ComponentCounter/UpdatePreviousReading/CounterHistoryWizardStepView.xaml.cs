using System.Windows.Controls;
using EvraTo.Framework.Common;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter.UpdatePreviousReading
{
    /// <summary>
    /// Interaction logic for CounterHistoryWizardStepView.xaml
    /// </summary>
    public partial class CounterHistoryWizardStepView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Counter History Wizard Step View class
        /// </summary>
        public CounterHistoryWizardStepView()
        {
            // Only loads the XAML layout; the history shown comes through bindings, not from this
            // class.
            InitializeComponent();
        }
        #endregion
    }
}
