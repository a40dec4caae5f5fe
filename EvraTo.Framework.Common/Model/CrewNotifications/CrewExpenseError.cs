/*
 * Holds one ErrorMessage string, and CrewExpenseResult uses it as its Error member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewNotifications
{
    [DataContract]
    public class CrewExpenseError
    {
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
