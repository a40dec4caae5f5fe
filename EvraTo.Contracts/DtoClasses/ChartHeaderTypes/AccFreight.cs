/*
 * Memberless data contract typing a ChartHeader property; serializes no fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.ChartHeaderTypes
{
    [DataContract]
    public class AccFreight
    {
    }
}
