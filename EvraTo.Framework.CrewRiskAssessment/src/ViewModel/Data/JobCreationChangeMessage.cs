using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data
{
    /// <summary>
    /// Message to reflect JSA Creation Change
    /// </summary>
    public class JobCreationChangeMessage
    {
        /// <summary>
        /// Gets the type of the entity change.
        /// </summary>
        /// <value>
        /// The type of the entity change.
        /// </value>
        public ChangeTypes EntityChangeType { get; private set; }

        /// <summary>
        /// Gets the job identifier.
        /// </summary>
        /// <value>
        /// The job identifier.
        /// </value>
        public string JobId { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobCreationChangeMessage"/> class.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        /// <param name="entityChangeType">Type of the entity change.</param>
        public JobCreationChangeMessage(string jobId, ChangeTypes entityChangeType)
        {
            // Both values are set only here and the setters are private, so a message cannot
            // change after it is sent.
            JobId = jobId;
            // The change type tells receivers whether the job was created or changed, so they can
            // react differently to each.
            EntityChangeType = entityChangeType;
        }
    }
}
