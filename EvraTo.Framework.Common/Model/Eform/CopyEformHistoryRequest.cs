/*
 * Carries an eform history id and a user name as a data contract, with no checks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Eform
{
    [DataContract]
    public class CopyEformHistoryRequest
    {
        [DataMember]
        public string EformHistoryId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
