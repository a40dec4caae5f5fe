/*
 * Groups planning work orders under one responsible rank and keeps a running total of their
 * estimated man-hours. Each instance listens on a messenger token built from
 * "WorkOrderResponseibility" plus its RankId. When items are dropped on it, it takes the ones it
 * lacks, stamps them with its own rank and adds them. It then sends them on the token of the rank
 * they came from, so that collection removes them and recalculates its total. Cleanup must run to
 * end the registration.
 */
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderPlanning
{
    public class WorkOrderPlanningDetailCollectionViewModel : SpecialisedObservableCollection<WorkOrderPlanningDetailViewModel>,IDropTarget
    {
        private string _rankId;
        public string RankId
        {
            get { return _rankId; }
            set
            {
                Set(() => RankId, ref _rankId, value);
            }
        }

        private string _rankDescription;
        public string RankDescription
        {
            get { return _rankDescription; }
            set
            {
                Set(() => RankDescription, ref _rankDescription, value);
            }
        }

        private int _totalHours;
        public int TotalHours
        {
            get { return _totalHours; }
            set
            {
                Set(() => TotalHours, ref _totalHours, value);
            }
        }
        /// <summary>
        /// Rank fields come from the first order only, so all orders are expected to share one
        /// rank. Null man-hours count as zero, so orders with 2, null and 3 hours give a total of
        /// 5.
        /// </summary>
        public WorkOrderPlanningDetailCollectionViewModel(INavigationContext context, VesselPreview vesselPreview, List<WorkBasketDetailResponse> workOrders) : base(context)
        {
            if (workOrders != null && workOrders.Any())
            {
                AddRange(workOrders.Select(x => new WorkOrderPlanningDetailViewModel(context, vesselPreview, x)).ToList());
                RankId = workOrders.FirstOrDefault().ResponsibleRankId;
                RankDescription= workOrders.FirstOrDefault().ResponsibleRankDescription;
                TotalHours = workOrders.Sum(x => x.EstimatedManHours.GetValueOrDefault());
            }
            // Without a rank no token exists, so a collection built empty, or by the second
            // constructor, never receives removals.
            if (!string.IsNullOrWhiteSpace(RankId))
            {
                Messenger.Default.Register<List<WorkOrderPlanningDetailViewModel>>(this, "WorkOrderResponseibility" + RankId, RemoveWorkOrders);                
            }
        }
        public WorkOrderPlanningDetailCollectionViewModel(INavigationContext context, VesselPreview vesselPreview) : base(context)
        {            
        }
        /// <summary>
        /// Accepts any drag; Drop itself ignores data that are not planning detail view models.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }
        public void Drop(IEnumerable<IDragData> data)
        {
            if (data != null)
            {
                var workOrders = data.OfType<WorkOrderPlanningDetailViewModel>().ToList();
                if (workOrders != null && workOrders.Any())
                {
                    // Orders already present, matched by WorkOrderId, are skipped, so dropping
                    // items back onto their own collection changes nothing.
                    var workOrderIds = new List<string>(Items.Select(x => x.WorkOrderId).ToList());
                    
                    var notExistsWorkOrders = workOrders.Where(x => !workOrderIds.Contains(x.WorkOrderId)).ToList();
                    
                    if (notExistsWorkOrders != null && notExistsWorkOrders.Any())
                    {
                        // The source rank is read from the first new item before the reassignment
                        // below, and it addresses the removal message.
                        string responsibleRankId = null;
                        if (notExistsWorkOrders.FirstOrDefault() !=  null)
                        {
                            responsibleRankId = notExistsWorkOrders.FirstOrDefault().ResponsibleRankId;
                        }                        
                        notExistsWorkOrders.ToList().ForEach(x => { x.Entity.ResponsibleRankId = RankId; x.Entity.ResponsibleRankDescription = RankDescription; });
                        AddRange(notExistsWorkOrders);
						TotalHours = Items.Sum(x=>x.EstimatedManHours.GetValueOrDefault());
                        // A null source rank yields just the prefix as the token. No collection
                        // registers that token, since registration needs a non-blank rank.
                        Messenger.Default.Send(notExistsWorkOrders, "WorkOrderResponseibility" + responsibleRankId);
                    }
                }
            }
        }
        /// <summary>
        /// Handles the message sent by another collection's Drop. The list holds the same instances
        /// that collection just took, and the total is recomputed from the orders that remain.
        /// </summary>
        private void RemoveWorkOrders(List<WorkOrderPlanningDetailViewModel> workOrders)
        {
            RemoveRange(workOrders);
            TotalHours = Items.Sum(x => x.EstimatedManHours.GetValueOrDefault());
        }
        /// <summary>
        /// Unregistering before base cleanup stops the messenger from calling into a discarded
        /// collection.
        /// </summary>
        public override void Cleanup()
        {
            if (!string.IsNullOrWhiteSpace(RankId))
            {
                Messenger.Default.Unregister<List<WorkOrderPlanningDetailViewModel>>(this, "WorkOrderResponseibility" + RankId, RemoveWorkOrders);
            }
            base.Cleanup();
        }
    }
}
