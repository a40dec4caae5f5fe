/*
 * Describes one account line of a chart as a data contract. It shares CmhId with
 * ChartMasterHeaderMain and names a parent through ParentAccId.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.UserIdentity
{
    [DataContract]
    public class ChartMasterDetailMain
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string CmdId { get; set; }
        [DataMember]
        public string CmhId { get; set; }
        /// <summary>
        /// A byte rather than a bool, so any value from 0 to 255 can arrive here.
        /// </summary>
        [DataMember]
        public byte Inactive { get; set; }
        [DataMember]
        public int? Level { get; set; }
        [DataMember]
        public string ParentAccId { get; set; }
        [DataMember]
        public string Posting { get; set; }
    }
}
