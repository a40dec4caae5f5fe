/*
 * One pay scale item with id, names, type and an int PsnPayAttribute.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ManualAdjustmentResponse
    {
        [DataMember]
        public string PayScaleItemId { get; set; }
        [DataMember]
        public int PsnPayAttribute { get; set; }
        /// <summary>
        /// Both flags here are nullable bools, so null, true and false are distinct, and callers
        /// must decide how null is treated.
        /// </summary>
        [DataMember]
        public bool? IsMultiTransAllowed { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        [DataMember]
        public bool? IsDeduction { get; set; }
        [DataMember]
        public string PayScaleItemAccountingName { get; set; }
        [DataMember]
        public string PayScaleItemType { get; set; }
    }
}
