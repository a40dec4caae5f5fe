/*
 * Links a client, by CLI_ID, to a status by PAL_ID, with a cancellation flag. It appears in
 * ClientSetUpDetail as ClientConfigurableStatuses.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientExcludedStatusMappings
    {
        [DataMember]
        public string CLI_ID { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string PAL_ID { get; set; }
    }
}
