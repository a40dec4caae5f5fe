/*
 * Declares an empty data contract that serializes with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InsurnaceMaintainerVesselStatus
    {
    }
}
