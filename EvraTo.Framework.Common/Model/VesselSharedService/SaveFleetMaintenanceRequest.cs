/*
 * Serializable request saving one Fleet item, with a Refetch flag asking for it back.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class SaveFleetMaintenanceRequest
    {
        [DataMember]
        public Fleet Item { get; set; }
        [DataMember]
        public bool Refetch { get; set; }
    }
}
