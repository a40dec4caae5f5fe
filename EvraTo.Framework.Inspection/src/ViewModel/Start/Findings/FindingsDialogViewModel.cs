/*
 * Drives the dialog that adds, edits or views one inspection finding. RefreshAsync reads a
 * FindingsDialogParameters object and sets the title and buttons from it. It then loads the vessel
 * header and rebuilds the details, actions and links tabs, which all share that parameter object.
 * Save and Save and Continue validate first; SaveAsync then stores details, actions and links in
 * that order, keying the last two by a finding id received over the messenger. A successful save
 * broadcasts refresh messages, clears dirty state, and either closes the dialog or refreshes it
 * for another entry.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    public class FindingsDialogViewModel: BaseNavigationViewModel
    {
        #region fields

        private bool _isInitialLoad;
        private InspectionFindingLite _entity;
        private FindingsDialogParameters _findingParameter;
        /// <summary>
        /// Set only by the InspectionFindingId message. SaveAsync passes it to the actions and
        /// links saves, so it holds whichever id arrived last, or null if none has arrived.
        /// </summary>
        private string _findingId;
        /// <summary>
        /// Set by the command that started the save. True makes SaveAsync refresh the dialog
        /// afterwards; false makes it close.
        /// </summary>
        private bool _continue;

        private bool _isInViewMode;
        private FindingDetailsTabViewModel _detailsTab;
        private FindingLinksTabViewModel _linksTab;
        private FindingActionsTabViewModel _actionsTab;
        private string _inspectionTypeName;
        private RelayCommand _saveCommand;
        private RelayCommand _saveAndContinueCommand;
        
        #endregion
        
        #region properties

        public bool IsInViewMode
        {
            get { return _isInViewMode;}
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        private TabCollectionViewModel _tabItems;
        
        public TabCollectionViewModel TabItems {
            get { return _tabItems; }
            private set { Set(() => TabItems, ref _tabItems, value); }
        }
        
        private bool _isSaveAndContinueVisible;
        public bool IsSaveAndContinueVisible
        {
            get { return _isSaveAndContinueVisible; }
            set
            {
                Set(()=>IsSaveAndContinueVisible, ref _isSaveAndContinueVisible, value );
            }
        }

        /// <summary>
        /// Starts as Save and Close. RefreshAsync changes it to Save once the finding has a DefId.
        /// </summary>
        private string _saveAndCloseButtonText = "Save and Close";
        public string SaveAndCloseButtonText
        {
            get { return _saveAndCloseButtonText; }
            set { Set(() => SaveAndCloseButtonText, ref _saveAndCloseButtonText, value); }
        }
        
        public FindingDetailsTabViewModel DetailsTab
        {
            get { return _detailsTab; }
            set { Set(() => DetailsTab, ref _detailsTab, value); }
        }

        public FindingLinksTabViewModel LinksTab
        {
            get { return _linksTab; }
            set { Set(() => LinksTab, ref _linksTab, value); }
        }

        public FindingActionsTabViewModel ActionsTab
        {
            get { return _actionsTab; }
            set { Set(() => ActionsTab, ref _actionsTab, value); }
        }

        public string InspectionTypeName
        {
            get { return _inspectionTypeName; }
            set { Set(() => InspectionTypeName, ref _inspectionTypeName, value); }
        }
        #endregion
        
        #region command

        /// <summary>
        /// Each command is built on first read with its CanExecute predicate. That predicate is
        /// rechecked whenever RaiseCommandChanges runs, and each tab receives that method as a
        /// callback.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        public RelayCommand SaveAndContinueCommand => _saveAndContinueCommand ?? (_saveAndContinueCommand = new RelayCommand(SaveAndContinue, CanSaveAndContinue));
        #endregion
        
        #region Constructor

        /// <summary>
        /// Starts with the Add Finding title, which RefreshAsync replaces for an existing finding.
        /// Strings sent with the InspectionFindingId token are routed to GetFindingId.
        /// </summary>
        public FindingsDialogViewModel() : base("Add Finding", "Add Finding",new ResourceIcon("InspectionsGeometry"))
        {
            Messenger.Default.Register<string>(this, "InspectionFindingId", GetFindingId);
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null parameter keeps the previous _findingParameter. A non-null parameter of another
        /// type becomes null through as, and the dialog then keeps its earlier _entity and flags.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                _findingParameter = parameter as FindingsDialogParameters;
            }

            if (_findingParameter != null)
            {
                _entity = _findingParameter.Finding;
                InspectionTypeName = _findingParameter.InspectionType;
                IsInViewMode = _findingParameter.IsInViewMode;
                // Example: DefId D1 with IsInViewMode false gives Edit Finding, and with true
                // gives View Finding. A blank DefId leaves the Add Finding title unchanged.
                if (!string.IsNullOrWhiteSpace(_entity.DefId))
                {
                    Title = IsInViewMode ? "View Finding" : "Edit Finding";
                    Description = IsInViewMode ? "View Finding" : "Edit Finding";
                }
            }

            // Clearing dirty state before RaiseCommandChanges stops a freshly loaded dialog from
            // enabling Save because of NavigationContext dirtiness left from earlier edits.
            ClearAllIsDirty();
            _isInitialLoad = true;
            //Only After Save can Edit the Defect
            if (_entity != null && !string.IsNullOrWhiteSpace(_entity.DefId))
            {
                // For an existing finding, the backing field is written and the change raised by
                // hand, giving a Save button. This branch does not change Save and Continue
                // visibility.
                _saveAndCloseButtonText = "Save";
                RaisePropertyChanged(() => SaveAndCloseButtonText);
            }
            else
            {
                //In view mode save and continue should be hidden
                _isSaveAndContinueVisible = !IsInViewMode;
                RaisePropertyChanged(() => IsSaveAndContinueVisible);
            }
            _continue = false;
            
            _isInitialLoad = false;
            RaiseCommandChanges();
            // Awaited before InitialiseTabs because the details tab receives the vessel type id
            // from VesselHeaderDetail.VesselDetail, which is read only after the header refresh.
            await GetVesselHeaderDetailAsync();
            InitialiseTabs();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            if (SaveAndContinueCommand != null) SaveAndContinueCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void GetFindingId(string findingId)
        {
            _findingId = findingId;
        }
        
        /// <summary>
        /// Cleans up the previous tab collection and builds fresh tabs from the same parameter
        /// object, so a refresh after Save and Continue starts with new tab instances. Each tab
        /// gets RaiseCommandChanges as a callback so its edits re-evaluate the save commands.
        /// </summary>
        private  void InitialiseTabs()
        {
            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }

            DetailsTab = new FindingDetailsTabViewModel(NavigationContext, _findingParameter, VesselHeaderDetail?.VesselDetail?.VtyId, RaiseCommandChanges);
            ActionsTab = new FindingActionsTabViewModel(NavigationContext, _findingParameter, RaiseCommandChanges);
            LinksTab = new FindingLinksTabViewModel(NavigationContext, _findingParameter, RaiseCommandChanges);
            
            TabItems = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] { DetailsTab, ActionsTab, LinksTab });

        }

        /// <summary>
        /// Creates the header view model once and reuses it, changing only VesselId on each
        /// refresh. AddIsBusy and RemoveIsBusy bracket the detail load, during which CanSave sees
        /// the dialog as busy.
        /// </summary>
        private async Task GetVesselHeaderDetailAsync()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _entity?.VesselId;
            
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        
        /// <summary>
        /// Example: not busy, NavigationContext clean and only ActionsTab.Actions dirty gives true.
        /// The same state while busy gives false. With nothing dirty the result is false.
        /// </summary>
        private bool CanSave()
        {
            // Busy state gates every clause. NavigationContext dirtiness or dirty hierarchy,
            // actions, defect or requisition lists enable Save.
            return
                !IsBusy
                && ((NavigationContext != null
                 && NavigationContext.IsDirty)
                || (DetailsTab?.HierarchyExplorer != null && DetailsTab.HierarchyExplorer.IsDirty)
                || (ActionsTab?.Actions != null && ActionsTab.Actions.IsDirty)
                || (LinksTab?.DefectList != null && LinksTab.DefectList.IsDirty)
                || (LinksTab?.RequisitionList != null && LinksTab.RequisitionList.IsDirty));
        }

        /// <summary>
        /// Uses the same rule as CanSave, so both buttons enable and disable together.
        /// </summary>
        private bool CanSaveAndContinue()
        {
            return CanSave();
        }
        
        private async void SaveAndContinue()
        {
            if (Validate())
            {
                _continue = true;
                // Awaited so that a failure surfaces on the UI thread.
                await SaveAsync();
            }
        }

        /// <summary>
        /// If Validate fails, nothing is saved and _continue keeps its previous value.
        /// </summary>
        private async void Save()
        {
            if (Validate())
            {
                _continue = false;
                await SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            // Only the details and actions tabs are validated here. If either fails, or either tab
            // is null, the method returns without saving, messaging or clearing dirty state.
            if (DetailsTab != null 
                && DetailsTab.Validate()
                && ActionsTab != null
                && ActionsTab.Validate())
            {
                AddIsBusy();
                try
                {
                    // Details are saved first. The actions and links saves then use _findingId,
                    // the id last received through the InspectionFindingId message.
                    await DetailsTab.SaveDetailsData();
                    await ActionsTab.SaveActionsData(_findingId);
                    await LinksTab.SaveLinksData(_findingId);
                }
                catch (OperationCanceledException)
                {
                    // On cancellation, the finally block still removes the busy state, but no
                    // refresh messages are sent and dirty state is kept, so the dialog stays open.
                    // Other exceptions propagate to Save or SaveAndContinue.
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Asks other listeners to refresh: true on RefreshTabsToken, and the finding's
                // InspectionId on RefreshSelectedInspection.
                Messenger.Default.Send(true, "RefreshTabsToken");
                Messenger.Default.Send(_entity.InspectionId, "RefreshSelectedInspection");

                // Cleared before branching so that neither the closing dialog nor the refreshed
                // one treats the saved edits as pending.
                ClearAllIsDirty();

                // continue flow
                if (_continue == false)
                {
                    CloseAfterSave();
                }
                else
                {
                    // Reloads with the same parameter object, which resets the buttons and
                    // rebuilds the tabs for the next entry.
                    await RefreshAsync(_findingParameter);
                }
            }
        }
        
        /// <summary>
        /// Clears the shared navigation context, when there is one, as well as this view model's
        /// own dirty state.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Nulls the lazily built commands, so a later read creates new ones. Then cleans up the
        /// header, the tab collection and each tab before the base cleanup. Backing fields are
        /// nulled directly, so teardown raises no property-change notifications.
        /// </summary>
        public override void Cleanup()
        {
            _saveAndContinueCommand = null;
            _saveCommand = null;
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            if (_detailsTab != null)
            {
                _detailsTab.Cleanup();
                _detailsTab = null;
            }

            if (_actionsTab != null)
            {
                _actionsTab.Cleanup();
                _actionsTab = null;
            }

            if (_linksTab != null)
            {
                _linksTab.Cleanup();
                _linksTab = null;
            }
            
            base.Cleanup();
        }
        #endregion
    }
}
