/*
 * Describes a chat navigation as a navigation type together with a module name and a view name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Notification
{
    [DataContract]
    public class ChatNavigationParameter
    {
        [DataMember]
        public string NavigationType { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public string ViewName { get; set; }
    }
}
