/*
 * An LLBLGen Pro entity, based on EntityBase2, holding an id, a name and an update time for memo
 * note types.
 */
using System;
using System.Runtime.Serialization;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    [DataContract]
    public class MemoNoteTypeEntity : EntityBase2
    {
        [DataMember]
        public string MntId { get; set; }
        [DataMember]
        public string MntName { get; set; }
        [DataMember]
        public DateTime MntUpdatedOn { get; set; }
    }
}
