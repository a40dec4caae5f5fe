namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for RoundJobReportEformWizardStepView.
    /// </summary>
    public partial class RoundJobReportEformWizardStepView : UserControl
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="RoundJobReportEformWizardStepView"/> class.
        /// </summary>
        public RoundJobReportEformWizardStepView()
        {
            // The Chromium browser declared in the XAML is created here; its page is not loaded in
            // this file.
            InitializeComponent();
        }

        #endregion
    }
}
