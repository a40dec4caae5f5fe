namespace EvraTo.Framework.PlannedMaintenance.ViewModel
{
    /// <summary>
    /// Step numbers of the planned maintenance wizard pages; a step's number keys its validation rules.
    /// </summary>
    public static class WizardPageID
    {
        public const int ReportWorkDone_JobDescription = 3;
    }
}
