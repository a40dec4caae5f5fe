/*
 * Requests deletion of an HDM component on a vessel; DeleteChildComponents reads false when it is
 * not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DialogReferences
{
    [DataContract]
    public class DeleteHDMComponentRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool DeleteChildComponents { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
