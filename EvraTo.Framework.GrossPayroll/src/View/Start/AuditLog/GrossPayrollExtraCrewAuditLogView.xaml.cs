namespace EvraTo.Framework.GrossPayroll.View.Start.AuditLog
{
    using EvraTo.Framework.Common;

    using EvraTo.Framework.GrossPayroll.ViewModel.Start.AuditLog;

    /// <summary>
    /// The gross payroll extra crew audit log view.
    /// </summary>
    public partial class GrossPayrollExtraCrewAuditLogView
    {
        #region [Constructor]

        /// <summary>
        /// Initializes a new instance of the <see cref="GrossPayrollExtraCrewAuditLogView"/> class.
        /// </summary>
        public GrossPayrollExtraCrewAuditLogView()
        {
            // Same layout as the regular crew audit log but without a vessel row, so the details
            // grid has four rows, not five.
            this.InitializeComponent();
        }

        #endregion
    }
}
