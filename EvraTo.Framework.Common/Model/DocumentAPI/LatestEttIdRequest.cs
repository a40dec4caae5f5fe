/*
 * Request carrying one DmfId string, which is null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class LatestEttIdRequest
    {
        [DataMember]
        public string DmfId { get; set; }
    }
}
