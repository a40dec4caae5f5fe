/*
 * Request data contract validating a bulk spare import for one vessel and PtrId. Each part in the
 * list gives a maker reference number and a part name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.IO
{
    [DataContract]
    public class ValidateSpareBulkImportRequest
    {
        [DataMember]
        public List<ValidateSpareBulkImportResponse> PartList { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
