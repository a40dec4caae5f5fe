using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class HazOccClosureRoles
    {
        public static string FleetManager { get; set; }
        public static string HSEQManager { get; set; }
    }
}
