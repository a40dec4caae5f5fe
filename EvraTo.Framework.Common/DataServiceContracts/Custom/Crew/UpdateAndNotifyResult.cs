/*
 * Reports a save and a notification as separate outcomes. IsNotificationSent is nullable, so it
 * has a third state beside true and false, which IsDataSaved does not have.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class UpdateAndNotifyResult
    {
        [DataMember]
        public bool IsDataSaved { get; set; }
        [DataMember]
        public bool? IsNotificationSent { get; set; }
        [DataMember]
        public string NotificationSuccessMessage { get; set; }
        [DataMember]
        public string PrimaryKey { get; set; }
    }
}
