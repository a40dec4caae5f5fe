using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesparticularEntity : EntityBase2
    {
        public List<object> PtrDetails { get; set; }
        public string ParticularType { get; set; }
        public string PtrType { get; set; }
    }
}
