/*
 * Serializable contract with no data members, so its instances carry nothing but their type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class ComplianceEquivalenceDocumentResponse
    {
    }
}
