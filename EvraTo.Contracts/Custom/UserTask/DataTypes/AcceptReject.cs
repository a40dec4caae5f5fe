/*
 * Data contract with no members: an instance carries no values, only its presence versus null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserTask.DataTypes
{
    [DataContract]
    public class AcceptReject
    {
    }
}
