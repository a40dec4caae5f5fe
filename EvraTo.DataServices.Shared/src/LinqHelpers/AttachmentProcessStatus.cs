/*
 * Empty data contract with no members, so it serializes with no content.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.LinqHelpers
{
    [DataContract]
    public class AttachmentProcessStatus
    {
    }
}
