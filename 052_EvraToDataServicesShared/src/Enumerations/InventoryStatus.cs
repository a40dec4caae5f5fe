using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations
{
    [DataContract]
    public class InventoryStatus
    {
        public static string CANCELLED { get; set; }
    }
}
