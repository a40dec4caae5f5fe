using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The sort a paged request asks for: the column and the entity it belongs to, and the
    /// direction.
    /// </summary>
    [DataContract]
    public class PagingSortsFieldCore
    {
        [DataMember]
        public string ColumnName { get; set; }
        [DataMember]
        public string EntityName { get; set; }
        [DataMember]
        public SortDirection SortDirection { get; set; }
    }
}
