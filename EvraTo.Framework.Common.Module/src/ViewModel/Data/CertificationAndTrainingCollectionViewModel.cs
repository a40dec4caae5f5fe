/*
 * Holds the results of a certificate and training document search. Refresh starts an asynchronous
 * search built from SearchRequest, drops every hit whose DocId appears in LinkedDocsIds, and
 * appends the remaining hits as view models. MapItems and UnMapselectedItems move chosen rows into
 * and out of the list, and MapItems skips rows whose DocId is already present. The busy state and
 * cancellation token come from the base collection, and Cancel works on the same token the search
 * reads.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CertificationAndTrainingCollectionViewModel : SpecialisedObservableCollection<CertificateDocumentForMappingResponseViewModel>
    {
        public CertificationAndTrainingCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        #region Public Fields

        public Action<IEnumerable> TransferItemsAction;

        #endregion Public Fields

        #region Private Fields

        private CertificateDocumentForMappingRequest _searchRequest;
        private List<string> _linkedDocsIds;

        #endregion Private Fields

        #region Public Properties

        public CertificateDocumentForMappingRequest SearchRequest { get => _searchRequest; set => _searchRequest = value; }
        public List<string> LinkedDocsIds { get => _linkedDocsIds; set => _linkedDocsIds = value; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Cancels the search that is running, so its result does not fill the list.
        /// </summary>
        public void Cancel()
        {
            CreateCurrentCancelationToken();
            ReleaseCurrentCancelationToken();
        }

        /// <summary>
        /// Runs the search the dialog set in SearchRequest.
        /// </summary>
        public override void Refresh()
        {
            // The task is not awaited, so Refresh returns at once and rows are appended when the
            // service call completes; existing rows are not cleared first.
            var task = GetCertificationAndTrainingDocumentsAsync();
        }

        #endregion Public Methods

        #region Private Methods

        private async Task GetCertificationAndTrainingDocumentsAsync()
        {
            // This AddIsBusy is matched by RemoveIsBusy in the finally block, so a failed or
            // cancelled call still lowers the busy state.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<CertificateDocumentForMappingResponse> result = null;

            try
            {
                // A search needs a request with text in CdtId or DocDesc; if both are blank or
                // whitespace, result stays null and nothing is added.
                if (_searchRequest != null && (!string.IsNullOrWhiteSpace(_searchRequest.CdtId) || !string.IsNullOrWhiteSpace(_searchRequest.DocDesc)))
                {
                    result = await VMService.DataService.SSMarineAPI.GetDocumentDetailForMapping(_searchRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled search is swallowed above and leaves result null, so it adds no rows.
            if (result != null && result.Any())
            {
                if (_linkedDocsIds != null && _linkedDocsIds.Any())
                {
                    foreach (var docId in _linkedDocsIds)
                    {
                        if (result.Any(x => x.DocId == docId))
                        {
                            // Only the first hit with a linked DocId is removed: results with
                            // DocIds A, B, A and LinkedDocsIds containing A end as B, A.
                            var item = result.FirstOrDefault(x => x.DocId == docId);
                            if (item != null)
                            {
                                result.Remove(item);
                            }
                        }
                    }
                }
                AddRange(result.Select(x => new CertificateDocumentForMappingResponseViewModel(x, NavigationContext)));
            }
        }

        #endregion Private Methods

        #region Public Methods

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // The selection is copied to a list before RemoveRange runs, and entries of other
            // types are ignored.
            var crewsSelected = selectedItems.OfType<CertificateDocumentForMappingResponseViewModel>().ToList();
            RemoveRange(crewsSelected);
        }

        public void MapItems(IEnumerable selectedItems)
        {
            var crewsSelected = selectedItems.OfType<CertificateDocumentForMappingResponseViewModel>().ToList();
            foreach (var item in crewsSelected)
            {
                // DocId decides duplicates, so a row with the same DocId as one already listed is
                // not added again.
                var hasItem = Items.Any(x => x.DocId == item.DocId);
                if (!hasItem)
                {
                    Add(item);
                }
            }
        }

        #endregion Public Methods
        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest = null;
            }
            TransferItemsAction = null;
            base.Cleanup();
        }
    }
}
