using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    /// <summary>
    /// The worksheet cell (1-based row and column) where an import template keeps one of its values.
    /// </summary>
    [DataContract]
    public class TemplateCellPosition
    {
        [DataMember]
        public int row { get; set; }

        [DataMember]
        public int column { get; set; }
    }
}
