/*
 * Declares a data contract with no members; it serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncManReportEntity
    {
    }
}
