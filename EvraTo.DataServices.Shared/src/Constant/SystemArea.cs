/*
 * A data contract with no data members, so it serializes with no content.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Constant
{
    [DataContract]
    public class SystemArea
    {
    }
}
