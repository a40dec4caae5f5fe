/*
 * Asks to map a craft that has no assignment onto a vessel, from a start date and under an
 * assignment type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class MapUnassignedCraftRequest
    {
        [DataMember]
        public string AssignedToVesId { get; set; }
        [DataMember]
        public string CraftVesId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Not nullable, so an omitted date arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VlkIdAssignemntType { get; set; }
    }
}
