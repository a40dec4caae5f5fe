/*
 * An empty data contract class; it carries no serialized members.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    [DataContract]
    public class VoyageStatus
    {
    }
}
