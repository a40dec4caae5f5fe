/*
 * An empty data contract; it serializes with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Vessel
{
    [DataContract]
    public class NoonReportFuelRob
    {
    }
}
