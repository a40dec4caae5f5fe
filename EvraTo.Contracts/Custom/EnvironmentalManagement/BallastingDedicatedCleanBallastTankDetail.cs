/*
 * Describes one ballasting event for a vessel's dedicated clean ballast tanks. Four
 * CleanBallastTankDetail sections share one position, port and date shape. The flat fields hold
 * the discharge identity, its time span, the waste type and sub-item, a remark and the deletion
 * state, and TankDetails carries one entry per tank.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class BallastingDedicatedCleanBallastTankDetail
    {
        /// <summary>
        /// Each of the four sections is a separate object and stays null unless assigned, so
        /// readers must handle any of them being absent.
        /// </summary>
        [DataMember]
        public CleanBallastTankDetail AdditionalBallastWaterDetail { get; set; }
        [DataMember]
        public CleanBallastTankDetail CleaningDetail { get; set; }
        [DataMember]
        public CleanBallastTankDetail DedicatedCleanBallastTankDetail { get; set; }
        [DataMember]
        public CleanBallastTankDetail ValvesSeperatingDetail { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Non-nullable, unlike DischargeType below, so an unset value serializes as the enum's
        /// zero member.
        /// </summary>
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// The waste type and its sub-item each come as an id plus code and description, kept side
        /// by side in the flat fields.
        /// </summary>
        [DataMember]
        public string WasteTypeCodeId { get; set; }
        [DataMember]
        public string WasteTypeCode { get; set; }
        [DataMember]
        public string WasteTypeDescription { get; set; }
        [DataMember]
        public string WasteTypeSubItemId { get; set; }
        [DataMember]
        public string WasteTypeSubItemCode { get; set; }
        [DataMember]
        public string WasteTypeSubItemDescription { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public string EnrId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public List<WasteTankDetailsResponse> TankDetails { get; set; }
    }
}
