/*
 * Data contract that ties a PgrId and a TcmId to category and type ids, all plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PTOMPPMVesselComponentMain
    {
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string TcmId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
