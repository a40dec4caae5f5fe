/*
 * Carries one port event: its From and To times and duration, distance and quantity, fuel figures
 * per fuel type split into main engine and other columns, and inbound, off hire and incomplete
 * flags. Every member is nullable, so any value may be absent. Float and decimal are mixed across
 * the fuel figures, so sums across them need casts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PortEvent
    {
        [DataMember]
        public decimal? PsfDistance { get; set; }
        [DataMember]
        public float? PsfDo { get; set; }
        [DataMember]
        public decimal? PsfDoother { get; set; }
        [DataMember]
        public float? PsfDurD { get; set; }
        [DataMember]
        public float? PsfFoMe { get; set; }
        [DataMember]
        public float? PsfFoother { get; set; }
        /// <summary>
        /// PsfFrom and PsfTo are independent nullable values; nothing here checks that PsfTo comes
        /// after PsfFrom.
        /// </summary>
        [DataMember]
        public DateTime? PsfFrom { get; set; }
        [DataMember]
        public decimal? PsfGo { get; set; }
        [DataMember]
        public decimal? PsfGoother { get; set; }
        [DataMember]
        public bool? PsfIsInBound { get; set; }
        [DataMember]
        public decimal? PsfLngMe { get; set; }
        [DataMember]
        public decimal? PsfLngOther { get; set; }
        /// <summary>
        /// PsfLop and PsfOut are nullable bytes, so each can hold only 0 through 255.
        /// </summary>
        [DataMember]
        public byte? PsfLop { get; set; }
        [DataMember]
        public float? PsfLsfo { get; set; }
        [DataMember]
        public float? PsfLsfoOther { get; set; }
        [DataMember]
        public bool? PsfOffHire { get; set; }
        [DataMember]
        public byte? PsfOut { get; set; }
        [DataMember]
        public decimal? PsfQuantity { get; set; }
        [DataMember]
        public DateTime? PsfTo { get; set; }
        [DataMember]
        public DateTime? PsfUpdatedOn { get; set; }
        [DataMember]
        public bool? PsfIsIncompleteEvent { get; set; }
    }
}
