/*
 * Loads report forms for one vessel and system area from the vessel service, one page per request,
 * and saves newly ticked forms as mappings to that system area. The vessel, system area and form
 * name live in fields that the constructor or SetSearchParameters fills; GetItems reads them each
 * time the base collection asks for a page. Each loaded item's SelectionChanged is routed to the
 * owner's callback, so the owning screen can re-check its commands. Save sends only items that are
 * selected and have no PgrId yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms
{
    public class MapReportFormsCollectionViewModel : BaseScrollCollection<ReportFormDetailViewModel>
    {

        #region Fields
        /// <summary>
        /// Owner callback run whenever any loaded item's selection changes; Cleanup sets it to
        /// null, so items that still raise the event afterwards reach nothing.
        /// </summary>
        private System.Action _onSelected = null;
        private string _vesselId = null;
        private string _systemAreaId = null;
        /// <summary>
        /// Stays null until SetSearchParameters sets it, so fetches before that send no form name.
        /// </summary>
        private string _formName;
        #endregion
        #region Constructor
        public MapReportFormsCollectionViewModel(INavigationContext navigationContext, string vesselId, string systemAreaId, System.Action selectionChangeAction)
            : base(navigationContext, autoDownload: false)
        {
            // Construction does not start a fetch; the owner begins loading by calling
            // SetSearchParameters, which calls Refresh.
            AutoPage = true;
            _vesselId = vesselId;
            _systemAreaId = systemAreaId;
            _onSelected = selectionChangeAction;
        }

        /// <summary>
        /// Design-time constructor; it loads items only when the designer is active.
        /// </summary>
        public MapReportFormsCollectionViewModel() : base (EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), autoDownload: false)
        {
            if(IsInDesignMode)
            {
                Refresh();
            }
        }
        #endregion

        #region Base Overrides
        /// <summary>
        /// Builds the service request from the current field values for each page. A cancelled call
        /// leaves result null and yields an empty page, and the busy count is restored in every
        /// case.
        /// </summary>
        protected override async Task<ScrollResult<List<ReportFormDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<ReportFormDetail>> result = null;
            ReportFormRequest requestBody = new ReportFormRequest();
            requestBody.FormName = _formName;
            requestBody.SystemAreaId = _systemAreaId;
            requestBody.VesselId = _vesselId;
            AddIsBusy();
            try
            {
                var reportFormRequest = new CorePagedRequest<ReportFormRequest>(request, requestBody);
                result = await VMService.DataService.VesselServiceCoreAPI.GetReportForms(reportFormRequest, token);
            }
            catch (OperationCanceledException) { /* The service call was cancelled, we return the default */ }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Sorting is per page, because each page comes from its own call. Example: a page
                // [A unselected, B selected, C unselected] becomes [B, A, C], since the LINQ
                // ordering is stable.
                var data = result.Result.Select(x => new ReportFormDetailViewModel(x, NavigationContext)
                {
                   VesselId = _vesselId
                })
                    .OrderByDescending(x => x.IsSelected)
                    .ToList();

                // Handlers are attached to each new item and are not detached here; the callback
                // is cleared in Cleanup instead.
                data.ForEach(x => x.SelectionChanged += OnSelectedReportFormChanged);

                return new ScrollResult<List<ReportFormDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<ReportFormDetailViewModel>>.EmptyResult();
        }

        #endregion

        #region Methods
        private void OnSelectedReportFormChanged()
        {
            if(_onSelected != null)
            {
                _onSelected();
            }
        }

        /// <summary>
        /// The fields are assigned before Refresh so that the new fetch uses the new criteria.
        /// </summary>
        public void SetSearchParameters(string vesselId, string systemAreaId, string formName)
        {
            _vesselId = vesselId;
            _systemAreaId = systemAreaId;
            _formName = formName;
            Refresh();
        }

        /// <summary>
        /// Returns true only when a service call was made and gave a response. With no new
        /// selections it returns false without calling the service. Example: three items are ticked
        /// and one already has a PgrId, so two are sent.
        /// </summary>
        public async Task<bool> Save()
        {
            UpdateResponse<ReportFormMapRequest> response = null;
            var newItems = Items.Where(x => x.IsSelected && x.PgrId == null)
                .Select(y => y)
                .ToList();
            if (newItems != null && newItems.Any())
            {
                var reportFormParentMapping = new ReportFormMapRequest()
                {
                    PgrId = _systemAreaId,
                    VesId = _vesselId,
                    ReportForm = newItems.Select(x => x.Entity).ToList()
                };
                AddIsBusy();
                // Releases any earlier token before a new one is created, so only this save holds
                // the current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try { response = await VMService.DataService.VesselServiceCoreAPI.MapReportFormsToSystemArea(reportFormParentMapping, false, token); }
                catch (OperationCanceledException) { /* The service call was canceled we have nothing to do */ }
                finally { RemoveIsBusy();  }
            }                  
            return response != null;            
        }

        /// <summary>
        /// Drops the callback before the base cleanup, so items cannot reach the owner after
        /// teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelected != null)
            {
                _onSelected = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
