/*
 * Filters a control list by ModuleIdentifier and ControlName; either may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class ControlListRequest
    {
        [DataMember]
        public string ModuleIdentifier { get; set; }
        [DataMember]
        public string ControlName { get; set; }
    }
}
