namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum DocumentType
    {
        WebAddress,
        Link,
        DocumentManagerItem,
        File,
        Weblink,
        MarineGuidance,
        WebLink,
        WebDocument,
    }
}
