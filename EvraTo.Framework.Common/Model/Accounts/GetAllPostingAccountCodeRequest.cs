/*
 * Carries an account code, a description and a quick-search flag as a serializable request;
 * IsQuickSearch is false whenever its element is absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetAllPostingAccountCodeRequest
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountDesc { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
    }
}
