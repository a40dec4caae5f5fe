/*
 * Wraps a CrewIllnessDetail entity so the person involved in an injury or illness report can be
 * edited, either by picking a crew member from the onboard lookup or by typing the details by hand
 * when CrewNotFound is set. Initialisation builds the crew and rank lookup controls, starts the
 * nationality, marital status and illness type loads without awaiting them, and registers the
 * validation rules. Picking a crew runs OnSelectedCrewChanged, which calls GetCrewDetail to fetch
 * that member's record and copy it into the entity properties; clearing the pick wipes those
 * fields through UpdateIllnessPartyDetails. CrewNotFound decides which fields are required and,
 * together with SetViewMode, which controls are enabled. Each entity property writes through to
 * Entity, marks the wrapper dirty only on a real change, and saving goes through ExecuteSave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewIllnessDetailViewModel : BaseEntityWrapper<CrewIllnessDetail>
    {
        #region Constructor

        /// <summary>
        /// Wraps a fresh, empty CrewIllnessDetail and passes isStartMarkingDirty to the base
        /// unchanged; the other constructor passes false where this one passes true.
        /// </summary>
        public CrewIllnessDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new CrewIllnessDetail(), context, true, isStartMarkingDirty)
        {
            // Runs after the base constructor has set Entity, so NewCrewId can be derived from the
            // entity's stored crew ids.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a supplied entity; the same initialisation then derives NewCrewId from the crew
        /// ids that entity already holds.
        /// </summary>
        public CrewIllnessDetailViewModel(CrewIllnessDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Set by SetViewMode; while true, both enablement flags are forced to false whatever
        /// CrewNotFound says.
        /// </summary>
        private bool _isViewMode;
        private bool _isInitialLoad;
        private RankLookupControlViewModel _rankLookup;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        /// <summary>
        /// Backing field for NewCrewId. It lives only on the wrapper and is not stored in the
        /// entity. It holds CrewId, or CrwIdTp when CrewId is blank, and is null while CrewNotFound
        /// is true.
        /// </summary>
        private string _newCrewId;
        /// <summary>
        /// Editability of the hand-entered crew fields. It is set to CrewNotFound by
        /// UpdateCrewDetailFieldsEnability and forced to false in view mode.
        /// </summary>
        private bool _isCrewDetailsEditable;
        /// <summary>
        /// Always the opposite of the editable flag outside view mode, so the lookup and the manual
        /// fields are never enabled together.
        /// </summary>
        private bool _isCrewLookupEnabled;
        private List<MarineLookup> _crewNationality;
        private List<MarineLookup> _maritalStatusLookup;
        private List<Lookup> _genderList;
        private List<Lookup> _illnessTypes;
        /// <summary>
        /// Token source kept apart from the base class token used by the dropdown loads. It is
        /// replaced on each crew load and is cancelled and disposed in Cleanup.
        /// </summary>
        private CancellationTokenSource _crewDetailCts;

        /// <summary>
        /// Passes the entity to the hazardous occurrence service with false as its second argument
        /// and returns the service response unchanged to the base save logic.
        /// </summary>
        protected override async Task<UpdateResponse<CrewIllnessDetail>> ExecuteSave(CrewIllnessDetail entity, CancellationToken token)
        {
            return await this.VMService.DataService.VesselHazoccService.SaveCrewIllnessDetail(entity, false, token);
        }

        /// <summary>
        /// Loads the three server lists in parallel under one shared token and then fills the fixed
        /// gender list. The busy counter is raised before the loads and lowered in finally, so it
        /// stays balanced even when a load throws something other than a cancellation.
        /// </summary>
        private async Task GetDropdownValues()
        {
            this.AddIsBusy();
            // Replaces the base class's current token so that the three loads below share a fresh
            // one.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            try
            {
                // Each loader catches OperationCanceledException itself, so a cancelled load
                // leaves its list as it was and does not fault WhenAll; any other exception passes
                // out after finally runs.
                await Task.WhenAll(
                    GetNationalityDropdown(token),
                    GetMaritalStatusDropdown(token),
                    GetNatureOfIllnessLookup(token)
                );
                // Runs only after all three loads have finished. Until then GenderList is null,
                // and GetCrewDetail cannot map a gender.
                GetGenderList();
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// If the call is cancelled, CrewNationality keeps its previous value, which is null on the
        /// first load.
        /// </summary>
        private async Task GetNationalityDropdown(CancellationToken token)
        {
            try
            {
                CrewNationality = await this.VMService.DataService.CrewOnboardAPI.GetNationalities(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Same pattern as the nationality load: a cancellation leaves MaritalStatusLookup
        /// unchanged.
        /// </summary>
        private async Task GetMaritalStatusDropdown(CancellationToken token)
        {
            try
            {
                MaritalStatusLookup = await this.VMService.DataService.CrewOnboardAPI.GetCrewMartialStatus(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Asks the service for status lookups of the INJILL code only, then keeps just the entries
        /// whose LookupCode equals that code's key. A cancelled call, or a null or empty result,
        /// leaves IllnessTypes untouched.
        /// </summary>
        private async Task GetNatureOfIllnessLookup(CancellationToken token)
        {
            List<Lookup> stats = null;
            List<HazOccStatCodes> hazOccCode = new List<HazOccStatCodes>()
            {
                HazOccStatCodes.INJILL
            };
            try
            {
                stats = await this.VMService.DataService.VesselHazoccService.GetHazOccStatLookup(hazOccCode, token);
            }
            catch (OperationCanceledException) { }

            if (stats != null && stats.Any())
            {
                // Filters again on the client side. An entry returned with any LookupCode other
                // than the INJILL key is dropped, so IllnessTypes can end up as an empty list even
                // when the service returned rows.
                IllnessTypes = stats.Where(stat => stat.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.INJILL)).ToList();
            }
        }

        /// <summary>
        /// Fills GenderList with two fixed entries whose Identifier, "M" or "F", is the value
        /// stored in Gender. GetCrewDetail matches a crew's gender against either field, so both
        /// "F" and "Female" map to "F".
        /// </summary>
        private void GetGenderList()
        {
            // The list is built once per instance. Cleanup sets it back to null, and a later call
            // would build it again.
            if (GenderList is null)
            {
                GenderList = new List<Lookup>()
                {
                     new Lookup(){Description="Male", Identifier="M"},
                     new Lookup(){Description="Female", Identifier="F"}
                };
            }
        }

        /// <summary>
        /// Callback from the rank lookup. It copies RankId from the selection and clears RankId
        /// when the selection or its entity is null. RankDescription is left as it was.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                this.RankId = selectedItem.Entity.RankId;
            }
            else
            {
                this.RankId = null;
            }
        }

        /// <summary>
        /// Callback from the crew lookup. A selection counts only if it has an entity with at least
        /// one non-blank id. Anything else, including a cleared selection, wipes every crew-derived
        /// field.
        /// </summary>
        private void OnSelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            bool isCrewChanged = false;
            if (selectedCrew != null && selectedCrew.Entity != null && (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
            {
                // A reload happens only when either id differs from the stored one. For example,
                // with an entity holding CrewId "A" and no temp id, a selection of "A" with no
                // temp id is no change. This holds for the selection SetCrewLookupAndRankDetails
                // builds, so restoring a saved record triggers no fetch.
                isCrewChanged = (this.CrewId != selectedCrew.Entity.CrewId) || (this.CrwIdTp != selectedCrew.Entity.CrewTempId);
                if (isCrewChanged)
                {
                    // The task is discarded. GetCrewDetail manages its own busy count and
                    // cancellation, so the callback returns at once.
                    _ = GetCrewDetail(selectedCrew.Entity.CrewId, selectedCrew.Entity.CrewTempId);
                }
            }
            else
            {
                UpdateIllnessPartyDetails();
            }
        }

        /// <summary>
        /// Lookup enabled and manual fields editable are set as exact opposites from CrewNotFound.
        /// For example, when CrewNotFound is true the lookup is disabled and the fields can be
        /// edited. The backing fields are written directly, so each notification is raised by hand.
        /// </summary>
        private void UpdateCrewDetailFieldsEnability()
        {
            this._isCrewLookupEnabled = !this.CrewNotFound;
            RaisePropertyChanged(() => this.IsCrewLookupEnabled);

            this._isCrewDetailsEditable = this.CrewNotFound;
            RaisePropertyChanged(() => this.IsCrewDetailsEditable);
        }

        /// <summary>
        /// Clears the crew selection, both ids, the rank and every personal field of the injured
        /// party. Report fields such as InjuryTypeId and the dates are kept. Because setters mark
        /// dirty only on a real change, clearing an already empty record does not dirty the
        /// wrapper.
        /// </summary>
        private void UpdateIllnessPartyDetails()
        {
            if (this.CrewLookup != null)
            {
                this.CrewLookup.SelectedItem = null;
            }

            this.CrewId = null;
            this.CrwIdTp = null;
            this.NewCrewId = null;
            this.RankId = null;
            this.RankDescription = null;
            if (this.RankLookup != null)
                this.RankLookup.SelectedItem = null;

            this.CrewFirstName = null;
            this.CrewLastName = null;
            this.DateOfBirth = null;
            this.Gender = null;
            this.Nationality = null;
            this.Address = null;
            this.PCN = null;
            this.PassportNumber = null;
            this.BookNumber = null;
            this.MaritalStatus = null;
        }

        /// <summary>
        /// Fetches the onboard crew record for this vessel and the given ids, then copies it into
        /// the entity properties. When both ids are blank, or the service returns null, the crew
        /// fields are cleared instead.
        /// </summary>
        private async Task GetCrewDetail(string crewId, string crewTempId)
        {
            if (!string.IsNullOrWhiteSpace(crewId) || !string.IsNullOrWhiteSpace(crewTempId))
            {
                // The busy count added here is removed in finally, before any result is applied,
                // so the view is not busy while the fields are filled.
                this.AddIsBusy();
                // Cancelling the previous crew token before creating a new one stops any earlier
                // crew load that is still running. Only the latest request should fill the
                // fields. The dropdown loads use their own token and are not affected.
                this._crewDetailCts?.Cancel();
                this._crewDetailCts?.Dispose();
                this._crewDetailCts = new CancellationTokenSource();
                CancellationToken token = this._crewDetailCts.Token;

                // Stays null when the request is cancelled, but the cancellation check below
                // returns before null could clear the fields.
                VesselCrewMember crewMemberDetails = null;

                try
                {
                    var record = await this.VMService.DataService.VesselServiceCoreAPI.GetOnboardCrewDetailById(new GetOnboardCrewDetailByIdRequest
                    {
                        VesselId = this.VesselId,
                        CrewId = crewId,
                        CrewTempId = crewTempId
                    }, token);
                    crewMemberDetails = record;
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A newer call, or Cleanup, cancels this token. Returning here stops a superseded
                // response from overwriting fields that the newer call will fill, and stops a
                // response from writing after Cleanup.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                if (crewMemberDetails != null)
                {
                    this.CrewId = crewMemberDetails.CrewId;
                    this.CrwIdTp = crewMemberDetails.CrwIdTp;
                    // Prefers the permanent id and falls back to the temporary one. For example, a
                    // blank CrewId with CrwIdTp "T1" gives NewCrewId "T1". While CrewNotFound is
                    // true the value is null.
                    this.NewCrewId = !CrewNotFound ? (!string.IsNullOrWhiteSpace(crewMemberDetails.CrewId) ? crewMemberDetails.CrewId : crewMemberDetails.CrwIdTp) : null;
                    this.CrewLastName = crewMemberDetails.Surname;
                    this.CrewFirstName = crewMemberDetails.FirstName;
                    this.DateOfBirth = crewMemberDetails.DateOfBirth;
                    this.RankId = crewMemberDetails.RnkId;
                    this.RankDescription = crewMemberDetails.RankDescription;
                    this.PCN = crewMemberDetails.PCNNumber;
                    this.Address = crewMemberDetails.Address;
                    this.Nationality = crewMemberDetails.NatId;
                    // Gender changes only when a GenderList entry matches. An unknown value, or a
                    // GenderList that is not filled yet, keeps the previous Gender.
                    if (GenderList != null)
                    {
                        var gender = GenderList.FirstOrDefault(x => x.Identifier == crewMemberDetails.Gender || x.Description == crewMemberDetails.Gender);
                        if (gender != null)
                        {
                            this.Gender = gender.Identifier;
                        }
                    }

                    this.MaritalStatus = crewMemberDetails.MaritalStatus;
                    // Cleared before the document search, so a document missing from this crew's
                    // list cannot keep the previous crew's number.
                    this.PassportNumber = null;
                    this.BookNumber = null;
                    if (crewMemberDetails.Documents != null && crewMemberDetails.Documents.Any())
                    {
                        // this.CrewId was just set from the response, so the response decides the
                        // branch. Permanent crew documents are matched by DocId against the
                        // CrewDocumentType keys. Temporary crew documents are matched by DocTypeId
                        // against the COBDocumentTypeEnum keys.
                        if (!string.IsNullOrWhiteSpace(this.CrewId))
                        {
                            // Only the first matching document is used. When none matches,
                            // PassportNumber and BookNumber stay cleared.
                            var passportNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocId == EnumsHelper.GetKeyValue(CrewDocumentType.Passport));
                            if (passportNumber != null)
                            {
                                this.PassportNumber = passportNumber.Number;
                            }

                            var seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocId == EnumsHelper.GetKeyValue(CrewDocumentType.SeamansBook));
                            if (seamanBookNumber != null)
                            {
                                this.BookNumber = seamanBookNumber.Number;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(this.CrwIdTp))
                        {
                            var passportNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.Passport));
                            if (passportNumber != null)
                            {
                                this.PassportNumber = passportNumber.Number;
                            }

                            var seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.SeamansBook));
                            if (seamanBookNumber != null)
                            {
                                this.BookNumber = seamanBookNumber.Number;
                            }
                        }
                    }

                    // Puts the fetched rank into the rank lookup so the control shows the same
                    // rank that RankId and RankDescription now hold.
                    if (this.RankLookup != null)
                    {
                        this.RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>
                        {
                            Entity = new SearchCrewRankResponse
                            {
                                RankId = crewMemberDetails.RnkId,
                                RankDescription = crewMemberDetails.RankDescription
                            }
                        };
                    }
                }
                else
                {
                    UpdateIllnessPartyDetails();
                }
            }
            else
            {
                UpdateIllnessPartyDetails();
            }
        }

        /// <summary>
        /// Registers one rule per property, where an empty string means valid. The rules split on
        /// CrewNotFound: manual entry requires date of birth, both names and rank, while an onboard
        /// pick requires NewCrewId. For example, with CrewNotFound false and NewCrewId null, "Crew
        /// cannot be blank" is reported and a blank first name passes.
        /// </summary>
        private void CreateValidations()
        {
            base.AddPropertyValidation(() => DateOfBirth, () =>
            {
                if (!DateOfBirth.HasValue && CrewNotFound)
                {
                    return "Date of birth cannot be blank.";
                }
                return string.Empty;
            });
            base.AddPropertyValidation(() => CrewFirstName, () =>
            {
                if (string.IsNullOrWhiteSpace(CrewFirstName) && CrewNotFound)
                {
                    return "First name cannot be blank.";
                }
                return string.Empty;
            });
            base.AddPropertyValidation(() => CrewLastName, () =>
            {
                if (string.IsNullOrWhiteSpace(CrewLastName) && CrewNotFound)
                {
                    return "Last name cannot be blank.";
                }
                return string.Empty;
            });
            base.AddPropertyValidation(() => RankId, () =>
            {
                if (string.IsNullOrWhiteSpace(RankId) && CrewNotFound)
                {
                    return "Rank cannot be blank.";
                }
                return string.Empty;
            });
            base.AddPropertyValidation(() => NewCrewId, () =>
            {
                if (string.IsNullOrWhiteSpace(NewCrewId) && !CrewNotFound)
                {
                    return "Crew cannot be blank";
                }
                return string.Empty;
            });
            // Nature of injury and reported date are required in both modes, whatever CrewNotFound
            // says.
            base.AddPropertyValidation(() => InjuryTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(InjuryTypeId))
                {
                    return "Nature of Injury cannot be blank.";
                }
                return string.Empty;
            });
            base.AddPropertyValidation(() => ReportedDate, () =>
            {
                if (!ReportedDate.HasValue)
                {
                    return "Reported date cannnot be blank.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// In view mode, both the lookup and the manual fields are disabled. Leaving view mode
        /// recomputes both flags from CrewNotFound instead of restoring earlier values.
        /// </summary>
        public void SetViewMode(bool isViewMode)
        {
            this._isViewMode = isViewMode;
            if (_isViewMode)
            {
                this._isCrewDetailsEditable = !_isViewMode;
                RaisePropertyChanged(() => this.IsCrewDetailsEditable);

                this._isCrewLookupEnabled = !_isViewMode;
                RaisePropertyChanged(() => this.IsCrewLookupEnabled);
            }
            else
            {
                UpdateCrewDetailFieldsEnability();
            }
        }

        /// <summary>
        /// Puts the stored crew and rank back into the two lookup controls so they show the saved
        /// record. A crew selection is built only when at least one id is present and CrewNotFound
        /// is false. Its ids equal the entity's, so OnSelectedCrewChanged sees no change and makes
        /// no fetch.
        /// </summary>
        public void SetCrewLookupAndRankDetails(bool isInitialLoad)
        {
            this._isInitialLoad = isInitialLoad;
            if (this.CrewLookup != null)
            {
                if ((!string.IsNullOrWhiteSpace(this.CrewId) || !string.IsNullOrWhiteSpace(this.CrwIdTp)) && !CrewNotFound)
                {
                    // Names and birth date are copied only so the lookup can show them; the ids
                    // are what OnSelectedCrewChanged compares.
                    this.CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(
                        new OnboardCrewSearchResponse()
                        {
                            CrewId = this.CrewId,
                            CrewTempId = this.CrwIdTp,
                            FirstName = this.CrewFirstName,
                            LastName = this.CrewLastName,
                            BirthDate = this.DateOfBirth
                        }, NavigationContext, false));
                }
            }

            if (!string.IsNullOrWhiteSpace(this.RankId) && !string.IsNullOrWhiteSpace(this.RankId))
            {
                this.RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>
                {
                    Entity = new SearchCrewRankResponse
                    {
                        RankId = this.RankId,
                        RankDescription = !string.IsNullOrWhiteSpace(this.RankId) ? this.RankDescription : null
                    }
                };
            }
        }

        /// <summary>
        /// Releases the lookups and lists and cancels the crew detail token before calling the
        /// base. Cancelling makes a running GetCrewDetail stop at its token check instead of
        /// writing to the wrapper.
        /// </summary>
        public override void Cleanup()
        {
            if (this._crewLookup != null)
            {
                this._crewLookup.Cleanup();
                this._crewLookup = null;
            }

            if (this._rankLookup != null)
            {
                this._rankLookup.Cleanup();
                this._rankLookup = null;
            }

            if (this._maritalStatusLookup != null)
            {
                this._maritalStatusLookup.Clear();
                this._maritalStatusLookup = null;
            }

            if (this._crewNationality != null)
            {
                this._crewNationality.Clear();
                this._crewNationality = null;
            }

            if (this._genderList != null)
            {
                this._genderList.Clear();
                this._genderList = null;
            }

            if (this._illnessTypes != null)
            {
                this._illnessTypes.Clear();
                this._illnessTypes = null;
            }

            // Cancel is called before Dispose so that a pending GetCrewDetail sees the
            // cancellation and returns.
            if (this._crewDetailCts != null)
            {
                this._crewDetailCts.Cancel();
                this._crewDetailCts.Dispose();
                this._crewDetailCts = null;
            }

            base.Cleanup();
        }

        #region Entity Properties
        /// <summary>
        /// Every entity property follows this pattern. The getter returns null, or false, when
        /// there is no entity, and the setter ignores writes without one. Otherwise
        /// AddConditionalIsDirty runs only when the value really changes, while the change
        /// notification is raised on every write. GetCrewDetail sends this value in its request.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ImrId
        {
            get
            {
                return this.Entity != null ? this.Entity.ImrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ImrId, value))
                    {
                        this.Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string IdaId
        {
            get
            {
                return this.Entity != null ? this.Entity.IdaId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IdaId, value))
                    {
                        this.Entity.IdaId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IdaId);
                }
            }
        }

        public string MedicalManagerId
        {
            get
            {
                return this.Entity != null ? this.Entity.MedicalManagerId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MedicalManagerId, value))
                    {
                        this.Entity.MedicalManagerId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MedicalManagerId);
                }
            }
        }

        /// <summary>
        /// Permanent crew id, paired with CrwIdTp. Either one is enough to identify a crew, and the
        /// one that is set decides how GetCrewDetail finds documents.
        /// </summary>
        public string CrewId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewFirstName
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewFirstName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewLastName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Set by the rank lookup callback or from a crew record. It is required only while
        /// CrewNotFound is true.
        /// </summary>
        public string RankId
        {
            get
            {
                return this.Entity != null ? this.Entity.RankId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.RankDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public DateTime? DateOfBirth
        {
            get
            {
                return this.Entity != null ? this.Entity.DateOfBirth : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DateOfBirth, value))
                    {
                        this.Entity.DateOfBirth = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }

        /// <summary>
        /// Switches between picking an onboard crew and entering the details by hand. It drives the
        /// validation rules, NewCrewId and the enablement flags. Only on a real change does it also
        /// call the partial hook OnCrewNotFoundChanged.
        /// </summary>
        public bool CrewNotFound
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewNotFound : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewNotFound, value))
                    {
                        this.Entity.CrewNotFound = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewNotFoundChanged();
                    }

                    RaisePropertyChanged(() => CrewNotFound);
                }
            }
        }

        public string Nationality
        {
            get
            {
                return this.Entity != null ? this.Entity.Nationality : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Nationality, value))
                    {
                        this.Entity.Nationality = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public string PassportNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.PassportNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PassportNumber, value))
                    {
                        this.Entity.PassportNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PassportNumber);
                }
            }
        }

        public string MaritalStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.MaritalStatus : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MaritalStatus, value))
                    {
                        this.Entity.MaritalStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaritalStatus);
                }
            }
        }

        /// <summary>
        /// Holds an Identifier from GenderList, not its description.
        /// </summary>
        public string Gender
        {
            get
            {
                return this.Entity != null ? this.Entity.Gender : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Gender, value))
                    {
                        this.Entity.Gender = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Gender);
                }
            }
        }

        public string PCN
        {
            get
            {
                return this.Entity != null ? this.Entity.PCN : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PCN, value))
                    {
                        this.Entity.PCN = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        public string Address
        {
            get
            {
                return this.Entity != null ? this.Entity.Address : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Address, value))
                    {
                        this.Entity.Address = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string BookNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.BookNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.BookNumber, value))
                    {
                        this.Entity.BookNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BookNumber);
                }
            }
        }

        /// <summary>
        /// Chosen from IllnessTypes and required by validation in both modes.
        /// </summary>
        public string InjuryTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.InjuryTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.InjuryTypeId, value))
                    {
                        this.Entity.InjuryTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InjuryTypeId);
                }
            }
        }

        public string CompressionBoardCode
        {
            get
            {
                return this.Entity != null ? this.Entity.CompressionBoardCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CompressionBoardCode, value))
                    {
                        this.Entity.CompressionBoardCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompressionBoardCode);
                }
            }
        }

        public DateTime? EngagementDate
        {
            get
            {
                return this.Entity != null ? this.Entity.EngagementDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.EngagementDate, value))
                    {
                        this.Entity.EngagementDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EngagementDate);
                }
            }
        }

        public DateTime? ReportedDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ReportedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReportedDate, value))
                    {
                        this.Entity.ReportedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        public DateTime? OccurenceDate
        {
            get
            {
                return this.Entity != null ? this.Entity.OccurenceDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OccurenceDate, value))
                    {
                        this.Entity.OccurenceDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OccurenceDate);
                }
            }
        }

        public string ClassificationId
        {
            get
            {
                return this.Entity != null ? this.Entity.ClassificationId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ClassificationId, value))
                    {
                        this.Entity.ClassificationId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }

        public string ParentReportId
        {
            get
            {
                return this.Entity != null ? this.Entity.ParentReportId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParentReportId, value))
                    {
                        this.Entity.ParentReportId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }

        /// <summary>
        /// Temporary crew id, used as the fallback for NewCrewId and for document matching when
        /// CrewId is blank.
        /// </summary>
        public string CrwIdTp
        {
            get
            {
                return this.Entity != null ? this.Entity.CrwIdTp : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrwIdTp, value))
                    {
                        this.Entity.CrwIdTp = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }

        public string IdpId
        {
            get
            {
                return this.Entity != null ? this.Entity.IdpId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IdpId, value))
                    {
                        this.Entity.IdpId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IdpId);
                }
            }
        }

        public string SetId
        {
            get
            {
                return this.Entity != null ? this.Entity.SetId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        #endregion Entity Properties

        /// <summary>
        /// Order matters. The crew lookup exists before NewCrewId is derived, and validations are
        /// registered last. The dropdown loads start without being awaited, so the lists arrive
        /// after construction returns.
        /// </summary>
        private void OnInitialised()
        {
            this.CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, OnSelectedCrewChanged, true);
            this.NewCrewId = !CrewNotFound ? (!string.IsNullOrWhiteSpace(CrewId) ? CrewId : CrwIdTp) : null;
            this.RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            // The task is discarded; GetDropdownValues keeps the busy count balanced itself.
            _ = GetDropdownValues();
            CreateValidations();
        }
        /// <summary>
        /// Partial hook called by the CrewNotFound setter after a real change.
        /// </summary>
        partial void OnCrewNotFoundChanged();

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set
            {
                _crewLookup = value;
                RaisePropertyChanged(() => CrewLookup);
            }
        }

        /// <summary>
        /// Not part of the entity, so changing it never marks the wrapper dirty, but it is
        /// validated while CrewNotFound is false.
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
        /// This public setter bypasses the CrewNotFound and view mode logic; whichever call runs
        /// last sets the value.
        /// </summary>
        public bool IsCrewDetailsEditable
        {
            get { return _isCrewDetailsEditable; }
            set
            {
                _isCrewDetailsEditable = value;
                RaisePropertyChanged(() => IsCrewDetailsEditable);
            }
        }

        public bool IsCrewLookupEnabled
        {
            get { return _isCrewLookupEnabled; }
            set
            {
                _isCrewLookupEnabled = value;
                RaisePropertyChanged(() => IsCrewLookupEnabled);
            }
        }

        /// <summary>
        /// Replaced as a whole list when the load completes, so the setter's notification refreshes
        /// the bound dropdown.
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

        public List<MarineLookup> MaritalStatusLookup
        {
            get { return _maritalStatusLookup; }
            set
            {
                _maritalStatusLookup = value;
                RaisePropertyChanged(() => MaritalStatusLookup);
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
        /// Source for InjuryTypeId. It holds only entries with the INJILL lookup code.
        /// </summary>
        public List<Lookup> IllnessTypes
        {
            get { return _illnessTypes; }
            set
            {
                _illnessTypes = value;
                RaisePropertyChanged(() => IllnessTypes);
            }
        }
    }
}
