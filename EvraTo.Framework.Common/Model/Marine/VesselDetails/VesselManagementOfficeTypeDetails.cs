/*
 * Contract holding only the description of a vessel management office type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselManagementOfficeTypeDetails
    {
        [DataMember]
        public string VmoDesc { get; set; }
    }
}
