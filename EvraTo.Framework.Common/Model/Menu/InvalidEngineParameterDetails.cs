/*
 * Declares a data contract with no members, so it serializes empty.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Menu
{
    [DataContract]
    public class InvalidEngineParameterDetails
    {
    }
}
