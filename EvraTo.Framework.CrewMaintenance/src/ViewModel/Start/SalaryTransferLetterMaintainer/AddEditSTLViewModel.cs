/*
 * Loads, edits and saves one salary transfer letter record, or starts a new one when no id is
 * given. The constructor stores the id and the parent callback, then starts InitialiseDetails,
 * which fetches the letter, fills the status list, creates the crew and user lookups and finally
 * builds the detail view model. Picking a crew in the crew lookup sets the letter's CrewId and
 * reloads allotments, and picking a user sets IssuedById. Any property change on the detail
 * re-checks Save and calls the parent callback with false. A successful save or a Cancel calls it
 * with true.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.SalaryTransferLetterMaintainer
{
    public class AddEditSTLViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Stays false until CreateCrewSTLDetailVM has finished, so that SelectedCrewChanged
        /// ignores calls made while the loaded letter is pushed into the crew lookup.
        /// </summary>
        private bool _isCrewLookupInitialised;
        /// <summary>
        /// Parent callback. It gets true after a save or a cancel and false on every detail
        /// property change. Cleanup sets it to null, so it must not be called after Cleanup.
        /// </summary>
        private System.Action<bool> RaiseSearchCommandChanges;
        private bool _isExpanded;
        private CrewSeafarerLookupControlViewModel _crewLookup;
        private UserLookupControlViewModel _userLookup;
        private List<Lookup> _statusList;
        private List<CrewAllotmentPreview> _allotments;
        private CrewSalaryTransferLetterDetailViewModel _crewSTLDetail;
        private bool _isCrewSelected;
        /// <summary>
        /// Id of the letter to edit. A null or blank value means a new letter is being created.
        /// </summary>
        private string _stlId;

        #endregion Members

        #region Properties

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        public CrewSeafarerLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public UserLookupControlViewModel UserLookup
        {
            get { return _userLookup; }
            set { Set(() => UserLookup, ref _userLookup, value); }
        }

        public List<Lookup> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }

        public List<CrewAllotmentPreview> Allotments
        {
            get { return _allotments; }
            set { Set(() => Allotments, ref _allotments, value); }
        }

        public CrewSalaryTransferLetterDetailViewModel CrewSTLDetail
        {
            get { return _crewSTLDetail; }
            set { Set(() => CrewSTLDetail, ref _crewSTLDetail, value); }
        }

        public bool IsCrewSelected
        {
            get { return _isCrewSelected; }
            set { Set(() => IsCrewSelected, ref _isCrewSelected, value); }
        }

        #endregion Properties

        #region Command

        private RelayCommand _cancelCommand;

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // The button only re-checks CanSave when RaiseCommandChanges is called, which
                // happens from OnPropertyChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Command

        #region constructor

        /// <summary>
        /// Initialise new instance of the <see cref="AddEditSTLViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext"><see cref="INavigationContext"/></param>
        public AddEditSTLViewModel(string stlId, INavigationContext navigationContext, System.Action<bool> raiseSearchCommandChanges)
            : base("Add Edit STL", "Add Edit Salary Transfer Letter", navigationContext, null)
        {
            _stlId = stlId;
            RaiseSearchCommandChanges = raiseSearchCommandChanges;
            // Initialise
            InitialiseDetails();
        }

        #endregion constructor

        #region private functions

        /// <summary>
        /// The order matters: InitLookups must run before CreateCrewSTLDetailVM, which writes to
        /// CrewLookup and UserLookup. InitStatus is not awaited, so StatusList may be filled after
        /// the detail view model exists.
        /// </summary>
        private async void InitialiseDetails()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            IsExpanded = true;
            CrewSalaryTransferLetterDetail result = null;
            if (!string.IsNullOrWhiteSpace(_stlId))
            {
                SalaryTransferLatterRequest request = new SalaryTransferLatterRequest { CrewSalaryTransferLetterId = _stlId };

                AddIsBusy();
                try
                {
                    // Collects the paged results of the letter query filtered by this id and keeps
                    // only the first match. If the call is cancelled or nothing matches, result
                    // stays null and the new-letter path below is taken.
                    var response = await SharedFunctions.GetTotalItemsByPagedServiceAsync(12000, pageRequest => VMService.DataService.CrewingDataserviceAPI.GetSalaryTransferLetters(new CorePagedRequest<SalaryTransferLatterRequest>(pageRequest, request), GetCurrentCancellationToken()));
                    result = response.FirstOrDefault();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Fire-and-forget, because InitStatus is async void and runs alongside the steps that
            // follow.
            InitStatus(token);
            InitLookups();
            await CreateCrewSTLDetailVM(result, token);
        }

        private async void InitStatus(CancellationToken token)
        {
            var response = new List<TableAttribute>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("CrewSTLStatus", token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Identifier holds the attribute's BitValue as text. If the load was cancelled,
            // response is still the empty list, so StatusList becomes empty rather than null.
            StatusList = response.Select(x => new Lookup { Description = x.AttributeName, Identifier = x.BitValue.ToString() }).ToList();
        }

        /// <summary>
        /// Builds CrewSTLDetail from a loaded letter, or as a blank letter with Status 0 whose
        /// issuer defaults to the current user. It then wires the detail's events and only
        /// afterwards opens the crew lookup for user changes.
        /// </summary>
        private async Task CreateCrewSTLDetailVM(CrewSalaryTransferLetterDetail crewSTLDetail, CancellationToken token)
        {
            if (crewSTLDetail != null)
            {
                IsCrewSelected = !string.IsNullOrWhiteSpace(crewSTLDetail.CrewId);
                // Allotments are awaited before the detail view model is created, so they are in
                // place when the letter is shown.
                if (!string.IsNullOrWhiteSpace(crewSTLDetail.CrewId)) await InitialiseAllotments(crewSTLDetail.CrewId, token);

                CrewSTLDetail = new CrewSalaryTransferLetterDetailViewModel(crewSTLDetail, NavigationContext, false);
                // Builds the lookup selection directly from the letter's stored crew fields, with
                // no search. _isCrewLookupInitialised is still false here, so any
                // SelectedCrewChanged call this triggers returns early and leaves CrewId
                // untouched.
                CrewLookup.SelectedItem = new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(new CrewSearchResult { FirstName = crewSTLDetail.Forename, LastName = crewSTLDetail.Surname, Rank = crewSTLDetail.RankDescription, PersonalCompanyNumber = crewSTLDetail.PCN, CrewId = crewSTLDetail.CrewId }, NavigationContext), NavigationContext);

                await UserLookup.UpdateSelectionFromId(crewSTLDetail.IssuedById);
            }
            else
            {
                // New letter path, with Status 0 as the starting status value.
                CrewSTLDetail = new CrewSalaryTransferLetterDetailViewModel(NavigationContext, false) { Status = 0 };

                // DEFAULT SIGNED BY TO CURRENT USER //
                User user = new User();

                AddIsBusy();
                try
                {
                    user = await VMService.UserSessionData.GetCurrentUser();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // If GetCurrentUser was cancelled, the empty User created above is used instead.
                await UserLookup.UpdateSelectionFromId(user.UserId);
            }

            // Every detail property change ends in OnPropertyChanged, which keeps the Save button
            // and the parent's search commands up to date.
            CrewSTLDetail.PropertyChanged += OnPropertyChanged;
            CrewSTLDetail.SaveExecuted += (sender, e) =>
            {
                // The parent is only told to refresh when the save reports true.
                if (e.Data)
                {
                    RaiseSearchCommandChanges(true);
                }
            };

            _isCrewLookupInitialised = true;
            // Called last, after all fields from loading and defaulting have been set on the
            // detail.
            CrewSTLDetail.SetStartMarkDirty();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();

            // false is passed here, while save and cancel pass true.
            RaiseSearchCommandChanges(false);
        }

        private void InitLookups()
        {
            CrewLookup = new CrewSeafarerLookupControlViewModel(NavigationContext, (selectedItem) => SelectedCrewChanged(selectedItem), false);

            // The issuer can only be picked from the Fleet, Document and Unknown departments.
            UserLookup = new UserLookupControlViewModel(NavigationContext, new List<UserDepartmentViewModel> { new UserDepartmentViewModel(Departments.Fleet, NavigationContext), new UserDepartmentViewModel(Departments.Document, NavigationContext),  new UserDepartmentViewModel(Departments.Unknown, NavigationContext) }, null, (selectedItem) => IssuedByChanged(selectedItem));
        }

        private void IssuedByChanged(BaseScrollItem<UserSearchResponse> selectedUser)
        {
            if (CrewSTLDetail != null)
            {
                // Clearing the lookup, or a selection with no entity, sets IssuedById to null.
                CrewSTLDetail.IssuedById = (selectedUser != null && selectedUser.Entity != null ? selectedUser.Entity.UserId : null);
            }
        }

        private async void SelectedCrewChanged(BaseScrollItem<CrewSearchResultViewModel> selectedCrew)
        {
            // Ignore firing for first time setup //
            if (_isCrewLookupInitialised)
            {
                // While the detail view model does not exist yet, only IsCrewSelected and the
                // allotments are updated.
                if (CrewSTLDetail != null)
                {
                    CrewSTLDetail.CrewId = (selectedCrew != null && selectedCrew.Entity != null ? selectedCrew.Entity.CrewId : null);
                }

                // Clearing the crew hides the crew-dependent parts but keeps the previous
                // Allotments list.
                IsCrewSelected = selectedCrew != null;

                // Uses the instance's current token, which is the same source InitialiseDetails
                // created.
                CancellationToken token = GetCurrentCancellationToken();
                if (selectedCrew != null && selectedCrew.Entity != null) await InitialiseAllotments(selectedCrew.Entity.CrewId, token);
            }
        }

        private async Task InitialiseAllotments(string crewId, CancellationToken token)
        {
            // Cleared first so the previous crew's allotments are not shown during the load. If
            // the load is cancelled, the list stays null.
            Allotments = null;
            AddIsBusy();
            try
            {
                Allotments = await VMService.DataService.CrewingDataserviceAPI.GetAllotmentDetailsByCrewId(new CrewAllotmentPreviewRequest { CrewId = crewId, IsSLTAllotment = true }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The busy count wraps the detail's own Save. The parent refresh happens through the
        /// SaveExecuted handler, not here.
        /// </summary>
        private async void Save()
        {
            AddIsBusy();
            await CrewSTLDetail.Save();
            RemoveIsBusy();
        }

        private bool CanSave()
        {
            // Save is disabled until the detail view model exists and reports itself dirty.
            return CrewSTLDetail != null && CrewSTLDetail.IsDirty;
        }

        private void Cancel()
        {
            // The dirty state is cleared before the parent is notified. The callback runs before
            // Cleanup, because Cleanup sets RaiseSearchCommandChanges to null.
            NavigationContext.ClearIsDirty();
            IsExpanded = false;
            RaiseSearchCommandChanges(true);
            Cleanup();
        }

        public override void RaiseCommandChanges()
        {
            // Does nothing if the Save command has not been created yet by a binding reading
            // SaveCommand.
            if (_saveCommand != null) _saveCommand.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            // Both lookups get their own Cleanup before they are released. After this, the view
            // model cannot be used again without building a new instance.
            CrewSTLDetail = null;
            RaiseSearchCommandChanges = null;

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }

            if (UserLookup != null)
            {
                UserLookup.Cleanup();
                UserLookup = null;
            }

            Allotments = null;
            _cancelCommand = null;
        }

        #endregion private functions
    }
}
