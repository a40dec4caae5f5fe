/*
 * Asks for the vessels of a fund request period by FrdId, with an IsExcluded flag that reads false
 * when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetFRVesselsByFrdIdRequest
    {
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public bool IsExcluded { get; set; }
    }
}
