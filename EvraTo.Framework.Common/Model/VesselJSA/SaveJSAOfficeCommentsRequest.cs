/*
 * Serializable request storing office comments against one job, identified by JobId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselJSA
{
    [DataContract]
    public class SaveJSAOfficeCommentsRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string OfficeComments { get; set; }
    }
}
