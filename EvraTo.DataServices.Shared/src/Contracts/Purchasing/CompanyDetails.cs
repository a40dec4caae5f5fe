/*
 * Describes one company: identity, type, contact details, supplier rating, country and its payment
 * and currency lists. Many facts appear twice, once under a plain name and once under a
 * Cmp-prefixed name, and nothing here keeps the pairs in sync.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CompanyDetails
    {
        [DataMember]
        public string CompanyId { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        /// <summary>
        /// CompanyType and SupplierRating are nullable enums, so either can be left unset.
        /// </summary>
        [DataMember]
        public CompanyTypeEnum? CompanyType { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [DataMember]
        public string Fax { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public SupplierRating? SupplierRating { get; set; }
        /// <summary>
        /// CmpAddr, CmpId, CmpName and the other Cmp members repeat facts also held in Address,
        /// CompanyId, CompanyName and so on. The sender must fill whichever set the reader uses.
        /// </summary>
        [DataMember]
        public string CmpAddr { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        /// <summary>
        /// CntId is sent next to the nested CompanyCountry in Country, and the two are not linked
        /// here.
        /// </summary>
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public CompanyCountry Country { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string CmpTown { get; set; }
        [DataMember]
        public string CmpState { get; set; }
        [DataMember]
        public string CmpPostCode { get; set; }
        [DataMember]
        public string CmpTelephone { get; set; }
        [DataMember]
        public string CmpMobile { get; set; }
        [DataMember]
        public string CmpFax { get; set; }
        [DataMember]
        public string CmpEmail { get; set; }
        [DataMember]
        public string CmpWww { get; set; }
        [DataMember]
        public string CmpAlternateCode { get; set; }
        [DataMember]
        public string CmpAuxiliaryCode { get; set; }
        /// <summary>
        /// CompanyPayments and Cmpcurrs use types from other namespaces. Either list may be null or
        /// empty.
        /// </summary>
        [DataMember]
        public List<CompanyPaymentDetail> CompanyPayments { get; set; }
        [DataMember]
        public List<CmpcurrDetails> Cmpcurrs { get; set; }
    }
}
