/*
 * Holds one nullable flag, CmmTypeOStd, so null can be told apart from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyPrimaryDetails
    {
        [DataMember]
        public bool? CmmTypeOStd { get; set; }
    }
}
