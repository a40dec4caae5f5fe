/*
 * Empty data contract that serializes with no members.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Datacontracts.Custom.Document
{
    [DataContract]
    public class EngineLogBookHeader
    {
    }
}
