/*
 * Runs a dialog that adds a link to a marine document category or edits an existing one, either as
 * a typed web address or as a file picked in the document manager. Refresh reads the navigation
 * parameter into fields, builds the attachment parameters, then wraps a copy of the selected
 * entity (or a new one) in LinkDetail, so these steps must run in that order. A messenger
 * registration keyed on this instance's ID feeds files chosen in the document hierarchy explorer
 * into LinkDetail. AddLink saves a new link itself but hands an edited one to the caller's update
 * callback, then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
namespace EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer
{
    public partial class AddLinkGuidanceDocDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter; in edit mode AddLink passes the edited
        /// entity to it instead of saving, leaving the update to the caller.
        /// </summary>
        private Action<object> UpdateDocumentAction;

        private string _parentId;

        private string _dctId;

        /// <summary>
        /// Chooses between saving and calling UpdateDocumentAction, sets the title and decides
        /// IsNewDocument for files picked from the document manager.
        /// </summary>
        private bool _isEditMode;

        /// <summary>
        /// Cached result of the module service, used only to check access to the document manager;
        /// it stays null if the fetch is cancelled.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;

        /// <summary>
        /// Built once per Refresh and passed to every DocumentDetailViewModel created here.
        /// </summary>
        private AttachmentParameters _parameter;

        private string _userName;

        private DocumentDetailViewModel _linkDetail;

        private MarineDocumentMaintainerResponseViewModel _documentCategoryHeader;

        private bool _isDocManSelected;

        /// <summary>
        /// Starts true, so a new link defaults to a web link until a document-manager entity is
        /// loaded.
        /// </summary>
        private bool _isWebLinkSelected = true;

        private RelayCommand _addCommand;

        private RelayCommand _testLinkCommand;

        private RelayCommand _documentHierarchyExplorerCommand;

        public DocumentDetailViewModel LinkDetail
        {
            get
            {
                return _linkDetail;
            }
            set
            {
                Set(() => LinkDetail, ref _linkDetail, value);
            }
        }

        public MarineDocumentMaintainerResponseViewModel DocumentCategoryHeader
        {
            get
            {
                return _documentCategoryHeader;
            }
            set
            {
                Set(() => DocumentCategoryHeader, ref _documentCategoryHeader, value);
            }
        }

        public bool IsDocManSelected
        {
            get
            {
                return _isDocManSelected;
            }
            set
            {
                Set(() => IsDocManSelected, ref _isDocManSelected, value);
            }
        }

        public bool IsWebLinkSelected
        {
            get
            {
                return _isWebLinkSelected;
            }
            set
            {
                // Set returns true only when the value changes, so the partial hook runs just on
                // real changes.
                if (Set(() => IsWebLinkSelected, ref _isWebLinkSelected, value))
                {
                    OnIsWebLinkSelectedChanged();
                }
            }
        }

        public RelayCommand AddCommand
        {
            get
            {
                // Created on first read; CanAddLink is re-checked whenever RaiseCommandChanges
                // runs.
                return _addCommand ?? (_addCommand = new RelayCommand(AddLink, CanAddLink));
            }
        }

        public RelayCommand TestLinkCommand
        {
            get
            {
                return _testLinkCommand ?? (_testLinkCommand = new RelayCommand(TestLink, CanTestLink));
            }
        }

        public RelayCommand DocumentHierarchyExplorerCommand
        {
            get
            {
                return _documentHierarchyExplorerCommand ?? (_documentHierarchyExplorerCommand = new RelayCommand(DocumentHierarchyExplorer));
            }
        }

        public AddLinkGuidanceDocDialogViewModel() : base(null, null, new ResourceIcon("DocumentGeometry"))
        {
            // The token includes this instance's ID, so only files sent for this dialog reach
            // OnDocumentSelected; Cleanup unregisters with the same token.
            Messenger.Default.Register<DocumentManagerFileContent>(this, ID + "MapDocumentFile", OnDocumentSelected);
        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter, including null, leaves the current state as it is and only
            // re-evaluates the commands.
            if((parameter != null) && (parameter is MarineDocumentMaintainerNavigationParameter))
            {
                MarineDocumentMaintainerNavigationParameter navigationParameter = parameter as MarineDocumentMaintainerNavigationParameter;
                // Must run first: it fills _dctId, _userName and _isEditMode, which
                // InitializeParameters, InitializeLinkDetail and SetTitle read next.
                ExtractNavigationParameters(navigationParameter);
                InitializeParameters();
                InitializeLinkDetail(navigationParameter.SelectedDocumentEntity);
                SetTitle();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Any edit of the link re-evaluates the commands.
        /// </summary>
        private void LinkDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only commands already created are refreshed; the hierarchy explorer command has no
        /// can-execute check to update.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if(_addCommand is not null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            if(_testLinkCommand is not null)
            {
                _testLinkCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void ExtractNavigationParameters(MarineDocumentMaintainerNavigationParameter parameter)
        {
            _parentId = parameter.ParentId;
            _dctId = parameter.DocumentCategoryTypeId;
            _isEditMode = parameter.IsEditMode;
            UpdateDocumentAction = parameter.UpdateAction;
            _userName = parameter.UserName;
            if(parameter.DocumentCategoryHeader is not null)
            {
                // When the parameter carries no header, the header from an earlier Refresh stays.
                DocumentCategoryHeader = new MarineDocumentMaintainerResponseViewModel(parameter.DocumentCategoryHeader, NavigationContext);
            }
        }

        private void InitializeParameters()
        {
            _parameter = new AttachmentParameters()
            {
                DocumentSubModule = SubModule.MarineDocumentCategory,
                EtxId = "GLAS00000129",
                Category = DocumentCategory.Marine,
                DctId = _dctId,
                MaxUploadFileCount = 1,
                IsFinalSave = false,
                ShowSuccessMessage = false
            };
        }

        private void InitializeLinkDetail(DocumentDetail selectedDocumentEntity)
        {
            if(selectedDocumentEntity is not null)
            {
                // A loaded entity with a DmfId came from the document manager; any other is
                // treated as a web link.
                IsDocManSelected = !string.IsNullOrWhiteSpace(selectedDocumentEntity.DmfId);
                // The backing field is written directly so the setter and its partial hook do not
                // run while loading; the change is raised by hand on the next line.
                _isWebLinkSelected = !IsDocManSelected;
                RaisePropertyChanged(() => IsWebLinkSelected);
                // A JSON round trip gives a separate object, so edits in the dialog do not touch
                // the caller's entity until AddLink hands the copy back.
                var detail = JsonConvert.DeserializeObject<DocumentDetail>(JsonConvert.SerializeObject(selectedDocumentEntity));
                LinkDetail = new DocumentDetailViewModel(detail, NavigationContext, _parameter, _parentId, false) { CreatedOn = DateTime.UtcNow };
            }
            else
            {
                LinkDetail = new DocumentDetailViewModel(NavigationContext, _parameter, _parentId, false) { CreatedOn = DateTime.UtcNow };
            }

            // Runs after LinkDetail exists and the selection flags are set, since it reads both.
            SetDocumentType();
            LinkDetail.CreatedBy = _userName;
            LinkDetail.AddEditDocumentValidationRules();
            LinkDetail.SetStartMarkDirty();
            // Subscribed last, so the setup above does not trigger command re-evaluation; each
            // later edit does.
            LinkDetail.PropertyChanged += LinkDetail_PropertyChanged;
        }

        private void SetTitle()
        {
            Title = _isEditMode ? "Edit Link" : "Add Link";
        }

        private void ClearDetails()
        {
            // Only a link typed as marine guidance has its title cleared; a web link keeps it.
            if(_linkDetail?.DocumentType == Convert.ToInt32(DocumentType.MarineGuidance.GetKeyValue()))
            {
                _linkDetail.Title = null;
            }
        }

        private void SetDocumentType()
        {
            if(_linkDetail is not null)
            {
                // Derives the type from the radio selection; choosing a web link also drops any
                // DmfId so the link no longer points at a document-manager file.
                _linkDetail.DocumentType = _isWebLinkSelected ? Convert.ToInt32(DocumentType.Weblink.GetKeyValue()) : Convert.ToInt32(DocumentType.MarineGuidance.GetKeyValue());
                if(_linkDetail.DocumentType == Convert.ToInt32(DocumentType.Weblink.GetKeyValue()))
                {
                    _linkDetail.DmfId = null;
                }
                _linkDetail.SetDocumentFileType();
            }
        }

        private bool CanTestLink()
        {
            // Mirrors the check in TestLink, so the button is disabled for a blank address.
            return (LinkDetail is not null) && !string.IsNullOrWhiteSpace(LinkDetail.WebAddress);
        }

        private void TestLink()
        {
            if((LinkDetail is not null) && !string.IsNullOrWhiteSpace(LinkDetail.WebAddress))
            {
                string link = LinkDetail.WebAddress;
                if(!link.StartsWith("http") && !link.StartsWith(@"\"))
                {
                    link = "http://" + link;
                }

                // Only an absolute http or https URI is opened; any other input does nothing.
                if(Uri.TryCreate(link, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    // Not awaited, so the browser starts without blocking the UI thread.
                    var _ = StartProcessInBackground(uri.AbsoluteUri);
                }
            }
        }

        private Task<Process> StartProcessInBackground(string weblink)
        {
            // Process.Start runs on a thread-pool task; a Win32Exception from it is swallowed and
            // the task yields null.
            return Task<Process>.Factory.StartNew(() =>
            {
                Process process = null;
                try
                {
                    process = Process.Start(weblink);
                }
                catch(System.ComponentModel.Win32Exception) { }
                return process;
            });
        }

        /// <summary>
        /// Opens the document hierarchy explorer when the document manager module is open to the user.
        /// </summary>
        private async void DocumentHierarchyExplorer()
        {
            await NavigateToDocumentHierarchyExplorerDialog();
        }

        private async Task NavigateToDocumentHierarchyExplorerDialog()
        {
            bool isDMAccess = await CheckDMModuleAccess();
            if(isDMAccess)
            {
                VMService.ModuleNavigationService.Common.NavigateToDocumentHierarchyExplorerDialog(NavigationContext, ID);
            }
            else
            {
                VMService.DialogService.Alert("You do not have access to document manager module.");
            }
        }

        /// <summary>
        /// The module list is fetched only when missing or empty, so a non-empty result is reused
        /// on later clicks.
        /// </summary>
        private async Task<bool> CheckDMModuleAccess()
        {
            if(_moduleList is null || !_moduleList.Any())
            {
                await GetModuleList();
            }

            // If GetModuleList was cancelled, _moduleList can still be null, which counts as no access.
            return _moduleList != null && _moduleList.Any(x => x.ModuleName == "DocumentManager");
        }

        public async Task GetModuleList()
        {
            // Busy is added here and removed in finally, so the indicator clears whether the call
            // succeeds, is cancelled or throws.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fills LinkDetail from a file picked in the document hierarchy explorer; a null message,
        /// or no LinkDetail yet, is ignored.
        /// </summary>
        private void OnDocumentSelected(DocumentManagerFileContent content)
        {
            if((_linkDetail is not null) && (content is not null))
            {
                // Only the exact file type ".url" counts as a web link; the document type below
                // becomes 2 for it and 3 for any other file.
                bool isWeblink = !string.IsNullOrWhiteSpace(content.FileType) && content.FileType == ".url";

                _linkDetail.DmfId = content.Id;
                _linkDetail.Title = content.Name;
                _linkDetail.DocumentFileType = content.FileType;
                _linkDetail.DocumentType = isWeblink ? 2 : 3;
                _linkDetail.SetFileName(content.FilePath);
                _linkDetail.FilePath = content.FilePath;
                _linkDetail.WebAddress = content.WebAddress;
                // A file picked while editing is not marked as new.
                _linkDetail.IsNewDocument = !_isEditMode;
                _linkDetail.FileAttributeDetails = null;
            }
        }

        private bool CanAddLink()
        {
            // Add stays disabled until something in the navigation context is marked dirty.
            return LinkDetail is not null && NavigationContext is not null && NavigationContext.IsDirty;
        }

        private void AddLink()
        {
            // Failing validation keeps the dialog open; nothing is saved or closed.
            if(LinkDetail is not null && LinkDetail.Validate())
            {
                if(!_isEditMode)
                {
                    // Save is not awaited, so the dialog closes without waiting for it to finish.
                    var _ = LinkDetail.Save();
                }
                else
                {
                    if(UpdateDocumentAction is not null)
                    {
                        UpdateDocumentAction(LinkDetail.Entity);
                    }
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Unregisters the message, cleans up the child view models and drops the commands and
        /// callback so the dialog holds no references after it closes.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<DocumentManagerFileContent>(this, ID + "MapDocumentFile", OnDocumentSelected);
            if(_moduleList is not null)
            {
                _moduleList = null;
            }

            if(_parameter is not null)
            {
                _parameter = null;
            }

            if(_linkDetail is not null)
            {
                _linkDetail.Cleanup();
                _linkDetail = null;
            }

            if(_documentCategoryHeader is not null)
            {
                _documentCategoryHeader.Cleanup();
                _documentCategoryHeader = null;
            }

            _addCommand = null;
            _testLinkCommand = null;
            _documentHierarchyExplorerCommand = null;
            UpdateDocumentAction = null;
            base.Cleanup();
        }
        /// <summary>
        /// Partial hook called by the IsWebLinkSelected setter only when the value changes.
        /// </summary>
        partial void OnIsWebLinkSelectedChanged();

        /// <summary>
        /// Raises a change on every set, even when the value is the same.
        /// </summary>
        public string DctId
        {
            get { return _dctId; }
            set
            {
                _dctId = value;
                RaisePropertyChanged(() => DctId);
            }
        }
    }
}
