/*
 * One delivery address holding street, town, state, post code and contact numbers, and a nullable
 * default flag. The company and country each appear twice: as the CmpId and CntId strings and as
 * nested CompanyEntityDetails and CountryEntityDetails objects.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class DeliveryAddressDetails
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        /// <summary>
        /// Nothing here keeps Company in step with CmpId or Country in step with CntId, so code
        /// that changes one member of a pair must update the other as well.
        /// </summary>
        [DataMember]
        public CompanyEntityDetails Company { get; set; }
        [DataMember]
        public CountryEntityDetails Country { get; set; }
        [DataMember]
        public string DeaAddr { get; set; }
        [DataMember]
        public bool? DeaDefault { get; set; }
        [DataMember]
        public string DeaEmail { get; set; }
        [DataMember]
        public string DeaFax { get; set; }
        [DataMember]
        public string DeaId { get; set; }
        [DataMember]
        public string DeaPostCode { get; set; }
        [DataMember]
        public string DeaState { get; set; }
        [DataMember]
        public string DeaTelephone { get; set; }
        [DataMember]
        public string DeaTelex { get; set; }
        [DataMember]
        public string DeaTown { get; set; }
    }
}
