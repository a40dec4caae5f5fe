/*
 * Declares no data members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.DocManCloudFileCommentsTypes
{
    [DataContract]
    public class UserDetail
    {
    }
}
