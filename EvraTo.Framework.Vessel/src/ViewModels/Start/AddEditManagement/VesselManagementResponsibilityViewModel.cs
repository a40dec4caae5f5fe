/*
 * Backs the responsibilities tab for a vessel management being edited and keeps two lists:
 * AvailableResponsibilities holds the responsibility types the user can still pick, and
 * MappedResponsibilities holds the rows assigned to the management, with their upcoming entries
 * and history. Refresh hooks the parent details view model's property and date events. It then
 * starts an asynchronous load of the email feature lookup, the type catalogue and the parent's
 * saved entries; RefreshTabData reloads the saved entries from the vessel service instead. Adding
 * selected types creates rows, and rows marked deleted give key-contact types back to the
 * available list. SetSave merges the rows into the parent's entity, Validate and the change
 * handlers keep IsTabValid current, and Cleanup unhooks everything.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;


namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    /// <summary>
    /// Tab page whose parameter is the parent VesselManagementDetailsViewModel, which supplies the
    /// vessel id, the management id, the entity being edited and the date ranges used throughout.
    /// </summary>
    public class VesselManagementResponsibilityViewModel : TabItemViewModel<VesselManagementDetailsViewModel>
    {
        #region Reference Lists

        /// <summary>
        /// Callback supplied by the constructor. RaiseOnPropertyChange invokes it after a mapped
        /// row changes or rows are added or removed, and Cleanup sets it to null.
        /// </summary>
        private Action _raiseCommandChanges;
        private string _vesselId;
        /// <summary>
        /// Responsibility type catalogue from the vessel service. AddResponsibilities copies
        /// entries from it and RemoveResponsibilities looks types up in it. CleanupLists nulls it
        /// before each load, so it stays null if the request is cancelled.
        /// </summary>
        private List<VesselManagementResponsibilityService> _responsibilities;
        /// <summary>
        /// Email feature lookup handed to each mapped row through SetEmailFeatuesList.
        /// GetEmailFeaturesList replaces it with an empty list before each request.
        /// </summary>
        private List<Lookup> _emailFeaturesList;
        private bool _isInViewMode;

        #endregion
        #region Public Properties

        /// <summary>
        /// True when the responsibility edit key grants no permission; it is set once in the
        /// runtime constructor.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        /// <summary>
        /// Types the user may still pick. A key-contact type leaves this list while a current or
        /// upcoming row of that type exists, and comes back when that row is marked deleted.
        /// </summary>
        private SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel> _availableResponsibilities;
        public SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel> AvailableResponsibilities
        {
            get
            {
                return _availableResponsibilities;
            }
            set
            { Set(() => AvailableResponsibilities, ref _availableResponsibilities, value); }
        }

        /// <summary>
        /// Rows shown on the tab, plus the history rows that the collection keeps in
        /// ManagementResponsibilityHistory. InitialiseMappedResponsibilities recreates it after
        /// each CleanupLists.
        /// </summary>
        private VesselResponsibilityEditableCollectionViewModel _mappedResponsibilities;
        public VesselResponsibilityEditableCollectionViewModel MappedResponsibilities
        {
            get
            {
                return _mappedResponsibilities;
            }
            set
            { Set(() => MappedResponsibilities, ref _mappedResponsibilities, value); }
        }

        private bool _isSelectAll;
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                // Set returns true only when the value actually changes, so SelectAllAction runs
                // only on a real toggle. SelectionChangeAction writes the field directly to avoid
                // this path.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<IEnumerable<object>> _addResponsibilityCommand;
        /// <summary>
        /// Gets the Add Command
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<IEnumerable<object>> AddResponsibilityCommand
        {
            get
            {
                // Created on first read, with CanAdd deciding whether it can run. Both handlers
                // ignore the selected-items argument and use each available item's IsSelected flag
                // instead.
                return _addResponsibilityCommand ?? (_addResponsibilityCommand = new GalaSoft.MvvmLight.Command.RelayCommand<IEnumerable<object>>(AddResponsibilities, CanAdd));
            }
        }
        private RelayCommand _viewHistoryCommand;
        /// <summary>
        /// Gets the ViewHistory Command.
        /// </summary>
        public RelayCommand ViewHistoryCommand
        {
            get
            {
                // Created on first read and guarded by CanViewHistory's permission check.
                return _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Runtime constructor. raiseCommandChange is stored so that row edits can ask the owner to
        /// re-check its commands.
        /// </summary>
        public VesselManagementResponsibilityViewModel(INavigationContext context, Action raiseCommandChange)
            : base(context, "RESPONSIBILITIES", true, false)
        {
            _raiseCommandChanges = raiseCommandChange;
            // The tab is in view mode when this security key grants no permission; the same key
            // gates CanAdd.
            IsInViewMode = !base.VMService.ModuleService.GetSecurityKey("Vessel", "BD73BEE9-CE72-4844-984C-199CE4F656D5").Permission;
        }

        /// <summary>
        /// Initializes a new instance of the VesselManagementResponsibilityViewModel class.
        /// </summary>
        public VesselManagementResponsibilityViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RESPONSIBILITIES", true, false)
        {
            // Sample rows for the designer. Nothing in this block runs at run time, where
            // GetInitialDetails loads the lists instead.
            if ((IsInDesignMode))
            {
                this.AvailableResponsibilities = new SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                this.AvailableResponsibilities.Add(new VesselManagementResponsibilityServiceViewModel(new VesselManagementResponsibilityService
                {
                    ResponsibilityTypeId = "GLAS00000005",
                    ResponsibilityType = "Fleet Manager",
                    DepartmentId = "TECH",
                    Sequence = 1,
                    IsKeyContact = true

                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));

                this.AvailableResponsibilities.Add(new VesselManagementResponsibilityServiceViewModel(new VesselManagementResponsibilityService
                {
                    ResponsibilityTypeId = "GLAS00000010",
                    ResponsibilityType = "Primary Technical Controller",
                    DepartmentId = "TECH",
                    Sequence = 2,
                    IsKeyContact = true

                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));

                this.AvailableResponsibilities.Add(new VesselManagementResponsibilityServiceViewModel(new VesselManagementResponsibilityService
                {
                    ResponsibilityTypeId = "GLAS00000005",
                    ResponsibilityType = "Primary Purchasing Contact",
                    DepartmentId = "PRCH",
                    Sequence = 3,
                    IsKeyContact = true

                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));


                this.AvailableResponsibilities.Add(new VesselManagementResponsibilityServiceViewModel(new VesselManagementResponsibilityService
                {
                    ResponsibilityTypeId = "GLAS00000007",
                    ResponsibilityType = "Secondary Purchasing Contact",
                    DepartmentId = "PRCH",
                    Sequence = 4

                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));

                this.MappedResponsibilities = new VesselResponsibilityEditableCollectionViewModel();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Refresh the empty Shared Contract
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(VesselManagementDetailsViewModel parameter)
        {
            // Subscribes to the parent's property changes and to each of its six date-changed
            // actions, so that every change to a management, estimated or procurement date reaches
            // the mapped rows through OnDateChanged. The vessel id is captured before loading
            // because InitialiseMappedResponsibilities passes it on.
            if (Parameter != null)
            {
                Parameter.PropertyChanged += Parameter_PropertyChanged;
                Parameter.OnManagementEndDateChangedAction += OnDateChanged;
                Parameter.OnManagementStartDateChangedAction += OnDateChanged;
                Parameter.OnEstimatedManagementStartDateChangedAction += OnDateChanged;
                Parameter.OnEstimatedManagementEndDateChangedAction += OnDateChanged;
                Parameter.OnProcurementStartDateChangedAction += OnDateChanged;
                Parameter.OnProcurementEndDateChangedAction += OnDateChanged;
                this._vesselId = Parameter.VesselId;
            }

            // The load is started but not awaited, so Refresh returns before the lists exist;
            // GetInitialDetails fills them when its service calls complete.
            Task task = GetInitialDetails();
        }


        public override bool Validate()
        {
            bool isValid = base.Validate();

            // Validate Vessel Service
            if (_mappedResponsibilities != null && _mappedResponsibilities.Any(x => !x.IsDeleted))
            {
                // r.Validate() is evaluated before the &&, so every undeleted row is validated
                // even after an earlier one has failed; putting isValid first would short-circuit
                // and skip the rest. Deleted rows are not checked.
                _mappedResponsibilities.Where(x => !x.IsDeleted).ToList().ForEach(r => isValid = r.Validate() && isValid);
            }

            // IsTabValid records the combined result. Parameter_PropertyChanged and
            // RaiseOnPropertyChange later recompute it from each row's IsValid.
            IsTabValid = isValid;
            return isValid && IsTabValid;
        }

        /// <summary>
        /// Copies the parent's three date ranges into the mapped collection. It is called after
        /// loads, after rows are added, and whenever one of the six parent date actions fires. It
        /// does nothing before the collection exists or when there is no parent.
        /// </summary>
        private void OnDateChanged()
        {
            if (_mappedResponsibilities != null && Parameter != null)
            {
                _mappedResponsibilities.SetManagementDates(Parameter.ManagementStartDate, Parameter.ManagementEndDate);
                _mappedResponsibilities.SetEstimatedManagementDates(Parameter.EstimatedStartDate, Parameter.EstimatedEndDate);
                _mappedResponsibilities.SetProcurementDates(Parameter.ProcurementStartDate, Parameter.ProcurementEndDate);
            }
        }

        /// <summary>
        /// Writes the tab's rows back into Parameter.Entity.ResponsibilityServices. Saved entries
        /// (those with an id) are updated in place, and unsaved ones are re-added from the row
        /// entities. It does nothing when there are no mapped rows, no parent or no entity.
        /// </summary>
        public void SetSave()
        {

            if (MappedResponsibilities != null && MappedResponsibilities.Any() && Parameter != null && Parameter.Entity != null)
            {

                if (Parameter.Entity.ResponsibilityServices == null)
                {
                    Parameter.Entity.ResponsibilityServices = new List<VesselManagementResponsibilityService>();
                }

                // Unsaved entries are removed first and rebuilt from the rows below, so calling
                // SetSave twice does not add the same new row twice. Saved entries stay and are
                // matched by ResponsibilityServiceId.
                List<VesselManagementResponsibilityService> newEntities = Parameter.Entity.ResponsibilityServices.Where(x => string.IsNullOrWhiteSpace(x.ResponsibilityServiceId)).ToList();
                if (newEntities != null && newEntities.Any())
                {
                    foreach (VesselManagementResponsibilityService item in newEntities)
                    {
                        Parameter.Entity.ResponsibilityServices.Remove(item);
                    }
                }

                foreach (VesselManagementResponsibilityServiceViewModel responsibility in MappedResponsibilities)
                {
                    // A row is skipped only when it is both unsaved and deleted, since there is
                    // nothing to persist for it. A saved row that is deleted still goes through,
                    // so its IsDeleted flag reaches the entity.
                    if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId) || !responsibility.IsDeleted)
                    {
                        VesselManagementResponsibilityService current = null;
                        if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId))
                        {
                            current = Parameter.Entity.ResponsibilityServices.FirstOrDefault(x => x.ResponsibilityServiceId == responsibility.ResponsibilityServiceId);
                        }

                        // No match means a new row, or a saved id that is absent from the entity
                        // list, so the row's own entity is added. Otherwise only the deletion
                        // state, the validity dates and a non-null user are copied onto the
                        // existing entry.
                        if (current == null)
                        {
                            Parameter.Entity.ResponsibilityServices.Add(responsibility.Entity);
                        }
                        else
                        {
                            current.IsDeleted = responsibility.IsDeleted;
                            current.ValidFromDate = responsibility.ValidFromDate;
                            current.ValidToDate = responsibility.ValidToDate;
                            if (responsibility.ResponsibleUser != null)
                            {
                                current.ResponsibleUser = responsibility.ResponsibleUser;
                            }

                        }

                        // Email features are synchronised only for an existing entry that already
                        // has at least one feature, paired with a row whose feature list is not
                        // empty; the All entry is skipped. Example: a selected feature A that is
                        // absent is added with the entry's id, a feature B that is present but
                        // unselected is removed, and features whose states already match are left
                        // alone.
                        if (current != null && current.PayrollEmailFeatures != null && current.PayrollEmailFeatures.Any()
                            && responsibility != null && responsibility.EmailFeaturesList != null && responsibility.EmailFeaturesList.Any())
                        {
                            foreach (CommonSearchableDropDownItem item in responsibility.EmailFeaturesList.Where(emailFeature => !String.Equals(emailFeature.Identifier, "All")))
                            {
                                VesselResponsibilityEmailFeature existingEmailFeature = current.PayrollEmailFeatures.FirstOrDefault(emailFeature => String.Equals(emailFeature.RelatedPrimaryId, item.Identifier));
                                if (existingEmailFeature != null)
                                {
                                    if (!item.IsSelected)
                                    {
                                        current.PayrollEmailFeatures.Remove(existingEmailFeature);
                                    }
                                }
                                else
                                {
                                    if (item.IsSelected)
                                    {
                                        current.PayrollEmailFeatures.Add(new VesselResponsibilityEmailFeature { VesselResponsibilityServiceId = current.ResponsibilityServiceId, RelatedPrimaryId = item.Identifier, IsSelected = true });
                                    }
                                }
                            }
                        }

                        // A row's upcoming entry, which AddMappedResponsibilities attaches for a
                        // key-contact type, is merged by the same id lookup but without the email
                        // feature step.
                        VesselManagementResponsibilityService currentUpcoming = null;
                        if (responsibility.UpcomingDetails != null && !string.IsNullOrWhiteSpace(responsibility.UpcomingDetails.ResponsibilityServiceId))
                        {
                            currentUpcoming = Parameter.Entity.ResponsibilityServices.FirstOrDefault(x => x.ResponsibilityServiceId == responsibility.UpcomingDetails.ResponsibilityServiceId);
                        }

                        if (currentUpcoming == null && responsibility.UpcomingDetails != null && responsibility.UpcomingDetails.Entity != null)
                        {
                            Parameter.Entity.ResponsibilityServices.Add(responsibility.UpcomingDetails.Entity);
                        }
                        else if (responsibility.UpcomingDetails != null)
                        {
                            currentUpcoming.IsDeleted = responsibility.UpcomingDetails.IsDeleted;
                            currentUpcoming.ValidFromDate = responsibility.UpcomingDetails.ValidFromDate;
                            currentUpcoming.ValidToDate = responsibility.UpcomingDetails.ValidToDate;
                            if (responsibility.UpcomingDetails.ResponsibleUser != null)
                            {
                                currentUpcoming.ResponsibleUser = responsibility.UpcomingDetails.ResponsibleUser;
                            }
                        }
                    }
                }

                // History rows are merged with the same rules as the main rows, including email
                // features, but they have no upcoming entries.
                if (_mappedResponsibilities.ManagementResponsibilityHistory != null && _mappedResponsibilities.ManagementResponsibilityHistory.Any())
                {
                    foreach (VesselManagementResponsibilityServiceViewModel responsibility in MappedResponsibilities.ManagementResponsibilityHistory)
                    {
                        if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId) || !responsibility.IsDeleted)
                        {
                            VesselManagementResponsibilityService current = null;
                            if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId))
                            {
                                current = Parameter.Entity.ResponsibilityServices.FirstOrDefault(x => x.ResponsibilityServiceId == responsibility.ResponsibilityServiceId);
                            }

                            if (current == null)
                            {
                                Parameter.Entity.ResponsibilityServices.Add(responsibility.Entity);
                            }
                            else
                            {
                                current.IsDeleted = responsibility.IsDeleted;
                                current.ValidFromDate = responsibility.ValidFromDate;
                                current.ValidToDate = responsibility.ValidToDate;
                                if (responsibility.ResponsibleUser != null)
                                {
                                    current.ResponsibleUser = responsibility.ResponsibleUser;
                                }
                            }

                            if (current != null && current.PayrollEmailFeatures != null && current.PayrollEmailFeatures.Any()
                            && responsibility != null && responsibility.EmailFeaturesList != null && responsibility.EmailFeaturesList.Any())
                            {
                                foreach (CommonSearchableDropDownItem item in responsibility.EmailFeaturesList.Where(emailFeature => !String.Equals(emailFeature.Identifier, "All")))
                                {
                                    VesselResponsibilityEmailFeature existingEmailFeature = current.PayrollEmailFeatures.FirstOrDefault(emailFeature => String.Equals(emailFeature.RelatedPrimaryId, item.Identifier));
                                    if (existingEmailFeature != null)
                                    {
                                        if (!item.IsSelected)
                                        {
                                            current.PayrollEmailFeatures.Remove(existingEmailFeature);
                                        }
                                    }
                                    else
                                    {
                                        if (item.IsSelected)
                                        {
                                            current.PayrollEmailFeatures.Add(new VesselResponsibilityEmailFeature { VesselResponsibilityServiceId = current.ResponsibilityServiceId, RelatedPrimaryId = item.Identifier, IsSelected = true });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // The tab counts as valid until validation has run once. After that it is valid when
            // there are no mapped rows or when every undeleted row reports IsValid.
            IsTabValid = !IsValidated || (MappedResponsibilities == null || MappedResponsibilities.Where(x => !x.IsDeleted).All(x => x.IsValid));
        }

        /// <summary>
        /// Applies the select-all toggle to every available item, then tells the Add command to
        /// re-check CanAdd, which depends on at least one item being selected.
        /// </summary>
        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = true);
                // Setting the same value again makes Set return false, so this does not call
                // SelectAllAction a second time.
                IsSelectAll = true;
            }
            else
            {
                AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);
            }
            this.RaisePropertyChanged(() => this.IsSelectAll);
            // Checking the field avoids creating the command just to raise CanExecuteChanged when
            // nothing has read it yet.
            if (this._addResponsibilityCommand != null)
            {
                this.AddResponsibilityCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Assigned to each available item's RaiseSelectionChange, it recomputes the select-all box
        /// from the items. The field is written directly rather than through the property, because
        /// the setter would run SelectAllAction and overwrite the individual choices. With no
        /// available items, All returns true, so the box shows as checked.
        /// </summary>
        public void SelectionChangeAction()
        {
            this._isSelectAll = this.AvailableResponsibilities.All(obj => obj.IsSelected);
            this.RaisePropertyChanged(() => this.IsSelectAll);
            if (this._addResponsibilityCommand != null)
            {
                this.AddResponsibilityCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Hooked to each mapped row's PropertyChanged. It recomputes IsTabValid the same way
        /// Parameter_PropertyChanged does, then calls the owner's callback. The default arguments
        /// let it also be called directly after adds and removals.
        /// </summary>
        private void RaiseOnPropertyChange(object sender = null, PropertyChangedEventArgs eventArgs = null)
        {
            this.IsTabValid = !(this.IsValidated) || (this.MappedResponsibilities == null || this.MappedResponsibilities.Where(x => !x.IsDeleted).All(x => x.IsValid));
            if (this._raiseCommandChanges != null)
            {
                this._raiseCommandChanges();
            }
        }

        #region Commands

        #region Add Responsibility
        /// <summary>
        /// Requires the edit key's permission and at least one selected available item; the command
        /// argument is not used.
        /// </summary>
        private bool CanAdd(IEnumerable<object> selectedItems)
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "BD73BEE9-CE72-4844-984C-199CE4F656D5").Permission && AvailableResponsibilities != null && AvailableResponsibilities.Any(obj => obj.IsSelected);
        }



        /// <summary>
        /// Adds one mapped row for each selected available item. Each row is built from the
        /// catalogue entry with the same type id, starts on the parent's management start date, and
        /// is wired for change tracking, duplicate checks and email features.
        /// </summary>
        private void AddResponsibilities(IEnumerable<object> selectedItems)
        {
            if (this.AvailableResponsibilities != null && this.AvailableResponsibilities.Any())
            {
                // The selected items are copied first because the loop removes key-contact items
                // from the collection and clears every selection while it runs.
                List<VesselManagementResponsibilityServiceViewModel> items = this.AvailableResponsibilities.Where(obj => obj.IsSelected).ToList();
                foreach (VesselManagementResponsibilityServiceViewModel item in items)
                {
                    VesselManagementResponsibilityService entityResponsibility = VesselManagementUtilities.CopyResponsibility(_responsibilities.FirstOrDefault(x => x.ResponsibilityTypeId == item.ResponsibilityTypeId));
                    entityResponsibility.ValidFromDate = this.Parameter.ManagementStartDate;
                     
                    VesselManagementResponsibilityServiceViewModel viewModelResponsibility = new VesselManagementResponsibilityServiceViewModel(entityResponsibility, this.NavigationContext);
                    viewModelResponsibility.PropertyChanged += this.RaiseOnPropertyChange;
                    viewModelResponsibility.OnChangeCheckResponsibilityValue = IsResponsibilityDuplicate;
                    viewModelResponsibility.SetEmailFeatuesList(_emailFeaturesList);
                    viewModelResponsibility.ManagementStartDate = this.Parameter.ManagementStartDate;
                    viewModelResponsibility.ManagementEndDate = this.Parameter.ManagementEndDate;

                    // An unsaved row becomes editable only when this second security key grants
                    // permission; otherwise IsReadOnly keeps whatever value the row view model
                    // gave it.
                    if (string.IsNullOrWhiteSpace(viewModelResponsibility.ResponsibilityServiceId) && VMService.ModuleService.GetSecurityKey("Vessel", "78D38AD0-BA06-48D3-856B-19722586C5E8").Permission)
                    {
                        viewModelResponsibility.IsReadOnly = false;
                    }

                    // An IsDeleted flag coming from the copied catalogue entry would leave the new
                    // row out of validation and duplicate checks, so it is cleared.
                    if(viewModelResponsibility.IsDeleted)
                    {
                        viewModelResponsibility.IsDeleted = false;
                    }

                    this.MappedResponsibilities.Add(viewModelResponsibility);
                    // A key-contact type is mapped once, so it leaves the available list; other
                    // types stay and can be added again.
                    if (item.IsKeyContact)
                    {
                        this.AvailableResponsibilities.Remove(item);                        
                    }
                    // Clearing selections inside the loop does not cut it short, because the loop
                    // runs over the copied list.
                    this.AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);

                }
            }
            // Pushes the parent's date ranges onto the new rows, then re-checks the Add command
            // and the tab's validity.
            OnDateChanged();
            if (this._addResponsibilityCommand != null)
            {
                this.AddResponsibilityCommand.RaiseCanExecuteChanged();
            }
            this.RaiseOnPropertyChange();
        }

        /// <summary>
        /// Given to each row as OnChangeCheckResponsibilityValue. It returns true when another
        /// undeleted mapped row has the same responsible user id. Rows without a user never count
        /// as duplicates, and object.Equals excludes the row being checked.
        /// </summary>
        private bool IsResponsibilityDuplicate(VesselManagementResponsibilityServiceViewModel responsibilityEntity)
        {
            return this.MappedResponsibilities
                    .Any(obj => !obj.IsDeleted && !object.Equals(obj, responsibilityEntity)
                        && obj.ResponsibleUser != null
                        && responsibilityEntity.ResponsibleUser != null
                        && obj.ResponsibleUser.UserId == responsibilityEntity.ResponsibleUser.UserId);
        }
        #endregion

        #region Remove Responsibility
        /// <summary>
        /// Set as the mapped collection's OnSelectedItemsMarksDeleted in
        /// InitialiseMappedResponsibilities. When rows are marked deleted, their key-contact types
        /// return to the available list as fresh items. SingleOrDefault throws if the catalogue
        /// holds two entries with the same type id.
        /// </summary>
        private void RemoveResponsibilities(IEnumerable<VesselManagementResponsibilityServiceViewModel> selectedItems)
        {
            foreach (VesselManagementResponsibilityServiceViewModel item in selectedItems)
            {
                VesselManagementResponsibilityService responsibility = this._responsibilities.SingleOrDefault(obj => obj.ResponsibilityTypeId == item.ResponsibilityTypeId);
                if (responsibility != null && responsibility.IsKeyContact)
                {
                    VesselManagementResponsibilityServiceViewModel viewModel = new VesselManagementResponsibilityServiceViewModel(responsibility, this.NavigationContext);
                    this.AvailableResponsibilities.Add(viewModel);
                    // The new item needs RaiseSelectionChange like the others; assigning it again
                    // on every item only sets the same handler.
                    this.AvailableResponsibilities.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
                }
            }
            if (this._addResponsibilityCommand != null)
            {
                this.AddResponsibilityCommand.RaiseCanExecuteChanged();
            }
            this.AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);
            this.RaiseOnPropertyChange();
        }
        #endregion

        #endregion
        #endregion
        #region Init Data

        /// <summary>
        /// Discards the old lists, cancels any earlier load and creates a new token. It loads email
        /// features before responsibility types, so new rows get their feature list. Available
        /// items are built before mapped rows, so RemoveAvailableResponsibilities can drop
        /// key-contact types that are already in use. The mapped rows come from the parent's
        /// entity.
        /// </summary>
        private async Task GetInitialDetails()
        {
            CleanupLists();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            await GetEmailFeaturesList(token);
            await GetAvailableResponsibilities(token);
            this.InitialiseAvailableResponsibilities();
            this.InitialiseMappedResponsibilities();
            this.AddMappedResponsibilities((this.Parameter != null && this.Parameter.Entity != null) ? this.Parameter.Entity.ResponsibilityServices : null);
            this.RemoveAvailableResponsibilities();

            // Dates are pushed only when the parent actually supplied saved entries.
            if (this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.ResponsibilityServices != null)
            {
                OnDateChanged();
            }
        }

        /// <summary>
        /// Splits the saved entries: those that are neither current nor upcoming go to history, and
        /// the rest become rows wired like new ones and passed to SetStartMarkDirty. For a
        /// key-contact type that already has a row, the later entry becomes that row's
        /// UpcomingDetails instead of a second row. Example: if key-contact type T has entries E1
        /// and E2 in list order, E1 becomes a row and E2 its upcoming details. Non-key types get
        /// one row per entry. Nothing happens for a null or empty list, or before the collection
        /// exists.
        /// </summary>
        private void AddMappedResponsibilities(List<VesselManagementResponsibilityService> responsibilities)
        {
            if (responsibilities == null || !responsibilities.Any() || _mappedResponsibilities == null)
            {
                return;
            }
            else
            {
                foreach (var savedResponsibility in responsibilities)
                {
                    if (!IsCurrentOrUpcomingResponsibility(savedResponsibility))
                    {
                        _mappedResponsibilities.AddManagementResponsibilityHistory(savedResponsibility);                       
                    }
                    else
                    {
                        var viewModelResponsibility = new VesselManagementResponsibilityServiceViewModel(savedResponsibility, this.NavigationContext, false);
                        viewModelResponsibility.PropertyChanged += this.RaiseOnPropertyChange;
                        viewModelResponsibility.OnChangeCheckResponsibilityValue = IsResponsibilityDuplicate;
                        viewModelResponsibility.SetEmailFeatuesList(_emailFeaturesList);
                        viewModelResponsibility.SetStartMarkDirty();
                        
                        if (!_mappedResponsibilities.Any(r => r.IsKeyContact && r.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId))
                        {
                            this.MappedResponsibilities.Add(viewModelResponsibility);
                        }
                        else
                        {
                            var existingResponsibility = _mappedResponsibilities.FirstOrDefault(r => r.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId);
                            if (existingResponsibility != null)
                            {
                                existingResponsibility.UpcomingDetails = viewModelResponsibility;
                                existingResponsibility.UpdateHasUpcomingDetails();
                            }
                        }                         

                    }
                }
            }
        }

        /// <summary>
        /// Null input or a missing start date gives false. With both dates, the entry counts when
        /// today falls within the inclusive range or the start is after today: with today on the
        /// 10th, the 5th–15th and the 12th–20th count, but the 1st–8th does not. With a start date
        /// and no end date, the two tests together cover every start date, so any such entry
        /// counts.
        /// </summary>
        private bool IsCurrentOrUpcomingResponsibility(VesselManagementResponsibilityService responsibility)
        {
            if (responsibility == null)
            {
                return false;
            }

            if (responsibility.ValidFromDate != null && responsibility.ValidToDate != null)
            {
                return responsibility.ValidFromDate.Value.Date <= DateTime.Today.Date && responsibility.ValidToDate.Value.Date >= DateTime.Today.Date || responsibility.ValidFromDate.Value.Date > DateTime.Today.Date;
            }
            else if (responsibility.ValidFromDate != null && responsibility.ValidToDate == null)
            {
                return responsibility.ValidFromDate.Value.Date <= DateTime.Today.Date || responsibility.ValidFromDate.Value.Date > DateTime.Today.Date;
            }

            return false;
        }

        /// <summary>
        /// Removes a key-contact type from the available list when the parent's entity holds a
        /// current or upcoming entry of that type. Types not in the list, non-key types and history
        /// entries leave the list unchanged.
        /// </summary>
        private void RemoveAvailableResponsibilities()
        {
            if (this.Parameter == null || this.Parameter.Entity == null || this.Parameter.Entity.ResponsibilityServices == null || !this.Parameter.Entity.ResponsibilityServices.Any() || this._availableResponsibilities == null)
            {
                return;
            }
            else
            {
                foreach (var savedResponsibility in this.Parameter.Entity.ResponsibilityServices)
                {
                    if (!this._availableResponsibilities.Any(r => r.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId))
                    {
                        continue;
                    }

                    var available = this.AvailableResponsibilities.FirstOrDefault(obj => obj.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId);

                    if (available == null || !available.IsKeyContact)
                    {
                        continue;
                    }

                    if (IsCurrentOrUpcomingResponsibility(savedResponsibility))
                    {
                        this.AvailableResponsibilities.Remove(available);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the available list from the catalogue and wires each item's RaiseSelectionChange.
        /// An empty collection is used when the catalogue is null or empty, as after a cancelled
        /// request. It runs only when the field is null, which CleanupLists ensures before each
        /// load.
        /// </summary>
        private void InitialiseAvailableResponsibilities()
        {
            if (this._availableResponsibilities == null)
            {
                if (this._responsibilities != null && this._responsibilities.Any())
                {

                    this.AvailableResponsibilities = new SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel>(this._responsibilities.Select(x => new VesselManagementResponsibilityServiceViewModel(x, this.NavigationContext, false)).ToList());
                    this.AvailableResponsibilities.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
                }
                else
                {
                    this.AvailableResponsibilities = new SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel>(this.NavigationContext);
                }
            }
        }

        /// <summary>
        /// Creates the mapped collection for the captured vessel id and routes its mark-deleted
        /// action to RemoveResponsibilities.
        /// </summary>
        private void InitialiseMappedResponsibilities()
        {
            if (this._mappedResponsibilities == null)
            {
                this.MappedResponsibilities = new VesselResponsibilityEditableCollectionViewModel(this.NavigationContext, _vesselId);
                this.MappedResponsibilities.OnSelectedItemsMarksDeleted = RemoveResponsibilities;
            }
        }

        private async Task GetEmailFeaturesList(CancellationToken token)
        {
            // The list is reset first, so a cancelled request leaves it empty rather than holding
            // the previous lookup.
            _emailFeaturesList = new List<Lookup>();
            // AddIsBusy and RemoveIsBusy are paired through try/finally, so the busy state is
            // released on success, cancellation or error; only cancellation is swallowed.
            base.AddIsBusy();
            try
            {
                _emailFeaturesList = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeLookupTypeList(PayrollAttributeLookup.EmailFeatureLookup, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

        }

        /// <summary>
        /// Loads the responsibility type catalogue with the same busy handling. On cancellation,
        /// _responsibilities keeps the null that CleanupLists left.
        /// </summary>
        private async Task GetAvailableResponsibilities(CancellationToken token)
        {
            base.AddIsBusy();
            try
            {
                _responsibilities = await base.VMService.DataService.VesselServiceCoreAPI.GetManagementResponsibilityType(token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        #region View History

        /// <summary>
        /// The History command is available when this third security key grants permission.
        /// </summary>
        private bool CanViewHistory()
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "D205B76D-55F0-427F-9758-23CF21CC3A20").Permission;
        }

        /// <summary>
        /// Opens the management history dialog for the parent's vessel id and management id,
        /// flagged as opened from this tab. It does nothing when there is no parent.
        /// </summary>
        private void ViewHistory()
        {
            // using data context if exists
            if (Parameter != null)
            {
                VMService.ModuleNavigationService.Vessel.NavigateToManagementHistoryDialog(NavigationContext, new VesselListParameter { VesselId = Parameter.VesselId, WelnerenId= Parameter.VesselManagementId, IsFromResponsibilty = true });
            }
        }
        #endregion

        #endregion

        #region Refresh Tab

        /// <summary>
        /// Returns null when the parent has no management id or the request is cancelled;
        /// AddMappedResponsibilities then adds no rows.
        /// </summary>
        private async Task<List<VesselManagementResponsibilityService>> GetMappedResponsibilityServicesAsync(CancellationToken token)
        {
            List<VesselManagementResponsibilityService> result = null;
            try
            {
                if (this.Parameter != null && !string.IsNullOrWhiteSpace(this.Parameter.VesselManagementId))
                {
                    result = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselManagementMappedResponsibilityServices(this.Parameter.VesselManagementId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            return result;
        }

        /// <summary>
        /// Starts the reload without awaiting it, so the call returns before the lists are rebuilt.
        /// </summary>
        public void RefreshTabData()
        {
            Task task = RefreshTabDataAsync();
        }

        /// <summary>
        /// Follows the same sequence as GetInitialDetails, with two differences: the mapped entries
        /// are fetched from the service instead of read from the parent entity, and the email
        /// feature lookup is not reloaded, so rows reuse the lookup from the last
        /// GetInitialDetails. Dates are pushed without a condition.
        /// </summary>
        private async Task RefreshTabDataAsync()
        {
            CleanupLists();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            var mappedResponsibilities = await GetMappedResponsibilityServicesAsync(token);

            await GetAvailableResponsibilities(token);
            this.InitialiseAvailableResponsibilities();
            this.InitialiseMappedResponsibilities();
            this.AddMappedResponsibilities(mappedResponsibilities);
            this.RemoveAvailableResponsibilities();
            OnDateChanged();
        }

        /// <summary>
        /// Drops the current lists so the Initialise methods rebuild them. Dirty flags are cleared
        /// on items and collections so discarded rows leave nothing marked dirty, and mapped rows
        /// are unhooked from RaiseOnPropertyChange so they stop updating the tab.
        /// </summary>
        private void CleanupLists()
        {
            if (this._responsibilities != null)
            {
                this._responsibilities.Clear();
                this._responsibilities = null;
            }

            if (this._availableResponsibilities != null)
            {
                this._availableResponsibilities.ToList().ForEach(x => x.ClearIsDirty());
                this._availableResponsibilities.ClearIsDirty();
                this._availableResponsibilities.Cleanup();
                this._availableResponsibilities = null;
            }
            if (this._mappedResponsibilities != null)
            {
                this._mappedResponsibilities.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= RaiseOnPropertyChange;
                    x.ClearIsDirty();
                });
                this._mappedResponsibilities.ClearIsDirty();
                this._mappedResponsibilities.Cleanup();
                this._mappedResponsibilities = null;
            }

            if (IsDirty)
            {
                ClearIsDirty();
            }

        }

        #endregion
        #region Clean

        /// <summary>
        /// Unhooks the parent and the mapped rows, drops the commands, callback and lists, then
        /// lets the base class clean up. Unlike CleanupLists, it does not clear dirty flags.
        /// </summary>
        public override void Cleanup()
        {
            if (this.Parameter != null)
            {
                this.Parameter.PropertyChanged -= Parameter_PropertyChanged;
            }

            if (this._raiseCommandChanges != null)
            {
                this._raiseCommandChanges = null;
            }

            if (this._addResponsibilityCommand != null)
            {
                this._addResponsibilityCommand = null;
            }

            if (this._responsibilities != null)
            {
                this._responsibilities.Clear();
                this._responsibilities = null;
            }

            if (this._emailFeaturesList != null)
            {
                this._emailFeaturesList.Clear();
                this._emailFeaturesList = null;
            }

            if (this._availableResponsibilities != null)
            {
                this._availableResponsibilities.Cleanup();
                this._availableResponsibilities = null;
            }

            if (this._mappedResponsibilities != null)
            {
                this._mappedResponsibilities.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= RaiseOnPropertyChange;
                });
                this._mappedResponsibilities.Cleanup();
                this._mappedResponsibilities = null;
            }
            _viewHistoryCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
