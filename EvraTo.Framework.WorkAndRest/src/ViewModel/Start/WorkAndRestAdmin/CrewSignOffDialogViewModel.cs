/*
 * Drives a dialog that signs crew members off a vessel. Refresh takes a vessel id string and loads
 * its departments, adding an "All" entry. Choosing a department reloads the crew list, with "All"
 * sending a null department filter. Grid check changes arrive as "CrewSelectionChanged" messages
 * and keep the select-all flag, IsAllSignOff and the save command in step. Saving blocks future
 * sign-off dates, asks for confirmation and validates each checked row. It then sends the checked
 * entities to the vessel service and, on success, announces "CrewAddEdit" and reloads the list.
 * Each AddIsBusy is paired with RemoveIsBusy, either in a finally block or in RefreshComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.WorkAndRest;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;
using Services = EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Crew Sign Off Dialog View Model
    /// </summary>
    public class CrewSignOffDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Stays false until the first department load has selected a department and loaded crew,
        /// so the SelectedDepartment setter does not start a crew load during that first selection.
        /// </summary>
        private bool _isInitialLoad = false;
        private bool _isAllSignOff;
        private DateTime? _allSignOffDate;
        private CrewOfficeList _onboardCrewList;
        private List<Lookup> _departments;
        private bool _isSelectAllRecords;
        private string _vesselId = null;
        private Lookup _selectedDepartment;
        private CrewServiceDetailResponseViewModel _selectedOnboardCrew;
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        public bool IsAllSignOff
        {
            get
            {
                return this._isAllSignOff;
            }
            set
            {
                this.Set(() => IsAllSignOff, ref _isAllSignOff, value);
            }
        }

        public DateTime? AllSignOffDate
        {
            get
            {
                return this._allSignOffDate;
            }
            set
            {
                // Set returns true only when the date actually changed, so a repeat value leaves
                // row dates alone; e.g. picking the 5th copies the 5th into EndDate of every
                // checked row, while unchecked rows keep their own dates.
                if (this.Set(() => AllSignOffDate, ref _allSignOffDate, value))
                {
                    if (OnboardCrewList != null && OnboardCrewList.Any())
                    {
                        var crewList = OnboardCrewList.Where(x => x.IsChecked);

                        foreach (var crew in crewList)
                        {
                            crew.EndDate = AllSignOffDate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// gets or sets the List of all onboard crew details
        /// </summary>
        public CrewOfficeList OnboardCrewList
        {
            get
            {
                return this._onboardCrewList;
            }
            set
            {
                this.Set(() => OnboardCrewList, ref _onboardCrewList, value);
            }
        }

        public List<Lookup> Departments
        {
            get
            {
                return this._departments;
            }
            set
            {
                this.Set(() => Departments, ref _departments, value);
            }
        }

        public bool IsSelectAllRecords
        {
            get
            {
                return this._isSelectAllRecords;
            }
            set
            {
                // SelectAllAction runs only on a real change; GridSelectionChange writes the
                // backing field directly so that a grid-driven update does not re-check or uncheck
                // every row.
                if (this.Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                    SelectAllAction();
            }
        }

        public Lookup SelectedDepartment
        {
            get
            {
                return this._selectedDepartment;
            }
            set
            {
                this.Set(() => SelectedDepartment, ref _selectedDepartment, value);
                // The result of Set is not tested, so once the initial load is done, re-selecting
                // any department (even the same one) triggers a crew reload.
                if (_isInitialLoad)
                    GetCrewsOnboard();
            }
        }

        public CrewServiceDetailResponseViewModel SelectedOnboardCrew
        {
            get
            {
                return this._selectedOnboardCrew;
            }
            set
            {
                // Keeps a single-row selection in step with the check boxes: selecting row B after
                // row A unchecks A and then checks B. A null value only unchecks the old row and
                // leaves the field as it was.
                if (SelectedOnboardCrew != null)
                {
                    SelectedOnboardCrew.IsChecked = false;
                }
                if (value != null)
                {
                    if (this.Set(() => SelectedOnboardCrew, ref _selectedOnboardCrew, value))
                    {
                        SelectedOnboardCrew.IsChecked = true;

                    }
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first read; its enabled state comes from CanSaveCrewSignOn and
                // is re-evaluated whenever RaiseCommandChanges runs.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(SaveCrewSignOn, CanSaveCrewSignOn));
            }
        }
        #endregion Public Properties
        #region Constructors

        public CrewSignOffDialogViewModel() : base("Sign Off", "Sign Off")
        {
            // Grid rows report check changes through this token; Cleanup unregisters it so the
            // dialog stops reacting once closed.
            Messenger.Default.Register<bool>(this, "CrewSelectionChanged", GridSelectionChange);
            Departments = new List<Lookup>();

            // Sample department and crew row for the designer only; at run time both lists are
            // filled by Refresh.
            if (this.IsInDesignMode)
            {
                Departments = new List<Lookup>() { new Lookup() { Description = "Deck" } };
                SelectedDepartment = Departments.FirstOrDefault();
                OnboardCrewList = new CrewOfficeList(Services.Default.NavigationContext.DesignContext());
                OnboardCrewList.Add(new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse(), Services.Default.NavigationContext.DesignContext()) { FirstName = "Sample", Gender = "Male", PcnNumber = "PCN0000001", Surname = "Sailor", DepartmentName = "Deck", RankDescription = "Master", StartDate = DateTime.Now.AddMonths(-8), EndDate = DateTime.Now, Port = "Mumbai" });
            }
        }
        #endregion

        #region Public Overridden Members

        /// <summary>
        /// method to refresh the details
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The navigation parameter must be the vessel id as a string; any other type or a
            // blank value loads nothing.
            _vesselId = parameter as string;

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The previous token is released before a new one is created for this load, so
                // only the newest department request runs under a live token.
                ReleaseCurrentCancelationToken();
                var refreshCancelToken = CreateCurrentCancelationToken();
                // The returned task is not awaited; the department and crew loading continues in
                // the background.
                var op = GetDepartments(refreshCancelToken);
            }
        }
        /// <summary>
        /// method to raise different commands change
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
        /// method to check if the dialog can close
        /// </summary>
        public override bool CanClose()
        {
            // The dialog cannot close while the crew list is refreshing.
            return OnboardCrewList == null || !OnboardCrewList.IsBusy;
        }
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> data = new List<Lookup>();

            this.AddIsBusy();
            try
            {
                // If the request is cancelled, data stays the empty list, so nothing below changes
                // the departments or the crew list.
                data = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, cancelToken);

            }
            catch (OperationCanceledException)
            {
                // Swallow...
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (data != null && data.Any())
            {
                // The "All" entry gets Identifier "0" so that sorting by identifier usually puts
                // it first; e.g. identifiers "2", "1" plus "0" sort to "0", "1", "2". The first
                // item then becomes the selected department.
                data.Add(new Lookup() { Description = "All", Identifier = "0", LongDescription = "All" });
                Departments = data.OrderBy(x => x.Identifier).ToList();
                SelectedDepartment = Departments.FirstOrDefault();
                GetCrewsOnboard();
                _isInitialLoad = true;
            }
        }

        /// <summary>
        /// Get Crews Onboard the vessel 
        /// </summary>
        private void GetCrewsOnboard()
        {
            if (OnboardCrewList == null)
            {

                // The list is created once and reused across department changes; its event and
                // callback hooks are removed again in Cleanup.
                OnboardCrewList = new CrewOfficeList(NavigationContext, _vesselId);
                OnboardCrewList.RaiseExternalCommandChanges += RaiseCommandChanges;
                OnboardCrewList.OnRefreshComplete = RefreshComplete;
            }
            if (SelectedDepartment != null)
            {
                // "All" is recognised by its Description and mapped to a null department id; with
                // no selected department the previous filter is kept.
                OnboardCrewList.DepartmentId = SelectedDepartment.Description == "All" ? null : SelectedDepartment.Identifier;
            }
            // This busy mark is released by RefreshComplete, which is wired to the list's
            // OnRefreshComplete callback above.
            AddIsBusy();
            OnboardCrewList.Refresh();
        }

        private void RefreshComplete()
        {
            this.RemoveIsBusy();
        }

        private void SelectAllAction()
        {
            if (OnboardCrewList != null && OnboardCrewList.Any())
            {
                // Every row is set to the same state as the select-all box, and IsAllSignOff
                // follows it, so unticking select-all clears the flag.
                var isSelectAllRecords = IsSelectAllRecords;
                foreach (var crew in OnboardCrewList.ToList())
                {
                    crew.IsChecked = isSelectAllRecords;
                }
                IsAllSignOff = isSelectAllRecords;
            }
        }

        private void GridSelectionChange(bool isCrewSelected)
        {
            // IsAllSignOff is true as soon as at least one row is checked.
            if (OnboardCrewList != null && OnboardCrewList.Any(x => x.IsChecked))
            {
                IsAllSignOff = true;
            }
            else
            {
                IsAllSignOff = false;
            }
            if (OnboardCrewList != null)
                _isSelectAllRecords = OnboardCrewList.Any() && !OnboardCrewList.Where(x => !x.IsChecked).Any();

            // A notification is raised by hand because the backing field was written directly, and
            // the save command is re-evaluated for the new selection.
            RaisePropertyChanged(() => IsSelectAllRecords);
            RaiseCommandChanges();
        }

        private bool CanSaveCrewSignOn()
        {
            // Saving is enabled only while at least one row is checked.
            return OnboardCrewList != null && OnboardCrewList.Any(x => x.IsChecked);
        }

        /// <summary>
        /// Save the Crew sign off
        /// </summary>
        private void SaveCrewSignOn()
        {
            // Every checked member's EndDate is compared with today. A null EndDate makes the
            // comparison false, so the check passes.
            if (OnboardCrewList.Any(x => x.IsChecked && x.EndDate?.Date > DateTime.Now.Date))
            {
                // The comparison uses dates only, so a sign-off later today passes, while
                // tomorrow's date stops the save here before any confirmation.
                VMService.DialogService.Alert("Sign off date cannot be greater than current date.");
                return;
            }
            else
            {
                var newDialog = new DialogParameters
                {
                    Content = "The selected Crew member will have not access to further edit hours or change the sign off date and will immediately become inactive.\r\nTo edit the Sign off date, Kindly cancel this popup and use edit crew pop-up on HOD Overview page to allow extension of crew onboard.\n\nAre you sure you would like to sign off selected crew?",
                    CancelButtonContent = "No",
                    Header = "Confirm",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Closed passes a nullable bool; only an explicit Yes (true) continues,
                        // and closing the dialog any other way does nothing.
                        if (value == true)
                        {
                            if (OnboardCrewList != null && OnboardCrewList.Any())
                            {
                                // The save runs without being awaited, so the confirmation
                                // callback returns at once.
                                var op = SaveSignOffDetails();
                            }
                        }
                    }
                };
                VMService.DialogService.Confirm(newDialog);
            }
        }

        private async Task SaveSignOffDetails()
        {
            if (OnboardCrewList != null)
            {
                // Stays 0 while every checked row validates; the first checked row that fails sets
                // it to 1, ends the loop and skips the whole save.
                var canSave = 0;
                foreach (var crew in OnboardCrewList)
                {
                    if (crew.IsChecked)
                    {
                        if (!crew.Validate())
                        {
                            canSave = 1;
                            break;
                        }
                    }
                }
                if (canSave == 0)
                {
                    ReleaseCurrentCancelationToken();
                    // The token obtained here is passed to the save request so that it can be
                    // cancelled.
                    CancellationToken token = GetCurrentCancellationToken();

                    var _signoffStatus = new UpdateResponse<List<CrewServiceDetailResponse>>();

                    // Only the Entity of each checked row is sent, so the service receives the raw
                    // crew records, with EndDate values set through the dialog.
                    var _selectedCrew = OnboardCrewList.ToList().Where(x => x.IsChecked).ToList().Select(y => y.Entity).ToList();

                    if (_selectedCrew != null && _selectedCrew.Any())
                    {
                        AddIsBusy();

                        try
                        {
                            _signoffStatus = await VMService.DataService.VesselServiceCoreAPI.SaveCrewSignOffDetail(_selectedCrew, false, token);
                        }
                        catch (OperationCanceledException)
                        {
                            // A cancelled save shows no success and tells no listener.
                            _signoffStatus = null;
                        }
                        finally
                        {
                            this.RemoveIsBusy();
                        }

                        // A null status follows a cancelled request or a null reply, and in that
                        // case no success alert, message or reload happens.
                        if (_signoffStatus != null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "The selected crew members were signed off successfully.");
                            // Other view models listening on "CrewAddEdit" are told that crew data
                            // changed.
                            Messenger.Default.Send(true, "CrewAddEdit");
                            if (OnboardCrewList != null)
                            {
                                // Dirty flags are cleared before the list is emptied.
                                OnboardCrewList.ToList().Where(x => x.IsDirty).ToList().ForEach(y => y.ClearIsDirty());
                            }
                            // The list is reloaded in place with its current department filter;
                            // RefreshComplete releases this busy mark.
                            AddIsBusy();
                            OnboardCrewList.Clear();
                            OnboardCrewList.Refresh();
                        }
                    }

                }
            }
        }

        #endregion Public Override Members

        /// <summary>
        /// Undoes the message registration and list hooks made earlier, then drops the command and
        /// lookup data.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "CrewSelectionChanged");
            if (OnboardCrewList != null)
            {
                OnboardCrewList.RaiseExternalCommandChanges -= RaiseCommandChanges;
                OnboardCrewList.OnRefreshComplete -= RefreshComplete;
                OnboardCrewList.Cleanup();
                OnboardCrewList = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (Departments != null)
            {
                Departments.Clear();
                Departments = null;
            }
            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }
            
            // The base cleanup runs last, after this view model's own subscriptions are removed.
            base.Cleanup();
        }
    }

}
