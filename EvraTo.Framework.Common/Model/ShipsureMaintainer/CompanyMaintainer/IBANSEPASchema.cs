/*
 * Names one SEPA schema and whether the checked account passed it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class IBANSEPASchema
    {
        [DataMember]
        public string SEPASchemaName { get; set; }
        [DataMember]
        public bool SEPASchemaPassed { get; set; }
    }
}
