/*
 * Carries order-level identifiers and descriptions plus an AuxiliaryDetail as a data contract.
 * Every other member is a string, so ids and their descriptions travel as pairs, such as
 * SopId/SopDesc and AccountCode/AccountCodeDescription, with no check that the two match.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderDetails
    {
        [DataMember]
        public string SopId { get; set; }
        [DataMember]
        public string SopDesc { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyDescription { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string OrderStatusId { get; set; }
        [DataMember]
        public string OrderType { get; set; }
        [DataMember]
        public string OrderStageId { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        /// <summary>
        /// AuxiliaryDetail is a nested object that stays null until assigned. Its type must itself
        /// be serializable for this class to serialize.
        /// </summary>
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
    }
}
