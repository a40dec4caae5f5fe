/*
 * Drives a dialog that collects documents to attach to a vessel sales invoice, or shows them
 * read-only. The opener passes a dictionary to Refresh holding the current documents, a callback
 * and a view-mode flag. Refresh fills a document collection that reports additions and removals
 * through OnDocumentsAdded and OnDocumentsRemoved, and both mark the dialog dirty. AddCommand
 * checks the total size and the file count, then hands the collection to the stored callback and
 * closes. Refresh must have run with a non-null parameter before AddCommand, because that is where
 * the callback is stored.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GalaSoft.MvvmLight.Command;

    using Data;

    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ViewModel;

    public class VesselSalesInvoicingAddDocumentDialogViewModel : BaseNavigationViewModel
    {
        private VesselSalesInvoicingDocumentCollectionViewModel _documentList;

        /// <summary>
        /// Callback taken from the "DocumentAction" entry in Refresh and invoked by AddDocument
        /// with the accepted collection; it stays null until Refresh receives a parameter.
        /// </summary>
        private Action<SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>> _addDocuments;
        private bool _isViewOnly;

        private RelayCommand _addCommand;

        #region Property

        public VesselSalesInvoicingDocumentCollectionViewModel DocumentList
        {
            get
            {
                return _documentList;
            }

            set
            {
                Set(() => DocumentList, ref _documentList, value);
            }
        }

        public bool IsViewOnly
        {
            get
            {
                return _isViewOnly;
            }

            set
            {
                Set(() => IsViewOnly, ref _isViewOnly, value);
            }
        }

        #endregion

        #region Command
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddDocument));

        #endregion

        public VesselSalesInvoicingAddDocumentDialogViewModel()
            : base("Add Document", "Add Document")
        {
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The dictionary must contain the "DocumentList", "DocumentAction" and
                // "IsViewMode" keys, or the indexer throws KeyNotFoundException; if "DocumentList"
                // maps to null, the items already in the collection are kept.
                var paramList = parameter as Dictionary<string, object>;

                var attachedDocumentList = (SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>)paramList["DocumentList"];
                _addDocuments = (Action<SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>>)paramList["DocumentAction"];
                IsViewOnly = (bool)paramList["IsViewMode"];

                this.Title = IsViewOnly ? "View Documents" : "Add Document";

                // The collection is built only once per dialog instance, so repeated Refresh calls
                // reuse it and do not subscribe the OnSelectedItemsChanged handler twice.
                if (DocumentList == null)
                {
                    DocumentList = new VesselSalesInvoicingDocumentCollectionViewModel(this.NavigationContext, null, null, !IsViewOnly, true, OnDocumentsAdded, OnDocumentsRemoved);

                    DocumentList.OnSelectedItemsChanged += this.RaiseCommandChanges;
                }

                if (attachedDocumentList != null)
                {
                    // Clearing first keeps a repeated Refresh with the same list from duplicating
                    // entries.
                    DocumentList.CleanupItems();

                    DocumentList.AddRange(attachedDocumentList);
                }

                DocumentList?.Refresh();
            }

            base.Refresh(parameter);
        }

        #region Private Methods
        private void AddDocument()
        {
            if (DocumentList != null)
            {
                // Size is in megabytes (bytes / 1048576), and a blank name or a path that does not
                // exist counts as 0.0. For example, three existing 4 MB files sum to 12.0, which
                // is over the limit and raises the size alert instead of closing.
                var attachedDocuments = DocumentList.Select(d => new { size = !string.IsNullOrWhiteSpace(d.FileName) && System.IO.File.Exists(d.FileName) ? new System.IO.FileInfo(d.FileName).Length / 1048576.0 : 0.0 }).ToArray();

                // 10 MB Upload size Limit on Add Document, Max file count at 10
                if (attachedDocuments.Sum(x => x.size) <= 10.0 && DocumentList.Count <= 10)
                {
                    NavigationContext.ClearIsDirty();
                    _addDocuments(DocumentList);

                    Close();
                }
                else
                {
                    // The two checks run independently, so eleven files totalling over 10 MB raise
                    // both alerts; the dialog stays open and the callback is not called.
                    if (attachedDocuments.Sum(x => x.size) > 10.0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot attach documents whose cumulative size more than 10 Mb.");
                    }

                    if (DocumentList.Count > 10)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot upload more than {10} files.");
                    }
                }
            }
        }

        private void OnDocumentsAdded(IEnumerable<string> files)
        {
            // Each dropped path becomes a wrapper. When no paths arrive, nothing is added and the
            // dirty flag is left alone, but the property change still fires.
            var documentList = new SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>(NavigationContext, files.Select(x => new VesselSalesInvoicingCloudDocumentWrapper(NavigationContext, null, null, x)));

            if (DocumentList != null && documentList.Any())
            {
                DocumentList.AddRange(documentList);
                AddIsDirty();

                AddCommand.RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(() => DocumentList);
        }
        #endregion

        private void OnDocumentsRemoved()
        {
            AddIsDirty();

            RaiseCommandChanges();

            RaisePropertyChanged(() => DocumentList);
        }

        public override void Cleanup()
        {
            _addCommand = null;

            if (DocumentList != null)
            {
                this.DocumentList.Cleanup();
                this.DocumentList.Clear();
                this.DocumentList = null;
            }

            base.Cleanup();
        }
    }
}
