/*
 * Lists the supporting documents of a purchase order and lets the user add files (through a file
 * dialog or drag and drop), edit, view and delete them, and open their request history. Refresh
 * first gets a transfer-to-office status when in vessel view, then loads the order's documents and
 * wraps each one with that status. It then loads the allowed extensions once and builds a
 * file-dialog filter from them. The cached extension list and filter are shared by CanDrop,
 * ExecuteAdd and AddAttachments. SetDataForRefresh should run before Refresh, because the document
 * request and all navigation parameters read its company, order and vessel values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.SupportingDocuments
{
    public sealed class SupportingDocumentsListViewModel : BaseEntityCollection<SupportingDocumentViewModel>, IDropTarget
    {
        /// <summary>
        /// Only the value "Purchasing" turns on the privilege checks in CanDrop and
        /// InitialiseContextMenu; any other module skips them.
        /// </summary>
        private readonly string _moduleName;
        private readonly SubModule _subModule;

        //Vessel Replications
        private string _accountingCompanyId;
        /// <summary>
        /// Used only as a navigation parameter, where null is sent as an empty string.
        /// </summary>
        private string _vesselId;
        private string _orderNumber;
        /// <summary>
        /// Exposed through Stage and forwarded unchanged, null included, to the add/edit screen.
        /// </summary>
        private PurchaseOrderStage? _stage;

        /// <summary>
        /// Cache of allowed extensions, fetched only while null or empty, so later refreshes reuse
        /// it until Cleanup clears it; also fed to CanUploadFiles and GetDialogParameters.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        /// <summary>
        /// Stays null until extensions have loaded; afterwards it holds a dialog filter such as
        /// "PDF|*.pdf|All Files|*.pdf".
        /// </summary>
        private string _fileFilterString; 

        public PurchaseOrderStage? Stage { get { return _stage; } set { _stage = value; } }

        private RelayCommand _viewFileCommand;
        /// <summary>
        /// Created on first access; its can-execute check is re-evaluated in RaiseCommandChanges.
        /// </summary>
        public RelayCommand ViewFileCommand => _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));

        private RelayCommand _viewDocumentRequestHistoryCommand;
        public RelayCommand ViewDocumentRequestHistoryCommand => _viewDocumentRequestHistoryCommand ?? (_viewDocumentRequestHistoryCommand = new RelayCommand(ViewDocumentRequestHistory, CanViewDocumentRequestHistory));

        public SupportingDocumentsListViewModel(INavigationContext context, string moduleName, SubModule subModule) : base(context)
        {
            _moduleName = moduleName;
            _subModule = subModule;
        }

        /// <summary>
        /// Writes the fields directly, so unlike the AccountingCompanyId setter it raises no
        /// property change.
        /// </summary>
        public void SetDataForRefresh(string accountingCompanyId, string orderNumber, string vesselId)
        {
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
            _vesselId = vesselId;
        }
        #region Supporting Document Commands

        private bool CanViewFile()
        {
            return SelectedItem != null && SelectedItem.CanViewFile();
        }

        private void ViewFile()
        {
            // CanViewFile is checked again because the command can be invoked without its
            // can-execute gate; the returned Task is discarded, so this handler returns before the
            // download finishes.
            if (CanViewFile())
                _ = DownloadFile();
            else
                return;
        }

        private bool CanViewDocumentRequestHistory()
        {
            // History needs a selected document that has a non-blank EttId.
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.EttId) ? true : false;
        }

        private void ViewDocumentRequestHistory()
        {
            VMService.ModuleNavigationService.Common.NavigateDocumentHistoryRequest(NavigationContext, SelectedItem.EttId);
        }

        private async Task DownloadFile()
        {
            // The busy indicator is raised for the duration of the item's own ViewFile call.
            AddIsBusy();
            await SelectedItem.ViewFile();
            RemoveIsBusy();
        }

        #endregion
        private void AddAttachments(IEnumerable<string> files)
        {
            // A null DocumentId marks a new document; null identifiers become empty strings, a
            // null file list becomes an empty list, and only this add path passes FileExtensions.
            var navigationParams = new Dictionary<string, object>()
            {
                { nameof(SupportingDocumentViewModel.DocumentId), null},
                { nameof(SupportingDocumentViewModel.AccountingCompanyId), _accountingCompanyId ?? string.Empty},
                { nameof(SupportingDocumentViewModel.OrderNumber), _orderNumber ?? string.Empty},
                { nameof(SupportingDocumentViewModel.VesselId), _vesselId ?? string.Empty},
                { nameof(SupportingDocumentViewModel.SubModule), _subModule},
                { nameof(SupportingDocumentViewModel.FilesToUpload), files?.ToList() ?? new List<string>()},
                { nameof(SupportingDocumentViewModel.PurchaseOrderStage), Stage},
                { nameof(SupportingDocumentViewModel.FileExtensions), _fileFilterString },
            };

            VMService.ModuleNavigationService.Common.NavigateAddSupportingDocument(NavigationContext, navigationParams);
        }


        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Purchasing requires the privilege's Permission flag before any drop is accepted;
            // other modules check only the files.
            if (_moduleName == "Purchasing")
            {
                var accessPrivilege = VMService.ModuleService.GetSecurityKey(_moduleName, "81E844F8-E099-4C7A-9651-3196DFF0E1D5");

                if (accessPrivilege.Permission)
                {
                    // Only file drag data counts; any other dragged content is ignored.
                    var files = data.OfType<FileDragData>().ToList();

                    if (files.Any())
                    {
                        // The drop is accepted when at least one file name comes back; a null or
                        // empty result rejects it. For example, if none of three dragged names
                        // matches an allowed extension, the method returns false.
                        var acceptedFiles = SupportingDocumentViewModel.CanUploadFiles(files.Select(x => x.FileName).ToArray(), _fileFilterString, _cloudEntityExtensionDetails);

                        return acceptedFiles?.Any() ?? false;
                    }
                }
            }
            else
            {
                var files = data.OfType<FileDragData>().ToList();

                if (files.Any())
                {
                    var acceptedFiles = SupportingDocumentViewModel.CanUploadFiles(files.Select(x => x.FileName).ToArray(), _fileFilterString, _cloudEntityExtensionDetails);

                    return acceptedFiles?.Any() ?? false;
                }
            }

            return false;
        }
        public void Drop(IEnumerable<IDragData> data)
        {
            // Every dragged file name is forwarded as is; acceptance is decided in CanDrop.
            var files = data.OfType<FileDragData>().ToList();

            AddAttachments(files.Select(x => x.FileName));
        }

        /// <summary>
        /// Yields null outside vessel view or when the request is cancelled; Refresh passes the
        /// value into every document view model.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            int? status = null;

            if (IsVesselView)
            {
                AddIsBusy();
                try
                {
                    // Cancellation is swallowed so Refresh can go on with a null status, and the
                    // finally block always lowers the busy indicator.
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            return status;
        }
        private async Task GetAllowedExtension(CancellationToken token)
        {
            try
            {
                // Fetches only when nothing is cached; a cancellation leaves the cache as it was.
                if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                {
                    _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000013", null, token);
                }

            }
            catch (OperationCanceledException) { }

            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                string fileFilters = null;
                List<string> allFileFilters = new List<string>();

                foreach (var detailsItem in _cloudEntityExtensionDetails)
                {
                    // With two details, PDF/.pdf and CSV/.csv, the loop gives
                    // "PDF|*.pdf|CSV|*.csv|" and a list of "*.pdf" and "*.csv".
                    allFileFilters.Add("*" + detailsItem.DetExtension);

                    //ex: csv files (*.csv)|*.csv
                    //Other file filters
                    fileFilters += detailsItem.DetName + "|*" + detailsItem.DetExtension + "|";
                }
                // The trim removes the trailing separator, giving "PDF|*.pdf|CSV|*.csv", and the
                // step below appends "|All Files|*.pdf;*.csv".
                fileFilters = fileFilters.Trim('|');

                // Combine all file filters
                if (allFileFilters != null && allFileFilters.Any())
                {
                    fileFilters += "|All Files|" + string.Join(";", allFileFilters);
                }

                // The filter is replaced only when extensions exist; otherwise the earlier string,
                // possibly null, is kept.
                _fileFilterString = fileFilters;
            }

        }
        protected override void ExecuteAdd()
        {
            // The callback's flag is true only when the user confirms; cancelling or confirming
            // with no files does nothing.
            VMService.DialogService.OpenFileDialog(
                SupportingDocumentViewModel.GetDialogParameters(_fileFilterString, _cloudEntityExtensionDetails),
                (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddAttachments(result.FileNames);
                    }
                });
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // The status is fetched first because each document view model is built with it;
            // extensions load after the documents are added.
            var status = await GetVesselAttachmentProfile(token);

            var docs = await VMService.DataService.PurchasingDataserviceAPI
                .GetTechnicalDocumentsByPurchOrder(new GetTechnicalDocumentsByPurchOrderRequest
                {
                    AccountingCompanyId = _accountingCompanyId,
                    PurchaseOrderNumber = _orderNumber
                }, token);

            AddRange(docs.Select(y => new SupportingDocumentViewModel(NavigationContext, y, status)));

            // Getting allowed extensions
            await GetAllowedExtension(token);
        }

        protected override void ExecuteEdit(SupportingDocumentViewModel item)
        {
            // A missing item or entity does nothing, so no edit screen opens.
            if (item != null && item.Entity != null)
            {
                // Same screen as add, but it carries the document identifier and a null file list,
                // and no FileExtensions entry.
                var navigationParams = new Dictionary<string, object>()
                {
                    { nameof(SupportingDocumentViewModel.DocumentId), item.Entity.DocumentIdentifier},
                    { nameof(SupportingDocumentViewModel.AccountingCompanyId), _accountingCompanyId ?? string.Empty},
                    { nameof(SupportingDocumentViewModel.OrderNumber), _orderNumber ?? string.Empty},
                    { nameof(SupportingDocumentViewModel.VesselId), _vesselId ?? string.Empty},
                    { nameof(SupportingDocumentViewModel.SubModule), _subModule},
                    { nameof(SupportingDocumentViewModel.FilesToUpload), null }, //edit document
                    { nameof(SupportingDocumentViewModel.PurchaseOrderStage), Stage}
                };

                VMService.ModuleNavigationService.Common.NavigateAddSupportingDocument(NavigationContext, navigationParams);
            }
        }

        protected override bool CanDelete()
        {
            // Delete is allowed only when the selected document itself allows it.
            return SelectedItem != null && SelectedItem.CanDelete();
        }

        protected override Task ExecuteDelete(SupportingDocumentViewModel item)
        {
            // Deletion is left entirely to the document view model's returned task.
            return item.Delete();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // For Purchasing, Edit and Delete each need their own privilege's Permission flag,
            // while View and View Request History are always added; other modules get all four
            // entries without checks.
            List<MenuItem> contextMenu = new List<MenuItem>();

            if (_moduleName == "Purchasing")
            {
                var editAccessPrivilege = VMService.ModuleService.GetSecurityKey(_moduleName, "BFFC0DAE-0B11-4968-B040-FA7E0CBF17F5");
                if (editAccessPrivilege.Permission)
                {
                    contextMenu.Add(new MenuItem() { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });
                }

                contextMenu.Add(new MenuItem() { Label = "View", Command = ViewFileCommand, Icon = new ResourceIcon("ViewGeometry") });
                
                var deleteAccessPrivilege = VMService.ModuleService.GetSecurityKey(_moduleName, "7851487F-E73F-4592-9274-E4DAD77404B2");
                if (deleteAccessPrivilege.Permission)
                {
                    contextMenu.Add(new MenuItem() { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
                }
                contextMenu.Add(new MenuItem() { Label = "View Request History", Command = ViewDocumentRequestHistoryCommand, Icon = new ResourceIcon("HistoryGeometry") });
            }
            else
            {
                contextMenu.Add(new MenuItem() { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry") });
                contextMenu.Add(new MenuItem() { Label = "View", Command = ViewFileCommand, Icon = new ResourceIcon("ViewGeometry") });
                contextMenu.Add(new MenuItem() { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry") });
                contextMenu.Add(new MenuItem() { Label = "View Request History", Command = ViewDocumentRequestHistoryCommand, Icon = new ResourceIcon("HistoryGeometry") });
            }

            return contextMenu;
        }

        protected override void RaiseCommandChanges()
        {
            // Re-evaluates this class's two commands on top of the base ones, so View and history
            // follow the current selection.
            if (ViewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }
            if (ViewDocumentRequestHistoryCommand != null)
            {
                ViewDocumentRequestHistoryCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Dropping the commands means the next property access builds new ones.
            _viewFileCommand = null;
            _viewDocumentRequestHistoryCommand = null;

            // Clearing the cache makes a later GetAllowedExtension fetch the extensions again.
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }

            base.Cleanup();
        }

        public SubModule SubModule
        {
            get { return _subModule; }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            // Raises a change notification, which SetDataForRefresh does not.
            set
            {
                _accountingCompanyId = value;
                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }
    }
}
