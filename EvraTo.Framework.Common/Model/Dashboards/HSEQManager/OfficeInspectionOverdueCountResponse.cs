using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    /// <summary>
    /// Numbers of overdue office inspection findings, by office inspection kind.
    /// </summary>
    [DataContract]
    public class OfficeInspectionOverdueCountResponse
    {
        [DataMember]
        public int MocoOverdueFindingsCount { get; set; }

        [DataMember]
        public int MotoOverdueFindingsCount { get; set; }
    }
}
