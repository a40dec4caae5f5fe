/*
 * Drives the detail pane for one crew contract. Refresh loads the wage agreement types once, then
 * fetches the selected contract by id and builds the main contract model, the editable line
 * collection and the side details from it. Change events from those children, and the navigation
 * context's dirty changes, go through RaiseCommandChanges so that Save, Cancel, Add and View
 * Document re-check whether they can run. Save copies the edited lines into the main model before
 * saving it. CBA documents are attached through a file dialog and an attachment navigation, and
 * are viewed by searching the cloud store by contract id and downloading the matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;

using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    /// <summary>
    /// Refresh expects a CrewContractWrapper as its parameter; any other parameter loads nothing.
    /// </summary>
    public class ContractMaintainerStartItemViewModel : DetailViewModel<CrewContractWrapper>
    {
        private PayrollContractMainViewModel _contractDetails;
        private PayrollContractLineEditableCollectionViewModel _contractLineEditableCollection;
        private List<Lookup> _wageAgreementTypeList;
        /// <summary>
        /// True only when the loaded contract reports a CBA and the security key lookup in Refresh
        /// grants permission.
        /// </summary>
        private bool _isCBAVisible;
        private ContractSideDetailsViewModel _contractSideDetailsView;

        public PayrollContractMainViewModel ContractDetails
        {
            get => _contractDetails;
            set => Set(() => ContractDetails, ref _contractDetails, value);
        }

        public PayrollContractLineEditableCollectionViewModel ContractLineEditableCollection
        {
            get => _contractLineEditableCollection;
            set => Set(() => ContractLineEditableCollection, ref _contractLineEditableCollection, value);
        }

        public List<Lookup> WageAgreementTypeList
        {
            get => _wageAgreementTypeList;
            set => Set(() => WageAgreementTypeList, ref _wageAgreementTypeList, value);
        }

        public bool IsCBAVisible
        {
            get => _isCBAVisible;
            set => Set(() => IsCBAVisible, ref _isCBAVisible, value);
        }

        public ContractSideDetailsViewModel ContractSideDetailsView
        {
            get => _contractSideDetailsView;
            set => Set(() => ContractSideDetailsView, ref _contractSideDetailsView, value);
        }

        public ContractMaintainerStartItemViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Parameterless constructor built on a design navigation context; in design mode it
        /// refreshes with a wrapper around an empty Lookup so the view has something to bind to.
        /// </summary>
        public ContractMaintainerStartItemViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
                Refresh(new CrewContractWrapper(new Lookup()));
        }

        #region Command

        private RelayCommand _saveCommand;
        /// <summary>
        /// Commands are created on first access, and RaiseCommandChanges only notifies the ones
        /// that already exist.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
        private RelayCommand _addCommand;
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddContract, CanAdd));
        private RelayCommand _uploadCBACommand;
        /// <summary>
        /// Has no can-execute predicate, so it is left out of RaiseCommandChanges.
        /// </summary>
        public RelayCommand UploadCBACommand => _uploadCBACommand ?? (_uploadCBACommand = new RelayCommand(UploadCBA));
        private RelayCommand _viewDocumentCommand;
        public RelayCommand ViewDocumentCommand => _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(ViewDocument, CanViewDocument));
        #endregion

        #region Override

        public override void Initialise()
        {
            // Created before base initialisation so the side view model exists even before any
            // contract is selected; Refresh replaces it once a contract loads.
            ContractSideDetailsView = new ContractSideDetailsViewModel(NavigationContext);
            base.Initialise();
        }

        public async override void Refresh(object parameter)
        {
            // Cancels any refresh still running before a new token is issued; the wage list load
            // and the side list refresh use this token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Loads only while the list is null, so this happens once per instance until Cleanup.
            // A cancelled load is swallowed and leaves the list null, so the next Refresh tries
            // again.
            if (WageAgreementTypeList == null)
            {
                AddIsBusy();
                await Task.WhenAll(GetWageAgreementTypeList(token));
                RemoveIsBusy();
            }

            // A null parameter skips loading but still hooks the dirty handler and calls
            // base.Refresh.
            if (parameter != null)
            {
                var selectedContract = parameter as CrewContractWrapper;

                PayrollContractMain contractDetails = null;
                if (selectedContract != null)
                {
                    AddIsBusy();
                    try
                    {
                        // A cancelled fetch is swallowed and leaves contractDetails null, so the
                        // children from the previous contract stay in place.
                        contractDetails = await VMService.DataService.CrewingDataserviceAPI.GetPayrollContractDetailById(selectedContract.Entity.Identifier, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }
                    RemoveIsBusy();
                    if (contractDetails != null)
                    {
                        //Instantiating Required Modules
                        ContractSideDetailsView = new ContractSideDetailsViewModel(NavigationContext); ;
                        ContractSideDetailsView.RefreshSideList(contractDetails, token);
                        ContractDetails = new PayrollContractMainViewModel(contractDetails, NavigationContext, false);
                        // The lines come from the fetched contract, so the collection and the main
                        // model start from the same data.
                        ContractLineEditableCollection = new PayrollContractLineEditableCollectionViewModel(NavigationContext, contractDetails.PayrollContractLines);
                        ContractLineEditableCollection.Refresh();
                        // Marks are set on every line after the collection's Refresh, and on
                        // ContractDetails before its PropertyChanged hook is attached, so they
                        // apply to the loaded state.
                        ContractLineEditableCollection.ToList().ForEach(x => x.SetStartMarkDirty());

                        //Event Hooks
                        ContractLineEditableCollection.CollectionChanged += ContractLineEditableCollection_CollectionChanged;
                        ContractDetails.SetStartMarkDirty();
                        ContractDetails.PropertyChanged += ContractDetails_PropertyChanged;
                        // Needs both conditions: the contract reports a CBA and the module
                        // security key lookup returns Permission true.
                        IsCBAVisible = ContractDetails.IsCBAvailable && VMService.ModuleService.GetSecurityKey("CrewMaintenance", "7194BFED-0E5B-4148-8B6D-2215CB964E08").Permission;
                    }
                }
                // CanSave and CanCancel read the new children, so commands are re-checked once
                // those children are in place.
                RaiseCommandChanges();
            }

            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= null;
                // Each change in the context's dirty state re-checks the commands, which turns Add
                // off while edits are pending.
                NavigationContext.IsDirtyChanged += (sender, args) => RaiseCommandChanges();
            }

            base.Refresh(parameter);
        }

        #endregion //Override

        #region Command Methods

        private MenuItem _contractMenuActions;
        /// <summary>
        /// Actions to be displayed on the Contract Menu
        /// </summary>
        public MenuItem ContractMenuActions => _contractMenuActions ?? (_contractMenuActions = CreateContractGroupMenu());

        private bool CanCancel()
        {
            // Cancel is possible if the main model is dirty, if any line is dirty, or if the
            // collection itself is dirty. When no contract has loaded, both children are null and
            // the result is false.
            return (ContractDetails != null && ContractDetails.IsDirty) || (ContractLineEditableCollection != null && ContractLineEditableCollection.Any(x => x.IsDirty)) || (ContractLineEditableCollection != null && ContractLineEditableCollection.IsDirty);
        }

        private bool CanSave()
        {
            return (ContractDetails != null && ContractDetails.IsDirty) || (ContractLineEditableCollection != null && ContractLineEditableCollection.Any(x => x.IsDirty)) || (ContractLineEditableCollection != null && ContractLineEditableCollection.IsDirty);
        }

        private void Save()
        {
            // RelayCommand takes a synchronous action, so the save task is started and not awaited
            // here; the busy state is handled inside SaveContractDetails.
            Task taskSave = SaveContractDetails();
        }

        private async Task SaveContractDetails()
        {
            // Does nothing unless both the main model and the line collection exist.
            if (ContractDetails != null && ContractLineEditableCollection != null)
            {
                var contractLines = ContractLineEditableCollection.Select(x => x.Entity).ToList();
                // Pushes the line entities into the main model first, so the save sends the edited
                // lines.
                ContractDetails.UpdateContractLines(contractLines);

                ContractDetails.SaveExecuted += (sender, args) =>
                {
                    // Dirty flags are cleared only when the save reports success, so after a
                    // failed save Save and Cancel stay enabled.
                    if (args.Data)
                    {
                        ContractDetails.ClearIsDirty();
                        ContractLineEditableCollection.ClearIsDirty();
                    }
                };

                if (!ContractDetails.IsSavePressed)
                    ContractDetails.IsSavePressed = true;

                // The busy count is balanced in finally even when Save throws.
                AddIsBusy();
                try
                {
                    await ContractDetails.Save();
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

        }

        private void Cancel()
        {
            // Acts only when the navigation context is dirty. Clearing the context and reloading
            // the same parameter rebuilds the children from the fetched contract, which drops
            // unsaved edits.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
                Refresh(Parameter);
            }
        }

        private MenuItem CreateContractGroupMenu()
        {
            var groupMenu = new MenuItem();

            // Uses the Add function's description for both text arguments and binds the item to
            // AddCommand, so its enabled state follows CanAdd.
            var menuAdd = new MenuItem(CrewMaintainerFunctions.Add.GetDescription(),
                CrewMaintainerFunctions.Add.GetDescription(), "PlusGeometry", AddCommand)
            { DisplaySize = Common.ViewModel.Menu.DisplaySize.Medium };
            groupMenu.Items.Add(menuAdd);
            return groupMenu;

        }

        private bool CanAdd()
        {
            // Blocks adding a contract while the navigation context has pending edits, and also
            // when there is no context.
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void AddContract()
        {
            VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddContract(NavigationContext);
        }

        //Get Wage Agreement List
        public async Task GetWageAgreementTypeList(CancellationToken token)
        {
            // On cancellation the exception is swallowed and the list keeps its previous value.
            try
            {
                WageAgreementTypeList = await VMService.DataService.CrewingDataserviceAPI.GetWageAgreementTypes(token);
            }
            catch (OperationCanceledException) { }
        }
        private void RaiseCommandChanges()
        {

            // Checks the backing fields because reading the properties would create commands that
            // nothing is bound to.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (_addCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (_viewDocumentCommand != null)
            {
                ViewDocumentCommand.RaiseCanExecuteChanged();
            }
        }

        private void ContractDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void ContractLineEditableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Marks the collection dirty when lines are added or removed while the context is
            // dirty, so CanSave and CanCancel see the change.
            if (NavigationContext != null && NavigationContext.IsDirty && ContractLineEditableCollection != null)
            {
                ContractLineEditableCollection.AddIsDirty();
            }
            RaiseCommandChanges();
        }

        //Upload CBA
        private void UploadCBA()
        {
            string imoDictionaryKey = null;

            VMService.DialogService.OpenFileDialog(DocumentDetailViewModel.GetDialogParameters(imoDictionaryKey), (b, result) =>
            {
                // Compared with true because the dialog result is a nullable bool. A cancelled
                // dialog or an empty selection adds nothing.
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
        }

        private void AddAttachments(IEnumerable<string> files)
        {
            // Files are tagged with the CBA category and the contract id, the same keys that
            // GetDownloadRequest searches on.
            var attachmentParameter = new CrewMaintenanceAttachmentParameter()
            {
                DocumentCategoryType = DocumentCategory.CrewCBA,
                ForeignKeyMatchedId = ContractDetails.ContractId,
                EttRefrence2 = "GLAS00000035",
            };
            // After the upload, RefreshAfterCBAUpload reloads the contract so that IsCBAvailable,
            // IsCBAVisible and ViewDocument's enabled state reflect the new document.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddAttachment(NavigationContext, files, attachmentParameter,
                RefreshAfterCBAUpload, null, null);
        }

        private void RefreshAfterCBAUpload()
        {
            Refresh(Parameter);
        }

        //View Document
        private async void ViewDocument()
        {
            var filepaths = await GetFileFromCloud(CreateCurrentCancelationToken());

            // Opens a file only when exactly one path comes back. Zero matches, several matches or
            // a cancelled download open nothing.
            if (filepaths != null && filepaths.Count == 1)
            {
                string filepath = filepaths.FirstOrDefault();

                if (File.Exists(filepath))
                {
                    System.Diagnostics.Process.Start(filepath);
                }
            }
        }

        private bool CanViewDocument()
        {
            return ContractDetails != null && ContractDetails.IsCBAvailable;
        }

        private string GetCurrentTimeStamp()
        {
            // Local time as a two-digit year, month, day, 24-hour hour, minute and second, twelve
            // digits with no separators.
            return DateTime.Now.ToString("yyMMddHHmmss");
        }

        /// <summary>
        /// Returns an empty list, not null, when nothing matches. A cancelled download is skipped,
        /// so the result can be shorter than the list of requests. The busy count is raised only
        /// when there is something to download.
        /// </summary>
        private async Task<List<string>> GetFileFromCloud(CancellationToken token)
        {
            var downloadRequestList = await GetDownloadRequest(token);
            List<string> documentPaths = new List<string>();
            if (downloadRequestList != null && downloadRequestList.Any())
            {
                AddIsBusy();
                foreach (var downloadRequest in downloadRequestList)
                {
                    try
                    {
                        var customQueue = new CustomQueueRequest()
                        {
                            HideDownloadedDocumentOnUI = false,
                            ShowFileDownloadedMessage = true,
                            ShortFileName = downloadRequest.FileName
                        };
                        // The queue options ask for a message once the file is downloaded. The
                        // returned local path is what ViewDocument checks on disk.
                        string documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = downloadRequest.Identifier }, customQueue, token);
                        documentPaths.Add(documentPath);
                    }
                    catch (OperationCanceledException) { }
                }
                RemoveIsBusy();
            }

            return documentPaths;
        }

        private async Task<List<CloudDocumentDownloadRequest>> GetDownloadRequest(CancellationToken token)
        {
            // Matches CBA documents whose upload is confirmed. The contract id is used both as the
            // matched identifier and as the value of the DocumentManagement_Line1 field.
            CloudDocumentSearchRequest request = new CloudDocumentSearchRequest()
            {
                MatchedIdentifiers = new List<string> { ContractDetails.ContractId },
                DocumentCategories = new List<DocumentCategory> { DocumentCategory.CrewCBA },
                Status = CloudUploadStatus.AttachmentConfirmed,
                FieldValue = ContractDetails.ContractId,
                FieldInfo = new FieldInfo(CloudDocumentFieldIndex.DocumentManagement_Line1)
            };
            List<CloudDocumentSearchResponse> documents = new List<CloudDocumentSearchResponse>();

            List<CloudDocumentDownloadRequest> downloadRequests = new List<CloudDocumentDownloadRequest>();
            try
            {
                documents = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(request, token);
            }
            catch (OperationCanceledException) { }

            // A cancelled search leaves the list empty, so no requests are built. Null responses
            // are skipped.
            if (documents != null && documents.Any())
            {
                foreach (var searchResponse in documents)
                {
                    if (searchResponse != null)
                    {
                        downloadRequests.Add(new CloudDocumentDownloadRequest { Identifier = searchResponse.CloudDocumentIdentifier });
                    }
                }
            }
            return downloadRequests;
        }

        public override void Cleanup()
        {
            // Handlers are unhooked before each child is cleaned up, so no further events reach
            // this instance. Backing fields are cleared directly, so no PropertyChanged is raised
            // for them.
            if (_contractLineEditableCollection != null)
            {
                _contractLineEditableCollection.CollectionChanged -= ContractLineEditableCollection_CollectionChanged;
                _contractLineEditableCollection.Cleanup();
                _contractLineEditableCollection = null;
            }
            if (_contractDetails != null)
            {
                _contractDetails.PropertyChanged -= ContractDetails_PropertyChanged;
                _contractDetails.Cleanup();
                _contractDetails = null;
            }

            if (_wageAgreementTypeList != null)
            {
                _wageAgreementTypeList.Clear();
                _wageAgreementTypeList = null;
            }
            // Nulling the menu and the commands means the lazy getters would build fresh ones if
            // they were read again.
            if (_contractMenuActions != null)
            {
                _contractMenuActions.Cleanup();
                _contractMenuActions = null;
            }
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= null;
            }
            if (_uploadCBACommand != null)
            {
                _uploadCBACommand = null;
            }
            if (_viewDocumentCommand != null)
            {
                _viewDocumentCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            if (ContractSideDetailsView != null)
            {
                ContractSideDetailsView.Cleanup();
                ContractSideDetailsView = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
