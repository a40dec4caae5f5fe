/*
 * Groups the work orders of one responsible rank for the planning screen and exposes the rank, the
 * summed estimated man-hours, and a collection of order view models.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderPlanning;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkOrderPlanningRankDetailViewModel : BaseViewModel
    {
        private string _rankId;
        private string _rankDescription;
        private int _totalHours;
        private WorkOrderPlanningDetailCollectionViewModel _workOrders;

        public string RankId { get => _rankId; set => this.Set(() => RankId, ref _rankId, value); }

        public string RankDescription
        { get => _rankDescription; set => this.Set(() => RankDescription, ref _rankDescription, value); }

        public int TotalHours { get => _totalHours; set => this.Set(() => TotalHours, ref _totalHours, value); }

        public WorkOrderPlanningDetailCollectionViewModel WorkOrders
        { get => _workOrders; set => this.Set(() => WorkOrders, ref _workOrders, value); }

        public WorkOrderPlanningRankDetailViewModel(INavigationContext context, VesselPreview vesselPreview, List<WorkBasketDetailResponse> workOrders) : base(context)
        {
            if (workOrders != null && workOrders.Any())
            {
                // Only the first order's rank is read, so the ranks of the other orders are not
                // checked.
                WorkOrders = new WorkOrderPlanningDetailCollectionViewModel(context, vesselPreview, workOrders);
                RankId = WorkOrders.FirstOrDefault().ResponsibleRankId;
                RankDescription = WorkOrders.FirstOrDefault().ResponsibleRankDescription;
                // Summed from the raw responses, with missing hours counted as zero; for example,
                // 2, null and 3 give 5.
                TotalHours = workOrders.Sum(x => x.EstimatedManHours.GetValueOrDefault());
            }
            else
            {
                // With no orders the collection is empty, the rank fields stay null and TotalHours
                // stays 0.
                WorkOrders = new WorkOrderPlanningDetailCollectionViewModel(context, vesselPreview);
            }
        }

        /// <summary>
        /// Cleans up the order collection before the base class does its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_workOrders != null)
            {
                _workOrders.Cleanup();
                _workOrders = null;
            }

            base.Cleanup();
        }
    }
}
