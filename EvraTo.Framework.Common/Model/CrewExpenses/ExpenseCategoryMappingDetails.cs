/*
 * Holds one expense category mapping, keyed by EacId. It pairs ActivityId, CategoryId and
 * RechargeType with their description strings, next to the Coyid, AccId, VesId and ChhId string
 * ids and an IsCancelled flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpenseCategoryMappingDetails
    {
        [DataMember]
        public string Coyid { get; set; }
        /// <summary>
        /// ActivityId and CategoryId are nullable, so a mapping can lack either one, and a member
        /// missing from the message stays null.
        /// </summary>
        [DataMember]
        public int? ActivityId { get; set; }
        [DataMember]
        public int? CategoryId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        /// <summary>
        /// RechargeType is a plain int here but a nullable decimal on
        /// MappedAccountCodeDetailsResponse, so copying between the two needs a null check and a
        /// narrowing cast.
        /// </summary>
        [DataMember]
        public int RechargeType { get; set; }
        [DataMember]
        public string AccDescription { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public int EacId { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string ActivityDescription { get; set; }
        [DataMember]
        public string RechargeTypeDescription { get; set; }
        [DataMember]
        public string CategoryDescription { get; set; }
        [DataMember]
        public string ActivityShortCode { get; set; }
    }
}
