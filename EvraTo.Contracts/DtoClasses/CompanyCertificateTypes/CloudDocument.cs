/*
 * Memberless data contract typing CompanyCertificate.CloudDocument; serializes no fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CompanyCertificateTypes
{
    [DataContract]
    public class CloudDocument
    {
    }
}
