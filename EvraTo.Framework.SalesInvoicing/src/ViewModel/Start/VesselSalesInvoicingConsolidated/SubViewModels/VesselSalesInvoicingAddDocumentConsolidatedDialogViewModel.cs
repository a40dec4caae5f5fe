/*
 * Runs a dialog for attaching documents to a consolidated sales invoice, or for only viewing them.
 * Refresh receives the current documents, a callback and a view-mode flag in a dictionary. It
 * builds the document list once, with add and remove handlers, and reloads the list's items.
 * AddDocument checks that no file is in use, that the total size is at most 20 MB and that there
 * are at most 10 files, then hands the list back through the callback and closes. If a check
 * fails, it shows warnings instead. The add and remove handlers mark the dialog dirty, so unsaved
 * changes are tracked.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System.IO;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels
{
    public class VesselSalesInvoicingAddDocumentConsolidatedDialogViewModel : BaseNavigationViewModel
    {
        private SalesInvDocumentCollectionConsolidatedViewModel _documentList;
        public SalesInvDocumentCollectionConsolidatedViewModel DocumentList
        {
            get => _documentList;
            set => Set(() => DocumentList, ref _documentList, value);
        }

        /// <summary>
        /// Set from the DocumentAction entry in Refresh and invoked by AddDocument without a null
        /// check, so Refresh must run before any add.
        /// </summary>
        private Action<SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>> _addDocuments;
        private bool _isViewOnly;
        public bool IsViewOnly
        {
            get => _isViewOnly;
            set => Set(() => IsViewOnly, ref _isViewOnly, value);
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get => _addCommand ?? (_addCommand = new RelayCommand(AddDocument));
        }

        public VesselSalesInvoicingAddDocumentConsolidatedDialogViewModel() : base("Add Document", "Add Document")
        {
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Expects a dictionary holding DocumentList, DocumentAction and IsViewMode; a
                // missing key or a value of the wrong type throws.
                var param = parameter as Dictionary<string, object>;
                var paramDocList = (SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>)param["DocumentList"];
                _addDocuments = (Action<SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>>)param["DocumentAction"];
                IsViewOnly = (bool)param["IsViewMode"];
                Title = IsViewOnly ? "View Documents" : "Add Document";

                if (DocumentList == null)
                {
                    // Created once; editing is enabled only outside view mode, and additions and
                    // removals come back through the two handlers below.
                    DocumentList = new SalesInvDocumentCollectionConsolidatedViewModel(NavigationContext, null, null, null, !IsViewOnly, true, OnDocumentsAdded, OnDocumentsRemoved);
                    DocumentList.OnSelectedItemsChanged += RaiseCommandChanges;
                }
                // A supplied list replaces the current items; a null one leaves them as they are.
                if (paramDocList != null)
                {
                    DocumentList.CleanupItems();
                    DocumentList.AddRange(paramDocList);
                }
                if (DocumentList != null)
                {
                    DocumentList.Refresh();
                }
            }
            base.Refresh(parameter);
        }

        public static FileDialogParameters GetDialogParameters()
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv" +
                "|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc" +
                "|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = false
            };

            // The filter has 13 label/pattern pairs, so 26 pieces / 2 = 13, which points at the
            // last pair, All Files, when counted from one.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
            return parameters;
        }

        private void AddDocument()
        {
            if (DocumentList != null)
            {
                string fileErrorString = string.Empty;
                if (DocumentList != null &&
                    DocumentList.Any())
                {
                    // Stops at the first file reported as in use; documents with blank names are
                    // not checked.
                    foreach (var doc in DocumentList)
                    {
                        if (!string.IsNullOrWhiteSpace(doc.FileName))
                        {
                            var parameters = GetDialogParameters();
                            if (parameters != null)
                            {
                                parameters.FileName = doc.FileName;
                                fileErrorString = parameters.IsFileinUse();
                                parameters = null;
                                if (!string.IsNullOrEmpty(fileErrorString))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                if (string.IsNullOrWhiteSpace(fileErrorString))
                {
                    // Bytes divided by 1048576 give megabytes, and a blank name or a file no
                    // longer on disk counts as 0. The query is deferred, so each Sum below reads
                    // the file sizes again.
                    var docSizes = from d in DocumentList
                                   select new
                                   {
                                       size = (!string.IsNullOrWhiteSpace(d.FileName) && File.Exists(d.FileName)
                                           ? new FileInfo(d.FileName).Length / 1048576d
                                           : 0d)
                                   };

                    bool isValidSize = docSizes?.Sum(x => x.size) <= 20d;

                    // Both limits are inclusive, so 20 MB in total and 10 files still pass. The
                    // callback gets the dialog's own list object, not a copy.
                    if (isValidSize && DocumentList.Count <= 10)
                    {
                        NavigationContext.ClearIsDirty();
                        _addDocuments(DocumentList);
                        Close();
                    }
                    else
                    {
                        // Both warnings can show together; for example, 11 files of 5 MB in total
                        // trigger only the count warning.
                        if (docSizes?.Sum(x => x.size) > 20d)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning,
                                string.Format($"Cannot attach documents whose cumulative size more than {20} Mb."));
                        }
                        if (DocumentList.Count > 10)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning,
                                string.Format($"Cannot upload more than {10} files."));
                        }

                    }
                }
                else
                {
                    VMService.DialogService.Alert(fileErrorString);
                }
            }
        }
        private void OnDocumentsAdded(IEnumerable<string> files)
        {
            SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper> attachments =
                new SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>(NavigationContext, files.Select(x =>
                {
                    // Each picked path becomes a wrapper with only the file name set.
                    return new SalesInvoicingCloudDocumentConsolidatedWrapper(NavigationContext, null, null, x, null);
                }));

            // An empty pick adds nothing and leaves the dirty state alone, but DocumentList is
            // still announced as changed.
            if (DocumentList != null && attachments.Any())
            {
                DocumentList.AddRange(attachments);
                AddIsDirty();
                AddCommand.RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(() => DocumentList);
        }

        private void OnDocumentsRemoved()
        {
            // A removal counts as an unsaved change, just as an addition does.
            AddIsDirty();
            RaiseCommandChanges();
            RaisePropertyChanged(() => DocumentList);
        }

        public override void Cleanup()
        {
            _addCommand = null;
            if (DocumentList != null)
            {
                // Going through the property, unlike a field reset, raises a change notification
                // when the list is set to null.
                DocumentList.Cleanup();
                DocumentList.Clear();
                DocumentList = null;
            }
            base.Cleanup();
        }
    }
}
