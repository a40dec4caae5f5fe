/*
 * Backs the attachments tab of a hazardous-occurrence report, with two lists: documents attached
 * to the report and documents attached to its actions. Refresh stores the report, narrows
 * permissions and sets read-only mode. It then starts GetTabDataAsync without awaiting it. That
 * method builds the report document collection if needed and reloads it. It then fetches the
 * report's actions and, if there are any, builds an action document collection from their ids and
 * refreshes it. The three callbacks handed to the report document collection decide whether add,
 * edit and delete are allowed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Attachments
{
    public class AttachmentsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        private HazOccPreviewResponseViewModel _parameter;
        private bool _isVesselInManagement;

        /// <summary>
        /// Actions of the report, used here only for their IaeId values as document source ids.
        /// </summary>
        private List<HazoccActionListResponse> _hazoccActions;

        private bool _isReadOnlyMode;

        private DocumentDetailCollectionViewModel _documents;

        private bool _hasPermissions;

        private ActionDocumentCollectionViewModel _actionDocuments;

        #region Properties

        public bool IsReadOnlyMode
        {
            get => _isReadOnlyMode;
            set => Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
        }

        public DocumentDetailCollectionViewModel Documents
        {
            get => _documents;
            set => Set(() => Documents, ref _documents, value);
        }

        /// <summary>
        /// get the permission binding
        /// </summary>
        public bool HasPermissions
        {
            get => _hasPermissions;
            set => Set(() => HasPermissions, ref _hasPermissions, value);
        }

        public ActionDocumentCollectionViewModel ActionDocuments
        {
            get => _actionDocuments;
            set => Set(() => ActionDocuments, ref _actionDocuments, value);
        }

        #endregion Properties

        /// <summary>
        /// HasPermissions starts from the module security key; SetPermissions can later only turn
        /// it off.
        /// </summary>
        public AttachmentsTabViewModel(INavigationContext context, bool isVesselInManagement) : base(context, "ATTACHMENTS", false, false)
        {
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        public AttachmentsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            _parameter = parameter;
            // Runs before the null check, so permissions are narrowed even when no report is
            // given.
            SetPermissions();

            if (_parameter != null)
            {
                // Is in read only mode if the report is final saved and is not a safety observation, or the user lacks edit permission
                IsReadOnlyMode = (_parameter.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.FinalSave) && !_parameter.IncidentCommon.IsSafeObs) || !VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;

                // Not awaited, so Refresh returns before any documents are loaded.
                var refreshTask = GetTabDataAsync();
            }
        }

        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // Because this ANDs with the current value, a closed incident turns permission
                // off, and within this class only the constructor can turn it back on.
                HasPermissions = (!Parameter.IncidentCommon.IsClosed) && HasPermissions;
            }
        }

        private void InitialiseDocuments()
        {
            // Built only while Documents is null. Later refreshes reuse it with the source id it
            // was created with.
            if (Documents == null && _parameter != null)
            {
                Documents = new DocumentDetailCollectionViewModel(NavigationContext,
                    new AttachmentParameters()
                    {
                        SourceId = _parameter.Identifier,
                        VesselId = _parameter.VesselId,
                        DocumentSubModule = SubModule.HAZOCS_ATTACH,
                        Category = DocumentCategory.IMR_ATTACHMENT,
                        IsFinalSave = true,
                        IsInlineEditing = false,
                        IsAuditLog = true,
                        CanAddFunc = RaiseAddAttachmentCommand,
                        CanEditFunc = RaiseEditAttachmentCommand,
                        CanDeleteFunc = RaiseDeleteAttachmentCommand,
                        EtxId = "GLAS00000095"
                    });
            }
        }

        #region Attachments tab commands

        /// <summary>
        /// Adding needs only a vessel in management and a built collection. Edit and delete below
        /// also need a selected item.
        /// </summary>
        private bool RaiseAddAttachmentCommand(object selectedItem)
        {
            return (_isVesselInManagement && Documents != null);
        }

        private bool RaiseEditAttachmentCommand(object selectedItem)
        {
            return (_isVesselInManagement && Documents != null && selectedItem != null);
        }

        private bool RaiseDeleteAttachmentCommand(object selectedItem)
        {
            return (_isVesselInManagement && Documents != null && selectedItem != null);
        }

        #endregion Attachments tab commands

        /// <summary>
        /// Initialising the Data
        /// </summary>
        private async Task GetTabDataAsync()
        {
            // Report documents are loaded first, then action documents, one after the other.
            InitialiseDocuments();
            if (Documents != null)
            {
                await Documents.RefreshItems();
            }

            //This code to get all the action documents
            await InitialiseActionDocuments();
        }

        /// <summary>
        /// Initializes Action attachments and refresh
        /// </summary>
        private async Task InitialiseActionDocuments()
        {
            //fetch the hazocc actions
            await GetHazoccActions().ConfigureAwait(true);

            // With no actions, no action document collection is built and an existing one is not
            // refreshed.
            if (_hazoccActions != null && _hazoccActions.Any())
            {
                // Built only while ActionDocuments is null, using the ids of the actions fetched
                // at that time. Later fetches only refresh it.
                if (ActionDocuments == null && _parameter != null)
                {
                    ActionDocuments = new ActionDocumentCollectionViewModel(NavigationContext,
                    new AttachmentParameters()
                    {
                        DocumentSourceIds =
                            _hazoccActions != null && _hazoccActions.Any()
                                ? _hazoccActions.Select(x => x.IaeId).ToList()
                                : null,
                        VesselId = _parameter.VesselId,
                        DocumentSubModule = SubModule.HAZOCS_ACTIONS,
                        Category = DocumentCategory.HAZOCS_ACTIONS,
                        EtxId = "METX00000002"
                    });
                }

                // Refresh is called without awaiting it.
                ActionDocuments.Refresh();
            }
        }

        /// <summary>
        /// Get the summary of Actions associated with the report.
        /// </summary>
        private async Task GetHazoccActions()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // Execute the request
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.Identifier))
                {
                    // Only the report id is sent. If the identifier is missing or the request is
                    // cancelled, _hazoccActions keeps its previous value.
                    var request = new HazoccActionListRequest()
                    {
                        ImrId = _parameter.Identifier,
                    };

                    _hazoccActions = await VMService.DataService.VesselHazoccService.GetHazoccActions(request, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            // The child collections and the stored report get their own Cleanup before the
            // references are dropped. The fields are cleared directly, bypassing the property
            // setters.
            if (_documents != null)
            {
                _documents.Cleanup();
                _documents = null;
            }

            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            if (_hazoccActions != null)
            {
                _hazoccActions.Clear();
                _hazoccActions = null;
            }

            if (_actionDocuments != null)
            {
                _actionDocuments.Cleanup();
                _actionDocuments = null;
            }

            base.Cleanup();
        }
    }
}
