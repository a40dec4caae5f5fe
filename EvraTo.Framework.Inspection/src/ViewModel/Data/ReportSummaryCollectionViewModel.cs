/*
 * Loads inspection report summaries for one vessel and inspection from the vessel service and
 * wraps each one in an InspectionReportSummaryDetailViewModel. Refresh builds its request from the
 * ids given to the constructor plus the ids stored by SetPreviousIds. SetPreviousIds therefore has
 * to run before a refresh for those ids to be sent; until then they go out as null. When a refresh
 * completes or is cancelled, the OnRefreshComplete callback lets the owner react, and Cleanup
 * drops that callback.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class ReportSummaryCollectionViewModel : BaseEntityCollection<InspectionReportSummaryDetailViewModel>
    {
        /// <summary>
        /// A plain delegate field rather than an event, so assigning it replaces any earlier
        /// handler.
        /// </summary>
        public Action OnRefreshComplete;
        private string _vesselId;
        private string _inspectionId;
        private string _previousInspectionId;
        private string _secondLastInspectionId;

        public ReportSummaryCollectionViewModel(INavigationContext context, string vesselId, string inspectionId)
            : base(context)
        {
            _vesselId = vesselId;
            _inspectionId = inspectionId;
        }

        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            // The busy count is raised here and lowered in finally, so the indicator clears on
            // success, cancellation and failure alike.
            AddIsBusy();
            List<InspectionReportSummaryDetail> result = null;
            var request = GetRequest();

            // Cancellation is swallowed and leaves result null, so nothing is added but the
            // callback still fires; any other exception propagates after the finally and skips the
            // callback.
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetReportSummaryList(request, token);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result adds no rows.
            if (result != null && result.Any())
                this.AddRange(result.Select(summary => new InspectionReportSummaryDetailViewModel(summary, NavigationContext)));

            //Action Specific - Workaround Use Upward Communication ( Event ) can be replaced by Messaging Actions
            RaiseOnRefreshComplete();
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
                OnRefreshComplete();
        }

        private InspectionReportSummaryRequest GetRequest()
        {
            return new InspectionReportSummaryRequest
            {
                InspectionId = _inspectionId,
                VesselId = _vesselId,
                PreviousInspectionId = _previousInspectionId,
                SecondLastInspectionId = _secondLastInspectionId,
            };
        }

        /// <summary>
        /// Only stores the ids for the next GetRequest; it does not start a refresh.
        /// </summary>
        public void SetPreviousIds(string previousInspectionId, string secondLastInspectionId)
        {
            _previousInspectionId = previousInspectionId;
            _secondLastInspectionId = secondLastInspectionId;
        }

        public override void Cleanup()
        {
            // Cleared before base cleanup so the collection stops holding a reference to the
            // owner's handler.
            OnRefreshComplete = null;
            base.Cleanup();
        }
    }
}
