/*
 * Request contract listing position ids; a null list and an empty list serialize differently, so a
 * receiver can tell them apart.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosseapassageRequest
    {
        [DataMember]
        public List<string> PosIds { get; set; }
    }
}
