/*
 * A data contract with no members, so nothing inside it is serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FailedRecordsHistoryDetails
    {
    }
}
