/*
 * Gives a project's linked invoice count under prjId; totalCount reads 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ProjectList
{
    [DataContract]
    public class ProjectLinkedInvoiceCountRes
    {
        [DataMember]
        public string prjId { get; set; }
        [DataMember]
        public int totalCount { get; set; }
    }
}
