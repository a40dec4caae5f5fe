/*
 * Contract with no data members; it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.DocManCloudFileTagTypes
{
    [DataContract]
    public class DocManCloudFile
    {
    }
}
