/*
 * Wraps one incident witness or injured-party statement record for editing. Each bound property is
 * forwarded to the wrapped entity, and the wrapper is marked dirty only when a value really
 * changes. Construction either wraps an existing record or creates a new one, then seeds the
 * editable statement text and registers date and name validation. The vessel-aware constructors
 * also start loading the role list and the nationality list in parallel, and picking an entry from
 * either list copies its values into entity fields. Save and delete both go through the same
 * witness save call, and the InjPersonStatement flag chooses the wording of the user messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using OfficeHazOccModel = EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccIncidentWitnessViewModel : BaseEntityWrapper<OfficeHazOccWitness>
    {
        /// <summary>
        /// Vessel identifier stored by the vessel-aware constructors before they start the lookup
        /// loads.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// While true, a change of SelectedRole does not copy the role's name and identifier into
        /// the entity.
        /// </summary>
        private bool _isInitialLoad;
        private bool _crewNotFound = false;
        private List<RoleDetails> _roleList;
        private RoleDetails _selectedRole;
        private List<Lookup> _crewRanks;
        private List<MarineLookup> _crewNationality;
        private Lookup _selectedCrewRank;
        private string _crewRank;
        private MarineLookup _selectedCrewNationality;
        private string _reportTitle;
        /// <summary>
        /// Editable statement text held only in the view model; it is seeded from the entity in
        /// OnInitialised, and the WitnessStatement setter does not write it back to the entity.
        /// </summary>
        private string _witnessStatement;
        private string _newCrewId;
        /// <summary>
        /// Backing field of SelectedUserNationality; GetUserNationality assigns it directly to
        /// avoid the setter's write to Nationality.
        /// </summary>
        private MarineLookup _selectedUserNationality;

        /// <summary>
        /// Wraps an existing record; OnInitialised runs after the base constructor has taken the
        /// entity, so the statement text and validation are built from the loaded values.
        /// </summary>
        public OfficeHazOccIncidentWitnessViewModel(OfficeHazOccWitness entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity for a new statement; OnCreated runs before OnInitialised, so
        /// anything OnCreated puts on the entity is visible when WitnessStatement is seeded.
        /// </summary>
        public OfficeHazOccIncidentWitnessViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeHazOccWitness(), context,
            true, isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Chains to the existing-record constructor, then stores the vessel id and starts the
        /// lookups.
        /// </summary>
        public OfficeHazOccIncidentWitnessViewModel(OfficeHazOccWitness entity, string vesselId, INavigationContext context, bool isMarkDirty) : this(entity, context, isMarkDirty)
        {
            _vesselId = vesselId;
            // StartAsync is not awaited, so the constructor returns before RoleList and
            // CrewNationality are filled; bindings receive the lists later through their change
            // notifications.
            StartAsync();
        }

        /// <summary>
        /// Same sequence for a new record: the new-entity constructor runs first, then the lookups
        /// start without being awaited.
        /// </summary>
        public OfficeHazOccIncidentWitnessViewModel(INavigationContext context, string vesselId, bool isMarkDirty) : this(context, isMarkDirty)
        {
            _vesselId = vesselId;
            StartAsync();
        }

        public void OnInitialised()
        {
            // Prefers the investigator comments and falls back to the statement. For example,
            // InvComments null and Statement "abc" gives "abc", while a non-null InvComments, even
            // an empty one, wins over Statement.
            WitnessStatement = InvComments ?? Statement;
            // The self-assignment goes through the Nationality setter. The value is equal, so
            // nothing is marked dirty, but the OnNationalityChanging hook runs and a change
            // notification is still raised for bindings.
            Nationality = Nationality;
            // Validation is registered last, after the fields it checks have been populated.
            InitialiseValidation();
        }


        /// <summary>
        /// Creating and updating both use the witness save call; the response goes back to the base
        /// class unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<OfficeHazOccWitness>> ExecuteSave(OfficeHazOccWitness entity, CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveOfficeHazOccWitness(entity, token);
        }

        protected override string GetSuccessSaveMessage(OfficeHazOccWitness entity)
        {
            // InjPersonStatement is nullable, so only an explicit true selects the injured-party
            // wording; false or null both give the witness wording.
            return InjPersonStatement == true
                ? "Injured Party Statement updated successfully."
                : "Witness Statement updated successfully.";
        }

        protected override string GetSuccessCreateMessage(OfficeHazOccWitness entity)
        {
            return InjPersonStatement == true
                ? "Injured Party Statement saved successfully."
                : "Witness Statement saved successfully.";
        }

        protected override async Task<UpdateResponse<OfficeHazOccWitness>> ExecuteDelete(OfficeHazOccWitness entity, CancellationToken token)
        {
            // Soft delete: the flag is written straight onto the entity, bypassing the IcwDeleted
            // property, so there is no dirty marking or notification before the record goes
            // through the ordinary save call.
            entity.IcwDeleted = true;
            return await VMService.DataService.VesselHazoccService.SaveOfficeHazOccWitness(entity, token);
        }

        protected override string GetConfirmDeleteMessage(OfficeHazOccWitness entity)
        {
            return InjPersonStatement == true
                ? "Are you sure you want to delete this Statement?"
                : "Are you sure you want to delete this Witness Statement?";
        }

        protected override string GetSuccessDeleteMessage(OfficeHazOccWitness entity)
        {
            return InjPersonStatement == true
                ? "Injured Party Statement deleted successfully."
                : "Witness Statement deleted successfully.";
        }


        private async Task StartAsync()
        {
            // Releasing the earlier token before creating a new one lets a second call supersede
            // loads still running from the first.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Both loads share one token and run concurrently; WhenAll finishes only when both
            // have completed.
            await Task.WhenAll(GetRoleList(token), GetUserNationality(token));
        }

        private void InitialiseValidation()
        {
            // Each rule returns an error message when the value is invalid and string.Empty when
            // it is valid.
            AddPropertyValidation(() => Date, () =>
            {
                if (Date == null)
                    return Messages.DateBlankMessage;
                else
                    return string.Empty;
            });

            AddPropertyValidation(() => Surname, () =>
            {
                // IsNullOrWhiteSpace treats a name made only of spaces as blank, as well as null
                // or empty.
                if (string.IsNullOrWhiteSpace(Surname))
                    return "Last name cannot be blank.";
                else
                    return string.Empty;
            });

            AddPropertyValidation(() => Forename, () =>
            {
                if (string.IsNullOrWhiteSpace(Forename))
                    return "First name cannot be blank.";
                else
                    return string.Empty;
            });
        }

        private void OnSelectedRoleChanged()
        {
            // A null selection leaves RoleName and RoleId unchanged, so clearing the picker keeps
            // the stored role; RoleDescription is not touched either way.
            if (SelectedRole != null)
            {
                RoleName = SelectedRole.RoleName;
                RoleId = SelectedRole.RoleIdentifier;
            }
        }

        public List<RoleDetails> RoleList
        {
            get { return _roleList; }
            set
            {
                Set(() => RoleList, ref _roleList, value);
            }
        }

        public RoleDetails SelectedRole
        {
            get { return _selectedRole; }
            set
            {
                // Set returns true only on an actual change, so picking the same role again copies
                // nothing.
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    if (!_isInitialLoad)
                    {
                        OnSelectedRoleChanged();
                    }
                }
            }
        }

        public List<Lookup> CrewRanks
        {
            get { return _crewRanks; }
            set { Set(() => CrewRanks, ref _crewRanks, value); }
        }

        public List<MarineLookup> CrewNationality
        {
            get { return _crewNationality; }
            set { Set(() => CrewNationality, ref _crewNationality, value); }
        }

        public Lookup SelectedCrewRank
        {
            get { return _selectedCrewRank; }
            // OnSelectedRankChanged is a partial hook and does nothing unless it is implemented.
            set { if (Set(() => SelectedCrewRank, ref _selectedCrewRank, value)) { OnSelectedRankChanged(); } }
        }

        public string CrewRank
        {
            get { return _crewRank; }
            // RaiseCommandChanges is called only when the rank text actually changes.
            set { if (Set(() => CrewRank, ref _crewRank, value)) { RaiseCommandChanges(); } }
        }

        public MarineLookup SelectedCrewNationality
        {
            get { return _selectedCrewNationality; }
            set
            {
                // Unlike the role picker, clearing this selection also clears Nationality.
                if (Set(() => SelectedCrewNationality, ref _selectedCrewNationality, value))
                {
                    if (_selectedCrewNationality != null)
                    {
                        Nationality = _selectedCrewNationality.Identifier;
                    }
                    else
                    {
                        Nationality = null;
                    }
                }
            }
        }

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows these steps. With no entity, reads return the
        /// type's default and writes are ignored. Otherwise the Changing hook may replace the value
        /// by ref. Only a value that differs by object.Equals is stored, which then calls
        /// AddConditionalIsDirty and the Changed hook. The change notification is raised even when
        /// the value was equal.
        /// </summary>
        public string AccidentLocation
        {
            get { return Entity != null ? Entity.AccidentLocation : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnAccidentLocationChanging(ref value);
                    if (!object.Equals(Entity.AccidentLocation, value))
                    {
                        Entity.AccidentLocation = value;
                        AddConditionalIsDirty();
                        OnAccidentLocationChanged();
                    }
                    RaisePropertyChanged(() => AccidentLocation);
                }
            }
        }

        public string Address
        {
            get { return Entity != null ? Entity.Address : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnAddressChanging(ref value);
                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                        OnAddressChanged();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string BookNo
        {
            get { return Entity != null ? Entity.BookNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnBookNoChanging(ref value);
                    if (!object.Equals(Entity.BookNo, value))
                    {
                        Entity.BookNo = value;
                        AddConditionalIsDirty();
                        OnBookNoChanged();
                    }
                    RaisePropertyChanged(() => BookNo);
                }
            }
        }

        public string UserId
        {
            get { return Entity != null ? Entity.UserId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnUserIdChanging(ref value);
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                        OnUserIdChanged();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public DateTime? Date
        {
            // Without an entity this returns DateTime.MinValue rather than null, because
            // default(DateTime) is converted to the nullable type. The blank-date rule therefore
            // fires only for a wrapped entity whose date is null.
            get { return Entity != null ? Entity.Date : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    OnDateChanging(ref value);
                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                        OnDateChanged();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        public string Forename
        {
            get { return Entity != null ? Entity.Forename : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnForenameChanging(ref value);
                    if (!object.Equals(Entity.Forename, value))
                    {
                        Entity.Forename = value;
                        AddConditionalIsDirty();
                        OnForenameChanged();
                    }
                    RaisePropertyChanged(() => Forename);
                }
            }
        }

        public string Surname
        {
            get { return Entity != null ? Entity.Surname : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnSurnameChanging(ref value);
                    if (!object.Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                        OnSurnameChanged();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        /// <summary>
        /// Soft-delete flag; ExecuteDelete sets it on the entity directly rather than through this
        /// property.
        /// </summary>
        public bool? IcwDeleted
        {
            get { return Entity != null ? Entity.IcwDeleted : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnIcwDeletedChanging(ref value);
                    if (!object.Equals(Entity.IcwDeleted, value))
                    {
                        Entity.IcwDeleted = value;
                        AddConditionalIsDirty();
                        OnIcwDeletedChanged();
                    }
                    RaisePropertyChanged(() => IcwDeleted);
                }
            }
        }

        public string IcwId
        {
            get { return Entity != null ? Entity.IcwId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnIcwIdChanging(ref value);
                    if (!object.Equals(Entity.IcwId, value))
                    {
                        Entity.IcwId = value;
                        AddConditionalIsDirty();
                        OnIcwIdChanged();
                    }
                    RaisePropertyChanged(() => IcwId);
                }
            }
        }

        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnImrIdChanging(ref value);
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                        OnImrIdChanged();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        /// <summary>
        /// Chooses between injured-party and witness wording in the save, update, delete and
        /// delete-confirmation messages.
        /// </summary>
        public bool? InjPersonStatement
        {
            get { return Entity != null ? Entity.InjPersonStatement : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnInjPersonStatementChanging(ref value);
                    if (!object.Equals(Entity.InjPersonStatement, value))
                    {
                        Entity.InjPersonStatement = value;
                        AddConditionalIsDirty();
                        OnInjPersonStatementChanged();
                    }
                    RaisePropertyChanged(() => InjPersonStatement);
                }
            }
        }

        /// <summary>
        /// InvComments and Statement are read once in OnInitialised to seed WitnessStatement; later
        /// edits to either do not refresh it.
        /// </summary>
        public string InvComments
        {
            get { return Entity != null ? Entity.InvComments : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnInvCommentsChanging(ref value);
                    if (!object.Equals(Entity.InvComments, value))
                    {
                        Entity.InvComments = value;
                        AddConditionalIsDirty();
                        OnInvCommentsChanged();
                    }
                    RaisePropertyChanged(() => InvComments);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnNameChanging(ref value);
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                        OnNameChanged();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// Written by OnInitialised, SelectedCrewNationality and SelectedUserNationality, and read
        /// by GetUserNationality to preselect a list entry.
        /// </summary>
        public string Nationality
        {
            get { return Entity != null ? Entity.Nationality : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnNationalityChanging(ref value);
                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                        OnNationalityChanged();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public string Occupation
        {
            get { return Entity != null ? Entity.Occupation : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOccupationChanging(ref value);
                    if (!object.Equals(Entity.Occupation, value))
                    {
                        Entity.Occupation = value;
                        AddConditionalIsDirty();
                        OnOccupationChanged();
                    }
                    RaisePropertyChanged(() => Occupation);
                }
            }
        }

        public string OccurrenceDetails
        {
            get { return Entity != null ? Entity.OccurrenceDetails : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnOccurrenceDetailsChanging(ref value);
                    if (!object.Equals(Entity.OccurrenceDetails, value))
                    {
                        Entity.OccurrenceDetails = value;
                        AddConditionalIsDirty();
                        OnOccurrenceDetailsChanged();
                    }
                    RaisePropertyChanged(() => OccurrenceDetails);
                }
            }
        }

        public string PassportNo
        {
            get { return Entity != null ? Entity.PassportNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPassportNoChanging(ref value);
                    if (!object.Equals(Entity.PassportNo, value))
                    {
                        Entity.PassportNo = value;
                        AddConditionalIsDirty();
                        OnPassportNoChanged();
                    }
                    RaisePropertyChanged(() => PassportNo);
                }
            }
        }

        /// <summary>
        /// OnSelectedRoleChanged fills RoleId and RoleName from SelectedRole.
        /// </summary>
        public string RoleId
        {
            get { return Entity != null ? Entity.RoleId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdChanging(ref value);
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        OnRoleIdChanged();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string RoleDescription
        {
            get { return Entity != null ? Entity.RoleDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnRoleDescriptionChanging(ref value);
                    if (!object.Equals(Entity.RoleDescription, value))
                    {
                        Entity.RoleDescription = value;
                        AddConditionalIsDirty();
                        OnRoleDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RoleDescription);
                }
            }
        }

        public string RoleName
        {
            get { return Entity != null ? Entity.RoleName : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        public string Statement
        {
            get { return Entity != null ? Entity.Statement : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnStatementChanging(ref value);
                    if (!object.Equals(Entity.Statement, value))
                    {
                        Entity.Statement = value;
                        AddConditionalIsDirty();
                        OnStatementChanged();
                    }
                    RaisePropertyChanged(() => Statement);
                }
            }
        }

        /// <summary>
        /// ReportTitle and WitnessStatement live only in the view model; Set raises a notification
        /// on change but does not mark the wrapper dirty.
        /// </summary>
        public string ReportTitle
        {
            get { return _reportTitle; }
            set
            {
                Set(() => ReportTitle, ref _reportTitle, value);
            }
        }
        public string WitnessStatement
        {
            get { return _witnessStatement; }
            set { Set(() => WitnessStatement, ref _witnessStatement, value); }
        }
        /// <summary>
        /// CrewNotFound and NewCrewId are not stored on the entity, yet a change still marks the
        /// wrapper dirty through AddConditionalIsDirty.
        /// </summary>
        public bool CrewNotFound
        {
            get
            {
                return _crewNotFound;
            }
            set
            {
                if (Set(() => CrewNotFound, ref _crewNotFound, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        public string NewCrewId
        {
            get
            {
                return _newCrewId;
            }
            set
            {
                if (Set(() => NewCrewId, ref _newCrewId, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        #endregion Properties

        public MarineLookup SelectedUserNationality
        {
            get
            {
                return _selectedUserNationality;
            }
            set
            {
                // Only a real change of selection writes to Nationality.
                if (Set(() => SelectedUserNationality, ref _selectedUserNationality, value))
                {
                    OnSelectedUserNationalityChanged();
                }
            }
        }

        private async Task GetRoleList(CancellationToken token)
        {
            // The busy counter is raised here and lowered in finally, so it stays balanced whether
            // the call succeeds, is cancelled or throws. A cancellation leaves RoleList as it was;
            // any other exception propagates out of StartAsync.
            AddIsBusy();
            try
            {
                // Requests roles with no name filter and without limiting them to vessel roles.
                RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(new GetRoleListRequest { RoleName = null, LoadOnlyVesselRoles = false }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetUserNationality(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                CrewNationality = await VMService.DataService.CrewOnboardAPI.GetNationalities(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // This check runs after the busy state is cleared, even after a cancelled load, and
            // uses whatever CrewNationality holds at that point. The entity's existing Nationality
            // is matched against the list identifiers; with no list, no nationality or no match,
            // nothing is preselected.
            if (CrewNationality != null && !string.IsNullOrWhiteSpace(Nationality) && CrewNationality.Any(x => x.Identifier == Nationality))
            {
                // Assigning the backing field and raising the notification by hand skips the
                // setter, so Nationality is not rewritten and nothing is marked dirty during
                // loading.
                _selectedUserNationality = CrewNationality.FirstOrDefault(x => x.Identifier == Nationality);
                RaisePropertyChanged(() => SelectedUserNationality);
            }
        }
        private void OnSelectedUserNationalityChanged()
        {
            // A null selection clears Nationality.
            Nationality = _selectedUserNationality?.Identifier;
        }
        public override void Cleanup()
        {
            // Empties and drops the lookup lists and clears the role and crew-nationality
            // selections before the base cleanup runs.
            if (_crewNationality != null)
            {
                _crewNationality.Clear();
                _crewNationality = null;
            }
            if (_roleList != null)
            {
                _roleList.Clear();
                _roleList = null;
            }
            _selectedRole = null;
            _selectedCrewNationality = null;
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks. The C# language drops calls to a partial method that has no implementing
        /// declaration, so each hook does nothing unless another part of this class defines it. The
        /// Changing hooks take the value by ref and can replace it before it is compared and
        /// stored.
        /// </summary>
        partial void OnSelectedRankChanged();
        partial void OnAccidentLocationChanging(ref string value);
        partial void OnAccidentLocationChanged();
        partial void OnAddressChanging(ref string value);
        partial void OnAddressChanged();
        partial void OnBookNoChanging(ref string value);
        partial void OnBookNoChanged();
        partial void OnUserIdChanging(ref string value);
        partial void OnUserIdChanged();
        partial void OnDateChanging(ref DateTime? value);
        partial void OnDateChanged();
        partial void OnForenameChanging(ref string value);
        partial void OnForenameChanged();
        partial void OnSurnameChanging(ref string value);
        partial void OnSurnameChanged();
        partial void OnIcwDeletedChanging(ref bool? value);
        partial void OnIcwDeletedChanged();
        partial void OnIcwIdChanging(ref string value);
        partial void OnIcwIdChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnInjPersonStatementChanging(ref bool? value);
        partial void OnInjPersonStatementChanged();
        partial void OnInvCommentsChanging(ref string value);
        partial void OnInvCommentsChanged();
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
        partial void OnNationalityChanging(ref string value);
        partial void OnNationalityChanged();
        partial void OnOccupationChanging(ref string value);
        partial void OnOccupationChanged();
        partial void OnOccurrenceDetailsChanging(ref string value);
        partial void OnOccurrenceDetailsChanged();
        partial void OnPassportNoChanging(ref string value);
        partial void OnPassportNoChanged();
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleDescriptionChanging(ref string value);
        partial void OnRoleDescriptionChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnStatementChanging(ref string value);
        partial void OnStatementChanged();
    }
}
