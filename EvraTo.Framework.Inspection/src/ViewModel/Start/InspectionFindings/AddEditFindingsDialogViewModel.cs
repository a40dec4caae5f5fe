/*
 * Drives the dialog for adding, editing, viewing or closing an inspection finding. RefreshAsync
 * takes a FindingsDialogParameters and loads the vessel header and the finding detail into that
 * shared object. It then builds the tabs (details, corrective actions, causation, links, plus logs
 * for an existing finding); the causation, corrective action and links tabs receive the same
 * object, and the first four get RaiseCommandChanges as a callback. Save validates the tabs, saves
 * the details first to obtain the finding id, then passes that id to the causation, corrective
 * action and links tabs in turn. The corrective actions and links tabs reach each other through
 * two relay methods here.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start.Causation;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class AddEditFindingsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Copied from the parameter in RefreshAsync and invoked after a successful save.
        /// </summary>
        private Action _onSaveAction;
        /// <summary>
        /// The same instance is handed to the causation, corrective action and links tabs and to
        /// the tab collection. RefreshAsync fills DamageFormLabel, VtyId, VesselName and Detail on
        /// it before the tabs are built.
        /// </summary>
        private FindingsDialogParameters _param;
        private AddEditFindingCausationTabViewModel _causationTab;
        private AddEditFindingActionTabViewModel _correctiveActionTab;
        /// <summary>
        /// Finding detail, either loaded for an existing DefId or created empty for a new finding.
        /// It stays null if the first load returns no response.
        /// </summary>
        private InspectionFindingDetailViewModel _detail;
        /// <summary>
        /// Kept so the corrective actions tab can update its count and so saving can reach it.
        /// </summary>
        private AddEditFindingLinksTabViewModel _linksTab;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Gets or sets the tab items.
        /// </summary>
        /// <value>
        /// The tab items.
        /// </value>
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            private set { Set(() => TabItems, ref _tabItems, value); }
        }

        private TabCollectionViewModel _tabItems;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in view mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is in view mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsInViewMode
        {
            get { return _isinViewMode; }
            set { Set(() => IsInViewMode, ref _isinViewMode, value); }
        }

        private bool _isinViewMode;

        /// <summary>
        /// Gets or sets the name of the inspection type.
        /// </summary>
        /// <value>
        /// The name of the inspection type.
        /// </value>
        public string InspectionTypeName
        {
            get { return _inspectionTypeName; }
            set { Set(() => InspectionTypeName, ref _inspectionTypeName, value); }
        }

        private string _inspectionTypeName;
        /// <summary>
        /// Gets or sets the details tab.
        /// </summary>
        /// <value>
        /// The details tab.
        /// </value>
        public AddEditFindingDetailsTabViewModel DetailsTab
        {
            get { return _detailsTab; }
            set { Set(() => DetailsTab, ref _detailsTab, value); }
        }

        private AddEditFindingDetailsTabViewModel _detailsTab;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is close finding visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is close finding visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsCloseFindingVisible
        {
            get { return _isCloseFindingVisible; }
            set { Set(() => IsCloseFindingVisible, ref _isCloseFindingVisible, value); }
        }

        private bool _isCloseFindingVisible;

        #endregion Properties

        #region Commands

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            // Created lazily. CanSave is re-queried when RaiseCommandChanges calls
            // RaiseCanExecuteChanged, which the tabs trigger through their callback.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _saveCommand;

        #endregion Commands

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditFindingsDialogViewModel"/> class.
        /// </summary>
        public AddEditFindingsDialogViewModel() : base("Add Finding", "Add Finding", new ResourceIcon("InspectionsGeometry"))
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Anything other than a FindingsDialogParameters is ignored and leaves the dialog
            // unchanged.
            if (parameter != null && parameter is FindingsDialogParameters)
            {
                _param = (FindingsDialogParameters)parameter;
                if (_param != null)
                {
                    // Uses the configured defect form name when the module service, its global
                    // settings and a non-blank name are all present; otherwise it falls back to
                    // the fixed default.
                    _param.DamageFormLabel = VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                               ? VMService.ModuleService.GlobalSettings.DefectFormName : "TEC01";
                    IsInViewMode = _param.IsInViewMode;
                    InspectionTypeName = _param.InspectionType;
                    IsCloseFindingVisible = _param.IsCloseFindingVisible;
                    _onSaveAction = _param.OnSaveAction;
                    // A DefId means the finding exists, so the title becomes View, Close or Edit
                    // in that priority. Without one, the constructor's "Add Finding" stays.
                    if (!string.IsNullOrWhiteSpace(_param.DefId))
                    {
                        Title = IsInViewMode ? "View Finding" : IsCloseFindingVisible ? "Close Finding" : "Edit Finding";
                        Description = IsInViewMode ? "View Finding" : IsCloseFindingVisible ? "Close Finding" : "Edit Finding";
                    }
                    // These run in order. The header writes VtyId and VesselName into the
                    // parameter, and InitialiseDetails sets Detail, both before InitialiseTabs
                    // hands the parameter to the tabs.
                    await GetVesselHeaderDetailAsync();
                    await InitialiseDetails();
                    InitialiseTabs();
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Starts true so a missing details tab does not fail validation.
            bool isValidDetailsTab = true;
            if (_detailsTab != null)
            {
                isValidDetailsTab = _detailsTab.Validate();
            }

            if (_param != null && _param.IsRootAndDirectCauseMandatory)
            {
                if (_causationTab != null)
                {
                    // The tab's Validate is called before the && so it runs even when the details
                    // tab already failed; reversing the operands would skip it. Causation is
                    // checked only when root and direct causes are mandatory.
                    isValidDetailsTab = _causationTab.Validate() && isValidDetailsTab;
                }
            }

            if (_param != null && _param.IsCloseFindingVisible)
            {
                if (_correctiveActionTab != null)
                {
                    // Corrective actions are validated only when the dialog is closing a finding.
                    isValidDetailsTab = _correctiveActionTab.Validate() && isValidDetailsTab;
                }
            }
            return base.Validate() && isValidDetailsTab;
        }
        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetailAsync()
        {
            // Skipped without a vessel id, which leaves VtyId and VesselName on the parameter
            // untouched.
            if (_param != null && !String.IsNullOrWhiteSpace(_param.VesselId))
            {
                if (VesselHeaderDetail == null)
                {
                    // Reused across refreshes; only its VesselId changes.
                    VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                }
                VesselHeaderDetail.VesselId = _param.VesselId;
                // Busy is raised around the header load, which also turns off the first branch of
                // CanSave.
                AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();
                if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
                {
                    _param.VtyId = VesselHeaderDetail.VesselDetail.VtyId;
                    _param.VesselName = VesselHeaderDetail.VesselDetail.Name;
                }
            }
        }
        /// <summary>
        /// Initialises the details.
        /// </summary>
        private async Task InitialiseDetails()
        {
            if (_param != null)
            {
                // An existing finding is fetched by id, while a new one gets an empty detail built
                // from the parameter's Refs.
                if (!string.IsNullOrWhiteSpace(_param.DefId))
                {
                    await GetFindingDetails(_param.DefId);
                }
                else
                {
                    _detail = new InspectionFindingDetailViewModel(NavigationContext, false, _param.Refs);
                }
                if (_detail != null)
                {
                    // The parameter carries the detail entity so the tabs built later see the same
                    // finding data.
                    _param.Detail = _detail.Entity;
                }
            }
        }

        private async Task GetFindingDetails(string defId)
        {
            InspectionFindingDetailRequest request = new InspectionFindingDetailRequest
            {
                VesselId = _param.VesselId,
                InspectionId = _param.InspectionId,
                FindingId = defId
            };
            // Stays null if the call is cancelled, in which case _detail keeps its previous value.
            InspectionFindingDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.InspectionManagerAPI.GetInspectionFindingDetail(request, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Busy is removed in finally, so cancellation or an exception still clears it.
                // Exceptions other than cancellation continue to RefreshAsync.
                RemoveIsBusy();
            }

            if (response != null)
            {
                _detail = new InspectionFindingDetailViewModel(response, NavigationContext, false);
            }
        }

        /// <summary>
        /// Initialises the tabs.
        /// </summary>
        private void InitialiseTabs()
        {
            // On a repeated refresh the old tab collection is cleaned up first and a new set of
            // tabs replaces it.
            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }
            DetailsTab = new AddEditFindingDetailsTabViewModel(NavigationContext, _detail, RaiseCommandChanges);
            _causationTab = new AddEditFindingCausationTabViewModel(NavigationContext, _param, RaiseCommandChanges);
            // UpdateLinksTabCount lets corrective action changes reach the links tab, and
            // SelectCorrectiveActionsTab lets the links tab jump to a corrective action row.
            // Initial selection comes from the parameter flags.
            _correctiveActionTab = new AddEditFindingActionTabViewModel(NavigationContext, _param, RaiseCommandChanges, UpdateLinksTabCount)
            {
                IsSelected = _param != null && _param.IsCorrectiveActionsTabSelected
            };
            _linksTab = new AddEditFindingLinksTabViewModel(NavigationContext, _param, RaiseCommandChanges, SelectCorrectiveActionsTab)
            {
                IsSelected = _param != null && _param.IsLinksTabSelected
            };
            // Tab order is details, corrective actions, causation, links.
            TabItems = new TabCollectionViewModel(NavigationContext,
                _detailsTab,
                _correctiveActionTab,
                _causationTab,
                _linksTab);
            // The logs tab is added only for an existing finding.
            if (_param != null && !string.IsNullOrWhiteSpace(_param.DefId))
                TabItems.Add(new AddEditFindingsLogsTabViewModel(NavigationContext));
            // The collection is refreshed with the shared parameter only after all tabs have been
            // added.
            TabItems.Refresh(_param);
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // && binds tighter than ||. A dirty hierarchy explorer therefore enables saving even
            // while busy, whereas a dirty navigation context counts only when the dialog is not
            // busy and the context exists.
            return (!IsBusy && NavigationContext != null && NavigationContext.IsDirty) ||
                (_detailsTab != null && _detailsTab.HierarchyExplorer != null && _detailsTab.HierarchyExplorer.IsDirty);
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                // Started without awaiting. SaveAsync manages busy state and cancellation itself,
                // and its task is not observed here.
                Task task = SaveAsync();
            }
        }

        /// <summary>
        /// Saves the asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task SaveAsync()
        {
            bool isSaved = false;
            AddIsBusy();
            try
            {
                // Details are saved first because the finding id is read from the detail
                // afterwards. If the id is blank, no other tab is saved, isSaved stays false and
                // the dialog stays open.
                if (_detailsTab != null)
                {
                    await _detailsTab.SaveDetailsData();
                    var findingId = _detailsTab.Detail != null && !string.IsNullOrWhiteSpace(_detailsTab.Detail.DefId) ? _detailsTab.Detail.DefId : null;
                    if (!string.IsNullOrWhiteSpace(findingId))
                    {
                        // Each tab then saves against the same id, in the order causation,
                        // corrective actions, links, closure; the closure request is sent only in
                        // close mode.
                        if (_causationTab != null)
                            await _causationTab.SaveCausations(findingId);
                        if (_correctiveActionTab != null)
                            await _correctiveActionTab.SaveCorrectionActionDetails(findingId);
                        if (_linksTab != null)
                            await _linksTab.SaveLinksData(findingId);
                        if (_param.IsCloseFindingVisible)
                            await SaveCloseFinding();
                        isSaved = true;
                    }
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Cancellation is swallowed, so a cancelled save neither runs the callback nor
                // closes the dialog. Other exceptions leave the method after busy is removed.
                RemoveIsBusy();
            }
            // OnSaveAction, ClearIsDirty and CloseAfterSave run after the try block, and only
            // when the save completed with a finding id.
            if (isSaved)
            {
                if (_onSaveAction != null)
                {
                    _onSaveAction();
                }
                // Dirty state is cleared after the owner's callback and before closing.
                ClearIsDirty();
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Updates the links tab count.
        /// </summary>
        private void UpdateLinksTabCount()
        {
            // Called by the corrective actions tab; forwards to the links tab so its expanders
            // re-run OnRefreshComplete.
            if (_linksTab != null)
            {
                _linksTab.UpdateCorrectiveActionLinksCount();
            }
        }
        /// <summary>
        /// Selects the corrective actions tab.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private void SelectCorrectiveActionsTab(Guid id)
        {
            if (_correctiveActionTab != null)
            {
                // The tab is selected even when no row matches the id.
                _correctiveActionTab.IsSelected = true;
                // Equals(object, object) compares the boxed Guid values, so rows match by value.
                // If no row has the id, the current selection is kept.
                if (_param != null && _param.MarineCorrectiveActionDetails != null
                    && _param.MarineCorrectiveActionDetails.Any(a => Equals(a.RowIdentifier, id)))
                {
                    _param.MarineCorrectiveActionDetails.SelectedItem = _param.MarineCorrectiveActionDetails.FirstOrDefault(a => Equals(a.RowIdentifier, id));
                }
            }
        }
        /// <summary>
        /// Saves the close finding.
        /// </summary>
        /// <returns></returns>
        private async Task SaveCloseFinding()
        {
            // A new CancellationToken is equivalent to CancellationToken.None and can never be
            // cancelled, so this request does not follow the dialog's cancellation.
            CancellationToken token = new CancellationToken();
            // Closure comments and date come from _detail and the ids from the parameter, so
            // _detail must be non-null when closing.
            SaveInspectionCloseFindingRequest request = new SaveInspectionCloseFindingRequest()
            {
                ClosureComments = _detail.ClosureComments,
                ClosureDate = _detail.ClosureDate,
                FindingId = _param.DefId,
                InspectionId = _param.InspectionId,
                VesselId = _param.VesselId
            };
            try
            {
                var result = await VMService.DataService.InspectionManagerAPI.SaveInspectionCloseFinding(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        public override void Cleanup()
        {
            // The causation and corrective action tabs, the tab collection, the details tab and
            // the vessel header are each cleaned up and nulled before base.Cleanup runs.
            if (_causationTab != null)
            {
                _causationTab.Cleanup();
                _causationTab = null;
            }
            if (_correctiveActionTab != null)
            {
                _correctiveActionTab.Cleanup();
                _correctiveActionTab = null;
            }
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_detailsTab != null)
            {
                _detailsTab.Cleanup();
                _detailsTab = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
        #endregion Methods
    }
}
