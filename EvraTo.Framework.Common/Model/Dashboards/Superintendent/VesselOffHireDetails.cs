/*
 * Holds one off-hire position of a vessel as a data contract: from and to dates, position id,
 * vessel id and name, with a copy constructor for duplicating a row.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class VesselOffHireDetails
    {
        /// <summary>
        /// Declared explicitly because adding the copy constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public VesselOffHireDetails()
        {
        }

        /// <summary>
        /// Creates a copy of another row.
        /// </summary>
        public VesselOffHireDetails(VesselOffHireDetails other)
        {
            // A null other throws NullReferenceException here, before any member is set.
            PositionFromDate = other.PositionFromDate;
            VesId = other.VesId;
            PositionToDate = other.PositionToDate;
            PositionId = other.PositionId;
            VesselName = other.VesselName;
        }

        [DataMember]
        public DateTime? PositionFromDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? PositionToDate { get; set; }
        [DataMember]
        public string PositionId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
