/*
 * Serializable alert action made of an action type, display text and a string-keyed parameter bag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class NotificationAlertDetails
    {
        [DataMember]
        public NotificationAlertActionType ActionType { get; set; }

        /// <summary>
        /// Values are typed object, so DataContractSerializer must know their runtime types to
        /// round-trip them.
        /// </summary>
        [DataMember]
        public Dictionary<string, object> ActionParameters { get; set; }

        [DataMember]
        public string ActionText { get; set; }
    }
}
