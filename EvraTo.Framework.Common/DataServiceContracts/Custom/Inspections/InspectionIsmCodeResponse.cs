/*
 * Pairs an IsmId with its IsmCode string as one id and code row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections
{
    [DataContract]
    public class InspectionIsmCodeResponse
    {
        [DataMember]
        public string IsmId { get; set; }
        [DataMember]
        public string IsmCode { get; set; }
    }
}
