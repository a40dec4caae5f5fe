/*
 * Request contract carrying only the PtrId whose alternative numbers are wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentAlternativeNumberRequest
    {
        [DataMember]
        public string PtrId { get; set; }
    }
}
