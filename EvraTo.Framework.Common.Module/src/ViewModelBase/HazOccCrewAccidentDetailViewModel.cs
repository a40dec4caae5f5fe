/*
 * Wraps a crew accident record of a hazardous-occurrence report for editing. Each public entity
 * property reads and writes the wrapped entity, marks the record dirty only when the value really
 * changes, and raises change notification whenever an entity exists. Construction does four things
 * in order: it seeds the reported-date mirror and the rank picker, registers validation rules,
 * builds the fixed gender list, and then starts nationality, marital status and injury lookups in
 * the background. When each lookup arrives, it preselects the entry whose Identifier matches the
 * code stored on the entity. The CrewNotFound flag decides which fields validation requires;
 * saving hands the entity to the hazardous-occurrence data service.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccCrewAccidentDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper
        <EvraTo.Contracts.Custom.HazardousOccurrences.HazOccCrewAccidentDetail>
    {
        #region Private Member
        /// <summary>
        /// Confirmation texts kept for the create outcome and the save outcome.
        /// </summary>
        private string _createdMessage = "Crew passenger details created successfully.";
        private string _savedMessage = "Crew passenger details saved successfully.";
        /// <summary>
        /// Public callback that RaiseCrewNotFoundChanged invokes. It is a plain delegate field, so
        /// assigning it replaces any earlier handler, and Cleanup sets it to null.
        /// </summary>
        public Action CrewNotFoundChanged;
        /// <summary>
        /// Vessel key given by the vessel-aware constructors. It is separate from the VesselId
        /// property, which reads the entity instead.
        /// </summary>
        private string _vesselId;
        private RankLookupControlViewModel _rankLookup;
        private List<MarineLookup> _crewNationality;
        private MarineLookup _selectedCrewNationality;
        private List<Lookup> _genderList;
        private Lookup _selectedGender;
        private List<MarineLookup> _maritalStatusLookup;
        private MarineLookup _selectedMaritalStatus;
        private List<Lookup> _injuryTypeLookup;
        private Lookup _selectedInjuryType;
        /// <summary>
        /// Editable mirror of ReportedDate, bound through NullReportDate. It is copied from the
        /// entity once at initialisation and flows back only through OnNullReportDateChanged.
        /// </summary>
        private DateTime? _nullReportDate;
        private List<Lookup> _bodyAreasLookup;
        private Lookup _selectedBodyAreas;
        /// <summary>
        /// When true, the NullReportDate validation rule requires a reported date; when false an
        /// empty one passes.
        /// </summary>
        private bool _isCrewIllness;
        /// <summary>
        /// Crew key entered when the crew member is found. It lives on the view model only and is
        /// not written to the entity here.
        /// </summary>
        private string _newCrewId;
        #endregion

        #region Protected/Overridables
        /// <summary>
        /// Forwards the wrapped entity and the cancellation token to the data service and returns
        /// its UpdateResponse unchanged. The second argument is the constant false, so every save
        /// made through this view model makes the call the same way.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Contracts.Custom.HazardousOccurrences.HazOccCrewAccidentDetail>> ExecuteSave(EvraTo.Contracts.Custom.HazardousOccurrences.HazOccCrewAccidentDetail entity, CancellationToken token)
        {
            var result = await VMService.DataService.VesselHazoccService.SaveCrewAccidentDetail(entity, false, token);
            return result;
        }
        #endregion
        #region Methods
        #region Rank Related
        /// <summary>
        /// Selection callback handed to the rank picker in OnInitialised. A selection that carries
        /// an entity copies its id and description onto the record. A null item, or an item without
        /// an entity, sets both to null, which makes the rank rule fail while CrewNotFound is true.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                RankId = selectedItem.Entity.RankId;
                RankDescription = selectedItem.Entity.RankDescription;
            }
            else
            {
                RankId = null;
                RankDescription = null;
            }
        }
        /// <summary>
        /// Builds the two-entry gender list once, then preselects the entry whose Identifier equals
        /// the entity's Gender. For example, Gender "F" selects Female, while a blank or unmatched
        /// code such as "X" leaves SelectedGender as it was.
        /// </summary>
        private void GetGenderList()
        {
            if (GenderList == null)
            {
                GenderList = new List<Lookup>
                {
                   new Lookup{ Description = "Male",Identifier = "M"},
                   new Lookup{ Description = "Female",Identifier = "F"}
                };
            }
            if (!string.IsNullOrWhiteSpace(Gender) && GenderList.Any(gender => gender.Identifier == Gender))
            {
                // Any has already proved a match exists, so FirstOrDefault cannot return null
                // here.
                _selectedGender = GenderList.FirstOrDefault(gender => gender.Identifier == Gender);
                RaisePropertyChanged(() => SelectedGender);
            }
        }
        #endregion
        #region Lookups

        /// <summary>
        /// Releases the previous token, then creates one fresh token shared by all three lookups,
        /// which run concurrently. Body areas arrive through GetInjuryLookups, which fetches both
        /// injury codes in one request.
        /// </summary>
        private async Task StartAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // WhenAll waits for all three tasks even if one fails, and awaiting it then rethrows
            // the first non-cancellation failure to the caller's error handling.
            await Task.WhenAll(
                GetCrewNationality(token),
                GetMaritalStatusData(token),
                GetInjuryLookups(token));
        }
        /// <summary>
        /// Loads body-area codes on their own by sending the BodyAreasAffected key to the stat-code
        /// service. The busy count is raised before the call and lowered in finally, so it stays
        /// balanced on any outcome. A cancellation is swallowed and leaves BodyAreasLookup as it
        /// was.
        /// </summary>
        private async Task GetBodyAreasLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // EnumsHelper turns the enum member into its key string before it is sent.
                var stats = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue<HazOccStatCodes>(HazOccStatCodes.BodyAreasAffected), token);

                BodyAreasLookup = stats;
            }
            catch (OperationCanceledException)
            {
                // do nothing it is expected
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Fetches injury types and body areas in a single request keyed by both stat codes. On
        /// cancellation stats stays null. Other exceptions pass through, after finally has restored
        /// the busy count.
        /// </summary>
        private async Task GetInjuryLookups(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> stats = null;
            List<HazOccStatCodes> hazOccCode = new List<HazOccStatCodes>
            {
                HazOccStatCodes.TypesOfInjury,
                HazOccStatCodes.BodyAreasAffected
            };
            try
            {
                stats = await VMService.DataService.VesselHazoccService.GetHazOccStatLookup(hazOccCode, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing it is expected
            }
            finally
            {
                RemoveIsBusy();
            }

            // Because this call sits outside the try, it also runs after a cancellation, with
            // stats null, so selection is attempted against whatever lists are already held.
            SetInjuryLookups(stats);
        }
        /// <summary>
        /// Splits the combined result by LookupCode into the two lists, then preselects the entries
        /// whose Identifier matches the entity's InjuryTypeId and BodyAreaAffected. A null or empty
        /// result keeps the existing lists. For example, three TypesOfInjury rows and five
        /// BodyAreasAffected rows yield lists of three and five.
        /// </summary>
        private void SetInjuryLookups(List<Lookup> stats)
        {
            if (stats != null && stats.Any())
            {
                InjuryTypeLookup = stats.Where(stat => stat.LookupCode == EnumsHelper.GetKeyValue<HazOccStatCodes>(HazOccStatCodes.TypesOfInjury)).ToList();
                BodyAreasLookup = stats.Where(stat => stat.LookupCode == EnumsHelper.GetKeyValue<HazOccStatCodes>(HazOccStatCodes.BodyAreasAffected)).ToList();
            }

            // A code with no matching entry leaves the previous selection in place; if that
            // selection is null, the required-field rule reports it.
            if (_injuryTypeLookup != null && _injuryTypeLookup.Any(injury => injury.Identifier == InjuryTypeId))
            {
                _selectedInjuryType = _injuryTypeLookup.FirstOrDefault(injury => injury.Identifier == InjuryTypeId);
                RaisePropertyChanged(() => SelectedInjuryType);
            }
            if (_bodyAreasLookup != null && _bodyAreasLookup.Any(area => area.Identifier == BodyAreaAffected))
            {
                _selectedBodyAreas = _bodyAreasLookup.FirstOrDefault(area => area.Identifier == BodyAreaAffected);
                RaisePropertyChanged(() => SelectedBodyAreas);
            }
        }
        /// <summary>
        /// Loads the nationality list, then preselects the entry whose Identifier equals the
        /// entity's Nationality. A cancelled load or an unmatched code leaves the selection
        /// unchanged.
        /// </summary>
        private async Task GetCrewNationality(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                CrewNationality = await VMService.DataService.CrewOnboardAPI.GetNationalities(token);
            }
            catch (OperationCanceledException)
            {
                // do nothing it is expected
            }
            finally
            {
                RemoveIsBusy();
            }
            // The selection is written to the backing field and the notification is raised by
            // hand, the same way the other lookups select.
            if (CrewNationality != null && CrewNationality.Any(x => x.Identifier == Nationality))
            {
                _selectedCrewNationality = CrewNationality.FirstOrDefault(x => x.Identifier == Nationality);
                RaisePropertyChanged(() => SelectedCrewNationality);
            }
        }
        /// <summary>
        /// Same pattern as nationality: load the marital status list, then select the entry
        /// matching the entity's MaritalStatus code.
        /// </summary>
        private async Task GetMaritalStatusData(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                MaritalStatusLookup = await VMService.DataService.CrewOnboardAPI.GetCrewMartialStatus(token);
            }
            catch (OperationCanceledException)
            {
                // do nothing it is expected
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_maritalStatusLookup != null && _maritalStatusLookup.Any(status => status.Identifier == MaritalStatus))
            {
                _selectedMaritalStatus = _maritalStatusLookup.FirstOrDefault(status => status.Identifier == MaritalStatus);
                RaisePropertyChanged(() => SelectedMaritalStatus);
            }
        }
        #endregion

        /// <summary>
        /// Registers one rule per bound property; each rule returns an error text, or an empty
        /// string for no error. CrewNotFound splits the rules: when true, date of birth, first
        /// name, last name and rank are required; when false, only NewCrewId is. Example: with
        /// CrewNotFound true and CrewLastName "  ", the rule gives "Last name cannot be blank.",
        /// and an empty NewCrewId passes.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => DateOfBirth, () =>
            {
                if (!DateOfBirth.HasValue && CrewNotFound)
                {
                    return "Date of birth cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => CrewFirstName, () =>
            {
                return (string.IsNullOrWhiteSpace(CrewFirstName) && CrewNotFound)
                ? "First name cannot be blank."
                : string.Empty;
            });
            AddPropertyValidation(() => CrewLastName, () =>
            {
                return (string.IsNullOrWhiteSpace(CrewLastName) && CrewNotFound)
                ? "Last name cannot be blank."
                : string.Empty;
            });
            AddPropertyValidation(() => RankDescription, () =>
            {
                return (string.IsNullOrWhiteSpace(RankDescription) && CrewNotFound)
                ? "Rank cannot be blank."
                : string.Empty;
            });
            // This condition is the inverse of the four rules above: the crew key is required only
            // when the crew member was found.
            AddPropertyValidation(() => NewCrewId, () =>
            {
                return (string.IsNullOrWhiteSpace(NewCrewId) && !CrewNotFound)
                ? "Crew cannot be blank"
                : string.Empty;
            });
            // Body area and injury type are required whatever CrewNotFound holds.
            AddPropertyValidation(() => SelectedBodyAreas, () =>
            {
                return SelectedBodyAreas == null
                ? "Body area affected cannot be blank."
                : string.Empty;
            });
            AddPropertyValidation(() => SelectedInjuryType, () =>
            {
                return SelectedInjuryType == null
                ? "Nature of Injury cannot be blank."
                : string.Empty;
            });
            // Checked only while _isCrewIllness is true.
            AddPropertyValidation(() => NullReportDate, () =>
            {
                return _isCrewIllness && !NullReportDate.HasValue
                ? "Reported date cannnot be blank."
                : string.Empty;
            });
        }
        /// <summary>
        /// Pushes the edited mirror date into the entity's ReportedDate. Clearing the mirror leaves
        /// ReportedDate as it was, because a null value is skipped.
        /// </summary>
        private void OnNullReportDateChanged()
        {
            if (_nullReportDate.HasValue)
            {
                ReportedDate = new DateTime?(_nullReportDate.Value);
            }
        }
        /// <summary>
        /// Invokes the external callback if one is attached; with none attached, nothing happens.
        /// </summary>
        private void RaiseCrewNotFoundChanged()
        {
            if (CrewNotFoundChanged != null)
            {
                CrewNotFoundChanged();
            }
        }

        /// <summary>
        /// Releases the rank picker, empties and drops each lookup list, clears every selection and
        /// the CrewNotFound callback, and then lets the base class finish. The list and picker
        /// steps are null-guarded, so they tolerate a second call.
        /// </summary>
        public override void Cleanup()
        {
            if (_rankLookup != null)
            {
                // The picker is cleaned up before its reference is dropped, so it can release what
                // it holds.
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            if (_crewNationality != null)
            {

                _crewNationality.Clear();
                _crewNationality = null;
            }
            if (_genderList != null)
            {
                _genderList.Clear();
                _genderList = null;
            }
            if (_injuryTypeLookup != null)
            {
                _injuryTypeLookup.Clear();
                _injuryTypeLookup = null;
            }
            if (_bodyAreasLookup != null)
            {
                _bodyAreasLookup.Clear();
                _bodyAreasLookup = null;
            }
            if (_maritalStatusLookup != null)
            {
                _maritalStatusLookup.Clear();
                _maritalStatusLookup = null;
            }
            _selectedCrewNationality = null;
            _selectedGender = null;
            _selectedBodyAreas = null;
            _selectedInjuryType = null;
            _selectedMaritalStatus = null;
            // Dropping the callback removes this view model's reference to whatever handler was
            // attached.
            CrewNotFoundChanged = null;
            base.Cleanup();
        }


        #endregion
        #region Properties
        #region Friendal Property
        /// <summary>
        /// Every entity property below follows this pattern. Without an entity, reads return null,
        /// false or an empty date, and writes are ignored. With an entity, a real change marks the
        /// record dirty, and notification is raised even when the value is equal. This property
        /// reads the entity, not the _vesselId field.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string ImrId
        {
            get { return this.Entity != null ? this.Entity.ImrId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrId, value))
                    {
                        this.Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrId);
                }
            }
        }
        public string IdaId
        {
            get { return this.Entity != null ? this.Entity.IdaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IdaId, value))
                    {
                        this.Entity.IdaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IdaId);
                }
            }
        }
        public string MedicalManagerId
        {
            get { return this.Entity != null ? this.Entity.MedicalManagerId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MedicalManagerId, value))
                    {
                        this.Entity.MedicalManagerId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MedicalManagerId);
                }
            }
        }
        /// <summary>
        /// Crew key stored on the entity; NewCrewId is a separate value and is not copied into it
        /// by this class.
        /// </summary>
        public string CrewId
        {
            get { return this.Entity != null ? this.Entity.CrewId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        public string CrewFirstName
        {
            get { return this.Entity != null ? this.Entity.CrewFirstName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }
        public string CrewLastName
        {
            get { return this.Entity != null ? this.Entity.CrewLastName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }
        /// <summary>
        /// Written by OnSelectedRankChanged together with RankDescription, and read in
        /// OnInitialised to seed the rank picker.
        /// </summary>
        public string RankId
        {
            get { return this.Entity != null ? this.Entity.RankId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        /// <summary>
        /// The value the rank rule checks; that rule reports an error only while CrewNotFound is
        /// true.
        /// </summary>
        public string RankDescription
        {
            get { return this.Entity != null ? this.Entity.RankDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }
        /// <summary>
        /// Without an entity this returns an empty nullable, which the date-of-birth rule treats as
        /// blank.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get { return this.Entity != null ? this.Entity.DateOfBirth : new DateTime?(); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DateOfBirth, value))
                    {
                        this.Entity.DateOfBirth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DateOfBirth);
                }
            }
        }
        /// <summary>
        /// Unlike the other properties, a real change here also calls the OnCrewNotFoundChanged
        /// hook, after the dirty mark and before notification. Setting the same value skips the
        /// hook but still notifies. Five validation rules depend on this flag.
        /// </summary>
        public bool CrewNotFound
        {
            get { return this.Entity != null ? this.Entity.CrewNotFound : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewNotFound, value))
                    {
                        this.Entity.CrewNotFound = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewNotFoundChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewNotFound);
                }
            }
        }
        /// <summary>
        /// Matched against the nationality list's Identifier when that list loads. The
        /// SelectedCrewNationality setter does not write back here.
        /// </summary>
        public string Nationality
        {
            get { return this.Entity != null ? this.Entity.Nationality : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Nationality, value))
                    {
                        this.Entity.Nationality = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Nationality);
                }
            }
        }
        public string PassportNumber
        {
            get { return this.Entity != null ? this.Entity.PassportNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PassportNumber, value))
                    {
                        this.Entity.PassportNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PassportNumber);
                }
            }
        }
        /// <summary>
        /// Matched against MaritalStatusLookup's Identifier after that list loads.
        /// </summary>
        public string MaritalStatus
        {
            get { return this.Entity != null ? this.Entity.MaritalStatus : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MaritalStatus, value))
                    {
                        this.Entity.MaritalStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MaritalStatus);
                }
            }
        }
        /// <summary>
        /// Matched against the GenderList identifiers "M" and "F" in GetGenderList.
        /// </summary>
        public string Gender
        {
            get { return this.Entity != null ? this.Entity.Gender : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Gender, value))
                    {
                        this.Entity.Gender = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Gender);
                }
            }
        }
        public string PCN
        {
            get { return this.Entity != null ? this.Entity.PCN : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PCN, value))
                    {
                        this.Entity.PCN = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PCN);
                }
            }
        }
        public string Address
        {
            get { return this.Entity != null ? this.Entity.Address : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Address, value))
                    {
                        this.Entity.Address = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Address);
                }
            }
        }
        public string BookNumber
        {
            get { return this.Entity != null ? this.Entity.BookNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BookNumber, value))
                    {
                        this.Entity.BookNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BookNumber);
                }
            }
        }
        /// <summary>
        /// Matched against the InjuryTypeLookup Identifier in SetInjuryLookups.
        /// </summary>
        public string InjuryTypeId
        {
            get { return this.Entity != null ? this.Entity.InjuryTypeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InjuryTypeId, value))
                    {
                        this.Entity.InjuryTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InjuryTypeId);
                }
            }
        }
        /// <summary>
        /// Matched against the BodyAreasLookup Identifier in SetInjuryLookups.
        /// </summary>
        public string BodyAreaAffected
        {
            get { return this.Entity != null ? this.Entity.BodyAreaAffected : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BodyAreaAffected, value))
                    {
                        this.Entity.BodyAreaAffected = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BodyAreaAffected);
                }
            }
        }
        public string CompressionBoardCode
        {
            get { return this.Entity != null ? this.Entity.CompressionBoardCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompressionBoardCode, value))
                    {
                        this.Entity.CompressionBoardCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompressionBoardCode);
                }
            }
        }
        public DateTime? EngagementDate
        {
            get { return this.Entity != null ? this.Entity.EngagementDate : new DateTime?(); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EngagementDate, value))
                    {
                        this.Entity.EngagementDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EngagementDate);
                }
            }
        }
        /// <summary>
        /// Read once into the NullReportDate mirror at initialisation, and written back from it by
        /// OnNullReportDateChanged. Setting it directly does not refresh the mirror.
        /// </summary>
        public DateTime? ReportedDate
        {
            get { return this.Entity != null ? this.Entity.ReportedDate : new DateTime?(); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportedDate, value))
                    {
                        this.Entity.ReportedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportedDate);
                }
            }
        }
        public DateTime? OccurenceDate
        {
            get { return this.Entity != null ? this.Entity.OccurenceDate : new DateTime?(); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OccurenceDate, value))
                    {
                        this.Entity.OccurenceDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OccurenceDate);
                }
            }
        }
        public string ClassificationId
        {
            get { return this.Entity != null ? this.Entity.ClassificationId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClassificationId, value))
                    {
                        this.Entity.ClassificationId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClassificationId);
                }
            }
        }
        public string ParentReportId
        {
            get { return this.Entity != null ? this.Entity.ParentReportId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentReportId, value))
                    {
                        this.Entity.ParentReportId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentReportId);
                }
            }
        }
        public string CrwIdTp
        {
            get { return this.Entity != null ? this.Entity.CrwIdTp : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrwIdTp, value))
                    {
                        this.Entity.CrwIdTp = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrwIdTp);
                }
            }
        }
        public string IdpId
        {
            get { return this.Entity != null ? this.Entity.IdpId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IdpId, value))
                    {
                        this.Entity.IdpId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IdpId);
                }
            }
        }
        public string SetId
        {
            get { return this.Entity != null ? this.Entity.SetId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SetId);
                }
            }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity. It differs from the next constructor only in the entity passed
        /// and the third base argument.
        /// </summary>
        public HazOccCrewAccidentDetailViewModel(EvraTo.Contracts.Custom.HazardousOccurrences.HazOccCrewAccidentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the entity, because initialisation
            // reads ReportedDate and RankId from it.
            OnInitialised();
        }
        /// <summary>
        /// Wraps a freshly created empty entity, so OnInitialised finds no stored codes to
        /// preselect.
        /// </summary>
        public HazOccCrewAccidentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HazOccCrewAccidentDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing record of the given vessel.
        /// </summary>
        public HazOccCrewAccidentDetailViewModel(HazOccCrewAccidentDetail entity, string vesselId, INavigationContext context, bool isPreview = false, bool isStartMarkingDirty = true)
            : this(entity, context, isStartMarkingDirty)
        {
            // Assigned after the chained constructor returns, so OnInitialised and the lookups it
            // starts run while _vesselId is still null and IsPreview still false.
            _vesselId = vesselId;
            IsPreview = isPreview;
        }

        /// <summary>
        /// Creates a new, empty record for entry on the given vessel.
        /// </summary>
        public HazOccCrewAccidentDetailViewModel(string vesselId, INavigationContext context, bool isPreview = false, bool isStartMarkingDirty = true)
            : this(context, isStartMarkingDirty)
        {
            // As above, these are set only after initialisation has already started the lookups.
            _vesselId = vesselId;
            IsPreview = isPreview;
        }

        /// <summary>
        /// Whether the record is only shown, not entered; given by the creator.
        /// </summary>
        public bool IsPreview { get; }
        /// <summary>
        /// Runs these steps in order: take the mirror date from the entity, build the rank picker
        /// and seed it from the stored rank, register validation rules, and build the gender list
        /// synchronously. Only then are the background lookups started.
        /// </summary>
        private void OnInitialised()
        {
            // Copied before anything binds, so the mirror starts equal to the stored date.
            _nullReportDate = ReportedDate;
            RaisePropertyChanged(() => NullReportDate);
            // The picker receives OnSelectedRankChanged as its selection callback.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            // Seeds the picker with the stored rank, so it shows the current value without a
            // search. With no RankId, the picker starts empty.
            if (!string.IsNullOrWhiteSpace(RankId) && !string.IsNullOrWhiteSpace(RankId))
            {
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>
                {
                    Entity = new SearchCrewRankResponse
                    {
                        RankId = this.RankId,
                        RankDescription = !string.IsNullOrWhiteSpace(RankId)
                           ? RankDescription
                           : null
                    }
                };
            }
            CreateValidations();
            GetGenderList();
            // Constructors cannot await, so the lookups load in the background. Each lookup
            // selects its own entry when it arrives, and that may happen after the view is already
            // shown.
            // A failure of the load goes to the error handler (none at design time) rather than
            // being lost.
            StartAsync().FireAndForgetSafeAsync(VMService?.ErrorHandlingService);
        }
        #endregion
        /// <summary>
        /// Partial hook called by the CrewNotFound setter on a real change. Without an implementing
        /// declaration, the call has no effect.
        /// </summary>
        partial void OnCrewNotFoundChanged();

        /// <summary>
        /// Assigned once in OnInitialised, and set to null by Cleanup after its own Cleanup has
        /// run.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        /// <summary>
        /// Assigned by GetCrewNationality; the matching selection is set right after through the
        /// backing field.
        /// </summary>
        public List<MarineLookup> CrewNationality
        {
            get { return _crewNationality; }
            set
            {
                _crewNationality = value;
                RaisePropertyChanged(() => CrewNationality);
            }
        }

        /// <summary>
        /// Setting this stores the choice and notifies; it does not change the entity's
        /// Nationality.
        /// </summary>
        public MarineLookup SelectedCrewNationality
        {
            get { return _selectedCrewNationality; }
            set
            {
                _selectedCrewNationality = value;
                RaisePropertyChanged(() => SelectedCrewNationality);
            }
        }

        public List<Lookup> GenderList
        {
            get { return _genderList; }
            set
            {
                _genderList = value;
                RaisePropertyChanged(() => GenderList);
            }
        }

        /// <summary>
        /// Setting this stores the choice and notifies; it does not change the entity's Gender.
        /// </summary>
        public Lookup SelectedGender
        {
            get { return _selectedGender; }
            set
            {
                _selectedGender = value;
                RaisePropertyChanged(() => SelectedGender);
            }
        }

        public List<MarineLookup> MaritalStatusLookup
        {
            get { return _maritalStatusLookup; }
            set
            {
                _maritalStatusLookup = value;
                RaisePropertyChanged(() => MaritalStatusLookup);
            }
        }

        /// <summary>
        /// Setting this stores the choice and notifies; it does not change the entity's
        /// MaritalStatus.
        /// </summary>
        public MarineLookup SelectedMaritalStatus
        {
            get { return _selectedMaritalStatus; }
            set
            {
                _selectedMaritalStatus = value;
                RaisePropertyChanged(() => SelectedMaritalStatus);
            }
        }

        /// <summary>
        /// Assigned by SetInjuryLookups with the TypesOfInjury rows of the combined result.
        /// </summary>
        public List<Lookup> InjuryTypeLookup
        {
            get { return _injuryTypeLookup; }
            set
            {
                _injuryTypeLookup = value;
                RaisePropertyChanged(() => InjuryTypeLookup);
            }
        }

        /// <summary>
        /// The setter only stores the value and notifies. The value reaches ReportedDate through
        /// OnNullReportDateChanged, and the reported-date rule validates it.
        /// </summary>
        public DateTime? NullReportDate
        {
            get { return _nullReportDate; }
            set
            {
                _nullReportDate = value;
                RaisePropertyChanged(() => NullReportDate);
            }
        }

        /// <summary>
        /// Filled either by SetInjuryLookups with the BodyAreasAffected rows or by
        /// GetBodyAreasLookup directly.
        /// </summary>
        public List<Lookup> BodyAreasLookup
        {
            get { return _bodyAreasLookup; }
            set
            {
                _bodyAreasLookup = value;
                RaisePropertyChanged(() => BodyAreasLookup);
            }
        }

        /// <summary>
        /// Validated as required while CrewNotFound is false.
        /// </summary>
        public string NewCrewId
        {
            get { return _newCrewId; }
            set
            {
                _newCrewId = value;
                RaisePropertyChanged(() => NewCrewId);
            }
        }

        /// <summary>
        /// Required by validation in every case. SetInjuryLookups preselects it from
        /// BodyAreaAffected.
        /// </summary>
        public Lookup SelectedBodyAreas
        {
            get { return _selectedBodyAreas; }
            set
            {
                _selectedBodyAreas = value;
                RaisePropertyChanged(() => SelectedBodyAreas);
            }
        }

        /// <summary>
        /// Required by validation in every case. SetInjuryLookups preselects it from InjuryTypeId.
        /// </summary>
        public Lookup SelectedInjuryType
        {
            get { return _selectedInjuryType; }
            set
            {
                _selectedInjuryType = value;
                RaisePropertyChanged(() => SelectedInjuryType);
            }
        }
    }
}
