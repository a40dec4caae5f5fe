/*
 * Narrows a supporting-document collection's selection to documents stored in the cloud before the
 * base collection sees it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.SupportingDocuments;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class TechnicalDocumentCollectionViewModel : SpecialisedObservableCollection<SupportingDocumentViewModel>
    {
        public TechnicalDocumentCollectionViewModel()
        {
        }

        public TechnicalDocumentCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Only documents stored in the cloud may remain selected; those are re-marked as selected,
        /// and if none qualify the selection passes on as empty.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<SupportingDocumentViewModel> selectedItems)
        {
            ObservableCollection<SupportingDocumentViewModel> newSelectedItems = null;
            // selectedItems must not be null, since Any is called on it directly.
            if (selectedItems.Any(x => x.IsDocumentInCloud))
            {
                // Where keeps the original order, e.g. three selected documents with only the
                // second in the cloud give a one-item collection holding that document.
                newSelectedItems = new ObservableCollection<SupportingDocumentViewModel>(selectedItems.ToList().Where(x => x.IsDocumentInCloud));
                MarkSelectedItems(newSelectedItems);
            }
            else
            {
                newSelectedItems = new ObservableCollection<SupportingDocumentViewModel>();
            }
            // The base always receives a new collection, never the incoming one, so documents not
            // in the cloud are dropped from what it handles.
            base.SelectedItemsChanged(newSelectedItems);
        }
    }
}
