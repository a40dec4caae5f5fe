/*
 * Holds the cloud-stored documents attached to one vessel sales invoice and exposes view, add,
 * delete and drag-and-drop actions over them. Refresh cancels any earlier load and runs GetData,
 * which searches the document service for successful uploads matched to the invoice and accounting
 * company, then replaces the list. Adding takes one of two paths. In add/edit-invoice mode,
 * checked files are handed to the owner's callback; otherwise, size and count limits are checked
 * and an add/edit documents view is opened. Selection changes re-evaluate the commands, and a
 * document change message triggers a refresh request for the invoice list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class VesselSalesInvoicingDocumentCollectionViewModel : SpecialisedObservableCollection<VesselSalesInvoicingCloudDocumentWrapper>, IDropTarget
    {
        /// <summary>
        /// Built lazily on first read, so it reflects FromAddEditInvoice and the add/delete flag at
        /// that moment; later changes to either do not rebuild it.
        /// </summary>
        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu => _contextMenu ?? (_contextMenu = InitialiseContextMenu());
        private readonly string _accountingCompanyId;
        private readonly string _invoiceId;
        private bool _canAddDeleteDoc;
        public bool CanAddDeleteDoc { get { return _canAddDeleteDoc; } set { Set(() => _canAddDeleteDoc, ref _canAddDeleteDoc, value); } }

        private bool _fromAddEditInvoice;
        public bool FromAddEditInvoice { get { return _fromAddEditInvoice; } set { Set(() => FromAddEditInvoice, ref _fromAddEditInvoice, value); } }

        /// <summary>
        /// Callbacks from the owner for add/edit-invoice mode, null when not passed. _addDocument
        /// receives the uploadable file paths, and _deleteDocument is invoked after an item is
        /// removed locally.
        /// </summary>
        private readonly Action<IEnumerable<string>> _addDocument;
        private readonly Action _deleteDocument;
        // delegate command
        private RelayCommand _addCommand;
        /// <summary>
        /// Commands are created on first read and kept until Cleanup; RaiseCommandChanges re-runs
        /// their can-execute checks.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddAttachments, CanAddAttachments));

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));

        private RelayCommand _viewCommand;

        public RelayCommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(ViewFile, CanViewFile));

        private RelayCommand<VesselSalesInvoicingCloudDocumentWrapper> _viewDocumentCommand;

        /// <summary>
        /// Unlike ViewCommand, this takes the document as a parameter instead of using
        /// SelectedItem, and it has no can-execute check.
        /// </summary>
        public RelayCommand<VesselSalesInvoicingCloudDocumentWrapper> ViewDocumentCommand => _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<VesselSalesInvoicingCloudDocumentWrapper>(ViewDocumentFile));


        /// <summary>
        /// Registers for document change messages and hooks selection changes so that command
        /// states follow the selected item.
        /// </summary>
        public VesselSalesInvoicingDocumentCollectionViewModel(INavigationContext context, string accountingCompanyId, string invoiceId, bool canAddDelete, bool fromAddEdit = false, Action<IEnumerable<string>> addDoc = null, Action deleteDoc = null) : base(context)
        {
            Messenger.Default.Register<EntityChangedMessage<VesselSalesInvoicingCloudDocumentWrapper>>(this, EntityUpdated);
            _accountingCompanyId = accountingCompanyId;
            _invoiceId = invoiceId;
            FromAddEditInvoice = fromAddEdit;
            _canAddDeleteDoc = canAddDelete;
            _addDocument = addDoc;
            _deleteDocument = deleteDoc;
            OnSelectedItemChanged = RaiseCommandChanges;
        }

        /// <summary>
        /// Add/delete and add/edit mode stay false and no callbacks are set. Neither the message
        /// registration nor the selection hook is made.
        /// </summary>
        public VesselSalesInvoicingDocumentCollectionViewModel(INavigationContext context, string accountingCompanyId, string invoiceId) : base(context)
        {
            _accountingCompanyId = accountingCompanyId;
            _invoiceId = invoiceId;
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItems = new List<MenuItem>();

            // View is left out in add/edit-invoice mode.
            if (!FromAddEditInvoice)
            {
                menuItems.Add(new MenuItem { Label = "View", Command = ViewCommand, Icon = new ResourceIcon("ViewGeometry") });
            }

            if (_canAddDeleteDoc)
            {
                menuItems.Add(new MenuItem { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
            }

            return menuItems;
        }

        /// <summary>
        /// Any change message for a document wrapper asks listeners to reload the vessel sales
        /// invoice list for this invoice id. The message contents are not inspected.
        /// </summary>
        protected void EntityUpdated(EntityChangedMessage<VesselSalesInvoicingCloudDocumentWrapper> message)
        {
            Messenger.Default.Send(new VesselSalesInvoiceHeaderWrapperViewModel() { InvId = _invoiceId }, "Refresh vessel sales invoice list without changing search parameter");
        }

        private bool CanViewFile()
        {
            // Viewing needs a selected item whose entity has a non-blank cloud document
            // identifier.
            return SelectedItem != null && SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SelectedItem.Entity.CloudDocumentIdentifier);
        }

        private void ViewFile()
        {
            if (CanViewFile())
            {
                AddIsBusy();
                Task.WhenAll(SelectedItem.ViewFile());
                RemoveIsBusy();
            }
        }

        private void ViewDocumentFile(VesselSalesInvoicingCloudDocumentWrapper seletedItem)
        {
            if (seletedItem != null && seletedItem.Entity != null && !string.IsNullOrWhiteSpace(seletedItem.Entity.CloudDocumentIdentifier))
            {
                AddIsBusy();
                Task.WhenAll(seletedItem.ViewFile());
                RemoveIsBusy();
            }
        }

        private bool CanAddAttachments()
        {
            // Adding is blocked while a load or delete keeps the view model busy.
            return _canAddDeleteDoc && !IsBusy;

        }
        private void AddAttachments()
        {
            if (CanAddAttachments())
            {
                // Opens the file picker with the wrapper's dialog parameters. Only a confirmed
                // result with at least one file goes on to the file-based overload.
                VMService.DialogService.OpenFileDialog(VesselSalesInvoicingCloudDocumentWrapper.GetDialogParameters(true),
                      (b, result) =>
                      {
                          if (b == true && result.FileNames != null && result.FileNames.Any())
                          {
                              AddAttachments(result.FileNames);
                          }
                      });
            }
        }
        /// <summary>
        /// Shared by the file picker and Drop.
        /// </summary>
        private void AddAttachments(IEnumerable<string> files)
        {
            if (FromAddEditInvoice)
            {
                // Only the files that CanUploadFiles returns are passed to the owner; nothing is
                // sent when it returns null or an empty list.
                var uploadableFiles = VesselSalesInvoicingCloudDocumentWrapper.CanUploadFiles(files.ToArray());
                if (uploadableFiles != null && uploadableFiles.Any())
                {
                    _addDocument(uploadableFiles);
                }
            }
            else
            {
                // Sizes are in megabytes (bytes / 1024 / 1024) and combine the documents already
                // listed with the new files, which are read from disk.
                var docSize = this.Items.Select(d => new { size = d.Entity.DocumentSizeInBytes / (1024d * 1024) }).ToList();
                docSize.AddRange(files.Select(n => new { size = new FileInfo(n).Length / (1024d * 1024) }));
                var totSize = Convert.ToDouble(docSize.Sum(x => x.size));
                // Both limits count existing and new documents together. With two listed 3 MB
                // documents and one new 5 MB file, the total is 11 MB, so the view is not opened
                // and the size warning is shown. Exactly 10 MB or exactly 10 files still passes.
                if (totSize <= 10 && (docSize.Count <= 10))
                {
                    double SizeOfAttachment = docSize.Sum(x => x.size);
                    // The add/edit documents view receives the new files plus the combined size in
                    // MB.
                    VMService.ModuleNavigationService.SalesInvoicing.VesselSalesInvoicingDocumentsAddEditView(NavigationContext, _accountingCompanyId, _invoiceId, files, SizeOfAttachment);
                }
                else
                {
                    // Both warnings appear for one attempt when both limits are exceeded.
                    if (docSize.Sum(x => x.size) > 10)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot attach documents whose cumulative size more than 10 Mb.");
                    }
                    if (docSize.Count > 10)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot upload more than " + 10 + " files.");
                    }
                }
            }
        }

        private bool CanDelete()
        {
            // In add/edit-invoice mode, a selected item can be deleted without a cloud document
            // identifier, because removal there is only local.
            return _canAddDeleteDoc && SelectedItem != null && !IsBusy && ((SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SelectedItem.Entity.CloudDocumentIdentifier)) || FromAddEditInvoice);
        }
        private async void Delete()
        {
            if (CanDelete())
            {
                // Add/edit mode removes the item from this list and notifies the owner; otherwise,
                // the wrapper's own Delete runs while busy is set.
                if (FromAddEditInvoice)
                {
                    Remove(SelectedItem);
                    _deleteDocument?.Invoke();
                }
                else
                {
                    AddIsBusy();
                    await SelectedItem.Delete();
                    RemoveIsBusy();
                }
            }
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Only file drag data counts; other drag payloads are ignored.
            var fileDragData = data.OfType<FileDragData>().ToList();
            if (fileDragData.Any())
            {
                List<string> invalidData = VesselSalesInvoicingCloudDocumentWrapper.CanUploadFiles(fileDragData.Select(x => x.FileName).ToArray());
                // The drop is accepted when CanUploadFiles returns a non-empty list for the
                // dragged names and adding is currently allowed.
                return (invalidData != null && invalidData.Any()) && CanAddAttachments();
            }
            return false;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            var fileDragData = data.OfType<FileDragData>().ToList();
            // Passes every dragged file name to AddAttachments, which applies the mode-specific
            // checks.
            AddAttachments(fileDragData.Select(x => x.FileName));
        }
        public override async void Refresh()
        {
            // Releasing the previous token before creating a new one lets a newer Refresh
            // supersede a load still in flight.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await GetData(token);
        }
        public async Task GetData(CancellationToken token)
        {
            // Nothing loads unless there is an accounting company and a non-blank invoice id.
            if (_accountingCompanyId != null && !string.IsNullOrWhiteSpace(_invoiceId))
            {
                string matchId = _invoiceId;
                List<CloudDocumentSearchResponse> result = null;
                try
                {
                    AddIsBusy();
                    // A cancelled search leaves result null, so the list below is still cleared
                    // and stays empty.
                    result = await GetCloudDocumentList(new List<string>() { matchId }, _accountingCompanyId, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (this.Items != null)
                {
                    // CleanupItems runs before Clear so the old wrappers are cleaned up before
                    // they leave the list.
                    CleanupItems();
                    Clear();
                }
                if (result != null)
                {
                    // Each response is wrapped in a view model, and the service's order is
                    // reversed before adding.
                    AddRange(result.Select(x => new VesselSalesInvoicingCloudDocumentWrapper(NavigationContext, new CloudDocumentSearchResponseViewModel(x, NavigationContext))).Reverse().ToList());
                }
                // The first document becomes selected, or null when none were found. With the full
                // constructor, this re-runs the command checks through the selection hook.
                SelectedItem = this.Items.FirstOrDefault();

            }
        }

        public async Task<List<CloudDocumentSearchResponse>> GetCloudDocumentList(List<string> MatchIds, string accountingCompanyId, CancellationToken token)
        {
            // The search is limited to the vessel sales invoice category, successfully uploaded
            // documents, the given match ids, and documents whose accounting company field equals
            // the given id.
            return await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SolmeLixDocumentServiceAPI
                                        .CloudDocumentSearch(new CloudDocumentSearchRequest()
                                        {
                                            MatchedIdentifiers = MatchIds,
                                            DocumentCategories = new List<DocumentCategory>() { DocumentCategory.VesselSalesInvoice },
                                            Status = CloudUploadStatus.Succeeded,
                                            FieldInfo = new FieldInfo(CloudDocumentFieldIndex.CloudDocument_CloudDocumentId_AccountingCompanyId),
                                            FieldValue = accountingCompanyId
                                        }, token);
        }
        public void RaiseCommandChanges(VesselSalesInvoicingCloudDocumentWrapper selectedItem)
        {
            // Reading each property creates its command if needed, so these checks pass and every
            // command re-evaluates its can-execute state.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            if (ViewCommand != null)
            {
                ViewCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            // Reading ContextMenu here builds the menu if it was never built, before it is
            // cleared.
            if (ContextMenu != null) { ContextMenu.Clear(); }
            // Clearing the command fields lets a later read create fresh commands.
            _addCommand = null;
            _viewCommand = null;
            _deleteCommand = null;
            base.Cleanup();
        }
    }
}
