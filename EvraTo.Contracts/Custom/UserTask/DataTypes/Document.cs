using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserTask.DataTypes
{
    /// <summary>
    /// The document a user task carries as its additional data.
    /// </summary>
    [DataContract]
    public class Document
    {
    }
}
