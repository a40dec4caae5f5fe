/*
 * Serializable contract carrying only a report file name.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ReportPermission
    {
        [DataMember]
        public string FileName { get; set; }
    }
}
