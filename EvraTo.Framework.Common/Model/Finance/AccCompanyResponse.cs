/*
 * Serializable company record that carries the ACH_ID and CoyId identifiers and a vessel name, all
 * as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccCompanyResponse
    {
        [DataMember]
        public string ACH_ID { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string WelnerenVesselName { get; set; }
    }
}
