/*
 * Turns the acknowledged alerts in a collection of acknowledge-activity expanders into
 * acknowledgement log requests. GetAlertIds walks the items that have an alert with HasAcknowledge
 * set. For each alert id such an item reports, it builds one request stamped with the current
 * user's rank.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class PendingActivityExpanderCollection : BaseEntityCollection<AcknowledgeActivityExpanderViewModel>
    {
        public PendingActivityExpanderCollection(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public List<PortAlertAcknowledgementLogRequest> GetAlertIds()
        {
            var result =  new List<PortAlertAcknowledgementLogRequest>();
            // Returns null, not an empty list, when Items is null or no item has an acknowledged
            // alert. An empty list results when matching items report no ids.
            if (Items != null && Items.Any(item => item.Alerts != null && item.Alerts.Any(alert => alert.HasAcknowledge)))
            {
                foreach (var selectedItem in Items.Where(item => item.Alerts != null && item.Alerts.Any(alert => alert.HasAcknowledge)))
                {
                    var alertIds = selectedItem.GetAlertIds();
                    if (alertIds != null && alertIds.Any())
                    {
                        foreach (var alertId in alertIds)
                        {
                            // Example: two matching items reporting ids 1 and 2, and 3, give three
                            // requests, each carrying its own item's activity, vessel and view
                            // flag plus the answers for that id.
                            result.Add(new PortAlertAcknowledgementLogRequest()
                            {
                                PosId = selectedItem.ActivityId,
                                IsVesselView = selectedItem.IsVesselView,
                                AlertId = alertId,
                                VesselId  = selectedItem.VesselId,
                                RnkId = VMService.ModuleService.VesselUserDetail.RankId,
                                AnswerList = selectedItem.GetAnswerList(alertId)
                            });
                        }                            
                    }
                }
                return result;
            }
            return null;
        }
    }
}
