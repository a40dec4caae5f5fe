using System.Runtime.Serialization;

namespace EvraTo.Contracts.Jobs
{
    [DataContract]
    public class ProjectDeadlineContainer
    {
    }
}
