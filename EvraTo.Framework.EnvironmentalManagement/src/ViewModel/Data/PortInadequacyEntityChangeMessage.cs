/*
 * Immutable message carrying a change type and an EnpId, both set only by the constructor through
 * private setters.
 */
using System;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class PortInadequacyEntityChangeMessage
    {
        public ChangeTypes Type { get; private set; }
        public string EnpId { get; private set; }
        public PortInadequacyEntityChangeMessage(ChangeTypes type,string enpid)
        {
            Type = type;
            EnpId = enpid;    
        }
    }
}
