/*
 * Data contract with no members, so it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionAuditLogResponse
    {
    }
}
