/*
 * Request data contract exporting crew allotments for a list of PayIds, with a flag for including
 * client details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class ExportCrewAllotmentRequest
    {
        [DataMember]
        public bool FetchClientDetails { get; set; }
        [DataMember]
        public List<string> PayIds { get; set; }
    }
}
