/*
 * An empty LLBLGen Pro entity class deriving from EntityBase2.
 */
using System.Runtime.Serialization;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    [DataContract]
    public class OrderFreightHeaderEntity : EntityBase2
    {
    }
}
