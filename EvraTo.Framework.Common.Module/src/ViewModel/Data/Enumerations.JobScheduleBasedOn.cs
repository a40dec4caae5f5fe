namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// What a job's next due date is scheduled from.
        /// </summary>
        public enum JobScheduleBasedOn
        {
            ScheduleDueDate,
            CompletionDate,
            DueDate,
            LastPreviousCompletedDate,
            Both,
        }
    }
}
