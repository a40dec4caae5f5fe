/*
 * One line of a sales order as a data contract: item ids, free text, line number and status,
 * pricing, quantities, delivery date and a set of Sor-prefixed fields. It holds no logic, and
 * every member is a nullable value or a string, so any field may arrive null and readers must
 * check before use.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderLineDetails
    {
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string SorText { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public int? SorQuantity { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// SorDiscount and SorUnitPrice arrive as separate values; nothing here computes a line
        /// amount from them.
        /// </summary>
        [DataMember]
        public decimal? SorDiscount { get; set; }
        [DataMember]
        public decimal? SorUnitPrice { get; set; }
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// OrderedQty, ReceivedQty and RequestedQty are int?, but PrevReceivedQty is decimal?, so
        /// arithmetic that mixes them converts to decimal, and a null operand makes the result
        /// null.
        /// </summary>
        [DataMember]
        public int? OrderedQty { get; set; }
        [DataMember]
        public decimal? PrevReceivedQty { get; set; }
        [DataMember]
        public int? ReceivedQty { get; set; }
        [DataMember]
        public int? RequestedQty { get; set; }
        [DataMember]
        public string SloOrderNo { get; set; }
        [DataMember]
        public DateTime? SorDeliveryDate { get; set; }
        [DataMember]
        public string SorId { get; set; }
        [DataMember]
        public int? SorLineNo { get; set; }
        [DataMember]
        public string SorStatus { get; set; }
        [DataMember]
        public string SorVessel { get; set; }
        [DataMember]
        public string SorDepartment { get; set; }
        [DataMember]
        public string SorEmployee { get; set; }
        [DataMember]
        public string SorProject { get; set; }
        [DataMember]
        public string SorGroup { get; set; }
        [DataMember]
        public string SorExpense { get; set; }
        /// <summary>
        /// The Aux and Hdmc members are plain strings with no checks here; whatever fills them
        /// decides their content.
        /// </summary>
        [DataMember]
        public string SorAux7 { get; set; }
        [DataMember]
        public string SorAux8 { get; set; }
        [DataMember]
        public string SorAux9 { get; set; }
        [DataMember]
        public string SorHdmc1 { get; set; }
        [DataMember]
        public string SorHdmc3 { get; set; }
    }
}
