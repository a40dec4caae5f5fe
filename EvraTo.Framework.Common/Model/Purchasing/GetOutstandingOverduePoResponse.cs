/*
 * Response contract that holds one outstanding or overdue order's dates, amounts, authorisation
 * data and status text. Dates and figures are nullable, while stage, status and type travel as
 * plain strings rather than enums.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetOutstandingOverduePoResponse
    {
        [DataMember]
        public DateTime? OrdDateEntered { get; set; }
        [DataMember]
        public DateTime? OrdDateExpectDelivery { get; set; }
        [DataMember]
        public DateTime? OrdOrderDate { get; set; }
        /// <summary>
        /// Integer level, kept separate from the decimal limit fields below.
        /// </summary>
        [DataMember]
        public int? AuthLevel { get; set; }
        [DataMember]
        public decimal? OrdAmountCurr { get; set; }
        [DataMember]
        public DateTime? OrdDateConfirmed { get; set; }
        [DataMember]
        public bool? OrdIsProformaRequested { get; set; }
        /// <summary>
        /// Nullable byte, so it can be null or any value from 0 to 255.
        /// </summary>
        [DataMember]
        public byte? OrdOwnerAuthorise { get; set; }
        [DataMember]
        public decimal? OrderTotalAmount { get; set; }
        /// <summary>
        /// This and the next five limit fields are nullable decimals, so a missing limit stays null
        /// rather than zero; this type does not compare them with the order amounts.
        /// </summary>
        [DataMember]
        public decimal? WelnerenAuthClientLevel { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel1 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel2 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel3 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthOfficeLimit { get; set; }
        [DataMember]
        public decimal? WelnerenAuthVesselLimit { get; set; }
        /// <summary>
        /// Stage and the status fields are strings here, so any text value serializes without enum
        /// checking.
        /// </summary>
        [DataMember]
        public string OrdStage { get; set; }
        [DataMember]
        public string OrdStatus { get; set; }
        [DataMember]
        public string OrdOrderStatus { get; set; }
        [DataMember]
        public string OrdType { get; set; }
    }
}
