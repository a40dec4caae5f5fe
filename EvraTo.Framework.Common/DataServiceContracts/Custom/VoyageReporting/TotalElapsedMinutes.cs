/*
 * Empty data contract: it has no members and so carries no data.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class TotalElapsedMinutes
    {
    }
}
