using System.Collections;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// This CoveredDocumentsCollectionViewModel class is a view model class of the covered documents in the session master details
    /// </summary>
    public class CoveredDocumentsCollectionViewModel : SpecialisedObservableCollection<CrewDocSummaryViewModel>, IDropTarget
    {
        /// <summary>
        /// Determines whether this instance is for available documents or not
        /// </summary>
        private bool _isOfTypeAvailableDocuments;

        /// <summary>
        /// The Documents To Remove List
        /// </summary>
        private CoveredDocumentsCollectionViewModel _documentsToRemoveList;

        /// <summary>
        /// The _add document command.
        /// </summary>
        private RelayCommand<IEnumerable> _addDocumentCommand;

        /// <summary>
        /// The _remove document command.
        /// </summary>
        private RelayCommand<IEnumerable> _removeDocumentCommand;

        #region Properties

        /// <summary>
        /// Gets or sets the other document list.
        /// </summary>
        /// <value>The other document list.</value>
        public CoveredDocumentsCollectionViewModel DocumentsToRemoveList
        {
            get
            {
                return _documentsToRemoveList;
            }

            set
            {
                Set(() => this.DocumentsToRemoveList, ref _documentsToRemoveList, value);
            }
        }

        /// <summary>
        /// Gets the add document command
        /// </summary>
        public RelayCommand<IEnumerable> AddDocumentCommand
        {
            get
            {
                // The command is created on first read and cached; Cleanup clears it, so a later
                // read builds a new one.
                return _addDocumentCommand ?? (_addDocumentCommand = new RelayCommand<IEnumerable>(AddToSelectedDocumentsList, CanAddToSelectedDocumentsList));
            }
        }

        /// <summary>
        /// Gets the remove document command
        /// </summary>
        public RelayCommand<IEnumerable> RemoveDocumentCommand
        {
            get
            {
                return _removeDocumentCommand ?? (_removeDocumentCommand = new RelayCommand<IEnumerable>(RemoveFromDocumentsList, CanRemoveFromDocumentsList));
            }
        }
        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CoveredDocumentsCollectionViewModel" /> class
        /// </summary>
        /// <param name="navigationContext">The <see cref="INavigationContext" /> object</param>
        /// <param name="isOfTypeAvailableDocuments">if set to <c>true</c> [is of type available documents].</param>
        public CoveredDocumentsCollectionViewModel(INavigationContext navigationContext, bool isOfTypeAvailableDocuments)
            : base(navigationContext)
        {
            _isOfTypeAvailableDocuments = isOfTypeAvailableDocuments;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Determines whether this <see cref="AddToSelectedDocumentsList" /> instance can adds the document.
        /// </summary>
        /// <param name="selectedDocument">The selected documents</param>
        /// <returns>
        ///   <c>true</c> if this instance can add; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddToSelectedDocumentsList(IEnumerable selectedDocument)
        {
            // Enabled by this list's own selection, not by the argument passed in.
            return Items != null && Items.Where(x => x.IsDocumentSelected).Any();
        }

        /// <summary>
        /// Method for Adding Selected Document to Document List
        /// </summary>
        /// <param name="selectedDocument">The Document</param>
        public void AddToSelectedDocumentsList(IEnumerable selectedDocument)
        {
            AddDocuments(selectedDocument, DocumentsToRemoveList);
        }

        /// <summary>
        /// Adds the documents.
        /// </summary>
        /// <param name="selectedDocument">The selected documents.</param>
        /// <param name="targetDocuementList">The target documeunet list.</param>
        private void AddDocuments(IEnumerable selectedDocument, CoveredDocumentsCollectionViewModel targetDocuementList)
        {
            var selectedDocumments = selectedDocument.OfType<CrewDocSummaryViewModel>().ToList();
            // A null target list makes the add do nothing, with no alert and no dirty flag.
            if (selectedDocumments != null && selectedDocumments.Any() && targetDocuementList != null)
            {
                List<CrewDocSummaryViewModel> selectedList = selectedDocument.OfType<CrewDocSummaryViewModel>().ToList();

                // Documents are matched by DocumentId, so a copy of a document already in the
                // target is not added twice.
                List<CrewDocSummaryViewModel> alreadyExistingDoc = selectedList.Where(b => targetDocuementList.Any(a => a.DocumentId == b.DocumentId)).ToList();
                if (alreadyExistingDoc != null && alreadyExistingDoc.Any())
                {
                    this.VMService.DialogService.Alert(new DialogParameters
                    {
                        Content = "Some of the selected documents are already defined as the covered documents.\n These documents wont be added again.",
                        OkButtonContent = "Ok",
                        Header = "Note"
                    });
                    foreach (CrewDocSummaryViewModel item in alreadyExistingDoc)
                    {
                        selectedList.Remove(item);
                    }
                }

                // New wrappers are created for the target list, using the target's selection
                // callback, rather than moving the same objects across; the source list keeps its
                // items.
                targetDocuementList.AddRange(selectedList.Select(x => new CrewDocSummaryViewModel(x.Entity, this.NavigationContext, true, targetDocuementList.SelectionChangeAction)));

                AddIsDirty();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Determines whether this <see cref="RemoveFromDocumentsList" /> instance can remove document.
        /// </summary>
        /// <param name="selectedDocument">The selected documents</param>
        /// <returns>
        ///   <c>true</c> if this instance can remove; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRemoveFromDocumentsList(IEnumerable selectedDocument)
        {
            // Same rule as the add check: this list must have at least one item selected.
            return Items != null && Items.Where(x => x.IsDocumentSelected).Any();
        }

        /// <summary>
        /// Method for Removing Selected Documents From Document List
        /// </summary>
        /// <param name="selectedDocument">The selected documents</param>
        public void RemoveFromDocumentsList(IEnumerable selectedDocument)
        {
            RemoveDocuments(selectedDocument, this);
        }

        /// <summary>
        /// Removes the documents.
        /// </summary>
        /// <param name="selectedDocument">The selected document.</param>
        /// <param name="targetDocuementList">The target documeunet list.</param>
        private void RemoveDocuments(IEnumerable selectedDocument, CoveredDocumentsCollectionViewModel targetDocuementList)
        {
            var selectedDocumments = selectedDocument.OfType<CrewDocSummaryViewModel>().ToList();
            if (selectedDocumments != null && selectedDocumments.Any() && targetDocuementList != null)
            {
                // Remove documents
                List<CrewDocSummaryViewModel> documentsToBeRemoved = new List<CrewDocSummaryViewModel>();
                // The items are copied to a separate list before removal, so the loop does not
                // change the collection it walks.
                foreach (CrewDocSummaryViewModel item in selectedDocumments)
                {
                    documentsToBeRemoved.Add(item);
                }
                // Remove all the selected documents from target document
                foreach (CrewDocSummaryViewModel item in documentsToBeRemoved)
                {
                    targetDocuementList.Remove(item);
                }

                AddIsDirty();
            }

            // Called even when nothing was removed, so the buttons still refresh after an empty
            // selection.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Handles the SelectionChanged event of the Documents control for Selected Documents
        /// </summary>
        public void SelectionChangeAction()
        {
            // Raise all relevant commands of selected crew 
            RaiseCommandChanges();
        }

        /// <summary>
        /// For raising the changes of the commands
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (AddDocumentCommand != null)
            {
                AddDocumentCommand.RaiseCanExecuteChanged();
            }

            if (RemoveDocumentCommand != null)
            {
                RemoveDocumentCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Implementation of interface IDropTarget
        /// <summary>
        /// For checking whether item to drag can be dropped in this or not
        /// </summary>
        /// <param name="data">The data being dragged</param>
        /// <returns>True if you can be dropped else returns false</returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Assumes DocumentsToRemoveList is set; a null partner list throws here.
            return DocumentsToRemoveList.Any(x => x.IsDocumentSelected);
        }

        /// <summary>
        /// Drop Handling for Data present in the Selected Documents
        /// </summary>
        /// <param name="data">The data being dropped</param>
        public void Drop(IEnumerable<IDragData> data)
        {
            // A drop on the covered list adds the dragged items to itself; a drop on the available
            // list removes them from the partner list.
            if (!_isOfTypeAvailableDocuments)
            {
                this.AddDocuments(data, this);
            }
            else
            {
                RemoveDocuments(data, DocumentsToRemoveList);
            }
        }
        #endregion



        #region Clean up

        /// <summary>
        /// Cleans up this instance.
        /// </summary>
        public override void Cleanup()
        {
            _addDocumentCommand = null;
            _removeDocumentCommand = null;

            // The partner's dirty state is cleared before the link is dropped.
            if (DocumentsToRemoveList != null)
            {
                DocumentsToRemoveList.ClearIsDirty();
                DocumentsToRemoveList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
