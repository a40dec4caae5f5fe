/*
 * Returns two option lists, event types and validity types, each of CodeOptionResponse entries, in
 * one response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class TypeCodesResponse
    {
        [DataMember]
        public List<CodeOptionResponse> EventTypes { get; set; }
        [DataMember]
        public List<CodeOptionResponse> ValidityTypes { get; set; }
    }
}
