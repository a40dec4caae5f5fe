/*
 * Data contract with a part's maker reference number and name. It also serves as the element type
 * of the import request's part list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.IO
{
    [DataContract]
    public class ValidateSpareBulkImportResponse
    {
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string PartName { get; set; }
    }
}
