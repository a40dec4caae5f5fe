/*
 * Reports a save outcome as a message, an allowance header identifier and a flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayAllowanceHeaderResponse
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string AllowanceHeaderId { get; set; }
        /// <summary>
        /// This is a plain bool, so an unset flag reads false.
        /// </summary>
        [DataMember]
        public bool IsSaveSuccesful { get; set; }
    }
}
