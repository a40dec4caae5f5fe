/*
 * Prism event types shared through the event aggregator. OverviewViewModel takes up each
 * RefreshContentRequestEvent, fills in its vessel id and republishes it as
 * RefreshDashboardContentEvent, which every tile subscribes to.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Dashboard.TechnicalDirector.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Shared.Events
{
    class VesselSelectionChangedEvent : PubSubEvent<string>
    {
    }
    class VesselSelectionChangedOrderStatusEvent : PubSubEvent<string>
    {
    }
    class NavigateToDashboardContentEvent : PubSubEvent<string>
    {
    }
    class RefreshDashboardContentEvent : PubSubEvent<DashboardContentParameters>
    {
    }
    class RefreshContentRequestEvent : PubSubEvent<DashboardContentParameters>
    {
    }
    class ChangeDashboardTopStateEvent : PubSubEvent<bool>
    {
    }
}
