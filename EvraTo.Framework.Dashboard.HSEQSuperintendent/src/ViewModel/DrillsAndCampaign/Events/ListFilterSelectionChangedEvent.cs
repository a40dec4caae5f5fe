/*
 * Prism pub-sub event whose payload is a drill and campaign activity subtype, published when a
 * list filter selection changes.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Events
{
    class ListFilterSelectionChangedEvent : PubSubEvent<DrillAndCampaignActivitySubType>
    {

    }
}
