using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SearchArgument
{
    [DataContract]
    public class CrewRelationTypeDetails
    {
    }
}
