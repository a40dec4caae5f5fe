using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    [DataContract]
    public class MemoNoteTypeEntity
    {
        [DataMember]
        public string MntId { get; set; }
        [DataMember]
        public string MntName { get; set; }
        [DataMember]
        public DateTime MntUpdatedOn { get; set; }
    }
}
