/*
 * Carries five per-vessel crew-list flags across a DataContract boundary; a flag absent from
 * incoming data deserializes as false, since bool defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Utility
{
    [DataContract]
    public class CrewListVesselConfigDetail
    {
        /// <summary>
        /// Without an Order value, DataContractSerializer writes these members alphabetically,
        /// which here matches their declared order.
        /// </summary>
        [DataMember]
        public bool IsAPSValidationEnabled { get; set; }
        [DataMember]
        public bool IsCBAMandatory { get; set; }
        [DataMember]
        public bool IsContractAttachmentMandatory { get; set; }
        [DataMember]
        public bool IsContractSignedMandatory { get; set; }
        [DataMember]
        public bool IsExcludeTPAOwnerCrew { get; set; }
    }
}
