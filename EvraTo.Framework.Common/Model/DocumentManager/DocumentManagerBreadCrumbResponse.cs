/*
 * One breadcrumb step: a DmId, a folder name and an OrderNo held as a string, so sorting by it is
 * textual.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerBreadCrumbResponse
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string FolderName { get; set; }
    }
}
