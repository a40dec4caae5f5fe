using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Document
{
    [DataContract]
    public class DocumentManagerTooltipSearchContent
    {
        [DataMember]
        public string Content { get; set; }
    }
}
