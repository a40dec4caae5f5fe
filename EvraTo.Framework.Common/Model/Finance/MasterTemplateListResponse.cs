/*
 * One master template row: attribute text, currency, active flag, description, id, master name,
 * period description, and source CMP and company ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class MasterTemplateListResponse
    {
        [DataMember]
        public string Attribute { get; set; }
        [DataMember]
        public string CUR_ID { get; set; }
        /// <summary>
        /// This is nullable, so a row can come back with no active state set.
        /// </summary>
        [DataMember]
        public bool? HMI_Active { get; set; }
        [DataMember]
        public string HMI_Desc { get; set; }
        [DataMember]
        public string HMI_ID { get; set; }
        [DataMember]
        public string HMI_MasterName { get; set; }
        [DataMember]
        public string HMI_PeriodDesc { get; set; }
        [DataMember]
        public string SRC_CMP_ID { get; set; }
        [DataMember]
        public string SRC_COY_ID { get; set; }
    }
}
