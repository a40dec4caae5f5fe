/*
 * Declares a member-less data contract, so its serialized form is empty.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class EntityOrderNoteResponse
    {
    }
}
