/*
 * Lists the reports linked to a hazardous-occurrence report: one parent link row and its child
 * rows. Refresh reads ids from a HazOcsParameter, swaps in a new cancellation token and starts
 * both loads without awaiting them. Each load uses the parent report id when one is given,
 * otherwise the selected incident id. A messenger registration on "RefreshChildRecords" lets other
 * code reload only the child list by sending true. Cleanup removes that registration and releases
 * the child collection and the parent row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.Summary
{
    public class ViewRelatedEventsViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _incidentID;
        private string _parentID;
        private string _vesselId;
        /// <summary>
        /// When this id is set, it replaces _incidentID as the report whose links are loaded. For
        /// example, a selected child with parent P shows P's parent row and P's children.
        /// </summary>
        private string _parentReportId;
        private SpecialisedObservableCollection<HazoccLinkResponseViewModel> _childHazoccReports;
        private HazoccLinkResponseViewModel _parentReport;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<HazoccLinkResponseViewModel> ChildHazoccReports
        {
            get { return _childHazoccReports; }
            set { Set(() => ChildHazoccReports, ref _childHazoccReports, value); }
        }

        public HazoccLinkResponseViewModel ParentReport
        {
            get { return _parentReport; }
            set { Set(() => ParentReport, ref _parentReport, value); }
        }

        #endregion

        #region Constructors
        public ViewRelatedEventsViewModel()
            : base("Linked Reports", "Linked Reports", null)
        {
            // The view registers for bool messages on the "RefreshChildRecords" token, and the
            // registration stays in place until Cleanup removes it.
            Messenger.Default.Register<bool>(this, "RefreshChildRecords", RefreshChildRecords);
        }
        #endregion

        #region Refresh
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Neither load reads the other's result, so both start at once. They are not awaited,
            // and Refresh returns before either finishes.
            Task.WhenAll(new[] {
                GetIncidentPreviewsChildren(token),
                GetHazOccLinkPaged(token)
            });
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the previous ids in place, so the loads then
            // target the same report as before.
            if (parameter is HazOcsParameter)
            {
                var param = parameter as HazOcsParameter;
                if (param != null)
                {
                    _parentID = param.ParentId;
                    _incidentID = param.SelectedIncidentId;
                    _vesselId = param.VesselId;
                    _parentReportId = param.ParentReportId;
                }
            }
        }
        #endregion

        private async Task GetIncidentPreviewsChildren(CancellationToken token)
        {
            // A blank or whitespace parent report id falls back to the selected incident id, the
            // same rule GetHazOccLinkPaged uses.
            string reportId = string.IsNullOrWhiteSpace(_parentReportId) ? _incidentID : _parentReportId;
            List<HazoccLinkResponse> reponse = null;
            AddIsBusy();
            try
            {
                reponse = await VMService.DataService.VesselHazoccService.GetIncidentPreviewsChildren(reportId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty result gives an empty collection, which replaces any rows from
            // an earlier load.
            if (reponse != null && reponse.Any())
            {
                ChildHazoccReports = new SpecialisedObservableCollection<HazoccLinkResponseViewModel>(reponse.Select(x => new HazoccLinkResponseViewModel(x, NavigationContext)));
            }
            else
            {
                ChildHazoccReports = new SpecialisedObservableCollection<HazoccLinkResponseViewModel>();
            }
        }

        /// <summary>
        /// The service is asked for one row (page size 1) for the vessel and the chosen report id,
        /// and that row becomes ParentReport. Cancellation or no rows gives an empty
        /// HazoccLinkResponseViewModel.
        /// </summary>
        private async Task GetHazOccLinkPaged(CancellationToken token)
        {
            PagedResponse<List<HazoccLinkResponse>> reponse = null;
            HazoccLinkRequest request = new HazoccLinkRequest
            {
                VesselId = _vesselId,
                IncidentReportId = string.IsNullOrWhiteSpace(_parentReportId) ? _incidentID : _parentReportId
            };

            PagedRequest pageRequest = new PagedRequest
            {
                PageSize = 1
            };

            AddIsBusy();
            try
            {
                reponse = await VMService.DataService.VesselHazoccService.GetHazOccLinkPaged(new CorePagedRequest<HazoccLinkRequest>(pageRequest, request), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reponse != null && reponse.Result.Any())
            {
                ParentReport = new HazoccLinkResponseViewModel(reponse.Result.FirstOrDefault(), NavigationContext);
            }
            else
            {
                ParentReport = new HazoccLinkResponseViewModel();
            }
        }

        /// <summary>
        /// Only the child list is reloaded, and only when the message carries true. The reload uses
        /// the token from the last Refresh, and the returned task is not awaited.
        /// </summary>
        private void RefreshChildRecords(bool obj)
        {
            if (obj)
            {
                CancellationToken token = GetCurrentCancellationToken();
                Task task = GetIncidentPreviewsChildren(token);
            }
        }

        public override void Cleanup()
        {
            // The messenger registration is removed first, so no later message can start a child
            // reload on this instance during teardown.
            Messenger.Default.Unregister<bool>(this, "RefreshChildRecords", RefreshChildRecords);
            if (ChildHazoccReports != null)
            {
                // The collection and the parent row are cleaned up through their properties, so
                // bindings see both become null.
                ChildHazoccReports.Cleanup();
                ChildHazoccReports = null;
            }

            if (ParentReport != null)
            {
                ParentReport.Cleanup();
                ParentReport = null;
            }
            base.Cleanup();
        }
    }
}
