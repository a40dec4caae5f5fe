/*
 * Names a bank template by BFM_Id, ABT_Id and Cen_Id, with nullable default and deleted flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollBankTemplate
    {
        [DataMember]
        public string BFM_Id { get; set; }
        [DataMember]
        public string ABT_Id { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        /// <summary>
        /// IsDefault and IsDeleted are bool?, so null is a third state beside true and false.
        /// </summary>
        [DataMember]
        public bool? IsDefault { get; set; }
        [DataMember]
        public string Cen_Id { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
