/*
 * Its only member, Yes, equals 0, so only a nullable field can express another state.
 */
namespace EvraTo.Contracts.Custom.Replication
{
    public enum ConflictRetryExceed
    {
        Yes,
    }
}
