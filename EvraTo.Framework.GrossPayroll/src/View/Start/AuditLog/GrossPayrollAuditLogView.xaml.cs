namespace EvraTo.Framework.GrossPayroll.View.Start.AuditLog
{
    using EvraTo.Framework.Common;

    using EvraTo.Framework.GrossPayroll.ViewModel.Start.AuditLog;

    /// <summary>
    /// The gross payroll audit log view.
    /// </summary>
    public partial class GrossPayrollAuditLogView
    {
        #region [Constructor]

        /// <summary>
        /// Initializes a new instance of the <see cref="GrossPayrollAuditLogView"/> class.
        /// </summary>
        public GrossPayrollAuditLogView()
        {
            // Loads the details block and the audit grid; the header count is bound to the grid's
            // Items.Count, so it follows whatever rows the grid shows.
            this.InitializeComponent();
        }

        #endregion
    }
}
