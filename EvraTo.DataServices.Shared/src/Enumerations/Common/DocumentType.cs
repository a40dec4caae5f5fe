using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// The kind of a stored document, kept as a number in the document's DocumentType. The keys are
    /// the ids the link dialogs write for a document-manager pick: 2 for a web link (a ".url" file)
    /// and 3 for a linked document. The names of a web link (WebAddress, Link, Weblink, WebLink)
    /// share key 2, the names of a linked document-manager or guidance document (DocumentManagerItem,
    /// WebDocument, MarineGuidance) share key 3, and an uploaded file is 1.
    /// </summary>
    public enum DocumentType
    {
        [EnumValueData(KeyValue = "2")]
        WebAddress,
        [EnumValueData(KeyValue = "2")]
        Link,
        [EnumValueData(KeyValue = "3")]
        DocumentManagerItem,
        [EnumValueData(KeyValue = "1")]
        File,
        [EnumValueData(KeyValue = "2")]
        Weblink,
        [EnumValueData(KeyValue = "3")]
        MarineGuidance,
        [EnumValueData(KeyValue = "2")]
        WebLink = Weblink,
        [EnumValueData(KeyValue = "3")]
        WebDocument = 7,
    }
}
