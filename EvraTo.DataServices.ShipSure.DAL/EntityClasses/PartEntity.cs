/*
 * LLBLGen Pro part entity with name, id, maker reference, drawing position, pack size, source,
 * group and company ids and update audit fields.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class PartEntity : EntityBase2
    {
        /// <summary>
        /// Non-nullable; an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime ParUpdatedOn { get; set; }
        public string ParName { get; set; }
        public string ParId { get; set; }
        public string ParMakersReference { get; set; }
        public string ParDrawingPos { get; set; }
        public string MunId { get; set; }
        public string ParPackSize { get; set; }
        public string ParSource { get; set; }
        public string ParUpdatedBy { get; set; }
        public string PgrId { get; set; }
        public string CmpId { get; set; }
    }
}
