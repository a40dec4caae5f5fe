using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to send email when Purchasing Memo is approved.
    /// </summary>
    [DataContract]
    public class MemoEmailParameters
    {
        /// <summary>
        /// Gets or sets the user's email address from GUM
        /// </summary>
        [DataMember]
        public List<string> Recipients { get; set; }

        /// <summary>
        /// Gets or sets the CCed user's email address from GUM
        /// </summary>
        [DataMember]
        public List<string> CcRecipients { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether boolean value to display notes to mail recipients.
        /// </summary>
        [DataMember]
        public bool DisableNotes { get; set; }

        /// <summary>
        /// Gets or sets the office
        /// </summary>
        [DataMember]
        public string Office { get; set; }

        /// <summary>
        /// Gets or sets the Memo ID to identify which Memo to be sent
        /// </summary>
        [DataMember]
        public string MemoId { get; set; }

        /// <summary>
        /// Gets or sets the email subject
        /// </summary>
        [DataMember]
        public string EmailSubject { get; set; }

        /// <summary>
        /// Gets or sets the email body
        /// </summary>
        [DataMember]
        public string EmailBody { get; set; }

        /// <summary>
        /// Gets or sets the email address of from user
        /// </summary>
        [DataMember]
        public string FromEmail { get; set; }
    }
}
