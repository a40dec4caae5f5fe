/*
 * Data contract for one fetch or filter implementation, given by identifier, title and
 * description, with the implementation itself held as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Reporting
{
    [DataContract]
    public class ReportFetchFilterImplementation
    {
        [DataMember]
        public string Implementation { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
