/*
 * Holds one setup question and answer for a vessel as a data contract, with a parent setup id
 * string alongside; the type itself links nothing.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.EngineLogBook
{
    [DataContract]
    public class EngineLogBookVesselSetupResponse
    {
        [DataMember]
        public string EtsId { get; set; }
        [DataMember]
        public string ElgId { get; set; }
        [DataMember]
        public string EvsId { get; set; }
        [DataMember]
        public string EngineLogBookSetupId { get; set; }
        [DataMember]
        public string SetupAnswer { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Nullable int, so entries without a cylinder count carry null.
        /// </summary>
        [DataMember]
        public int? CylinderCounter { get; set; }
        [DataMember]
        public string ParentEngineLogBookVesselSetupId { get; set; }
        [DataMember]
        public string SetupQuestion { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Plain int, so an unset sequence number reads 0.
        /// </summary>
        [DataMember]
        public int SequenceNumber { get; set; }
    }
}
