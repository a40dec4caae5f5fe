/*
 * Serializable request wrapping one FormDetail to save, plus a flag asking for it to be fetched
 * again.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class SaveFormDetailRequest
    {
        [DataMember]
        public FormDetail FormDetailRequest { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
