/*
 * Describes copying one source order into a destination company. It carries per-line quantities in
 * OrderLineDetails, header fields such as name, type, project and delivery date, auxiliary
 * details, and a list of further destination companies. The class runs no checks of its own. With
 * no explicit Order values, DataContractSerializer writes the members alphabetically rather than
 * in declaration order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CopyOrderRequest
    {
        [DataMember]
        public string SourceAccountingCompanyId { get; set; }
        [DataMember]
        public string SourceOrderNumber { get; set; }
        [DataMember]
        public string DestinationAccountingCompanyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        
        /// <summary>
        /// Null when the sender sets none, which is distinct from an empty list, so readers need to
        /// handle both.
        /// </summary>
        [DataMember]
        public List<CopyOrderLinesDetails> OrderLineDetails { get; set; }
        [DataMember]
        public String OrderName { get; set; } 
        /// <summary>
        /// DataContractSerializer fails to write a value that is not a defined member of
        /// PurchaseOrderType.
        /// </summary>
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public AuxiliaryDetail Auxiliaries { get; set; }
        [DataMember]
        public string ProjectId { get; set; }       
        /// <summary>
        /// Non-nullable, so an unset date travels as DateTime.MinValue rather than as absent.
        /// </summary>
        [DataMember]
        public DateTime ExpectedDeliveryDate { get; set; }
        [DataMember]
        public string SparePartTypeId { get; set; }
        [DataMember]
        public bool IsApplicableForDryDock { get; set; }
        /// <summary>
        /// The XML is held as a string, so it is escaped as text inside the message rather than
        /// nested as elements.
        /// </summary>
        [DataMember]
        public string XmlOrderDetail { get; set; }
        [DataMember]
        public List<string> DestinationCoys { get; set; }

      
    }
}
