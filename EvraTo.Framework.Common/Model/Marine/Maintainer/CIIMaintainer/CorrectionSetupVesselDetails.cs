/*
 * Two flags describing which vessel figures are available; because they are plain bools, an absent
 * value reads as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class CorrectionSetupVesselDetails
    {
        [DataMember]
        public bool IsGrossTonnageAvailable { get; set; }
        [DataMember]
        public bool IsSumDwtAvailable { get; set; }
    }
}
