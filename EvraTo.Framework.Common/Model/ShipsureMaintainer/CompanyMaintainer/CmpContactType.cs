/*
 * Holds a single CctId string for a contact type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CmpContactType
    {
        [DataMember]
        public string CctId { get; set; }
    }
}
