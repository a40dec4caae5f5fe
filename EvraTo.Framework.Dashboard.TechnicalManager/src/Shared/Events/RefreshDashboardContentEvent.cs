/*
 * Prism pub-sub event that delivers DashboardContentParameters to every subscribed tile view
 * model, and each tile decides whether to react.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Shared.Events
{
    class RefreshDashboardContentEvent : PubSubEvent<DashboardContentParameters> { }
}
