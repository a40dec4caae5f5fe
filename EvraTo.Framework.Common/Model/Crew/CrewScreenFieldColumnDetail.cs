/*
 * Pairs a source identifier with a column name, one field-to-column mapping per instance.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewScreenFieldColumnDetail
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string ColumnName { get; set; }
    }
}
