/*
 * Serializable request for copying mapped accounts from one SourceCoyId to a list of
 * DestinationCoyIds, with IsCopySelected flagging a copy of the listed SelectedOtaIds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselOnboardCrew
{
    [DataContract]
    public class CopyVesselCashMappedAccountsRequest
    {
        [DataMember]
        public List<string> DestinationCoyIds { get; set; }
        [DataMember]
        public bool IsCopySelected { get; set; }
        [DataMember]
        public List<string> SelectedOtaIds { get; set; }
        [DataMember]
        public string SourceCoyId { get; set; }
    }
}
