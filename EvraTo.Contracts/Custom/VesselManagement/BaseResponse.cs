/*
 * Empty response contract: with no DataMember, it serializes with no fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselManagement
{
    [DataContract]
    public class BaseResponse
    {
    }
}
