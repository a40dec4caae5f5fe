using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.FormsEditors
{
    [DataContract]
    public class InvSchRateDetReq
    {
        [DataMember]
        public bool IsrId { get; set; }
        [DataMember]
        public string Rowguid { get; set; }
        [DataMember]
        public string ScheduleRateType { get; set; }
    }
}
