/*
 * Data contract for one provider's id, name and vessel mapping count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class IhmProvider
    {
        [DataMember]
        public string IhpId { get; set; }

        [DataMember]
        public string IhpName { get; set; }

        /// <summary>
        /// Not nullable, so it is 0 when never set.
        /// </summary>
        [DataMember]
        public int VesMappingCount { get; set; }
    }
}
