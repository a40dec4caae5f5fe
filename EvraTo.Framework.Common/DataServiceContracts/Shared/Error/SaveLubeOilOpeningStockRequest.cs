/*
 * Request to save opening stock for a vessel: a list of LubeOilGradeConsumptionRobDetail rows,
 * with one status id and one optional reading date shared by all rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;

namespace EvraTo.DataServices.Shared.Error
{
    [DataContract]
    public class SaveLubeOilOpeningStockRequest
    {
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public List<LubeOilGradeConsumptionRobDetail> OpeningStockData { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
