/*
 * Serializable pair of a MOCStatStatus value and an integer Count that defaults to 0.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMOCStatistics
    {
        [DataMember]
        public MOCStatStatus StatStatus { get; set; }
        [DataMember]
        public int Count { get; set; }
    }
}
