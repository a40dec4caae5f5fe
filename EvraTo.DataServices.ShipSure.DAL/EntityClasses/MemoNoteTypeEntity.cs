using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class MemoNoteTypeEntity : IEntity2
    {
        public string MntId { get; set; }
        public string MntName { get; set; }
        public DateTime MntUpdatedOn { get; set; }
    }
}
