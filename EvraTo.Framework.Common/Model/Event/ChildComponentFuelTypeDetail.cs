/*
 * Declares an empty data contract type that carries no data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Event
{
    [DataContract]
    public class ChildComponentFuelTypeDetail
    {
    }
}
