/*
 * Holds a single nullable OrderedDate, which is null when no date is sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Setting
{
    [DataContract]
    public class PurchaseOrdersRes
    {
        [DataMember]
        public DateTime? OrderedDate { get; set; }
    }
}
