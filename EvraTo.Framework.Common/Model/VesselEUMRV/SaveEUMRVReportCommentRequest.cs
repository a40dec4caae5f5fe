/*
 * Holds comment text together with a HeaderId, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselEUMRV
{
    [DataContract]
    public class SaveEUMRVReportCommentRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
    }
}
