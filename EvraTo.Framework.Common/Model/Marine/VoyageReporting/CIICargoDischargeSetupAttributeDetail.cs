/*
 * One attribute row under a CII cargo discharge setup. It names a component and its unit and links
 * back to its setup through CdsId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class CIICargoDischargeSetupAttributeDetail
    {
        [DataMember]
        public string CdaId { get; set; }
        [DataMember]
        public string CdsId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Nullable bool, so a deletion state that was not given is kept apart from false.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string PlkIdUnit { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string UnitName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
