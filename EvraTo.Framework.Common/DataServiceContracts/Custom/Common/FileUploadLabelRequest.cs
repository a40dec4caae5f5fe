/*
 * A data contract with no members, so it serializes to an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Common
{
    [DataContract]
    public class FileUploadLabelRequest
    {
    }
}
