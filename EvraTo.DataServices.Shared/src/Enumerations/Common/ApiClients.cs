/*
 * Lists API clients; the single member, ShipSureWPF, is 0 and carries a display Name and a
 * KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum ApiClients
    {
        [EnumValueData(Name = "ShipSure WPF", KeyValue = "YOUR_API_CLIENT_ID")]
        ShipSureWPF = 0
    }
}
