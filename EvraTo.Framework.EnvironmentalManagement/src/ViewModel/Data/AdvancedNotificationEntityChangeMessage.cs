/*
 * Immutable message carrying a ChangeTypes value and an EnnId string; the constructor stores both
 * without any checks, and the private setters keep them fixed afterwards.
 */
using System;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class AdvancedNotificationEntityChangeMessage
    {
        public ChangeTypes Type { get; private set; }
        public string EnnId { get; private set; }
        public AdvancedNotificationEntityChangeMessage(ChangeTypes type, string ennId)
        {
            Type = type;
            EnnId = ennId;
        }
    }

}
