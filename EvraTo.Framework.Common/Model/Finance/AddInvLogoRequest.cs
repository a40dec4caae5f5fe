/*
 * Serializable upload request that carries a logo's raw bytes and name, with a RefetchAfterSave
 * flag that is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AddInvLogoRequest
    {
        [DataMember]
        public byte[] DocumentStream { get; set; }
        [DataMember]
        public string InvLogoName { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
