/*
 * Wraps the text message of a selected fund request memo.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqSelectedMemoDetails
    {
        [DataMember]
        public string Message { get; set; }
    }
}
