/*
 * Serializable request naming one work order to save, with a flag asking for it to be fetched
 * again afterwards.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class SaveHDMStandingWorkOrderRequest
    {
        [DataMember]
        public string WorkOrderId { get; set; }

        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
