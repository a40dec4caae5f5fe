/*
 * LLBLGen Pro entity exposing only a port name.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class PortEntity : EntityBase2
    {
        public string PrtName { get; set; }
    }
}
