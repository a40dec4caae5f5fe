using System.Runtime.Serialization;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    [DataContract]
    public class TransportModeEntity
    {
    }
}
