/*
 * Backs the dialog that adds or edits a port inadequacy and its list of discharge detail rows.
 * RefreshAsync reads an EnvironmentalManagementParameter and branches. With a vessel id and an
 * inadequacy id it loads the existing entity while the auto-approval check runs. Otherwise it
 * checks auto-approval and then builds a new entity. In both cases it binds the crew lookup. Rows
 * are added or edited through a separate dialog that is handed the parameter, and they come back
 * as EntityChangedMessage<PortInadequacyRecords> messages, registered in the constructor and
 * unregistered in Cleanup. Removal only flags rows as deleted. Saving validates, may ask for
 * confirmation, then calls the entity's Save, whose SaveExecuted event broadcasts the change and
 * closes the dialog.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy
{
    #region USING REGION

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

    #endregion

    /// <summary>
    /// The Add/Edit Inadequacy Dialog View Model
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AddEditInadequacyDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The discharge inadequacy count check
        /// </summary>
        private int _inadequacyCount;

        /// <summary>
        /// The is auto approval
        /// </summary>
        private bool _isAutoApproval;

        /// <summary>
        /// The parameter
        /// </summary>
        private EnvironmentalManagementParameter param;

        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The is entity created, false by default
        /// </summary>
        private bool _isEntityCreated;

        /// <summary>
        /// The discharge details
        /// </summary>
        private InadequacyMarpolDetailsViewModel _dischargeDetails;

        /// <summary>
        /// The port inadequacies
        /// </summary>
        private PortInadequaciesViewModel _portInadequacies;

        /// <summary>
        /// The port inadequacy records
        /// </summary>
        private SpecialisedObservableCollection<PortInadequacyRecordsViewModel> _portInadequacyRecords;

        /// <summary>
        /// The selected port inadequacy records
        /// </summary>
        private PortInadequacyRecordsViewModel _selectedPortInadequacyRecords;

        /// <summary>
        /// The crew lookup
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// The context menu
        /// </summary>
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// The operation type list
        /// </summary>
        private Dictionary<string, DataServices.Shared.Enumerations.Vessel.PortOperationType> _operationTypeList;

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// The add command
        /// </summary>
        private RelayCommand _addCommand;

        /// <summary>
        /// The edit command
        /// </summary>
        private RelayCommand _editCommand;

        /// <summary>
        /// The remove command
        /// </summary>
        private RelayCommand _removeCommand;

        /// <summary>
        /// Gets or sets the discharge inadequacy count.
        /// </summary>
        /// <value>
        /// The discharge inadequacy count.
        /// </value>
        public int InadequacyCount
        {
            // Number of rows not flagged IsDeleted, recalculated by SetInadequacyCount after each
            // load, insert, update or removal.
            get { return _inadequacyCount; }
            set { Set(() => InadequacyCount, ref _inadequacyCount, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto approval.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is auto approval; otherwise, <c>false</c>.
        /// </value>
        public bool IsAutoApproval
        {
            // Filled from the data service before the entity is shown; when true, saving asks the
            // user to confirm first.
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
        }

        /// <summary>
        /// Gets or sets the discharge details.
        /// </summary>
        /// <value>
        /// The discharge details.
        /// </value>
        public InadequacyMarpolDetailsViewModel DischargeDetails
        {
            get { return _dischargeDetails; }
            set { Set(() => DischargeDetails, ref _dischargeDetails, value); }
        }

        /// <summary>
        /// Gets or sets the port inadequacies.
        /// </summary>
        /// <value>
        /// The port inadequacies.
        /// </value>
        public PortInadequaciesViewModel PortInadequacies
        {
            // The entity being added or edited; set by SetPortInadequacyDetailAsync or
            // CreateNewPortInadequacyDetail, and nulled in Cleanup.
            get { return _portInadequacies; }
            set
            {
                // Set returns true only when the reference actually changes, so commands are
                // re-evaluated only then, including when Cleanup sets it to null.
                if (Set(() => PortInadequacies, ref _portInadequacies, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the port inadequacy records.
        /// </summary>
        /// <value>
        /// The port inadequacy records.
        /// </value>
        public SpecialisedObservableCollection<PortInadequacyRecordsViewModel> PortInadequacyRecords
        {
            get { return _portInadequacyRecords; }
            set { Set(() => PortInadequacyRecords, ref _portInadequacyRecords, value); }
        }

        /// <summary>
        /// Gets or sets the selected port inadequacy records.
        /// </summary>
        /// <value>
        /// The selected port inadequacy records.
        /// </value>
        public PortInadequacyRecordsViewModel SelectedPortInadequacyRecords
        {
            // The row the Edit and Remove commands act on, and the row an Update message replaces.
            get { return _selectedPortInadequacyRecords; }
            set
            {
                // Setting the same row again does nothing here.
                if (Set(() => SelectedPortInadequacyRecords, ref _selectedPortInadequacyRecords, value))
                {
                    // A message is broadcast only for a real row, tagged with this dialog's
                    // navigation context ID; clearing the selection only refreshes the commands.
                    if (value != null)
                    {
                        Messenger.Default.Send(new SelectionMessage<PortInadequacyRecordsViewModel>(SelectedPortInadequacyRecords, NavigationContext.ID, null));
                    }

                    // Edit and Remove depend on a row being selected, so their enabled state must
                    // follow every selection change.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew lookup.
        /// </summary>
        /// <value>
        /// The crew lookup.
        /// </value>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        /// <summary>
        /// Gets the port inadequacy context menu.
        /// </summary>
        /// <value>
        /// The context menu.
        /// </value>
        public List<MenuItem> ContextMenu
        {
            // Built once on first read; its items hold the same lazily created Edit and Remove
            // command instances that RaiseCommandChanges refreshes.
            get { return this._contextMenu ?? (this._contextMenu = InitialiseContextMenu()); }
        }

        /// <summary>
        /// Gets or sets the operation type list.
        /// </summary>
        /// <value>
        /// The operation type list.
        /// </value>
        public Dictionary<string, DataServices.Shared.Enumerations.Vessel.PortOperationType> OperationTypeList
        {
            // Maps each port operation type's description to its value for display; filled by
            // SetOperationTypeList during Initialise.
            get { return _operationTypeList; }
            set { Set(() => OperationTypeList, ref _operationTypeList, value); }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            // Enabled through CanSaveInadequacyDetails, which needs the view model to be idle and
            // the navigation context to be dirty.
            get { return this._saveCommand ?? (this._saveCommand = new RelayCommand(SaveInadequacyDetails, CanSaveInadequacyDetails)); }
        }

        /// <summary>
        /// Gets the add command.
        /// </summary>
        /// <value>
        /// The add command.
        /// </value>
        public RelayCommand AddCommand
        {
            // No can-execute check, so it is always enabled; AddDischargeDetails does nothing
            // until RefreshAsync has stored a parameter.
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddDischargeDetails)); }
        }

        /// <summary>
        /// Gets the edit command.
        /// </summary>
        /// <value>
        /// The edit command.
        /// </value>
        public RelayCommand EditCommand
        {
            // Enabled only while a row is selected.
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditDischargeDetails, CanEditDischargeDetails)); }
        }

        /// <summary>
        /// Gets the remove command.
        /// </summary>
        /// <value>
        /// The remove command.
        /// </value>
        public RelayCommand RemoveCommand
        {
            // Enabled only while a row is selected, the same condition as Edit.
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveDischargeDetails, CanRemoveDischargeDetails)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditInadequacyDialogViewModel"/> class.
        /// </summary>
        public AddEditInadequacyDialogViewModel()
            : base(string.Empty, string.Empty, null)
        {
            // Register PortInadequacyRecords entity changed event
            Messenger.Default.Register<EntityChangedMessage<PortInadequacyRecords>>(this, OnPortInadequacyRecordsChanged);

            // The messenger registration above runs in both modes; this block only fills sample
            // values so the designer has data to render.
            if (IsInDesignMode)
            {
                #region Design Data

                // Sample entity wrapped with a design-time navigation context instead of a live
                // one.
                PortInadequacies = new PortInadequaciesViewModel(new PortInadequacies()
                {
                    ArrivalDate = new DateTime(2017, 10, 5, 11, 00, 00),
                    Berth = "B & I Ferryport",
                    CompanyEmail = "ops@company.example",
                    CompanyName = "Example Marine",
                    DepartureDate = new DateTime(2017, 10, 12, 10, 00, 00),
                    OccurenceDate = new DateTime(2017, 10, 25, 10, 00, 00),
                    PortType = DataServices.Shared.Enumerations.Vessel.PortOperationType.Other,
                    Port = "A Baiuca",
                    PortTypeOtherDesc = "Other Port",
                    PriorNotification = true,
                    Confirmation = true,
                },
                Common.Services.Default.NavigationContext.DesignContext());

                DischargeDetails = new InadequacyMarpolDetailsViewModel();

                // The sample collection also uses a design-time context, and holds a single sample
                // row.
                var designRecords = new SpecialisedObservableCollection<PortInadequacyRecordsViewModel>(Common.Services.Default.NavigationContext.DesignContext());

                designRecords.Add(new PortInadequacyRecordsViewModel(new PortInadequacyRecords()
                {
                    Marpol = DataServices.Shared.Enumerations.Vessel.EnvironmentCategoriesType.EnvCategoryAnnex5,
                    WasteType = AnnexIDischargeTypes.OilyBilgeWateroverFifteenPPM.GetDescription(),
                    WasteTypeId = AnnexIDischargeTypes.OilyBilgeWateroverFifteenPPM.GetKeyValue(),
                    ProblemEncountered = "ProblemEncountered",
                    MaxVolume = 100M,
                    IssueReported = true,
                    ReportedTo = "ReportedTo",
                    ResponseRecord = "ResponseRecord",
                    PortFacilityAvailable = true,
                    Comments = "Comments",
                }, Common.Services.Default.NavigationContext.DesignContext()));

                PortInadequacyRecords = designRecords;

                #endregion
            }
        }

        #region Overridden Methods

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Runs before any load, so the discharge details view model exists no matter which
            // path RefreshAsync takes.
            DischargeDetails = new InadequacyMarpolDetailsViewModel(NavigationContext, false);
            
            // The operation type choices are fixed and do not depend on the loaded entity.
            this.SetOperationTypeList();
        }

        /// <summary>
        /// Loads the inadequacy for the given parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type gives null and the method returns without loading; the
            // stored value is reused later by the Add and Edit commands.
            param = parameter as EnvironmentalManagementParameter;

            if (param != null && param.MenuItem != null)
            {
                // The vessel id comes from the menu item's Identifier; it is copied onto new
                // entities and onto the crew lookup.
                _vesselId = param.MenuItem.Identifier;

                // The previous load's token is released before a new one is made, and the new
                // token is passed to every service call below.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Edit mode needs both ids to be non-blank. For example, a vessel id "V1" with a
                // blank InadequacyId falls through to Add mode.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(param.InadequacyId))
                {
                    Title = string.Format("Edit {0}", nameof(Inadequacy));
                    // The detail load and the auto-approval check are independent, so they run at
                    // the same time and the method waits for both.
                    await Task.WhenAll(SetPortInadequacyDetailAsync(param.InadequacyId, token), CheckIsDischargeAutoApproval(token));

                    if (PortInadequacies != null)
                    {
                        // The lookup is built after the load so that it can preselect the
                        // certifier stored on the entity.
                        this.BindCrewLookUp();
                    }
                }
                else
                {
                    Title = string.Format("Add {0}", nameof(Inadequacy));
                    // In Add mode the approval flag is awaited before the new entity is created
                    // and shown.
                    await CheckIsDischargeAutoApproval(token);
                    CreateNewPortInadequacyDetail();
                    this.BindCrewLookUp();
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Each command is created lazily on first access, so only commands that already exist
            // are refreshed.
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_removeCommand != null)
            {
                _removeCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            // The base class then refreshes its own commands.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Indicates whether this instance can close.
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is blocked while this view model or the entity is busy, and also while no
            // entity exists, for example before a refresh has finished or after Cleanup.
            return !IsBusy && PortInadequacies != null && !PortInadequacies.IsBusy;
        }

        /// <summary>
        /// Called when [is busy changed].
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Save's can-execute reads IsBusy, so every busy change has to refresh the commands.
            RaiseCommandChanges();
        }
        #endregion

        /// <summary>
        /// Sets the inadequacy count.
        /// </summary>
        private void SetInadequacyCount()
        {
            // Reset first, so a null or empty collection reads as 0.
            InadequacyCount = 0;

            if (PortInadequacyRecords != null && PortInadequacyRecords.Any())
            {
                // Rows marked deleted stay in the collection but are not counted. For example, 3
                // rows with one IsDeleted give 2.
                InadequacyCount = PortInadequacyRecords.Count(x => !x.IsDeleted);
            }
        }

        /// <summary>
        /// Checks the is discharge automatic approval.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            // The busy mark is removed in finally, so it is released even when the call throws.
            AddIsBusy();
            try
            {
                // A cancelled call is swallowed and leaves the previous IsAutoApproval value in
                // place; other exceptions propagate after RemoveIsBusy.
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.Inadequacy, token);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing as the load is canceled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Sets the operation type list.
        /// </summary>
        private void SetOperationTypeList()
        {
            // Keys are the enum descriptions shown in the UI. Because a collection initializer
            // calls Add, two values with the same description would throw ArgumentException.
            OperationTypeList = new Dictionary<string, DataServices.Shared.Enumerations.Vessel.PortOperationType>()
            {
                { DataServices.Shared.Enumerations.Vessel.PortOperationType.Anchorage.GetDescription(), DataServices.Shared.Enumerations.Vessel.PortOperationType.Anchorage },
                { DataServices.Shared.Enumerations.Vessel.PortOperationType.Berth.GetDescription(), DataServices.Shared.Enumerations.Vessel.PortOperationType.Berth },
                { DataServices.Shared.Enumerations.Vessel.PortOperationType.Underway.GetDescription(), DataServices.Shared.Enumerations.Vessel.PortOperationType.Underway },
                { DataServices.Shared.Enumerations.Vessel.PortOperationType.Other.GetDescription(), DataServices.Shared.Enumerations.Vessel.PortOperationType.Other },
            };
        }

        #region Port Inadequacy Details

        /// <summary>
        /// Initialises the context menu.
        /// </summary>
        /// <returns></returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            // Two entries, Edit and Remove, bound to the view model's own commands, with icons
            // looked up by resource key.
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    // Only the Edit item sets an ellipse size.
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15,
                },
                new MenuItem()
                {
                    Label = "Remove",
                    Command =RemoveCommand,
                    Icon= new ResourceIcon("RemoveGeometry"),
                },
            };
        }

        /// <summary>
        /// Sets the port inadequacy detail asynchronous.
        /// </summary>
        /// <param name="inadequacyId">The inadequacy identifier.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns></returns>
        private async Task SetPortInadequacyDetailAsync(string inadequacyId, CancellationToken token)
        {
            // Stays null if the load is cancelled, which leads to the new-entity branch below.
            PortInadequacies response = null;

            AddIsBusy();
            try
            {
                // The entity is fetched by its inadequacy id, with the refresh token.
                response = await VMService.DataService.VesselServiceCoreAPI.GetPortInadequacyDetail(inadequacyId, token);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing as the load is canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, whether from cancellation or because nothing was returned, creates
            // a blank entity instead; that path also sets _isEntityCreated, so a later save is
            // sent as an Insert.
            if (response != null)
            {
                // Wraps the response in a view model bound to this dialog's navigation context.
                PortInadequacies = new PortInadequaciesViewModel(response, NavigationContext);

                // The row view models are rebuilt from the entity's own record list.
                CreatPortInadequacyRecords(PortInadequacies.PortInadequacyRecords);

                // Sets the port inadequacy records validation function
                PortInadequacies.ValidatesPortInadequacyRecords = ValidatePortInadequacyRecords;

                // The save result comes back through this event; SaveInadequacyDetailsAsync does
                // not inspect it.
                PortInadequacies.SaveExecuted += PortInadequaciesSaveExecuted;

                // Any property change on the entity re-evaluates the commands, because Save
                // depends on the context being dirty.
                PortInadequacies.PropertyChanged += OnPropertyChange;
            }
            else
            {
                this.CreateNewPortInadequacyDetail();
            }

            // Runs on both branches so commands and the count match whichever entity ended up
            // loaded.
            RaiseCommandChanges();
            SetInadequacyCount();
        }

        /// <summary>
        /// Creates the new port inadequacy detail.
        /// </summary>
        private void CreateNewPortInadequacyDetail()
        {
            // Blank entity for Add mode, carrying the vessel id taken from the parameter's menu
            // item.
            PortInadequacies = new PortInadequaciesViewModel(NavigationContext, false);
            PortInadequacies.VesId = _vesselId;
            // Confirmation starts unchecked on a new entity.
            PortInadequacies.Confirmation = false;

            // Passing null empties the row collection, so no rows carry over from an earlier
            // entity.
            CreatPortInadequacyRecords(null);

            // Called after the initial values are set and before the handlers are attached.
            PortInadequacies.SetStartMarkDirty();

            // Sets the port inadequacy records validation function
            PortInadequacies.ValidatesPortInadequacyRecords = ValidatePortInadequacyRecords;

            // Same wiring as the load path, so validation, save handling and command refresh
            // behave the same for new and loaded entities.
            PortInadequacies.SaveExecuted += PortInadequaciesSaveExecuted;

            PortInadequacies.PropertyChanged += OnPropertyChange;

            // Marks the entity as new, so a successful save sends an Insert message and notifies
            // the landing page.
            _isEntityCreated = true;
        }

        /// <summary>
        /// Creates the port inadequacy records.
        /// </summary>
        /// <param name="records">The records.</param>
        private void CreatPortInadequacyRecords(List<PortInadequacyRecords> records)
        {
            // A collection is created only the first time; afterwards the existing instance is
            // kept and Cleanup is called on it, so bindings to the property keep the same
            // reference.
            if (PortInadequacyRecords == null)
            {
                PortInadequacyRecords = new SpecialisedObservableCollection<PortInadequacyRecordsViewModel>(NavigationContext);
            }
            else
            {
                PortInadequacyRecords.Cleanup();
            }

            // A null or empty list leaves the collection with no new rows added.
            if (records != null && records.Any())
            {
                // Each record is wrapped in a row view model that shares this dialog's navigation
                // context.
                PortInadequacyRecords.AddRange(records.Select(obj => new PortInadequacyRecordsViewModel(obj, NavigationContext)));
            }
        }

        /// <summary>
        /// Called when [property change].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="arg">The argument.</param>
        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // The property name is not checked; any change refreshes every command.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Port Inadequacies the save executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="arg">The argument.</param>
        private void PortInadequaciesSaveExecuted(object sender, EventArgs<bool> arg)
        {
            // Only a successful save, with Data true, continues; a failed save leaves the dialog
            // open and unchanged.
            if (arg.Data && PortInadequacies != null)
            {
                // Dirty flags are cleared before the dialog closes after the save.
                ClearIsAllDirty();
                // New entities are announced as Insert and loaded ones as Update, both carrying
                // the entity's EnpId.
                Messenger.Default.Send(new PortInadequacyEntityChangeMessage(_isEntityCreated ? ChangeTypes.Insert : ChangeTypes.Update, PortInadequacies.EnpId));

                if (_isEntityCreated)
                {
                    // The landing page is sent the vessel id under that token, but only after an
                    // insert.
                    Messenger.Default.Send(_vesselId, "EnvironmentalManagementLandingPage");
                }

                // Clears the busy state before closing after the save.
                ClearIsBusy();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Binds the crew look up.
        /// </summary>
        private void BindCrewLookUp()
        {
            // The lookup starts with no selection unless the entity already names a certifier.
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew = null;
            if (this.PortInadequacies != null && !string.IsNullOrWhiteSpace(this.PortInadequacies.CertifiedBy))
            {
                // Rebuilds the preselected crew member from the three certifier fields stored on
                // the entity.
                selectedCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel()
                {
                    CrewId = PortInadequacies.CertifiedBy,
                    FirstName = PortInadequacies.CertifierFirstName,
                    LastName = PortInadequacies.CertifierLastName
                });
            }

            // SelectedCrewChanged is the callback that writes later choices back to the entity.
            this.CrewLookup = new OnBoardCrewLookupControlViewModel(this.NavigationContext, selectedCrew, this.SelectedCrewChanged, false);
            // The vessel id is set on the lookup right after it is built.
            this.CrewLookup.VesselId = _vesselId;
        }

        /// <summary>
        /// Selected Crew Changed.
        /// </summary>
        /// <param name="selectedCrewDetails">The selected crew.</param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            // A full selection copies the id and both names onto the entity.
            if (this.PortInadequacies != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                this.PortInadequacies.CertifiedBy = selectedCrewDetails.Entity.CrewId;
                this.PortInadequacies.CertifierFirstName = selectedCrewDetails.Entity.FirstName;
                this.PortInadequacies.CertifierLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (this.PortInadequacies != null)
            {
                // A cleared selection, or one with no Entity, blanks all three fields together, so
                // no name remains without its id.
                this.PortInadequacies.CertifiedBy = null;
                this.PortInadequacies.CertifierFirstName = null;
                this.PortInadequacies.CertifierLastName = null;
            }
        }

        /// <summary>
        /// Called when [port inadequacy records changed].
        /// </summary>
        /// <param name="message">The message.</param>
        private void OnPortInadequacyRecordsChanged(EntityChangedMessage<PortInadequacyRecords> message)
        {
            // Insert messages come back from the discharge detail dialog after Add; a fresh row
            // view model is built from a copy of the message entity.
            if (message != null && message.ChangeType == ChangeTypes.Insert)
            {
                if (message.Entity != null)
                {
                    // Some fields go in through the new entity's initializer; the rest are set on
                    // the view model below.
                    Common.Module.ViewModelBase.PortInadequacyRecordsViewModel vm = new Common.Module.ViewModelBase.PortInadequacyRecordsViewModel(new PortInadequacyRecords()
                    {
                        IssueReported = message.Entity.IssueReported,
                        IsDeleted = message.Entity.IsDeleted,
                        ProblemEncountered = message.Entity.ProblemEncountered,
                        PortFacilityAvailable = message.Entity.PortFacilityAvailable,
                        Marpol = message.Entity.Marpol,
                        EniId = message.Entity.EniId,
                        WasteTypeId = message.Entity.WasteTypeId,
                        ProblemEncounteredId = message.Entity.ProblemEncounteredId,
                    }, NavigationContext);

                    vm.WasteType = message.Entity.WasteType;
                    vm.Comments = message.Entity.Comments;
                    // The message's DischargeRejectedVolume maps to the view model's
                    // DischargeRejectedVol.
                    vm.DischargeRejectedVol = message.Entity.DischargeRejectedVolume;
                    vm.MaxVolume = message.Entity.MaxVolume;
                    vm.ReportedTo = message.Entity.ReportedTo;
                    vm.ResponseRecord = message.Entity.ResponseRecord;

                    // With no collection, for example after Cleanup, the new row is dropped; the
                    // count below is still recalculated.
                    if (PortInadequacyRecords != null)
                    {
                        PortInadequacyRecords.Add(vm);
                    }
                }
            }
            else if (message != null && message.ChangeType == ChangeTypes.Update)
            {
                // An Update message does not say which row it belongs to, so it is applied to the
                // currently selected row, the one that Edit handed to the other dialog.
                if (SelectedPortInadequacyRecords != null)
                {
                    // IndexOf gives -1 when the selected row is no longer in the collection; the
                    // update is then ignored.
                    int index = PortInadequacyRecords.IndexOf(this.SelectedPortInadequacyRecords);
                    if (message.Entity != null && index != -1)
                    {
                        Common.Module.ViewModelBase.PortInadequacyRecordsViewModel vm = new Common.Module.ViewModelBase.PortInadequacyRecordsViewModel(new PortInadequacyRecords()
                        {
                            IssueReported = message.Entity.IssueReported,
                            IsDeleted = message.Entity.IsDeleted,
                            ProblemEncountered = message.Entity.ProblemEncountered,
                            PortFacilityAvailable = message.Entity.PortFacilityAvailable,
                            Marpol = message.Entity.Marpol,
                            EniId = message.Entity.EniId,
                            WasteTypeId = message.Entity.WasteTypeId,
                            ProblemEncounteredId = message.Entity.ProblemEncounteredId,
                        }, NavigationContext);

                        vm.WasteType = message.Entity.WasteType;
                        vm.Comments = message.Entity.Comments;
                        vm.DischargeRejectedVol = message.Entity.DischargeRejectedVolume;
                        vm.MaxVolume = message.Entity.MaxVolume;
                        vm.ReportedTo = message.Entity.ReportedTo;
                        vm.ResponseRecord = message.Entity.ResponseRecord;

                        if (PortInadequacyRecords != null)
                        {
                            // The old view model is swapped for a new one at the same index, so
                            // the row keeps its place in the list.
                            this.PortInadequacyRecords.Remove(SelectedPortInadequacyRecords);
                            this.PortInadequacyRecords.Insert(index, vm);
                            // Reselecting the new row broadcasts a SelectionMessage and refreshes
                            // the commands through the setter.
                            SelectedPortInadequacyRecords = vm;
                        }
                    }
                }
            }

            // Runs for every message, including change types that are ignored above.
            RaiseCommandChanges();
            SetInadequacyCount();
        }

        /// <summary>
        /// Validates port inadequacy records.
        /// </summary>
        /// <returns></returns>
        private bool ValidatePortInadequacyRecords()
        {
            // Starts true, so with no rows to check the result is valid.
            var isValid = true;

            // Validates all records except deleted ones that were never saved
            foreach (var record in this.PortInadequacyRecords.Where(obj => !obj.IsDeleted || !string.IsNullOrWhiteSpace(obj.EniId)))
            {
                // &= does not short-circuit, so Validate runs on every row even after one fails.
                // For example, with rows A (new), B (deleted, blank EniId) and C (deleted, EniId
                // "x"), only A and C are checked.
                isValid &= record.Validate();
            }

            return isValid;
        }
        #endregion

        /// <summary>
        /// Determines whether this instance [can save inadequacy details].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can save inadequacy details]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSaveInadequacyDetails()
        {
            // A null navigation context disables saving, and so does a context that is not dirty.
            return !IsBusy && this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Validate and returns the validation status.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // At least one row not flagged IsDeleted must exist; rows that are only marked deleted
            // do not count.
            bool isValid = PortInadequacyRecords != null && PortInadequacyRecords.Any(obj => !obj.IsDeleted);

            if (!isValid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "At least single discharge detail required");
            }
            else
            {
                // & rather than &&, so row validation always runs when the count check passes.
                isValid = ValidatePortInadequacyRecords() & isValid;
            }

            // The entity is validated even when the rows failed, so all errors appear together; a
            // null entity makes the result false.
            isValid = (this.PortInadequacies != null && this.PortInadequacies.Validate()) & isValid;

            return isValid;
        }

        /// <summary>
        /// Saves the inadequacy details.
        /// </summary>
        private void SaveInadequacyDetails()
        {
            // The can-save check is repeated here before validating, because the method can be
            // reached without going through the command's can-execute.
            if (CanSaveInadequacyDetails() && Validate())
            {
                // The entity's record list is replaced by the same filter used in validation; with
                // the rows A, B and C above, the entity receives A and C. This happens before any
                // confirmation prompt.
                this.PortInadequacies.PortInadequacyRecords = this.PortInadequacyRecords.Where(obj => !obj.IsDeleted || !string.IsNullOrWhiteSpace(obj.EniId)).Select(obj => obj.Entity).ToList();

                if (IsAutoApproval)
                {
                    // Once auto-approval applies, the saved inadequacy can no longer be edited, so
                    // the user must agree first.
                    VMService.DialogService.Confirm("Please note , this inadequacy will get approved on save & you will not be able to edit it. \nSelect Yes to save.", (confirmed) =>
                    {
                        // A null answer counts as No, the same as false.
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            // The save is started and not awaited; its outcome arrives through
                            // PortInadequaciesSaveExecuted.
                            var saveTask = this.SaveInadequacyDetailsAsync();
                        }
                    });
                }
                else
                {
                    // Without auto-approval the save starts immediately, with no prompt.
                    var saveTask = this.SaveInadequacyDetailsAsync();
                }
            }
        }

        /// <summary>
        /// Saves the inadequacy details asynchronous.
        /// </summary>
        private async Task SaveInadequacyDetailsAsync()
        {
            // Marks the view model busy for the duration of the save, which disables the commands
            // through OnIsBusyChanged.
            AddIsBusy();
            try
            {
                // Cancellation is swallowed below; other exceptions propagate after the busy mark
                // is removed.
                await PortInadequacies.Save();
            }
            catch (OperationCanceledException)
            {
                // Do Nothing as the load is canceled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region Port Inadequacy Removal

        /// <summary>
        /// Determines whether this instance [can remove discharge details].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can remove discharge details]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRemoveDischargeDetails()
        {
            return SelectedPortInadequacyRecords != null;
        }

        /// <summary>
        /// Removes the discharge details.
        /// </summary>
        private void RemoveDischargeDetails()
        {
            // The can-remove condition is checked again here because the method can be called
            // directly, not only through the command.
            if (CanRemoveDischargeDetails())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete selected inadequacy details?", (canDelete) =>
                {
                    if (canDelete.HasValue && canDelete.Value)
                    {
                        // The row is only flagged, not removed from the collection; rows with an
                        // EniId are still sent with the entity on save.
                        SelectedPortInadequacyRecords.IsDeleted = true;
                        this.RaiseCommandChanges();
                        // The count drops by one, because deleted rows are excluded.
                        this.SetInadequacyCount();
                    }
                });
            }
        }
        #endregion

        #region Port Inadequacy Modification

        /// <summary>
        /// Determines whether this instance [can edit discharge details].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can edit discharge details]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditDischargeDetails()
        {
            return SelectedPortInadequacyRecords != null;
        }

        /// <summary>
        /// Edits the discharge details.
        /// </summary>
        private void EditDischargeDetails()
        {
            // The parameter is needed because it carries the selected row to the discharge detail
            // dialog.
            if (CanEditDischargeDetails() && param != null)
            {
                // The row's entity rides on the shared parameter; the resulting Update message is
                // applied back to the selected row.
                param.SharedObject = this.SelectedPortInadequacyRecords.Entity;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditInadequacyMarpolDialog(NavigationContext, param);
            }
        }
        #endregion

        #region Port Inadequacy Additon

        /// <summary>
        /// Adds the discharge details.
        /// </summary>
        private void AddDischargeDetails()
        {
            if (param != null)
            {
                // Clears any row left on the shared parameter by an earlier Edit before
                // navigating.
                param.SharedObject = null;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditInadequacyMarpolDialog(NavigationContext, param);
            }
        }
        #endregion

        /// <summary>
        /// Clears the is all dirty.
        /// </summary>
        private void ClearIsAllDirty()
        {
            // Clears the dirty flags in three places: on each row, on the collection itself, and
            // on the entity.
            if (PortInadequacyRecords != null)
            {
                foreach (var item in PortInadequacyRecords)
                {
                    item.ClearIsDirty();
                }

                PortInadequacyRecords.ClearIsDirty();
            }
            if (PortInadequacies != null)
            {
                PortInadequacies.ClearIsDirty();
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistered first, so no row message arrives while children are being torn down.
            Messenger.Default.Unregister<EntityChangedMessage<PortInadequacyRecords>>(this, OnPortInadequacyRecordsChanged);

            if (this.DischargeDetails != null)
            {
                // Each child is cleaned up and then set to null through its property setter, which
                // raises property changes.
                DischargeDetails.Cleanup();
                DischargeDetails = null;
            }

            if (PortInadequacies != null)
            {
                PortInadequacies.Cleanup();
                // Setting null through the setter also calls RaiseCommandChanges; the command
                // fields are nulled only later, so they still exist at that point.
                PortInadequacies = null;
            }

            if (PortInadequacyRecords != null)
            {
                PortInadequacyRecords.Cleanup();
                // Only the collection instance's Cleanup is called here; rows are not cleaned one
                // by one.
                PortInadequacyRecords = null;
            }

            if (SelectedPortInadequacyRecords != null)
            {
                SelectedPortInadequacyRecords.Cleanup();
                // The selected row gets its own Cleanup, and the null goes through the setter,
                // which refreshes the commands without sending a message.
                SelectedPortInadequacyRecords = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }

            if (OperationTypeList != null)
            {
                // The dictionary is emptied before the reference is dropped.
                OperationTypeList.Clear();
                OperationTypeList = null;
            }

            if (_contextMenu != null)
            {
                // The menu and the commands are released after the setters above have finished
                // using them; reading the properties afterwards would build new instances.
                _contextMenu = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_editCommand != null)
            {
                _editCommand = null;
            }

            if (_addCommand != null)
            {
                _addCommand = null;
            }

            if (_removeCommand != null)
            {
                _removeCommand = null;
            }

            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }

    }
}
