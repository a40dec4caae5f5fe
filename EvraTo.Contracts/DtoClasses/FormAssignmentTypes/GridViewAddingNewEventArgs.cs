using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormAssignmentTypes
{
    [DataContract]
    public class GridViewAddingNewEventArgs
    {
    }
}
