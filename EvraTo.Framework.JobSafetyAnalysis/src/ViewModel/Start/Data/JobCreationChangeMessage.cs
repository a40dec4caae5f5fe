using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    /// <summary>
    /// Message class that will carry information about which job has changed and what kind of change has occurred.
    /// </summary>
    public class JobCreationChangeMessage
    {
        public ChangeTypes EntityChangeType { get; private set; }

        public string JobId { get; private set; }

        public JobCreationChangeMessage(string jobId, ChangeTypes entityChangeType)
        {
            JobId = jobId;
            EntityChangeType = entityChangeType;
        }
    }
}
