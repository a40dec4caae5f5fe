/*
 * Serializable request type with no members, so it carries no data.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase
{
    [DataContract]
    public class TCOwnerVesselManagementRequest
    {
    }
}
