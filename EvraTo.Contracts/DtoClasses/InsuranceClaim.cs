using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InsuranceClaim
    {
        [DataMember]
        public Nullable<DateTime> OpenDate { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string PortFrom { get; set; }
        [DataMember]
        public string PortTo { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string AccNumber { get; set; }
        [DataMember]
        public Nullable<DateTime> ClosedDate { get; set; }
        [DataMember]
        public Nullable<decimal> Costs { get; set; }
        [DataMember]
        public Nullable<DateTime> Date { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string NumberAux { get; set; }
        [DataMember]
        public string Where { get; set; }
        [DataMember]
        public Nullable<bool> AtSea { get; set; }
        [DataMember]
        public Nullable<bool> HasDocument { get; set; }
        [DataMember]
        public Nullable<bool> IsDeleted { get; set; }
        [DataMember]
        public Nullable<DateTime> UpdatedOn { get; set; }
    }
}
