/*
 * Backs a crew accident's personal details sub-tab: it loads the stored accident record for the
 * incident given to Refresh, lets the user pick an on-board crew member from a lookup or type the
 * details by hand when the crew is not found, and saves through the detail view model. Refresh
 * resets state, reads the vessel and permissions, then starts GetData without awaiting it; GetData
 * loads the accident detail, then the vessel's crew ranks, then sets enablement and the selected
 * rank, and only then sets _isDataLoaded. Lookup selection callbacks do nothing until that flag is
 * set, so the programmatic selection made while loading never triggers a crew fetch. A user
 * selection runs GetCrewDetail, which copies the server's crew data into AccidentDetails. Every
 * PropertyChanged on the detail refreshes the commands' can-execute state, and a completed save
 * broadcasts a message and reloads the tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using COBDocumentTypeEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.COBDocumentTypeEnum;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.CrewAccident
{
    public class PersonalDetailsSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Vessel taken from the parameter in ExtractParameters; passed to the crew lookup, the
        /// crew detail request, the rank request and the detail view models.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set identifier of the crew picked in the lookup. Save copies it to AccidentDetails.SetId
        /// only when crew-not-found is off; Refresh and ClearCrew reset it to null.
        /// </summary>
        private string _setId;
        /// <summary>
        /// Given by the runtime constructor; CanEditReport requires it, so edit mode cannot be
        /// entered when it is false.
        /// </summary>
        private bool _isVesselInManagement;
        private bool _hasPermissions;
        private bool _isCrewDropDownEnabled;
        private bool _isCrewNamesEnabled;
        private bool _isReadOnlyMode;
        private HazOccCrewAccidentDetailViewModel _accidentDetails;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private bool _isCrewRankTextBoxVisible;
        /// <summary>
        /// Gate for SelectedCrewChanged and GetCrewDetail. It is false from the start of Refresh
        /// until GetData finishes, so lookup changes made while loading neither fetch crew data nor
        /// clear fields.
        /// </summary>
        private bool _isDataLoaded = false;
        /// <summary>
        /// Captured once at construction with the milliseconds dropped: built at 14:05:09.732 it
        /// holds 14:05:09.000 of that day. It does not advance while this view model lives.
        /// </summary>
        private DateTime _maxDateOfBirth = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
            DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        /// <summary>
        /// Filled by GetCrewRanks; SetSelectedRank looks up AccidentDetails.RankId among the
        /// Identifier values of this list.
        /// </summary>
        private List<Lookup> _crewRanks;
        private Lookup _selectedRank;

        #endregion Private Fields

        #region Commands

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _editReportCommand;

        #endregion Commands

        #region Public Properties

        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => HasPermissions, ref _hasPermissions, value); }
        }

        public bool IsCrewDropDownEnabled
        {
            get { return _isCrewDropDownEnabled; }
            set { Set(() => IsCrewDropDownEnabled, ref _isCrewDropDownEnabled, value); }
        }

        public bool IsCrewNamesEnabled
        {
            get { return _isCrewNamesEnabled; }
            set { Set(() => IsCrewNamesEnabled, ref _isCrewNamesEnabled, value); }
        }

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        public HazOccCrewAccidentDetailViewModel AccidentDetails
        {
            get { return _accidentDetails; }
            set { Set(() => AccidentDetails, ref _accidentDetails, value); }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public bool IsCrewRankTextBoxVisible
        {
            get { return _isCrewRankTextBoxVisible; }
            set { Set(() => IsCrewRankTextBoxVisible, ref _isCrewRankTextBoxVisible, value); }
        }

        public DateTime MaxDateOfBirth => _maxDateOfBirth;

        public List<Lookup> CrewRanks
        {
            get
            {
                return _crewRanks;
            }
            set
            {
                Set(() => CrewRanks, ref _crewRanks, value);
            }
        }


        public Lookup SelectedRank
        {
            get
            {
                return _selectedRank;
            }
            set
            {
                // Set returns true only when the value actually changes, so rank data is written
                // to AccidentDetails only on a real change; assigning the same Lookup again does
                // nothing.
                if (Set(() => SelectedRank, ref _selectedRank, value))
                {
                    OnSelectedRankChanged();
                }
            }
        }

        #endregion Public Properties

        #region Commands

        public RelayCommand SaveCommand
        {
            // Each command is built lazily on first read. RaiseCommandChanges skips commands not
            // yet built, and Cleanup drops them so a later read builds fresh ones.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        public RelayCommand EditReportCommand
        {
            get { return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport)); }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Initializes a new PersonalDetailsSubTabViewModel class.
        /// </summary>
        /// <param name="navigationContext">Navigation context to get IOC container</param>
        public PersonalDetailsSubTabViewModel(INavigationContext navigationContext,
            bool isVesselInManagement)
            : base(navigationContext, "DETAILS", isSpecial: true)
        {
            // Starts from the module permission for a fixed security key; ExtractParameters and
            // SetPermissions later recompute it from the incident's state.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4")
                .Permission;

            // The lookup reports each selection to SelectedCrewChanged, which ignores it until
            // _isDataLoaded is true.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);

            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Initializes a new PersonalDetailsSubTabViewModel class.
        /// </summary>
        public PersonalDetailsSubTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "DETAILS", isSpecial: true)
        {
            // Design-time constructor: this body runs only in the designer and fills sample crew
            // data so the view has something to show. At runtime it leaves CrewLookup and
            // AccidentDetails null; Refresh creates the lookup when it is missing.
            if (IsInDesignMode)
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(DefaultNavigationContext.DesignContext(), null, true);
                AccidentDetails =
                    new HazOccCrewAccidentDetailViewModel(
                        new HazOccCrewAccidentDetail()
                        {
                            CrewId = "VGRP00042101",
                            CrewFirstName = "Anna",
                            CrewLastName = "Sample",
                            DateOfBirth = new DateTime(1989, 4, 3),
                            RankId = "VSHP00000002",
                            CrewNotFound = false,
                            Gender = "F",
                            PassportNumber = "4587452",
                            BookNumber = "87846515",
                            Address = "1 SAMPLE STREET, EXAMPLE TOWN",
                            PCN = "0711BTM42101",
                            Nationality = "IND"
                        }, DefaultNavigationContext.DesignContext(), false);
                AccidentDetails.CrewNationality = new List<MarineLookup>
                {
                    new MarineLookup
                    {
                        Identifier = "IND",
                        Description = "India"
                    }
                };
                AccidentDetails.MaritalStatusLookup = new List<MarineLookup>
                {
                    new MarineLookup
                    {
                        Identifier = "GLAS00000001",
                        Description = "Married"
                    }
                };
                AccidentDetails.SelectedMaritalStatus = AccidentDetails.MaritalStatusLookup.FirstOrDefault();
                // RankLookup may be null on the detail view model, so the sample rank is set only
                // when it exists.
                if (AccidentDetails.RankLookup != null)
                {
                    AccidentDetails.RankLookup.SelectedItem =
                           new BaseScrollItem<SearchCrewRankResponse>()
                           {
                               Entity = new SearchCrewRankResponse()
                               {
                                   RankId = "VSHP00000002",
                                   RankDescription = "Master"
                               }
                           };
                }
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                        new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
                        {
                            CrewId = AccidentDetails.CrewId,
                            CrewTempId = AccidentDetails.CrwIdTp,
                            FirstName = AccidentDetails.CrewFirstName,
                            LastName = AccidentDetails.CrewLastName,
                            BirthDate = AccidentDetails.DateOfBirth
                        }, NavigationContext, isReadOnly: false));
                // Written to the field, so no change notification is raised; with CrewNotFound
                // false, UpdateCrewNameEnabilities then enables the crew drop-down and disables
                // the name fields.
                _isReadOnlyMode = false;
                UpdateCrewNameEnabilities();
            }
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// The order of steps matters: _isDataLoaded is cleared first so lookup callbacks during
        /// the reload are ignored; CleanupAccidentDetails detaches handlers from the old detail
        /// before GetData creates a new one; ExtractParameters sets the vessel and permission
        /// before SetPermissions adjusts it and before the lookup receives the vessel id.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            _isDataLoaded = false;
            _setId = null;
            CleanupAccidentDetails();
            ExtractParameters();
            // Every refresh returns to read-only; EditReport toggles it off again.
            IsReadOnlyMode = true;
            SetPermissions();
            if (CrewLookup == null)
            {
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
            }
            CrewLookup.VesselId = _vesselId;
            // The lookup's transaction date is the incident date's day part, e.g. 2021-03-05 17:40
            // becomes 2021-03-05 00:00. Without an incident date the lookup keeps its previous
            // date.
            if (parameter != null && parameter.IncidentDate.HasValue)
            {
                CrewLookup.SelectedTransactionDate = parameter.IncidentDate.Value.Date;
            }

            // Not awaited: Refresh returns while the loads continue, and GetData sets
            // _isDataLoaded when they finish.
            Task completedTask = GetData();
        }

        /// <summary>
        /// The detail's own validation runs first, then the base validation; when AccidentDetails
        /// is null only the base result counts.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (_accidentDetails != null)
            {
                isValid = _accidentDetails.Validate();
            }

            return base.Validate() && isValid;
        }

        #endregion Overrides

        #region Events
        
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            // Before loading completes the callback does nothing. After it, a selection with a
            // non-blank crew id or temp id starts a crew fetch; anything else, including a null
            // selection, clears the crew fields.
            if (_isDataLoaded)
            {
                if (selectedCrew != null && selectedCrew.Entity != null &&
                (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
                {
                    if (AccidentDetails != null)
                    {
                        // The set id is kept only when a detail exists to receive it on Save.
                        _setId = selectedCrew.Entity.SetId;
                    }

                    // Not awaited; GetCrewDetail refreshes the commands itself when it finishes.
                    Task completedTask = GetCrewDetail(selectedCrew.Entity.CrewId, selectedCrew.Entity.CrewTempId);
                }
                else
                {
                    ClearCrew();
                    RaiseCommandChanges();
                }
            }
        }
        
        #endregion Events

        #region Private Methods

        /// <summary>
        /// Get and populate crew details
        /// </summary>
        /// <param name="crewId">Crew Id</param>
        /// <param name="crewTempId">Temp Id</param>
        /// <returns>Task for to determine that the method is complete</returns>
        private async Task GetCrewDetail(string crewId, string crewTempId)
        {
            // Checked again here because Refresh may have cleared the flag since the selection was
            // made. A blank crew id and temp id clears the crew rather than calling the server.
            if (_isDataLoaded)
            {
                if (!string.IsNullOrWhiteSpace(crewId) || !string.IsNullOrWhiteSpace(crewTempId))
                {
                    VesselCrewMember crewMemberDetails = null;
                    // Replaces the current cancellation token, which GetData also uses; GetData
                    // only marks loading complete while its own token is still the current one.
                    ReleaseCurrentCancelationToken();

                    CancellationToken token = CreateCurrentCancelationToken();

                    // The busy count raised here is always lowered in finally, including when the
                    // request is cancelled.
                    AddIsBusy();
                    try
                    {
                        crewMemberDetails =
                            await
                                VMService.DataService.VesselServiceCoreAPI.GetOnboardCrewDetailById(
                                    new GetOnboardCrewDetailByIdRequest()
                                    {
                                        VesselId = _vesselId,
                                        CrewId = crewId,
                                        CrewTempId = crewTempId
                                    }, token);
                    }
                    catch (OperationCanceledException)
                    {
                        /* NOTE: silent catch */
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A null result, from a cancelled request or an unknown crew, goes to
                    // ClearCrew instead of leaving the previous crew's data.
                    if (crewMemberDetails != null && AccidentDetails != null)
                    {
                        AccidentDetails.CrewId = crewMemberDetails.CrewId;
                        AccidentDetails.CrwIdTp = crewMemberDetails.CrwIdTp;
                        // With crew-not-found off, NewCrewId is the permanent id, falling back to
                        // the temp id: CrewId "" and CrwIdTp "T1" give "T1". With crew-not-found
                        // on it is null.
                        AccidentDetails.NewCrewId = !AccidentDetails.CrewNotFound
                            ? (!string.IsNullOrWhiteSpace(crewMemberDetails.CrewId)
                                ? crewMemberDetails.CrewId
                                : crewMemberDetails.CrwIdTp)
                            : null;
                        AccidentDetails.CrewLastName = crewMemberDetails.Surname;
                        AccidentDetails.CrewFirstName = crewMemberDetails.FirstName;
                        AccidentDetails.PCN = crewMemberDetails.PCNNumber;
                        AccidentDetails.Address = crewMemberDetails.Address;
                        AccidentDetails.DateOfBirth = crewMemberDetails.DateOfBirth;
                        AccidentDetails.RankId = crewMemberDetails.RnkId;
                        AccidentDetails.RankDescription = crewMemberDetails.RankDescription;

                        // The rank lookup gets a fresh item built from the response's rank id and
                        // description.
                        if (AccidentDetails.RankLookup != null)
                        {
                            AccidentDetails.RankLookup.SelectedItem =
                                new BaseScrollItem<SearchCrewRankResponse>()
                                {
                                    Entity = new SearchCrewRankResponse()
                                    {
                                        RankId = crewMemberDetails.RnkId,
                                        RankDescription = crewMemberDetails.RankDescription
                                    }
                                };
                        }

                        if (AccidentDetails.CrewNationality != null)
                        {
                            // Nationality is matched on Identifier; when nothing matches, the
                            // selection becomes null.
                            AccidentDetails.SelectedCrewNationality = AccidentDetails.CrewNationality.FirstOrDefault(
                                    x => x.Identifier == crewMemberDetails.NatId);
                        }

                        if (AccidentDetails.GenderList != null)
                        {
                            // Gender matches on either Identifier or Description, so the response
                            // may carry the code or the text.
                            AccidentDetails.SelectedGender = AccidentDetails.GenderList.FirstOrDefault(
                                gender => gender.Identifier == crewMemberDetails.Gender ||
                                          gender.Description == crewMemberDetails.Gender);
                        }

                        if (AccidentDetails.MaritalStatusLookup != null)
                        {
                            AccidentDetails.SelectedMaritalStatus =
                                AccidentDetails.MaritalStatusLookup.FirstOrDefault(
                                    maritalStatus => maritalStatus.Identifier == crewMemberDetails.MaritalStatus);
                        }

                        // Both numbers are cleared before the document search so a previously
                        // selected crew's numbers cannot remain.
                        AccidentDetails.PassportNumber = null;
                        AccidentDetails.BookNumber = null;

                        if (crewMemberDetails.Documents != null &&
                            crewMemberDetails.Documents.Any())
                        {
                            // Crew with a permanent id are matched on DocId with crew document
                            // types; crew with only a temp id are matched on DocTypeId with COB
                            // document types. In both cases the first matching document is used.
                            if (!string.IsNullOrWhiteSpace(AccidentDetails.CrewId))
                            {
                                VesselCrewDocDetail passportNumber = crewMemberDetails.Documents.FirstOrDefault(
                                doc => doc.DocId == EnumsHelper.GetKeyValue(CrewDocumentType.PassportNumber));
                                // If a document is missing, the field stays empty, because it was
                                // cleared above and only a match fills it.
                                if (passportNumber != null)
                                {
                                    AccidentDetails.PassportNumber = passportNumber.Number;
                                }

                                VesselCrewDocDetail seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(
                                    doc => doc.DocId == EnumsHelper.GetKeyValue(CrewDocumentType.SeamansBookNumber));
                                if (seamanBookNumber != null)
                                {
                                    AccidentDetails.BookNumber = seamanBookNumber.Number;
                                }
                            }
                            else if (!string.IsNullOrWhiteSpace(AccidentDetails.CrwIdTp))
                            {
                                VesselCrewDocDetail passportNumber = crewMemberDetails.Documents.FirstOrDefault(
                                doc =>
                                    doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.DocTypeVGRP00000000));
                                if (passportNumber != null)
                                {
                                    AccidentDetails.PassportNumber = passportNumber.Number;
                                }

                                VesselCrewDocDetail seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(
                                    doc =>
                                        doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.DocTypeVGRP00000001));
                                if (seamanBookNumber != null)
                                {
                                    AccidentDetails.BookNumber = seamanBookNumber.Number;
                                }
                            }
                        }
                    }
                    else
                    {
                        ClearCrew();
                    }
                }
                else
                {
                    ClearCrew();
                }
            }
            // Runs on every path, even when loading is not complete, so Save, Cancel and Edit
            // states stay current.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Set permission for Personal details page
        /// </summary>
        private void SetPermissions()
        {
            // Can only narrow the permission: a closed incident sets it to false; otherwise the
            // value from ExtractParameters stands. Nothing changes when the parameter or
            // IncidentCommon is null.
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        /// <summary>
        /// Update the fields enabilities when the crew not found goes up
        /// </summary>
        private void OnCrewNotFoundChanged()
        {
            // Turning crew-not-found on empties the lookup selection. In both directions ClearCrew
            // then wipes the crew fields, so toggling the flag always discards the entered or
            // fetched crew data.
            if (AccidentDetails != null && AccidentDetails.CrewNotFound)
            {
                if (CrewLookup != null)
                {
                    CrewLookup.SelectedItem = null;
                }
            }

            ClearCrew();
            UpdateCrewNameEnabilities();
            UpdateCrewRankVisibility();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetch the accident details
        /// and the crew ranks of the vessel
        /// </summary>
        /// <returns>Task for to determine that the method is complete</returns>
        private async Task GetData()
        {
            // The steps run in sequence because SetSelectedRank needs both the loaded
            // AccidentDetails.RankId and the fetched CrewRanks.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            await GetAccidentDetails(token);

            await GetCrewRanks(token);

            // Enablement and visibility are recomputed from the new detail's CrewNotFound and the
            // read-only mode that Refresh set.
            UpdateCrewNameEnabilities();
            UpdateCrewRankVisibility();
            SetSelectedRank();
            // From here on, lookup changes made by the user trigger crew fetches. If a newer
            // Refresh has taken another token, the awaits still finish but the flag is left to
            // that load.
            if (token == GetCurrentCancellationToken())
            {
                _isDataLoaded = true;
            }
        }

        /// <summary>
        /// Extract parameters from view model
        /// </summary>
        private void ExtractParameters()
        {
            if (Parameter != null)
            {
                _vesselId = Parameter.VesselId;
                // Requires the security key, a present IncidentCommon, and an incident that is
                // open or marked as a safety observation. Traced with a closed incident and
                // IsSafeObs true: this gives true, then SetPermissions sets it to false because
                // IsClosed is true.
                HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission && Parameter.IncidentCommon != null && (!Parameter.IncidentCommon.IsClosed || Parameter.IncidentCommon.IsSafeObs);
            }
        }

        /// <summary>
        /// Toggle Edit mode
        /// </summary>
        private void EditReport()
        {
            // The mode toggles only with permission; the enablement, visibility and command
            // refresh run either way.
            if (_hasPermissions) IsReadOnlyMode = !IsReadOnlyMode;
            UpdateCrewNameEnabilities();
            UpdateCrewRankVisibility();
            RaiseCommandChanges();
        }

        private void UpdateCrewNameEnabilities()
        {
            // The drop-down and the manual name fields are exclusive: both are disabled in
            // read-only mode, and when editing, CrewNotFound picks the manual fields. Nothing
            // changes while AccidentDetails is null.
            if (_accidentDetails != null)
            {
                IsCrewDropDownEnabled = !_isReadOnlyMode && !AccidentDetails.CrewNotFound;
                IsCrewNamesEnabled = !_isReadOnlyMode && AccidentDetails.CrewNotFound;
            }
        }

        private void UpdateCrewRankVisibility()
        {
            // The rank text box is shown only for manual crew entry and is hidden when there is no
            // detail.
            IsCrewRankTextBoxVisible = _accidentDetails != null ? _accidentDetails.CrewNotFound : false;
        }

        #endregion Private Methods

        #region Command Methods

        private bool CanEditReport()
        {
            // Editing is offered only for a vessel in management and only while read-only, so the
            // command disables itself once edit mode is on.
            return _isVesselInManagement && IsReadOnlyMode;
        }

        private bool CanSave()
        {
            // Save and Cancel depend on IsDirty; AccidentDetails_PropertyChanged refreshes them on
            // each change of the detail.
            return AccidentDetails != null && AccidentDetails.IsDirty;
        }

        private void Save()
        {
            // The set id is attached only for crew chosen from the lookup; manual entry, or a
            // lookup entry without a set id, saves a null set id.
            if (Validate())
            {
                if (AccidentDetails != null && !AccidentDetails.CrewNotFound && !string.IsNullOrWhiteSpace(_setId))
                {
                    AccidentDetails.SetId = _setId;
                }
                else
                {
                    AccidentDetails.SetId = null;
                }

                // Not awaited; the reload after saving comes from the detail's SaveExecuted event,
                // not from here.
                Task completedTask = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            // The busy count is lowered in finally even when the save is cancelled.
            AddIsBusy();

            try
            {
                await AccidentDetails.Save();
            }
            catch (OperationCanceledException)
            {
                /* NOTE: silent catch */
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void Cancel()
        {
            // Cancel discards unsaved edits by reloading everything from the server with the same
            // parameter.
            Refresh(Parameter);
        }
        public bool CanCancel()
        {
            // Same condition as CanSave, so Cancel is available exactly when there is something to
            // save.
            return AccidentDetails != null && AccidentDetails.IsDirty;
        }

        #endregion Command Methods

        #region Private Methods

        /// <summary>
        /// Get and populate accident details
        /// </summary>
        /// <param name="token">Cancelation Token</param>
        /// <returns>Task to determine that the method is complete</returns>
        private async Task GetAccidentDetails(CancellationToken token)
        {
            // No request is made when the parameter or its identifier is blank; a cancelled or
            // empty request leaves accidentDetail null, which yields a new empty detail for the
            // vessel.
            AddIsBusy();

            HazOccCrewAccidentDetail accidentDetail = null;

            try
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    accidentDetail =
                    await VMService.DataService.VesselHazoccService.GetCrewAccidentDetail(Parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
                /* NOTE: silent catch */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (accidentDetail != null)
            {
                // CrewNotFoundChanged is wired so toggling the flag on the detail calls
                // OnCrewNotFoundChanged here.
                AccidentDetails =
                    new HazOccCrewAccidentDetailViewModel(accidentDetail, _vesselId, NavigationContext, isPreview: false)
                    {
                        CrewNotFoundChanged = OnCrewNotFoundChanged
                    };
            }
            else
            {
                AccidentDetails =
                    new HazOccCrewAccidentDetailViewModel(_vesselId, NavigationContext, isPreview: false)
                    {
                        CrewNotFoundChanged = OnCrewNotFoundChanged
                    };
            }

            if (CrewLookup != null && AccidentDetails != null)
            {
                // The lookup is cleared, then given an entry built from the stored record when it
                // has a crew or temp id and crew-not-found is off, so the stored crew shows
                // without a fetch; _isDataLoaded is still false here, so the resulting callback is
                // ignored.
                CrewLookup.SelectedItem = null;
                if ((!string.IsNullOrWhiteSpace(AccidentDetails.CrewId) ||
                     !string.IsNullOrWhiteSpace(AccidentDetails.CrwIdTp)) &&
                    !AccidentDetails.CrewNotFound)
                {
                    CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                        new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
                        {
                            CrewId = AccidentDetails.CrewId,
                            CrewTempId = AccidentDetails.CrwIdTp,
                            FirstName = AccidentDetails.CrewFirstName,
                            LastName = AccidentDetails.CrewLastName,
                            BirthDate = AccidentDetails.DateOfBirth
                        }, NavigationContext, isReadOnly: false));
                }
            }
            if (AccidentDetails != null)
            {
                // Same rule as in GetCrewDetail: permanent id, else temp id, or null when the crew
                // was not found.
                AccidentDetails.NewCrewId = !AccidentDetails.CrewNotFound
                    ? (!string.IsNullOrWhiteSpace(AccidentDetails.CrewId)
                        ? AccidentDetails.CrewId
                        : AccidentDetails.CrwIdTp)
                    : null;
            }
            AccidentDetails.SetStartMarkDirty();
            // The handlers are attached after the initial writes above, so those writes do not
            // trigger command refreshes through them; CleanupAccidentDetails removes both.
            AccidentDetails.SaveExecuted += SaveExecuted;
            AccidentDetails.PropertyChanged += AccidentDetails_PropertyChanged;
        }

        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Other listeners are notified under the "RefreshEventDetails" token, then this tab
            // reloads from the server.
            Messenger.Default.Send(true, "RefreshEventDetails");
            Refresh(Parameter);
        }

        private void RaiseCommandChanges()
        {
            // Each command may still be null because commands are created on first read.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_editReportCommand != null)
            {
                _editReportCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        private void ClearCrew()
        {
            // Resets the chosen set id and every crew field on the detail, including the rank
            // lookup selection; CrewNotFound itself is left as it is.
            _setId = null;
            if (AccidentDetails != null)
            {
                AccidentDetails.CrewId = null;
                AccidentDetails.CrwIdTp = null;
                AccidentDetails.NewCrewId = null;
                AccidentDetails.RankId = null;
                AccidentDetails.SetId = null;
                AccidentDetails.RankDescription = null;
                if (AccidentDetails.RankLookup != null)
                {
                    AccidentDetails.RankLookup.SelectedItem = null;
                }
                AccidentDetails.CrewLastName = null;
                AccidentDetails.CrewFirstName = null;
                AccidentDetails.SelectedCrewNationality = null;
                AccidentDetails.SelectedGender = null;
                AccidentDetails.PCN = null;
                AccidentDetails.PassportNumber = null;
                AccidentDetails.Address = null;
                AccidentDetails.DateOfBirth = null;
                AccidentDetails.SelectedMaritalStatus = null;
                AccidentDetails.BookNumber = null;
            }
        }

        private void AccidentDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change on the detail can change IsDirty, which Save and Cancel depend on.
            RaiseCommandChanges();
        }

        private async Task GetCrewRanks(CancellationToken token)
        {
            try
            {
                // Skipped when there is no vessel id, leaving the previous CrewRanks in place; a
                // cancelled request is swallowed the same way.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    CrewRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                /* NOTE: silent catch */
            }
        }

        private void SetSelectedRank()
        {
            // Picks the rank whose Identifier equals AccidentDetails.RankId, or null when there is
            // none. If a previous rank was selected and the new RankId is not in the list, the
            // change to null clears RankId and RankDescription on the detail through
            // OnSelectedRankChanged.
            SelectedRank = AccidentDetails != null && !string.IsNullOrWhiteSpace(AccidentDetails.RankId)
                && CrewRanks != null && CrewRanks.Any(rank => rank.Identifier == AccidentDetails.RankId)
                ? CrewRanks.FirstOrDefault(rank => rank.Identifier == AccidentDetails.RankId)
                : null;
        }

        private void OnSelectedRankChanged()
        {
            if (AccidentDetails != null)
            {
                // A null selection clears both the rank id and the description on the detail.
                AccidentDetails.RankId = _selectedRank != null ? _selectedRank.Identifier : null;
                AccidentDetails.RankDescription = _selectedRank != null ? _selectedRank.Description : null;
            }
        }


        #endregion Private Methods

        #region IDisposable implementation

        public override void Cleanup()
        {
            // The detail is detached and cleaned up, the lookup is cleaned up and dropped (Refresh
            // recreates it when needed), and the commands are released before the base cleanup.
            CleanupAccidentDetails();
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }

            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;
            base.Cleanup();
        }

        private void CleanupAccidentDetails()
        {
            if (_accidentDetails != null)
            {
                // Unsubscribing before cleanup means the old detail's save and property events no
                // longer reach this view model; the field is cleared directly, so no property
                // change is raised.
                _accidentDetails.SaveExecuted -= SaveExecuted;
                _accidentDetails.PropertyChanged -= AccidentDetails_PropertyChanged;
                _accidentDetails.Cleanup();
                _accidentDetails = null;
            }
        }

        #endregion IDisposable implementation
    }
}
