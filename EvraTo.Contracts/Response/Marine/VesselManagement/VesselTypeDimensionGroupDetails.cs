/*
 * Has no members, so it serializes as an empty contract carrying no data.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Response.Marine.VesselManagement
{
    [DataContract]
    public class VesselTypeDimensionGroupDetails
    {
    }
}
