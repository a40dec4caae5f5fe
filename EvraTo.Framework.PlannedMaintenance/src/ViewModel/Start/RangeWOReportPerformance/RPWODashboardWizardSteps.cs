namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance
{
    /// <summary>
    /// Positions of the report performance wizard's steps (Details is 1, Risk Assessment 3,
    /// Attachment and Checklist 4, Summary 5).
    /// </summary>
    public enum RPWODashboardWizardSteps
    {
        SupportingJobs = 2
    }
}
