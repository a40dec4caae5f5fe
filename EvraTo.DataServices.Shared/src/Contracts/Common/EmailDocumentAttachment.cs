/*
 * Holds an email attachment's file name and its raw content bytes.
 */
namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class EmailDocumentAttachment
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }
}
