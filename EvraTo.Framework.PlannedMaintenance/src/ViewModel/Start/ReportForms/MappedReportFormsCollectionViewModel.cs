/*
 * Loads, page by page, the report forms already mapped for a vessel, and reports changes of the
 * current item to the owner. The search criteria sit in a request object that
 * RefreshComponentdetails replaces before it triggers a reload. After a load the first item is
 * selected if nothing was selected yet, and each selection change runs the owner's callback.
 * Without a vessel id no service call is made and an empty page is returned.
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
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms
{
    public class MappedReportFormsCollectionViewModel : BaseScrollCollection<ReportFormDetailViewModel>
    {

        #region Fields
        /// <summary>
        /// Callback run after every SelectedItem change; Cleanup clears it.
        /// </summary>
        private System.Action _onSelected = null;
        /// <summary>
        /// Starts as an empty request and is replaced as a whole, never edited field by field.
        /// </summary>
        private MappedReportFormRequest _searchRequest;
        private string _vesselId;
        #endregion

        #region Properties

        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }
        #endregion

        #region Constructor
        public MappedReportFormsCollectionViewModel(INavigationContext navigationContext,string vesselId, System.Action selectedReportFormChange)
            : base(navigationContext, autoDownload: false)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _searchRequest = new MappedReportFormRequest();
            _onSelected = selectedReportFormChange;

        }
        #endregion

        #region Base Overrides
        protected override async Task<ScrollResult<List<ReportFormDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // An empty or null vessel id gives an empty result without a service call.
            if(!string.IsNullOrEmpty(_vesselId))
            {
                PagedResponse<List<ReportFormDetail>> result = null;
                List<ReportFormDetailViewModel> data = null;
                AddIsBusy();
                try
                {
                    var mappedReportFormRequest = new CorePagedRequest<MappedReportFormRequest>(request, _searchRequest);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetMappedReportForm(mappedReportFormRequest, token);
                }
                catch (OperationCanceledException) { /* The service call was cancelled, we return the default */ }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    data = result.Result.Select(x => new ReportFormDetailViewModel(x, NavigationContext)).ToList();
                    // Only the first item of a page is chosen, and only when no selection exists,
                    // so later pages leave the current choice unchanged. An empty page leaves
                    // SelectedItem null.
                    if (SelectedItem == null)
                    {
                        SelectedItem = data.FirstOrDefault();
                    }
                    return new ScrollResult<List<ReportFormDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<ReportFormDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The base handling runs first, so the callback sees the updated selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            if (_onSelected != null)
            {
                _onSelected();
            }
        }

        /// <summary>
        /// The request is stored before Refresh so that the reload uses it.
        /// </summary>
        public void RefreshComponentdetails(MappedReportFormRequest requestReportForm)
        {
            _searchRequest = requestReportForm;
            Refresh();
        }
        /// <summary>
        /// Drops the callback and the request before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelected != null)
            {
                _onSelected = null;
            }

            if (_searchRequest != null)
            {
                _searchRequest = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
