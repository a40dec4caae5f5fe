/*
 * Loads, shows and manages the cloud documents attached to one sales invoice of one accounting
 * company, and lets the user view, delete and add them by file dialog or drag and drop. Refresh
 * runs the document search and the allowed-extension lookup side by side. The lookup builds
 * _documentFilter, which the file dialog, the drop check and the add flow all read. When
 * FromAddEditInvoice is set, adds and deletes are only handed to the owner's callbacks. Otherwise
 * an add opens a separate add/edit view after size and count checks, and a delete goes through the
 * selected wrapper. Command availability is re-evaluated after each load and on every selection
 * change.
 */
#region libraries

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;

using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Collections;

#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// The object is both the collection the view binds to and the drop target for dragged files,
    /// so drop checks and button commands share one path through AddAttachments.
    /// </summary>
    public class SalesInvDocumentCollectionConsolidatedViewModel : SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>, IDropTarget
    {
        #region Fields

        private string _accountingCompanyId;
        private string _invoiceId;
        private Action<String> _refreshInvoiceList;
        private List<MenuItem> _contextMenu;
        private bool _canAddDeleteDoc;
        private bool _fromAddEditInvoice;
        private readonly Action<IEnumerable<string>> _addDocument;
        private readonly Action _deleteDocument;
        /// <summary>
        /// File-dialog filter string built by GetCloudEntityExtensionDetails. It stays null until
        /// that lookup returns at least one extension, so an add attempted before Refresh completes
        /// passes a null filter.
        /// </summary>
        private string _documentFilter;


        #endregion

        #region Properties

        public List<MenuItem> ContextMenu
        {
            // The menu is built once, on first read, so later changes to FromAddEditInvoice or
            // CanAddDeleteDoc do not change which items it holds.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        public bool CanAddDeleteDoc
        {
            get { return _canAddDeleteDoc; }
            set { Set(() => _canAddDeleteDoc, ref _canAddDeleteDoc, value); }
        }

        public bool FromAddEditInvoice
        {
            get { return _fromAddEditInvoice; }
            set { Set(() => FromAddEditInvoice, ref _fromAddEditInvoice, value); }
        }

        #region Commands

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddAttachments, CanAddAttachments)); }
        }

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }

        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }

        private RelayCommand<SalesInvoicingCloudDocumentConsolidatedWrapper> _viewDocumentCommand;
        public RelayCommand<SalesInvoicingCloudDocumentConsolidatedWrapper> ViewDocumentCommand
        {
            get { return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<SalesInvoicingCloudDocumentConsolidatedWrapper>(ViewDocumentFile)); }
        }

        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// canAddDelete is written to the field directly, so no change notification is raised
        /// during construction. Hooking selection changes to RaiseCommandChanges keeps the buttons
        /// in step with the selected row.
        /// </summary>
        public SalesInvDocumentCollectionConsolidatedViewModel(INavigationContext context, string accountingCompanyId, string invoiceId, Action<String> refreshInvoiceList, bool canAddDelete, bool fromAddEdit,
            Action<IEnumerable<string>> addDoc, Action deleteDoc) : base(context)
        {
            _accountingCompanyId = accountingCompanyId;
            _invoiceId = invoiceId;
            FromAddEditInvoice = fromAddEdit;
            _canAddDeleteDoc = canAddDelete;
            _addDocument = addDoc;
            _deleteDocument = deleteDoc;
            _refreshInvoiceList = refreshInvoiceList;

            OnSelectedItemChanged = RaiseCommandChanges;
        }

        /// <summary>
        /// This form leaves both flags false and both callbacks null, and sets no selection hook.
        /// Add and Delete can then never execute, and the menu holds only View.
        /// </summary>
        public SalesInvDocumentCollectionConsolidatedViewModel(INavigationContext context, string accountingCompanyId, string invoiceId) : base(context)
        {
            _accountingCompanyId = accountingCompanyId;
            _invoiceId = invoiceId;
        }
        #endregion


        #region Methods

        /// <summary>
        /// A fresh cancellation token is taken for each call, after the current one is released.
        /// Both loads are awaited together, and the commands are re-evaluated once both finish.
        /// </summary>
        public override async void Refresh()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetData(token), GetCloudEntityExtensionDetails(token));

            RaiseCommandChanges(null);
        }

        /// <summary>
        /// Nothing happens when the company id is null or the invoice id is blank. A cancelled
        /// search is swallowed and leaves result null, so the list is still cleared below. Any
        /// other exception propagates after the busy count is lowered.
        /// </summary>
        public async Task GetData(CancellationToken token)
        {
            if (_accountingCompanyId != null && !String.IsNullOrWhiteSpace(_invoiceId))
            {
                List<CloudDocumentSearchResponse> result = null;
                try
                {
                    AddIsBusy();
                    result = await GetCloudDocumentList(new List<string> { _invoiceId }, _accountingCompanyId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Old wrappers are cleaned up and removed only after the fetch returns, so the
                // previous list stays visible while loading.
                if (Items != null)
                {
                    CleanupItems();
                    Clear();
                }

                if (result != null)
                {
                    // Reverse flips the order the service returned, so the last returned document
                    // is shown first and becomes the selection on the next line.
                    AddRange(result.Select(x => new SalesInvoicingCloudDocumentConsolidatedWrapper(NavigationContext, new CloudDocumentSearchResponseViewModel(x, NavigationContext), _refreshInvoiceList)).Reverse().ToList());
                }
                // FirstOrDefault gives null on an empty list, which disables View and Delete.
                SelectedItem = Items.FirstOrDefault();

                RaiseCommandChanges(SelectedItem);
            }
        }

        /// <summary>
        /// View appears only outside add/edit mode, and Delete only when adding and deleting are
        /// allowed. With neither condition met, the menu is empty.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            var result = new List<MenuItem>();

            if (!FromAddEditInvoice)
            {
                result.Add(new MenuItem()
                {
                    Label = "View",
                    Command = ViewCommand,
                    Icon = new ResourceIcon("ViewGeometry"),
                });
            }
            if (_canAddDeleteDoc)
            {
                result.Add(new MenuItem()
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16.0
                });
            }
            return result;
        }

        public void AddAttachments(IEnumerable<String> files)
        {
            // When opened from the add/edit invoice screen, nothing is uploaded here. Only the
            // file type is checked against _documentFilter, and only the accepted names are handed
            // to the owner's callback.
            if (FromAddEditInvoice)
            {
                var fileNames = SalesInvoicingCloudDocumentConsolidatedWrapper.CanUploadFiles(files.ToArray(), _documentFilter);
                if (fileNames != null && fileNames.Any())
                    _addDocument(fileNames);
            }
            else
            {
                // Sizes are counted in megabytes by dividing bytes by 1048576. The list holds the
                // documents already attached plus each new file, whose length is read from disk.
                // Example: three existing 5 MB documents and two new 3 MB files total 21 MB across
                // 5 entries, so only the size alert is shown.
                List<double> documentSize = Items.Select(x => (double)x.Entity.DocumentSizeInBytes / 1048576).ToList();
                documentSize.AddRange(files.Select(n => new FileInfo(n).Length / 1048576.0).ToList());

                // Both limits count documents already attached, not just the new ones: at most 20
                // MB in total and at most 10 files.
                if (documentSize.Sum(x => x) <= 20 && documentSize.Count <= 10)
                {
                    // The total passed on includes the existing documents, not only the files
                    // being added.
                    double sumOfAllDocumenetsAdded = documentSize.Sum(x => x);
                    var parameters = new Dictionary<string, object>()
                    {
                        { "AccountingCompanyId", _accountingCompanyId },
                        { "InvoiceId", _invoiceId },
                        { "Filenames", files.ToList() },
                        { "SizeOfDocumentsAdded", sumOfAllDocumenetsAdded },
                        { "RefreshList", _refreshInvoiceList },
                        { "DocumentFilter", _documentFilter }
                    };
                    // Only file paths and context go to the add/edit view; the upload itself is
                    // not done here.
                    VMService.ModuleNavigationService.SalesInvoicing.SalesInvoicingDocumentsAddEditConsolidatedView(NavigationContext, parameters);
                }
                else
                {
                    // The two checks are independent, so a selection that breaks both limits
                    // raises two alerts.
                    if (documentSize.Sum(x => x) > 20)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error,
                            String.Format("Cannot attach documents whose cumulative size more than {0} Mb.", 20));
                    }
                    if (documentSize.Count > 10)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error,
                            String.Format("Cannot upload more than {0} files.", 10));
                    }
                }
            }
        }

        /// <summary>
        /// Only file drag items count. The drop is accepted when CanUploadFiles returns at least
        /// one name allowed by the current filter.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            var fileData = data.OfType<FileDragData>().ToList();
            if (fileData.Any())
            {
                var fileNames = SalesInvoicingCloudDocumentConsolidatedWrapper.CanUploadFiles(fileData.Select(x => x.FileName).ToArray(), _documentFilter);
                return fileNames != null ? fileNames.Any() : false;
            }
            return false;
        }

        /// <summary>
        /// Non-file drag items are ignored. Outside add/edit mode the dropped files go straight to
        /// the size and count checks, without the filter check used in CanDrop.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            var fileData = data.OfType<FileDragData>().ToList();

            AddAttachments(fileData.Select(x => x.FileName));
        }

        /// <summary>
        /// Searches completed uploads in the accounting invoice category whose matched identifiers
        /// include the given ids, narrowed to the given accounting company by field value.
        /// </summary>
        public async Task<List<CloudDocumentSearchResponse>> GetCloudDocumentList(List<string> MatchIds, string accountingCompanyId, CancellationToken token)
        {
            var r = await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(
                new CloudDocumentSearchRequest()
                {
                    MatchedIdentifiers = MatchIds,
                    DocumentCategories = new List<DocumentCategory> { DataServices.Shared.Enumerations.Document.DocumentCategory.AccountingInvoice },
                    Status = CloudUploadStatus.Completed,
                    FieldInfo = new FieldInfo(CloudDocumentFieldIndex.AccountingCompanyId),
                    FieldValue = accountingCompanyId
                }, token);
            return r;
        }

        private bool CanDelete()
        {
            // Delete needs permission, a selection and an idle view. It also needs either a cloud
            // identifier on the selected entity or add/edit mode, where a row without one can
            // still be removed locally.
            return _canAddDeleteDoc && SelectedItem != null && !IsBusy && (!(SelectedItem.Entity == null || string.IsNullOrWhiteSpace(SelectedItem.Entity.CloudDocumentIdentifier)) || FromAddEditInvoice);
        }

        private async void Delete()
        {
            if (CanDelete())
            {
                // In add/edit mode the row is removed from this collection only, and the owner is
                // told; nothing is deleted in the cloud here.
                if (FromAddEditInvoice)
                {
                    Remove(SelectedItem);
                    if (_deleteDocument != null)
                    {
                        _deleteDocument();
                    }
                }
                else
                {
                    AddIsBusy();
                    await SelectedItem.Delete();
                    RemoveIsBusy();
                }
            }
        }

        private bool CanAddAttachments()
        {
            // Adding depends only on permission and the busy state, not on the selection.
            return _canAddDeleteDoc && !IsBusy;
        }
        private void AddAttachments()
        {
            if (CanAddAttachments())
            {
                // The callback forwards files only when the dialog is confirmed with at least one
                // file name.
                VMService.DialogService.OpenFileDialog(SalesInvoicingCloudDocumentConsolidatedWrapper.GetDialogParameters(true, _documentFilter), (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddAttachments(result.FileNames);
                    }
                });
            }
        }
        private bool CanViewFile()
        {
            // Viewing requires a selected entity that has a cloud identifier.
            return SelectedItem != null && SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SelectedItem.Entity.CloudDocumentIdentifier);
        }
        private async void ViewFile()
        {
            if (CanViewFile())
            {
                await SelectedItem.ViewFile();
            }
        }

        /// <summary>
        /// Same checks as CanViewFile, but on the item passed as the command parameter rather than
        /// on SelectedItem. The busy state is raised while the file opens.
        /// </summary>
        private async void ViewDocumentFile(SalesInvoicingCloudDocumentConsolidatedWrapper seletedItem)
        {
            if (seletedItem != null && seletedItem.Entity != null && !string.IsNullOrWhiteSpace(seletedItem.Entity.CloudDocumentIdentifier))
            {
                AddIsBusy();
                await seletedItem.ViewFile();
                RemoveIsBusy();
            }
        }
        #region Document

        /// <summary>
        /// Any exception is swallowed, leaving the previous filter unchanged.
        /// </summary>
        private async Task GetCloudEntityExtensionDetails(CancellationToken token)
        {
            List<CloudEntityExtensionDetail> cloudEntityExtensionDetails = null;
            try
            {
                AddIsBusy();
                cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000126", null, token);
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (cloudEntityExtensionDetails != null && cloudEntityExtensionDetails.Any())
            {
                List<string> allFileFilters = new List<string>();
                // Reset before rebuilding, so repeated refreshes do not append to an old filter.
                _documentFilter = null;
                foreach (var item in cloudEntityExtensionDetails)
                {
                    allFileFilters.Add(String.Format("*{0}", item.DetExtension));

                    _documentFilter = _documentFilter + item.DetName + " (" + item.DetExtension + ")|*" + item.DetExtension + "|";
                }
                // Example: entries PDF/.pdf and Sheet/.xlsx build "PDF (.pdf)|*.pdf|Sheet
                // (.xlsx)|*.xlsx|". The trim drops the trailing bar, and the next step appends
                // "|All Files|*.pdf;*.xlsx".
                _documentFilter = _documentFilter.Trim('|');

                if (allFileFilters != null && allFileFilters.Any())
                {
                    _documentFilter = _documentFilter + "|All Files|" + string.Join(";", allFileFilters);
                }
            }
        }
        #endregion

        /// <summary>
        /// The argument is not read; the signature matches OnSelectedItemChanged. Reading each
        /// property creates its command if needed, then asks the bound controls to query CanExecute
        /// again.
        /// </summary>
        private void RaiseCommandChanges(SalesInvoicingCloudDocumentConsolidatedWrapper selectedItem)
        {
            if (ViewCommand != null) ViewCommand.RaiseCanExecuteChanged();
            if (DeleteCommand != null) DeleteCommand.RaiseCanExecuteChanged();
            if (AddCommand != null) AddCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The menu list is emptied, not dropped, so ContextMenu returns an empty list afterwards.
        /// The command fields are nulled, so later reads create new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
            }
            _refreshInvoiceList = null;
            _addCommand = null;
            _viewCommand = null;
            _deleteCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
