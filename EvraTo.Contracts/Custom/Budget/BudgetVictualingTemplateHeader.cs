/*
 * Carries a victualling template header with its id, name, description and a nullable active flag
 * that stays null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetVictualingTemplateHeader
    {
        [DataMember]
        public string TemplateID { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
    }
}
