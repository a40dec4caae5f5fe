/*
 * Empty data contract: it has no DataMember properties, so each instance serializes with no
 * content.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class SeaPassageEventAttributeDetail
    {
    }
}
