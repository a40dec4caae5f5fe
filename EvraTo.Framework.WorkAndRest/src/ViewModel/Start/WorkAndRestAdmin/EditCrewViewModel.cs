/*
 * Loads one crew member for editing and saves the changes back. RefreshAsync first loads the
 * marine department list, then loads nationalities and the crew record in parallel. The record is
 * wrapped in a VesselCrewMemberViewModel, and the departments are attached to it at that point,
 * which is why the department load is awaited first. The save command is enabled only while that
 * wrapper has unsaved edits: its PropertyChanged and ExternalRaiseCommand events re-query the
 * command, and Cleanup detaches both.
 */
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class EditCrewViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set by RefreshAsync and read by GetCrewDetails as the key of the record to load.
        /// </summary>
        private string _crewId;
        /// <summary>
        /// Replaced only when the load returns at least one item, and handed to the crew wrapper
        /// once that wrapper is built.
        /// </summary>
        private List<Lookup> _departmentList;

        private VesselCrewMemberViewModel _crewDetails;
        public VesselCrewMemberViewModel CrewDetails
        {
            get { return _crewDetails; }
            set { Set(() => CrewDetails, ref _crewDetails, value); }
        }

        private Boolean _isSynCrew;
        public Boolean IsSynCrew
        {
            get { return _isSynCrew; }
            set { Set(() => IsSynCrew, ref _isSynCrew, value); }
        }

        private List<MarineLookup> _nationalityList;
        public List<MarineLookup> NationalityList
        {
            get { return _nationalityList; }
            set { Set(() => NationalityList, ref _nationalityList, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily, so this getter never returns null. CanExecute is re-read only when
            // RaiseCommandChanges runs. Cleanup nulls the field, so a later access builds a new
            // command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveCrewSignOn, CanSaveCrewSignOn)); }
        }


        #endregion

        #region Constructor

        public EditCrewViewModel()
            : base("Edit Crew", "Edit Crew", null)
        {
            // Sample data for the designer only. At run time the constructor leaves every list and
            // the crew wrapper null until RefreshAsync fills them.
            if (IsInDesignMode)
            {
                NationalityList = new List<MarineLookup>();
                NationalityList.Add(new MarineLookup() { Description = "American", Identifier = "1" });

                CrewDetails = new VesselCrewMemberViewModel(new VesselCrewMember
                {
                    Surname = "Doe",
                    FirstName = "John",
                    DateOfBirth = new DateTime(1970, 2, 27),
                    StartDate = DateTime.Today,
                    EndDate = DateTime.Today.AddMonths(16),
                    NatId = NationalityList.FirstOrDefault().Identifier,
                    PCNNumber = "1234ABCD0001"
                }, NavigationContext);

                CrewDetails.RankLookup = new RankLookupControlViewModel(NavigationContext, null);
                CrewDetails.RankLookup.Add(new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankDescription = "Chief Engineer" }));

                CrewDetails.DepartmentList = new List<Lookup>();
                CrewDetails.DepartmentList.Add(new Lookup { Description = "Medical", Identifier = "1" });
            }
        }

        #endregion

        #region Methods

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // A non-string or blank parameter loads nothing and leaves the current state as it is.
            _crewId = parameter as String;

            if (!String.IsNullOrWhiteSpace(_crewId))
            {
                // Each phase releases the previous token and takes a new one. Departments are
                // awaited before the crew record because GetCrewDetails copies _departmentList
                // into the new wrapper only at creation.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                await GetCrewDepartment(token);

                ReleaseCurrentCancelationToken();
                token = GetCurrentCancellationToken();

                // Nationalities and crew details do not depend on each other, so they share one
                // token and run together.
                await Task.WhenAll(GetCrewNationality(token), GetCrewDetails(token));
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        public override Boolean Validate()
        {
            return base.Validate();
        }
        #endregion

        #region Private Methods

        private Boolean CanSaveCrewSignOn()
        {
            // Validation is not checked here; it runs only when Save is pressed.
            return CrewDetails != null && CrewDetails.IsDirty;

        }

        private void SaveCrewSignOn()
        {
            // The returned task is discarded, so the command returns before the save completes.
            if (CrewDetails != null)
                _ = SaveEditedCrewDetails();
        }

        private async Task SaveEditedCrewDetails()
        {
            if (CrewDetails != null)
            {
                // If validation fails, nothing is sent and this method shows no message.
                if (CrewDetails.Validate())
                {
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    // Stays null if the call is cancelled, so a cancelled save takes the failure
                    // branch below.
                    UpdateResponse<VesselCrewMember> saveEditCrewStatus = null;
                    // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy
                    // count drops even when the call throws.
                    AddIsBusy();

                    try
                    {
                        saveEditCrewStatus = await VMService.DataService.VesselServiceCoreAPI.SaveCrewMemberDetail(CrewDetails.Entity, true, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Any non-null response counts as success; its contents are not inspected.
                    if (saveEditCrewStatus != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "The crew details have been updated.");
                        // Clearing the dirty flag makes CanSaveCrewSignOn return false for this
                        // record.
                        CrewDetails.ClearIsDirty();

                        // Broadcasts the saved entity under the "CrewUpdated" token, so only
                        // receivers registered with that token get it.
                        Messenger.Default.Send(CrewDetails.Entity, "CrewUpdated");

                        CloseAfterSave();
                    }
                    else
                    {
                        // The screen stays open on failure, keeping the unsaved edits for another try.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The crew details updation failed.");
                    }
                }
            }
        }

        private async Task GetCrewDepartment(CancellationToken token)
        {
            // On cancellation the result stays empty, so any earlier _departmentList is kept.
            List<Lookup> result = new List<Lookup>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsUsedInMarine = true }, false, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
                _departmentList = result;
        }


        private async Task GetCrewNationality(CancellationToken token)
        {
            // Same pattern as the department load: if cancelled or empty, the current
            // NationalityList is left unchanged.
            List<MarineLookup> result = new List<MarineLookup>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewOnboardAPI.GetNationalities(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
                NationalityList = result;
        }


        private async Task GetCrewDetails(CancellationToken token)
        {
            // If the load is cancelled, this stays null and CrewDetails is not replaced.
            VesselCrewMember crewDetails = null;

            AddIsBusy();
            try
            {
                crewDetails = await VMService.DataService.VesselServiceCoreAPI.GetCrewMemberForEdit(_crewId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (crewDetails != null)
            {
                CrewDetails = new VesselCrewMemberViewModel(crewDetails, NavigationContext);
                // Both this event and PropertyChanged below route to RaiseCommandChanges, so the
                // Save button follows the wrapper's dirty state.
                CrewDetails.ExternalRaiseCommand += ExternalRaiseCommandChanges;

                CrewDetails.InitialiseEditCrewDetails();

                if (CrewDetails != null && CrewDetails.RankLookup != null && CrewDetails.Entity != null)
                {
                    // Preselects the rank from the record's own Designation and RnkId rather than
                    // a lookup search, and passes the crew's DepId to the rank lookup.
                    CrewDetails.RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankDescription = crewDetails.Designation, RankId = CrewDetails.RnkId });
                    CrewDetails.RankLookup.DepartmentId = CrewDetails.Entity.DepId;
                }

                CrewDetails.PropertyChanged += CrewDetails_PropertyChanged;

                // Attached only if the earlier department load produced items.
                if (_departmentList != null && _departmentList.Any())
                    CrewDetails.DepartmentList = _departmentList;
            }
        }

        private void ExternalRaiseCommandChanges()
        {
            RaiseCommandChanges();
        }

        private void CrewDetails_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Cleanup Methods

        /// <summary>
        /// Handlers are removed before the wrapper is cleaned up and nulled, then both lists are
        /// emptied. Nulling _saveCommand means the next SaveCommand access creates a fresh command.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewDetails != null)
            {
                CrewDetails.ExternalRaiseCommand -= ExternalRaiseCommandChanges;
                CrewDetails.PropertyChanged -= CrewDetails_PropertyChanged;
                CrewDetails.Cleanup();
                CrewDetails = null;
            }

            if (NationalityList != null)
            {
                NationalityList.Clear();
                NationalityList = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
        }

        #endregion

        #endregion

    }
}
