/*
 * Backs a dashboard screen that lists scheduled crew contacts, filtered by mobilisation cell, SFC
 * office, planning cell, contact status and assignee, and lets the user add, edit, delete and
 * follow up on them. RefreshAsync turns navigation parameters into starting selections, loads the
 * lookup lists concurrently, works out whether the user is a TPA user and then runs Search. Search
 * calls GetScheduleActivityList, which copies the selections into the shared ContactRequest and
 * fetches the rows. The _previous cell fields carry a chosen cell across list reloads, so they
 * must be set before the lists load. Each selection setter calls RaiseCommandChanges when its
 * value changes, and a messenger registration made in the constructor is released in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using MobilisationOverviewEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    /// <summary>
    /// Crew scheduled activity view model.
    /// </summary>
    public class CrewScheduledActivityViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// The previous mobilisation cell.
        /// </summary>
        private string _previousMobilisationCell;

        /// <summary>
        /// The previous planning cell.
        /// </summary>
        private string _previousPlanningCell;

        /// <summary>
        /// The is mobilisation navigation.
        /// </summary>
        private bool _isMobilisationNavigation;

        /// <summary>
        /// The contact request.
        /// </summary>
        private MOScheduledContactRequest _contactRequest;

        /// <summary>
        /// the supply office.
        /// </summary>
        private string _supplyOffice;

        /// <summary>
        /// the mobilisation cell list.
        /// </summary>
        private List<Lookup> _mobilisationCellList;

        /// <summary>
        /// The selected mobilisation cell.
        /// </summary>
        private Lookup _selectedMobilisationCell;

        /// <summary>
        /// The SFC office list.
        /// </summary>
        private List<Lookup> _sfcOfficeList;

        /// <summary>
        /// The selected SFC office.
        /// </summary>
        private Lookup _selectedSFCOffice;

        /// <summary>
        /// The scheduled activity list.
        /// </summary>
        private SpecialisedObservableCollection<MOScheduledContactSummaryDetailViewModel> _scheduledActivityList;

        /// <summary>
        /// the contact status list.
        /// </summary>
        private IEnumerable<KeyValuePair<MobilisationOverviewEnum, string>> _contactStatusList;

        /// <summary>
        /// the selected contact status.
        /// </summary>
        private KeyValuePair<MobilisationOverviewEnum, string>? _selectedContactStatus;

        /// <summary>
        /// The selected assignee.
        /// </summary>
        private KeyValuePair<Assignee, string>? _selectedAssignee;

        /// <summary>
        /// The selected contact identifier.
        /// </summary>
        private string _selectedContactId;

        /// <summary>
        /// The scheduled contact action.
        /// </summary>
        private MenuItem _scheduledContactAction;

        /// <summary>
        /// The planning pool list.
        /// </summary>
        private List<Lookup> _planningPoolList;

        /// <summary>
        /// The selected planning pool.
        /// </summary>
        private Lookup _selectedPlanningCell;

        /// <summary>
        /// The assignee list.
        /// </summary>
        private IEnumerable<KeyValuePair<Assignee, string>> _assigneeList;

        /// <summary>
        /// The is user tpa.
        /// </summary>
        private bool _isUserTPA;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the contact request
        /// </summary>
        public MOScheduledContactRequest ContactRequest
        {
            get
            {
                return _contactRequest;
            }

            set
            {
                // ContactRequest is shared by RefreshAsync and GetScheduleActivityList. The latter
                // overwrites its filter fields from the current selections before each service
                // call, so values written here directly last only until the next fetch.
                Set(() => ContactRequest, ref _contactRequest, value);
            }
        }

        /// <summary>
        /// Gets or sets the supply office
        /// </summary>
        public string SupplyOffice
        {
            get
            {
                return _supplyOffice;
            }

            set
            {
                Set(() => SupplyOffice, ref _supplyOffice, value);
            }
        }

        /// <summary>
        /// Gets or sets the mobilisation cell list
        /// </summary>

        public List<Lookup> MobilisationCellList
        {
            get
            {
                return _mobilisationCellList;
            }
            set
            {
                // Replaced as a whole by GetPlanningAndMobilisationCellList rather than edited in
                // place, so bindings pick up the new list through this change notification.
                Set(() => MobilisationCellList, ref _mobilisationCellList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected mobilisation cell
        /// </summary>
        public Lookup SelectedMobilisationCell
        {
            get
            {
                return _selectedMobilisationCell;
            }
            set
            {
                // Set returns true only when the value actually changed. The remembered identifier
                // and the command refresh therefore happen only on a real change, not when the
                // same cell is assigned again.
                if (Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value))
                {
                    if (value != null)
                    {
                        // Remembered so GetPlanningAndMobilisationCellList can reselect the same
                        // cell after the list is rebuilt. A null selection leaves the old
                        // identifier in place, which is why RefreshAsync clears
                        // _previousMobilisationCell separately.
                        _previousMobilisationCell = SelectedMobilisationCell.Identifier;
                    }

                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the SFC office list.
        /// </summary>
        public List<Lookup> SFCOfficeList
        {
            get
            {
                return _sfcOfficeList;
            }
            set
            {
                Set(() => SFCOfficeList, ref _sfcOfficeList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected supply office.
        /// </summary>
        public Lookup SelectedSFCOffice
        {
            get
            {
                return _selectedSFCOffice;
            }
            set
            {
                if (Set(() => SelectedSFCOffice, ref _selectedSFCOffice, value))
                {
                    // Changing the office can enable search, because an office together with a
                    // contact status is enough to satisfy CanSearch.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the scheduled activity list.
        /// </summary>
        public SpecialisedObservableCollection<MOScheduledContactSummaryDetailViewModel> ScheduledActivityList
        {
            get
            {
                return _scheduledActivityList;
            }
            set
            {
                // Replaced with a new collection on each non-empty fetch. Bindings follow the new
                // instance through this notification rather than through collection-changed
                // events.
                Set(() => ScheduledActivityList, ref _scheduledActivityList, value);
            }
        }

        /// <summary>
        /// Gets or sets the contact status list.
        /// </summary>
        public IEnumerable<KeyValuePair<MobilisationOverviewEnum, string>> ContactStatusList
        {
            get
            {
                return _contactStatusList;
            }
            set
            {
                Set(() => ContactStatusList, ref _contactStatusList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected contact status.
        /// </summary>
        public KeyValuePair<MobilisationOverviewEnum, string>? SelectedContactStatus
        {
            get
            {
                return _selectedContactStatus;
            }
            set
            {
                if (Set(() => SelectedContactStatus, ref _selectedContactStatus, value))
                {
                    // Keeps SelectedContactId in step with the chosen status. The enum key's key
                    // value becomes the id string that GetCrewContactStatus later maps to a due
                    // status, and clearing the status clears the id.
                    SelectedContactId = value?.Key.GetKeyValue();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected assignee.
        /// </summary>
        public KeyValuePair<Assignee, string>? SelectedAssignee
        {
            get
            {
                return _selectedAssignee;
            }
            set
            {
                if (Set(() => SelectedAssignee, ref _selectedAssignee, value))
                {
                    // An assignee together with a contact status is enough to satisfy CanSearch,
                    // even with no cell or office chosen.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the scheduled contact
        /// </summary>
        public string SelectedContactId
        {
            get
            {
                return _selectedContactId;
            }
            set
            {
                // Also written directly by RefreshAsync after GetContactStatusList has set it
                // through the status setter, so on navigation the value from the parameters wins.
                Set(() => SelectedContactId, ref _selectedContactId, value);
            }
        }

        /// <summary>
        /// Gets or sets the scheduled contact action.
        /// </summary>
        public MenuItem ScheduledContactAction
        {
            // The menu is built on first access and then cached. The permission checks in
            // CreateScheduledContactAction therefore run once per instance, until Cleanup drops
            // the cached menu.
            get { return _scheduledContactAction ?? (_scheduledContactAction = CreateScheduledContactAction()); }
        }

        /// <summary>
        /// Gets or sets the planning pool list.
        /// </summary>
        public List<Lookup> PlanningPoolList
        {
            get
            {
                return _planningPoolList;
            }
            set
            {
                Set(() => PlanningPoolList, ref _planningPoolList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected planning cell.
        /// </summary>
        public Lookup SelectedPlanningCell
        {
            get
            {
                return _selectedPlanningCell;
            }
            set
            {
                if (Set(() => SelectedPlanningCell, ref _selectedPlanningCell, value))
                {
                    if (value != null)
                    {
                        // Same rule as for the mobilisation cell: assigning null does not erase
                        // the remembered planning identifier.
                        _previousPlanningCell = SelectedPlanningCell.Identifier;
                    }

                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the assignee list.
        /// </summary>
        public IEnumerable<KeyValuePair<Assignee, string>> AssigneeList
        {
            get
            {
                return _assigneeList;
            }
            set
            {
                Set(() => AssigneeList, ref _assigneeList, value);
            }
        }

        /// <summary>
        /// Gets or sets the is user TPA.
        /// </summary>
        public bool IsUserTPA
        {
            get
            {
                return _isUserTPA;
            }
            set
            {
                // Set by SetIsUserTpaAsync during RefreshAsync, before Search reads it to decide
                // whether a mobilisation cell is mandatory.
                Set(() => IsUserTPA, ref _isUserTPA, value);
            }
        }

        /// <summary>
        /// The refresh command.
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        /// The search command.
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// The clear scheduled contact command.
        /// </summary>
        private RelayCommand _clearScheduledContactCommand;

        /// <summary>
        /// The add scheduled contact command.
        /// </summary>
        private RelayCommand _addScheduledContactCommand;

        /// <summary>
        /// The edit scheduled contact command.
        /// </summary>
        private RelayCommand _editScheduledContactCommand;

        /// <summary>
        /// The add contact command.
        /// </summary>
        private RelayCommand _addContactCommand;

        /// <summary>
        /// The navigate to crew scheduled contact tab command.
        /// </summary>
        private RelayCommand<MOScheduledContactSummaryDetailViewModel> _navigateToCrewScheduledContactTabCommand;

        /// <summary>
        /// Gets the refresh command
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Built without a CanExecute predicate, so this command is always enabled and
                // RaiseCommandChanges does not touch it.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData));
            }
        }

        /// <summary>
        /// Gets the search command.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Enabled by CanSearch. It is re-evaluated through RaiseCommandChanges whenever a
                // filter selection changes.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        /// Gets the clear scheduled contact command.
        /// </summary>
        public RelayCommand ClearScheduledContactCommand
        {
            get { return _clearScheduledContactCommand ?? (_clearScheduledContactCommand = new RelayCommand(ClearScheduledContact, CanClearScheduledContact)); }
        }

        /// <summary>
        /// Gets the add scheduled contact command.
        /// </summary>
        public RelayCommand AddScheduledContactCommand
        {
            // Add and edit share CanAddEditScheduledContact, so both need a non-empty selection
            // that contains no crew-locked row.
            get { return _addScheduledContactCommand ?? (_addScheduledContactCommand = new RelayCommand(AddScheduledContact, CanAddEditScheduledContact)); }
        }

        /// <summary>
        /// Gets the edit scheduled contact command.
        /// </summary>
        public RelayCommand EditScheduledContactCommand
        {
            get { return _editScheduledContactCommand ?? (_editScheduledContactCommand = new RelayCommand(EditScheduledContact, CanAddEditScheduledContact)); }
        }

        /// <summary>
        /// Gets the add contact command.
        /// </summary>
        public RelayCommand AddContactCommand
        {
            get { return _addContactCommand ?? (_addContactCommand = new RelayCommand(AddContact, CanAddContact)); }
        }

        /// <summary>
        /// Gets the navigate to crew scheduled contact tab command.
        /// </summary>
        public RelayCommand<MOScheduledContactSummaryDetailViewModel> NavigateToCrewScheduledContactTabCommand
        {
            // Built without a CanExecute predicate. NavigateToCrewScheduleContactTab itself
            // ignores a null row.
            get { return _navigateToCrewScheduledContactTabCommand ?? (_navigateToCrewScheduledContactTabCommand = new RelayCommand<MOScheduledContactSummaryDetailViewModel>(NavigateToCrewScheduleContactTab)); }
        }
        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CrewScheduledActivityViewModel class.
        /// </summary>
        public CrewScheduledActivityViewModel()
            : base("Crew Schedule Contact", "Crew Schedule Contact", new ResourceIcon("AllPendingReviewsGeometry"))
        {
            // Listens for string messages sent under this token. RefreshOnActionPerformed re-runs
            // the search, and Cleanup removes this same registration.
            Messenger.Default.Register<string>(this, "ScheduledContractActionPerformedToken", RefreshOnActionPerformed);
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// The refresh async.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async override Task RefreshAsync(object parameter)
        {
            // A string parameter is expanded by ContextDataHelper into a dictionary, with an
            // IsNavigationFromMobilisation entry of true supplied as the parameter types.
            if (parameter != null && parameter is string)
            {
                var paramType = new Dictionary<string, object> { { "IsNavigationFromMobilisation", true } };
                var crwSchedulaeActivityNavParam = ContextDataHelper.GetAllSourceParameters(paramType, parameter as string) as Dictionary<string, object>;

                var inputParameters = crwSchedulaeActivityNavParam;
                object outObj = null;
                // When the expanded parameters carry a ContactStatus, it is replaced with
                // ScheduledContactDue whatever its value was. String navigation that includes a
                // status therefore opens on that status.
                if (inputParameters != null && inputParameters.TryGetValue("ContactStatus", out outObj))
                {
                    inputParameters["ContactStatus"] = MobilisationOverviewEnum.ScheduledContactDue;
                }

                if (inputParameters != null)
                {
                    // Only a non-null result replaces the parameter. Otherwise the string stays as
                    // it is and the dictionary branch below is skipped.
                    parameter = inputParameters;
                }
            }

            // Both calls reset the status and assignee selections to the first list entries.
            // Setting the status also sets SelectedContactId through its setter.
            GetContactStatusList();
            GetAssigneeList();

            // The request object is created once and then reused across refreshes.
            if (ContactRequest == null)
            {
                ContactRequest = new MOScheduledContactRequest();
            }

            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                // The dictionary must hold ContactStatus and IsNavigationFromMobilisation. A
                // missing key makes the indexer throw KeyNotFoundException, and the casts need
                // values of matching types.
                var _contactStatus = (MobilisationOverviewEnum)inputParameter["ContactStatus"];
                // Overrides the id set by GetContactStatusList. SelectedContactStatus itself stays
                // on the first list entry.
                SelectedContactId = _contactStatus.GetKeyValue();

                _isMobilisationNavigation = (bool)inputParameter["IsNavigationFromMobilisation"];
                // Records the page source with tags generated from the final dictionary and with
                // this module and view name, so the stored parameters include the rewritten
                // ContactStatus.
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "MobilisationOverviewDashboard",
                        ViewName = "CrewScheduledActivityView",
                        Param = parameter
                    }
                });

                // Navigation keeps one kind of cell. From the mobilisation side the planning cell
                // is dropped; otherwise the mobilisation cell and the office are dropped.
                if (_isMobilisationNavigation)
                {
                    // assign mobilisation cell identifier.
                    _previousMobilisationCell = inputParameter["MobilisationCell"] as string;
                    // CrewPoolId is rewritten from SelectedMobilisationCell in
                    // GetScheduleActivityList. This value reaches the service only if the list
                    // load finds the cell again through _previousMobilisationCell.
                    ContactRequest.CrewPoolId = _previousMobilisationCell;

                    // The setter does not clear the remembered identifier when given null, hence
                    // the explicit reset on the next line.
                    SelectedPlanningCell = null;
                    _previousPlanningCell = null;
                }
                else
                {
                    // assign planning cell identifier.
                    _previousPlanningCell = inputParameter["PlanningCell"] as string;
                    // Like CrewPoolId above, this is overwritten from SelectedPlanningCell before
                    // the fetch, so what matters is the remembered identifier being found in the
                    // reloaded planning list.
                    ContactRequest.PlanningCellId = _previousPlanningCell;

                    SelectedSFCOffice = null;

                    // Cleared before the selection is nulled, so the list reload in
                    // GetMobilisationData does not reselect the old cell.
                    _previousMobilisationCell = null;
                    SelectedMobilisationCell = null;
                }

                // Example: if SelectedContactId is "ScheduleContactsOverDue", the due id becomes
                // the key value of OverDue converted to an int. Any other id gives All.
                ContactRequest.ScheduleContactDueId = GetCrewContactStatus(SelectedContactId);
            }

            // The lists load first so remembered cells are reselected. TPA status is resolved next
            // because Search checks IsUserTPA. Search runs last, with the restored selections.
            await GetMobilisationData();
            await SetIsUserTpaAsync(GetCurrentCancellationToken());

            Search();
        }

        /// <summary>
        /// The raise command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Commands are created lazily by their properties, so any command not yet bound is
            // still null and is skipped.
            _searchCommand?.RaiseCanExecuteChanged();
            _addScheduledContactCommand?.RaiseCanExecuteChanged();
            _editScheduledContactCommand?.RaiseCanExecuteChanged();
            _clearScheduledContactCommand?.RaiseCanExecuteChanged();
            _addContactCommand?.RaiseCanExecuteChanged();
            _navigateToCrewScheduledContactTabCommand?.RaiseCanExecuteChanged();

            // Lets the base class refresh its own commands after these ones.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The set is user TPA async.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task SetIsUserTpaAsync(System.Threading.CancellationToken token)
        {
            User responseContent = null;
            // A cancelled lookup is swallowed and leaves responseContent null, which makes
            // IsUserTPA false.
            try
            {
                AddIsBusy();
                responseContent = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Paired with AddIsBusy in the try block, so the busy indicator is released
                // whether the lookup succeeds, is cancelled or throws.
                RemoveIsBusy();
            }

            // True only when the user's SiteType text equals the TPA key value exactly. A blank or
            // different site type gives false.
            IsUserTPA = responseContent != null
                && !string.IsNullOrWhiteSpace(responseContent.SiteType)
                && responseContent.SiteType == SiteInfoTypes.TPA.GetKeyValue();
        }

        /// <summary>
        /// Searches again when a scheduled contact action has been performed.
        /// </summary>
        /// <param name="token">
        /// The message token.
        /// </param>
        private void RefreshOnActionPerformed(string token)
        {
            // Compares the message payload with the registration token string, so only a message
            // whose content is that same string triggers a new search.
            if (!string.IsNullOrEmpty(token) && token == "ScheduledContractActionPerformedToken")
            {
                Search();
            }
        }

        /// <summary>
        /// creates the CrewContactStatus.
        /// </summary>
        /// <param name="contactStatus">
        /// the contact status.
        /// </param>
        /// <returns>
        /// the contact status identifier.
        /// </returns>
        private int GetCrewContactStatus(string contactStatus)
        {
            // Maps the status id string to a numeric due-status id. The three comparisons are
            // exact and case-sensitive, and null or any other string falls through to All.
            // Convert.ToInt32 needs each key value to be a numeric string, otherwise it throws
            // FormatException.
            if (contactStatus == "ScheduleContactsDueToday")
            {
                return Convert.ToInt32(MobilisationScheduledContractOverDueStatus.DueToday.GetKeyValue());
            }
            else if (contactStatus == "ScheduleContactsOverDue")
            {
                return Convert.ToInt32(MobilisationScheduledContractOverDueStatus.OverDue.GetKeyValue());
            }
            else if (contactStatus == "ScheduleContactsDueWeekly")
            {
                return Convert.ToInt32(MobilisationScheduledContractOverDueStatus.DueThisWeek.GetKeyValue());
            }

            return Convert.ToInt32(MobilisationScheduledContractOverDueStatus.All.GetKeyValue());
        }

        /// <summary>
        /// The create Scheduled contact action.
        /// </summary>
        /// <returns>
        /// The <see cref="MenuItem"/>.
        /// </returns>
        private MenuItem CreateScheduledContactAction()
        {
            // Each item is added only if its security key grants permission, so the menu can hold
            // anywhere from zero to four items. Whether each item is enabled follows its command's
            // CanExecute.
            var contactMenu = new MenuItem();
            // Add and edit are checked against the same key, so they appear or disappear together.
            if (this.VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "95373731-0B52-4911-A1AC-845431FDA020").Permission)
            {
                var addScheduleContact = new MenuItem(CrewFunctions.Add.GetDescription(), CrewFunctions.Add.GetDescription(), "PlusGeometry", AddScheduledContactCommand)
                {
                    DisplaySize = DisplaySize.Half
                };
                contactMenu.Items.Add(addScheduleContact);
            }

            if (this.VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "95373731-0B52-4911-A1AC-845431FDA020").Permission)
            {
                var editScheduleContact = new MenuItem(CrewFunctions.Edit.GetDescription(), CrewFunctions.Edit.GetDescription(), "EditGeometry", EditScheduledContactCommand)
                {
                    DisplaySize = DisplaySize.Half
                };
                contactMenu.Items.Add(editScheduleContact);
            }

            // Delete is wired to ClearScheduledContactCommand, which asks for confirmation before
            // anything is removed.
            if (this.VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "33C98EE8-7278-465C-9B11-4D5C1C9EDBB6").Permission)
            {
                var deleteScheduleContact = new MenuItem("Delete", "Delete", "DeleteGeometry", ClearScheduledContactCommand)
                {
                    DisplaySize = DisplaySize.Half
                };
                contactMenu.Items.Add(deleteScheduleContact);
            }

            if (this.VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "448D5483-F5B2-4E55-85C9-1373AFC2643C").Permission)
            {
                var addContact = new MenuItem("Add Contact", "Add Contact", "PlusGeometry", AddContactCommand)
                {
                    DisplaySize = DisplaySize.Half
                };
                contactMenu.Items.Add(addContact);
            }

            return contactMenu;
        }

        /// <summary>
        /// The add scheduled contact.
        /// </summary>
        private void AddScheduledContact()
        {
            // Acts only when the selected row has a crew id; otherwise the command does nothing.
            if (ScheduledActivityList != null && ScheduledActivityList.Any() &&
                ScheduledActivityList.SelectedItem != null &&
                !string.IsNullOrEmpty(ScheduledActivityList.SelectedItem.CrewId))
            {
                // Opens the add screen for that crew with no contact id and the edit flag false.
                // The current due id is converted to a string, looked up through EnumsHelper by
                // key value, and the result is passed to Enum.Parse to get the status enum.
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditScheduledContact(NavigationContext,
                    ScheduledActivityList.SelectedItem.CrewId,
                    null,
                    false,
                    (string.IsNullOrWhiteSpace(ContactRequest.ScheduleContactDueId.ToString())) ? null : (MobilisationScheduledContractOverDueStatus?)Enum.Parse(typeof(MobilisationScheduledContractOverDueStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(MobilisationScheduledContractOverDueStatus),
                    ContactRequest.ScheduleContactDueId.ToString())));
            }
        }

        /// <summary>
        /// determine whether we can clear the scheduled contacts.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CanClearScheduledContact()
        {
            // Delete needs at least one selected row and refuses if any selected row is
            // crew-locked. A single locked row disables it for the whole selection.
            return ScheduledActivityList != null && ScheduledActivityList.Any() && ScheduledActivityList.SelectedItems != null && ScheduledActivityList.SelectedItems.Any() && ScheduledActivityList.SelectedItems.All(x => !x.IsCrewLock);
        }

        /// <summary>
        /// The clear scheduled contact.
        /// </summary>
        private void ClearScheduledContact()
        {
            // The deletion itself runs only from the dialog's Closed callback.
            var dialogParameters = new DialogParameters
            {
                Content = "You are about to delete this scheduled contact. Would you like to continue?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = returnValue =>
                {
                    // Only a true result proceeds; any other result does nothing.
                    if (returnValue == true)
                    {
                        // The task is discarded, so the dialog callback returns at once and the
                        // delete runs on its own.
                        _ = RemoveScheduledContactDetail();
                    }
                }
            };

            this.VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// The remove Scheduled contact detail async.
        /// </summary>
        private async Task RemoveScheduledContactDetail()
        {
            // Replaces the current cancellation token with a fresh one before the delete.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            bool response = false;
            AddIsBusy();
            try
            {
                // Sends the contact ids of every selected row in one call, so a multi-selection is
                // deleted together.
                response = await this.VMService.DataService.CrewingDataserviceAPI.DeleteScheduledContact(ScheduledActivityList.SelectedItems.Select(x => x.ScheduleContactId).ToList(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A false or cancelled response skips both the refresh and the success message.
            if (response)
            {
                // RefreshData is async void, so the success alert is shown without waiting for the
                // reload to finish.
                RefreshData();
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Success! This Scheduled Contact has been deleted.");
            }
        }

        /// <summary>
        /// Determines whether this instance can add edit Scheduled contact .
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can add edit Scheduled contact; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddEditScheduledContact()
        {
            // Same rule as CanClearScheduledContact, applied to add and edit.
            return ScheduledActivityList != null && ScheduledActivityList.Any() && ScheduledActivityList.SelectedItems != null &&
                   ScheduledActivityList.SelectedItems.Any() &&
                ScheduledActivityList.SelectedItems.All(x => !x.IsCrewLock);
        }

        /// <summary>
        /// The Edit Scheduled Contact.
        /// </summary>
        private void EditScheduledContact()
        {
            // Uses the single SelectedItem rather than SelectedItems, passing both the crew id and
            // the contact id with the edit flag true. The due status is converted as in
            // AddScheduledContact.
            VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditScheduledContact(NavigationContext,
                    ScheduledActivityList.SelectedItem.CrewId,
                    ScheduledActivityList.SelectedItem.ScheduleContactId,
                    true,
                    (string.IsNullOrWhiteSpace(ContactRequest.ScheduleContactDueId.ToString())) ? null : (MobilisationScheduledContractOverDueStatus?)Enum.Parse(typeof(MobilisationScheduledContractOverDueStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(MobilisationScheduledContractOverDueStatus),
                    ContactRequest.ScheduleContactDueId.ToString())));
        }

        /// <summary>
        /// gets the contact status details.
        /// </summary>
        private void GetContactStatusList()
        {
            // Restricts the enum data source to the four scheduled-contact statuses. Where is
            // deferred, so the filter runs again each time the list is enumerated.
            ContactStatusList = EnumsHelper.GetEnumDataSource<MobilisationOverviewEnum>().Where(
                (x) => x.Key == MobilisationOverviewEnum.ScheduledContactDue
                || x.Key == MobilisationOverviewEnum.ScheduleContactsDueToday
                || x.Key == MobilisationOverviewEnum.ScheduleContactsOverDue
                || x.Key == MobilisationOverviewEnum.ScheduleContactsDueWeekly);
            // FirstOrDefault returns a KeyValuePair, which is a struct, so the nullable status
            // always receives a value here, even if nothing matched the filter.
            SelectedContactStatus = ContactStatusList.FirstOrDefault();
        }

        /// <summary>
        /// gets the assignee list.
        /// </summary>
        private void GetAssigneeList()
        {
            // Same struct rule as the status list, so SelectedAssignee always gets a value.
            AssigneeList = EnumsHelper.GetEnumDataSource<Assignee>();
            SelectedAssignee = AssigneeList.FirstOrDefault();

            RaiseCommandChanges();
        }

        /// <summary>
        /// gets the scheduled activity list.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task GetScheduleActivityList()
        {
            // Copies the current selections into the request. Unselected filters become null, and
            // IsMyContacts is true only for AssignedToMe.
            if (ContactRequest != null)
            {
                ContactRequest.CrewPoolId = SelectedMobilisationCell?.Identifier;
                ContactRequest.SupplyOfficeId = SelectedSFCOffice?.Identifier;
                ContactRequest.ScheduleContactDueId = GetCrewContactStatus(SelectedContactId);
                ContactRequest.PlanningCellId = SelectedPlanningCell?.Identifier;
                ContactRequest.IsMyContacts = SelectedAssignee.HasValue && SelectedAssignee.Value.Key == Assignee.AssignedToMe;
            }

            // Starts empty so that a skipped or cancelled call falls into the clearing branch
            // below.
            List<MOScheduledContactSummaryDetail> responseContent = new List<MOScheduledContactSummaryDetail>();

            try
            {
                AddIsBusy();
                // Because && binds tighter than ||, this needs a contact status plus at least one
                // of: a mobilisation cell, an SFC office, a planning cell, or an assignee.
                // Example: with no cell or office but an assignee of AssignedToMe and a status,
                // the query still runs, with IsMyContacts true.
                if ((SelectedMobilisationCell != null || SelectedSFCOffice != null) && SelectedContactStatus.HasValue ||
                    SelectedPlanningCell != null && SelectedContactStatus.HasValue ||
                    SelectedAssignee.HasValue && SelectedContactStatus.HasValue)
                {
                    // Passes _contactRequest, the field behind ContactRequest that was filled
                    // above, together with the current cancellation token.
                    responseContent = await VMService.DataService.CrewingDataserviceAPI.GetMOScheduledContactSummaryDetail(_contactRequest, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result clears the existing rows in place, and the collection and its
            // handler stay as they are.
            if (responseContent != null && responseContent.Any())
            {
                if (ScheduledActivityList != null)
                {
                    // Detached before the swap so the old collection no longer triggers command
                    // refreshes.
                    ScheduledActivityList.OnSelectedItemsChanged -= RaiseCommandChanges;
                }

                // Each summary is wrapped in its own row view model. The new collection replaces
                // the old one, so any previous selection is gone.
                ScheduledActivityList = new SpecialisedObservableCollection<MOScheduledContactSummaryDetailViewModel>(
                    (from x in responseContent
                     select new MOScheduledContactSummaryDetailViewModel(x, NavigationContext, false)).ToList());
                // Selection changes in the grid re-evaluate the search, add, edit, delete and
                // add-contact commands through this handler.
                ScheduledActivityList.OnSelectedItemsChanged += RaiseCommandChanges;
            }
            else
            {
                ScheduledActivityList?.Clear();
            }
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        private async void RefreshData()
        {
            // Unlike Search, this skips the mobilisation cell check for TPA users.
            if ((SelectedMobilisationCell != null || SelectedSFCOffice != null) && SelectedContactStatus.HasValue
                || (SelectedPlanningCell != null && SelectedContactStatus.HasValue)
                || (SelectedAssignee.HasValue && SelectedContactStatus.HasValue))
            {
                // This check repeats the guard inside GetScheduleActivityList. When it fails, the
                // rows are left untouched instead of being cleared. RefreshData is used after a
                // deletion and as the add-contact callback.
                await GetScheduleActivityList();
            }
        }

        /// <summary>
        /// The search method.
        /// </summary>
        private async void Search()
        {
            // TPA users must pick a mobilisation cell. Without one, a warning is shown and nothing
            // is loaded.
            if (IsUserTPA)
            {
                if (SelectedMobilisationCell == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Mobilisation cell cannot be blank.");
                    return;
                }
            }

            // As in RefreshData, a failing filter check leaves the current rows untouched.
            if ((SelectedMobilisationCell != null || SelectedSFCOffice != null) && SelectedContactStatus.HasValue ||
                SelectedPlanningCell != null && SelectedContactStatus.HasValue ||
                (SelectedAssignee.HasValue && SelectedContactStatus.HasValue))
            {
                await GetScheduleActivityList();
            }
        }

        /// <summary>
        /// Determines whether this instance can search .
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can search; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSearch()
        {
            // Same condition as the guard in GetScheduleActivityList, so the command is enabled
            // exactly when a fetch would be attempted, apart from the TPA check in Search.
            return (SelectedMobilisationCell != null || SelectedSFCOffice != null) && SelectedContactStatus.HasValue ||
                   (SelectedPlanningCell != null && SelectedContactStatus.HasValue) ||
                   (SelectedAssignee.HasValue && SelectedContactStatus.HasValue);
        }

        /// <summary>
        /// gets the mobilisation data.
        /// </summary>
        public async Task GetMobilisationData()
        {
            // Runs the three loads concurrently with the current token and holds the busy
            // indicator until all of them finish.
            try
            {
                AddIsBusy();
                // Each load catches its own cancellation; this handler covers one that escapes
                // them through WhenAll.
                await Task.WhenAll(GetPlanningAndMobilisationCellList(GetCurrentCancellationToken()), GetSFCOfficeList(GetCurrentCancellationToken()), InitialiseGlobalSettings(GetCurrentCancellationToken()));
            }
            catch (OperationCanceledException)
            {
                // By Design Part, nothing gets executed here.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the supply office list.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private async Task GetSFCOfficeList(System.Threading.CancellationToken token)
        {
            // Stays null until the service answers, so a cancelled call keeps the existing list.
            List<Lookup> localOfficelist = null;

            var data = new CrewOfficeSearchRequest();

            // Offices are filtered by these company types and by the global site company types
            // below. Two literal entries sit alongside enum key values.
            data.CompanyTypes = new List<string>()
                    {
                        CompanyTypeEnum.Company.GetKeyValue(),
                        CompanyTypeEnum.Owners.GetKeyValue(),
                        "SFC",
                        "CSRC"
                    };

            data.GlobalSiteCompanyTypes = new List<string>()
                    {
                        GlobalSiteCompanyType.RC.GetKeyValue(),
                        GlobalSiteCompanyType.SFC.GetKeyValue(),
                        GlobalSiteCompanyType.SIFC.GetKeyValue()
                    };

            data.IsCMSBlockedNotRequired = true;
            data.IsGlobalSiteNotRequired = true;

            try
            {
                localOfficelist = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewOfficesByType(data, token);
            }
            catch (OperationCanceledException)
            {
                // By Design Part, nothing gets executed here.
            }

            // A null or empty answer leaves SFCOfficeList unchanged. The selected office is not
            // restored here.
            if (localOfficelist != null && localOfficelist.Any())
            {
                SFCOfficeList = localOfficelist;
            }
        }

        /// <summary>
        /// Gets the mobilisation cell list.
        /// </summary>
        /// <param name="token">
        /// The cancellation token.
        /// </param>
        private async Task GetPlanningAndMobilisationCellList(System.Threading.CancellationToken token)
        {
            List<CrewPoolDetails> response = null;
            try
            {
                AddIsBusy();
                // One call fetches mobilisation, planning and generic pools together, and both
                // lists below are built from it.
                response = await this.VMService.DataService.CrewingDataserviceAPI.GetCellMaintainerDetailsByType(new List<CrewPoolType> { CrewPoolType.MobilisationCell, CrewPoolType.PlanningCell, CrewPoolType.Generic }, null, token);
            }
            catch (OperationCanceledException)
            {
                // Not Handle Here.
            }
            finally
            {
                RemoveIsBusy();
            }

            // The planning list takes every returned pool without filtering, so it also contains
            // mobilisation and generic pools.
            if (response != null && response.Any())
            {
                if (PlanningPoolList != null && PlanningPoolList.Any())
                {
                    // The old list is emptied before it is replaced, so anything still holding
                    // that list instance sees it empty.
                    PlanningPoolList.Clear();
                    PlanningPoolList = null;
                }

                PlanningPoolList = new List<Lookup>();
                PlanningPoolList.AddRange((from x in response
                                           select new Lookup
                                           {
                                               Identifier = x.CrewPoolId,
                                               Description = x.CrewPoolDescription
                                           }).ToList());

                // Reselects the remembered planning cell by identifier. If it is no longer in the
                // list, the selection becomes null, but the setter keeps the remembered
                // identifier.
                if (!string.IsNullOrWhiteSpace(this._previousPlanningCell))
                {
                    SelectedPlanningCell = this.PlanningPoolList.FirstOrDefault(x => object.Equals(x.Identifier, this._previousPlanningCell));
                }
            }

            // The mobilisation list is rebuilt only when some returned pool's type text equals the
            // MobilisationCell key value. Otherwise the old list and selection stay.
            if (response != null && response.Any(x => x.CrewPoolType.ToString() == CrewPoolType.MobilisationCell.GetKeyValue()))
            {
                if (MobilisationCellList != null && MobilisationCellList.Any())
                {
                    MobilisationCellList.Clear();
                    MobilisationCellList = null;
                }

                MobilisationCellList = new List<Lookup>();
                MobilisationCellList.AddRange((from x in response.Where(x => x.CrewPoolType.ToString() == CrewPoolType.MobilisationCell.GetKeyValue())
                                               select new Lookup
                                               {
                                                   Identifier = x.CrewPoolId,
                                                   Description = x.CrewPoolDescription
                                               }).ToList());

                if (!string.IsNullOrWhiteSpace(this._previousMobilisationCell))
                {
                    // Identifier.Equals needs a non-null Identifier on each item it compares,
                    // unlike the object.Equals used for planning cells. No match sets the
                    // selection to null.
                    SelectedMobilisationCell = MobilisationCellList.Where(x => x.Identifier.Equals(this._previousMobilisationCell)).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// initialise global settings.
        /// </summary>
        /// <param name="token">
        /// the cancellation token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        private async Task InitialiseGlobalSettings(System.Threading.CancellationToken token)
        {
            GlobalSettings result = null;

            try
            {
                result = await this.VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {
                // By Design Part, nothing gets executed here.
            }

            // Only a successful read updates the supply-office label; a cancellation leaves the
            // previous label.
            if (result != null)
            {
                SupplyOffice = result.CrewSupplyOfficeLabel;
            }
        }

        /// <summary>
        /// The add contact method.
        /// </summary>
        public void AddContact()
        {
            // Requires a non-empty selection. Only the first selected row's crew and contact ids
            // are used, so any other selected rows are ignored.
            if (ScheduledActivityList != null && ScheduledActivityList.Any() && ScheduledActivityList.SelectedItems != null && ScheduledActivityList.SelectedItems.Any())
            {
                var crewId = ScheduledActivityList.SelectedItems.FirstOrDefault().CrewId;
                var contractId = ScheduledActivityList.SelectedItems.FirstOrDefault().ScheduleContactId;

                // RefreshData is handed to the add-contact screen as its callback, and the true
                // flag is forwarded together with the contact id.
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddContactedDetail(
                    NavigationContext,
                    crewId,
                    RefreshData,
                    true,
                    contractId);
            }
        }

        /// <summary>
        /// determine whether you can add contact.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CanAddContact()
        {
            // Same rule as add and edit: a crew-locked row in the selection disables Add Contact.
            return ScheduledActivityList != null && ScheduledActivityList.Any() && ScheduledActivityList.SelectedItems != null &&
                   ScheduledActivityList.SelectedItems.Any() && ScheduledActivityList.SelectedItems.All(x => !x.IsCrewLock);
        }

        /// <summary>
        /// The navigate to crew schedule contact tab method.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        private void NavigateToCrewScheduleContactTab(MOScheduledContactSummaryDetailViewModel item)
        {
            // A null row, which the command allows, is ignored.
            if (item != null)
            {
                // Carries the crew's identity and asks the crew summary to open on the
                // ScheduleContact tab with the CrewCV sub-tab.
                var crewCapabilityNavigationData = new CrewWorkingListViewModel(NavigationContext)
                {
                    CrewId = item.CrewId,
                    CrewForeName = item.CrewFirstName,
                    CrewSurName = item.CrewLastName,
                    TabToBeSelected = CrewBioDataTab.ScheduleContact,
                    SubTabToBeSelected = CrewBioDataSubTab.CrewCV
                };
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewCapabilityNavigationData, crewCapabilityNavigationData.CrewId, null);
            }
        }

        /// <summary>
        /// clean up.
        /// </summary>
        public override void Cleanup()
        {
            // With the command fields nulled, the properties build fresh commands if they are
            // accessed again after cleanup.
            _refreshCommand = null;
            _searchCommand = null;

            _addScheduledContactCommand = null;
            _editScheduledContactCommand = null;
            _clearScheduledContactCommand = null;
            _addContactCommand = null;
            _navigateToCrewScheduledContactTabCommand = null;

            // Lists are emptied before release, so any binding still holding them sees empty
            // lists.
            if (_mobilisationCellList != null)
            {
                _mobilisationCellList.Clear();
                _mobilisationCellList = null;
            }

            if (_sfcOfficeList != null)
            {
                _sfcOfficeList.Clear();
                _sfcOfficeList = null;
            }

            if (_contactStatusList != null)
            {
                _contactStatusList = null;
            }

            if (_selectedContactStatus.HasValue)
            {
                _selectedContactStatus = null;
            }

            // The selection handler is removed before the collection's own cleanup, so that
            // teardown does not reach RaiseCommandChanges through this handler.
            if (ScheduledActivityList != null)
            {
                ScheduledActivityList.OnSelectedItemsChanged -= RaiseCommandChanges;
                ScheduledActivityList.Cleanup();
                ScheduledActivityList = null;
            }

            // The cached menu is cleaned up and dropped. The next ScheduledContactAction access
            // rebuilds it with fresh permission checks.
            if (_scheduledContactAction != null)
            {
                _scheduledContactAction.Cleanup();
                _scheduledContactAction = null;
            }

            // Matches the constructor's registration, so action messages no longer reach this
            // instance.
            Messenger.Default.Unregister<string>(this, "ScheduledContractActionPerformedToken", RefreshOnActionPerformed);

            if (_selectedPlanningCell != null)
            {
                _selectedPlanningCell = null;
            }

            // Writing the fields directly skips the setters, so no change notifications, command
            // refreshes or remembered-identifier updates happen during cleanup.
            _selectedSFCOffice = null;
            _selectedMobilisationCell = null;

            base.Cleanup();
        }
        #endregion Public Methods
    }
}
