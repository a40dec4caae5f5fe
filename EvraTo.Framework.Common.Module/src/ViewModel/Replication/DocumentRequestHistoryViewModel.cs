/*
 * Loads the request history for one document and exposes it as a bindable list. Initialise creates
 * the list if it does not exist yet. RefreshAsync reads a document id from a dictionary parameter,
 * empties the list, asks the replication API for that document's history under the busy indicator
 * and the current cancellation token, then appends the results. Cleanup empties the list and
 * releases it.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Replication
{
    public class DocumentRequestHistoryViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<DocumentHistoryDetails> _documentRequestHistoryList;

        public SpecialisedObservableCollection<DocumentHistoryDetails> DocumentRequestHistoryList
        {
            get => _documentRequestHistoryList;
            set => Set(() => DocumentRequestHistoryList, ref _documentRequestHistoryList, value);
        }

        public DocumentRequestHistoryViewModel()
            : base("Document Request History",
                  "Document Request History",new ResourceIcon("HistoryGeometry"))
        {
        }

        protected override void Initialise()
        {
            if (DocumentRequestHistoryList == null)
            {
                DocumentRequestHistoryList = new SpecialisedObservableCollection<DocumentHistoryDetails>(NavigationContext);
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The id stays empty when the parameter is not a dictionary, so nothing is cleared or
            // loaded in that case.
            string documentId = string.Empty;
            if (parameter != null)
            {
                var parameters = parameter as System.Collections.Generic.Dictionary<string, object>;

                if (parameters != null)
                {
                    // The dictionary must contain the "DocumentId" key, or the indexer throws; a
                    // value that is not a string becomes null through the as cast and is ignored.
                    documentId = parameters["DocumentId"] as string;
                }
                
                if (!string.IsNullOrWhiteSpace(documentId))
                {
                    // Clearing before the fetch means each refresh replaces earlier results
                    // instead of adding to them.
                    CleanHistoryList();

                    AddIsBusy();
                    var token = GetCurrentCancellationToken();
                    var result = await VMService.DataService.ReplicationCoreAPI.GetDocumentHistoryDetails(documentId, token);

                    if (result != null && result.Any())
                    {
                        DocumentRequestHistoryList.AddRange(result);
                    }

                    // The initial-load flag is cleared after the first fetch, even when it
                    // returned no rows.
                    DocumentRequestHistoryList.IsInitialLoad = false;
                    RemoveIsBusy();
                }
            }
        }

        private void CleanHistoryList()
        {
            if (DocumentRequestHistoryList != null)
            {
                DocumentRequestHistoryList.CleanupItems();
                DocumentRequestHistoryList.Clear();
            }
        }

        public override void Cleanup()
        {
            CleanHistoryList();

            // Nulling the list lets Initialise create a new one if this view model is used again.
            DocumentRequestHistoryList = null;

            base.Cleanup();
        }
    }
}
