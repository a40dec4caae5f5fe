/*
 * Sends five string ids for an event verification lookup. The member names are lower camel case
 * and are used unchanged as wire names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class EventVerificationDetailsRequest
    {
        [DataMember]
        public string plaId { get; set; }
        [DataMember]
        public string posId { get; set; }
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string psfId { get; set; }
        [DataMember]
        public string spaId { get; set; }
    }
}
