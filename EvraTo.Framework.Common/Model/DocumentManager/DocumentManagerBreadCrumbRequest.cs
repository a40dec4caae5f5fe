/*
 * Request carrying a single DmId string, which is null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerBreadCrumbRequest
    {
        [DataMember]
        public string DmId { get; set; }
    }
}
