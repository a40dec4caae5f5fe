/*
 * Data contract describing one fixed asset subclass, with its parent class id and name and the
 * ledger account codes attached to it. These cover additions, disposals, intercompany transfers,
 * release on disposal, depreciation intercompany transfers, profit or loss, impairment and
 * accumulated impairment. The account codes are plain strings, and this class does not validate
 * them. Active and IsForVessel are non-nullable, so they read false when a sender omits them.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Account
{
    [DataContract]
    public class FixedAssetSubclassResponse
    {
        [DataMember]
        public string FaClassId { get; set; }
        [DataMember]
        public string FaClassName { get; set; }
        [DataMember]
        public string FaSubclassId { get; set; }
        [DataMember]
        public string FaSubclassName { get; set; }
        [DataMember]
        public string AdditionsAccount { get; set; }
        [DataMember]
        public string DisposalsAccount { get; set; }
        [DataMember]
        public string IntercoTransAccount { get; set; }
        [DataMember]
        public string ReleaseOnDispAccount { get; set; }
        [DataMember]
        public string DepnIntercoTransAccount { get; set; }
        [DataMember]
        public string LossOrProfitAccount { get; set; }
        [DataMember]
        public string ImpairmentAccount { get; set; }
        [DataMember]
        public string AccumulatedImpairmentAccount { get; set; }
        [DataMember]
        public string ICLossOrProfitAccount { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool IsForVessel { get; set; }
    }
}
