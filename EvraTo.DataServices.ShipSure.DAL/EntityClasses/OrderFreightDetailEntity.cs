using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class OrderFreightDetailEntity : IEntity2
    {
        public string OfhId { get; set; }
        public string OtdHouseAwb { get; set; }
        public string OtdId { get; set; }
        public string OtdMasterAwb { get; set; }
        public string OtdNotes { get; set; }
        public int? OtdPieces { get; set; }
        public decimal? OtdTotalCbm { get; set; }
        public string OtdUpdatedBy { get; set; }
        public DateTime OtdUpdatedOn { get; set; }
        public decimal? OtdWeight { get; set; }
        public Guid Rowguid { get; set; }
        public string TmdId { get; set; }
        public OrderFreightHeaderEntity OrderFreightHeader { get; set; }
        public TransportModeEntity TransportMode { get; set; }
        public bool ByPassAutoAuditing { get; set; }
    }
}
