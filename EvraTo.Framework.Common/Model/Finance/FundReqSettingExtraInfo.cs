/*
 * Extra fund request settings: the intervessel and owners as-at dates, held as strings, not
 * DateTime.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqSettingExtraInfo
    {
        [DataMember]
        public string InterVessAsAtDate { get; set; }
        [DataMember]
        public string OwnersAsAtDate { get; set; }
    }
}
