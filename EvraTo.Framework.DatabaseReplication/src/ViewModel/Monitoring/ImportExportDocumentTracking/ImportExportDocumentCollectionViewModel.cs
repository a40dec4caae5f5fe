/*
 * Shows a paged, scroll-loaded list of import or export document rows and lets the user mark
 * selected rows as ignored. The owning screen passes a ReplicationDocumentTrackingRequest through
 * SetFilters, and GetItems returns an empty result until that happens. GetItems copies the base
 * class's PagedRequest into a CorePagedRequest, attaches the stored filter, and turns each
 * returned record into a detail view model. GetItems raises the busy flag, and RefreshComplete
 * clears it when the base class raises OnRefreshComplete. The ignore command sends the ids of the
 * selected rows, reports the outcome in an alert and reloads the list.
 */
extern alias Beta;
using Beta::Unity;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using System.Windows;
using VIEWMODEL = EvraTo.Framework.Common.Module.ViewModelBase;
using COMMONMODEL = EvraTo.Framework.Common.Model.Common;
using Common = EvraTo.Framework.Common;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ImportExportDocumentTracking
{
    public class ImportExportDocumentCollectionViewModel : BaseScrollCollection<VIEWMODEL.ImportExportDocumentDetailViewModel>
    {
        #region fields

        /// <summary>
        /// Stored by SetFilters and reused on every page load; while it is null, GetItems returns
        /// nothing and the ignore command stays disabled.
        /// </summary>
        private ReplicationDocumentTrackingRequest _searchRequest;

        #endregion fields

        #region commands

        private RelayCommand _ignoreDocumentsCommand;

        public RelayCommand IgnoreDocumentsCommand
        {
            get
            {
                return _ignoreDocumentsCommand ?? (_ignoreDocumentsCommand = new RelayCommand(IgnoreDocuments, CanIgnoreDocuments));
            }
        }

        /// <summary>
        /// An empty selection disables the command, and so does a single selected row that is not
        /// valid for ignore.
        /// </summary>
        private bool CanIgnoreDocuments()
        {
            return _searchRequest != null
                                && SelectedItems != null
                                && SelectedItems.Any() && SelectedItems.All(x => x.IsValidForIgnore && x.IsSelected);
        }

        private void IgnoreDocuments()
        {
            // The discard starts the async work without awaiting it, so the synchronous
            // RelayCommand callback returns at once.
            _ = IgnoreDocumentsAsync();
        }

        private async Task IgnoreDocumentsAsync() {
            var result = false;
            // The owner's Search sets 1 for import and 2 for export, so only the import direction
            // passes true here.
            bool isvessel = _searchRequest.IsImportRequest == 1 ? true : false;

            AddIsBusy();
            // Uses the same filter as CanIgnoreDocuments, so the ids sent are exactly the rows
            // that enabled the command.
            var documentToIgnoreList = SelectedItems
                                      .Where(x => x.IsValidForIgnore
                                                && x.IsSelected).Select(x => x.DocumentId).ToList();
            var token = GetCurrentCancellationToken();
            try
            {
                result = await VMService.DataService.ReplicationCoreAPI.IgnoreDocuments(isvessel, documentToIgnoreList, token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled call leaves result false and is reported below.
            }
            // Reached after both success and cancellation; Refresh then reloads the list with the
            // same stored filter.
            RemoveIsBusy();
            VMService.DialogService.AlertOnUI(result ? MessageType.Information : MessageType.Error, result ? "Document ignored successfully." : "Failed to ignore document.");
            Refresh();
        }
        #endregion commands

        public ImportExportDocumentCollectionViewModel(INavigationContext context) : base(context, true)
        {
            // Pairs with the AddIsBusy in GetItems; Cleanup detaches the handler again.
            OnRefreshComplete += RefreshComplete;
            AutoPage = true;
        }


        private void RaiseCommandChanges()
        {
            if (IgnoreDocumentsCommand != null)
            {
                IgnoreDocumentsCommand.RaiseCanExecuteChanged();
            }
        }

        private void RefreshComplete()
        {
            if (IsBusy)
            {
                RemoveIsBusy();
            }
        }

        public void SetFilters(ReplicationDocumentTrackingRequest filter)
        {
            _searchRequest = filter;
        }

        /// <summary>
        /// Selection changes alter CanIgnoreDocuments, so the command state is re-evaluated before
        /// the base handling runs.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<VIEWMODEL.ImportExportDocumentDetailViewModel> items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        protected override async Task<ScrollResult<List<VIEWMODEL.ImportExportDocumentDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            if (_searchRequest != null)
            {
                // The check keeps repeated page loads from adding busy more than once, because
                // RefreshComplete removes it only once.
                if (!IsBusy)
                {
                    AddIsBusy();
                }
                PagedResponse<List<EvraTo.Contracts.Custom.Replication.ImportExportDocumentDetail>> documentList = null;

                try
                {
                    // The JSON round trip copies the paging values of PagedRequest into the
                    // generic request by matching property names; properties with no match are
                    // dropped.
                    var serializedPagedRequestJson = JsonConvert.SerializeObject(request);
                    var pagedRequest = JsonConvert.DeserializeObject<COMMONMODEL.CorePagedRequest<ReplicationDocumentTrackingRequest>>
                                       (serializedPagedRequestJson);
                    pagedRequest.RequestEntity = _searchRequest;
                    documentList = await VMService.DataService.ReplicationCoreAPI.GetImportExportDocumentTrackingList(pagedRequest, token);
                }
                catch (OperationCanceledException)
                {

                }
                // A cancelled call leaves documentList null, and both that case and an empty page
                // give EmptyResult.
                if (documentList != null && documentList.Result != null && documentList.Result.Any())
                {
                    var vms = documentList.Result.Select(x => new VIEWMODEL.ImportExportDocumentDetailViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<VIEWMODEL.ImportExportDocumentDetailViewModel>>(vms, documentList.TotalPages, documentList.TotalRecords, documentList.PageSize, documentList.PageNumber);
                }
                return ScrollResult<List<VIEWMODEL.ImportExportDocumentDetailViewModel>>.EmptyResult();
            }
            return ScrollResult<List<VIEWMODEL.ImportExportDocumentDetailViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // Detaching the handler and dropping the filter and command lets this list be
            // released; a later access to IgnoreDocumentsCommand builds a new command.
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete -= RefreshComplete;
            }
            _searchRequest = null;
            _ignoreDocumentsCommand = null;
            base.Cleanup();
        }
    }
}
