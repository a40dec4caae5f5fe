/*
 * Returns one optional decimal, StgAuthCost, which is null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class SettingsDetailsResponse
    {
        [DataMember]
        public decimal? StgAuthCost { get; set; }
    }
}
