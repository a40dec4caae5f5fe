/*
 * Wraps an insurance-claim damage report entity for editing, exposing its fields as notifying
 * properties that write through to the entity and mark the wrapper dirty only on real changes.
 * Construction builds child view models for the checklist, the two owner-claim user records and
 * the vessel attribute rows, then creates the user and port lookups and selects the stored ids in
 * them. Changing Date reloads the vessel's positions from the vessel service. Child view models
 * report their edits through OnPropertyChanged, which forwards to PropertyChangedAction. On save
 * the child records are folded back into the entity before it goes to the insurance claim API, and
 * Cleanup tears down every child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim
{
    /// <summary>
    /// Properties backed by Entity read and write the wrapped response. Date, Where, the two mode
    /// flags, the lookups and the child collections are held only on this view model.
    /// </summary>
    public class InsuranceClaimDamageDetailsResponseViewModel : BaseEntityWrapper<InsuranceClaimDamageDetailsResponse>
    {
        /// <summary>
        /// Called whenever the damage report changes, so the owner can refresh its commands.
        /// </summary>
        public Action PropertyChangedAction;

        #region Private Members

        /// <summary>
        /// Not stored on the entity. It is sent as the expected delivery date when vessel positions
        /// are requested.
        /// </summary>
        DateTime _date;
        string _where;
        bool _isSelectPortChecked;
        /// <summary>
        /// Set when InitialiseLookup creates the user lookup, so that SetDetailsOnRefresh calls
        /// RemoveIsBusy only on the first refresh after that.
        /// </summary>
        bool _isUserLookupBusy = false;
        UserLookupControlViewModel _userLookup;
        PortLookupControlViewModel _portLookup;
        SpecialisedObservableCollection<VesselPositionLookupViewModel> _vesselPositionList;
        SpecialisedObservableCollection<InsuranceClaimChecklistResponseViewModel> _checklist;
        InsuranceClaimUserDetailslistCollection _userDetails;
        InsuranceClaimUserDetailslistResponseViewModel _receivedFromInsDeptBy;
        InsuranceClaimUserDetailslistResponseViewModel _receivedOPDBy;

        #endregion

        #region Public Properties

        /// <summary>
        /// Assigning a new date starts a vessel position reload. Assigning the same date does
        /// nothing.
        /// </summary>
        public DateTime Date
        {
            get => _date;
            set
            {
                if (Set(() => Date, ref _date, value))
                {
                    // The reload is not awaited, so the setter returns at once and the list fills
                    // in later. A second date change clears the list and starts another load.
                    _ = LoadVesselPositionList();
                }
            }
        }

        public string Where
        {
            get => _where;
            set => Set(() => Where, ref _where, value);
        }

        /// <summary>
        /// Selecting the port mode and selecting the position-list mode each clear the other's
        /// selection, so at most one of the two location sources is kept chosen.
        /// </summary>
        public bool IsSelectPortChecked
        {
            get => _isSelectPortChecked;
            set
            {
                if (Set(() => IsSelectPortChecked, ref _isSelectPortChecked, value))
                {
                    // The Any check skips clearing when the position list is empty or has not been
                    // loaded yet.
                    if (VesselPositionList != null && VesselPositionList.Any())
                        VesselPositionList.SelectedItem = null;
                    AddConditionalIsDirty();
                }
            }
        }

        /// <summary>
        /// Defaults to true, so a new report starts in position-list mode. OnInitialised overrides
        /// it for a report that already has a ClaimId.
        /// </summary>
        bool _isPositionListChecked = true;

        public bool IsPositionListChecked
        {
            get => _isPositionListChecked;
            set
            {
                if (Set(() => IsPositionListChecked, ref _isPositionListChecked, value))
                {
                    // Clears any port picked earlier when the user switches to the position list.
                    if (PortLookup != null && PortLookup.Any())
                        PortLookup.SelectedItem = null;
                    AddConditionalIsDirty();
                }
            }
        }
        /// <summary>
        /// Built once by InitialiseLookup from three departments; SetDetailsOnRefresh is its
        /// selection callback.
        /// </summary>
        public UserLookupControlViewModel UserLookup
        {
            get => _userLookup;
            set => Set(() => UserLookup, ref _userLookup, value);
        }

        /// <summary>
        /// Built once by InitialiseLookup; SelectedPortChanged is its selection callback.
        /// </summary>
        public PortLookupControlViewModel PortLookup
        {
            get => _portLookup;
            set => Set(() => PortLookup, ref _portLookup, value);
        }
        /// <summary>
        /// Recreated or cleared by LoadVesselPositionList, then refilled from the service for
        /// VesselId and Date.
        /// </summary>
        public SpecialisedObservableCollection<VesselPositionLookupViewModel> VesselPositionList 
        {
            get => _vesselPositionList;
            set => Set(() => VesselPositionList, ref _vesselPositionList, value);
        }
        public SpecialisedObservableCollection<InsuranceClaimChecklistResponseViewModel> Checklist
        {
            get => _checklist;
            set => Set(() => Checklist, ref _checklist, value);
        }
        /// <summary>
        /// Holds only the user rows whose AttributeType is VesselAttributes. The two owner-claim
        /// rows are kept separately in ReceivedFromInsDeptBy and ReceivedOPDBy.
        /// </summary>
        public InsuranceClaimUserDetailslistCollection UserDetails
        {
            get => _userDetails;
            set => Set(() => UserDetails, ref _userDetails, value);
        }
        
        public InsuranceClaimUserDetailslistResponseViewModel ReceivedFromInsDeptBy
        {
            get => _receivedFromInsDeptBy;
            set => Set(() => ReceivedFromInsDeptBy, ref _receivedFromInsDeptBy, value);
        }
        public InsuranceClaimUserDetailslistResponseViewModel ReceivedOPDBy
        {
            get => _receivedOPDBy;
            set => Set(() => ReceivedOPDBy, ref _receivedOPDBy, value);
        }
        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity the getter
        /// yields null, 0 or false and the setter does nothing. Otherwise the value is written and
        /// the wrapper marked dirty only when it differs, but PropertyChanged is raised on every
        /// assignment.
        /// </summary>
        public string DamageReportId
        {
            get => Entity?.DamageReportId;
            set
            {
                if (Entity != null)
                {
                    // Equals compares by value, so assigning an identical id raises the
                    // notification without marking the report dirty.
                    if (!Equals(Entity.DamageReportId, value))
                    {
                        Entity.DamageReportId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DamageReportId);
                }
            }
        }
        public string ClaimId
        {
            get => Entity?.ClaimId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClaimId, value))
                    {
                        Entity.ClaimId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClaimId);
                }
            }
        }
        /// <summary>
        /// VesselId is copied into checklist items, the owner-claim records and UserDetails at
        /// construction. Changing it later updates only this entity.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Used after a position reload to reselect the matching position by PosId. It also decides
        /// the starting mode for an existing claim.
        /// </summary>
        public string PositionListId
        {
            get => Entity?.PositionListId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PositionListId, value))
                    {
                        Entity.PositionListId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PositionListId);
                }
            }
        }
        /// <summary>
        /// A port chosen in PortLookup reaches the entity through SelectedPortChanged, which writes
        /// Entity.PortId directly rather than through this setter.
        /// </summary>
        public string PortId
        {
            get => Entity?.PortId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        /// <summary>
        /// Decimal Equals compares numeric value, so changing Cargo from 5.0 to 5.00 counts as no
        /// change and does not mark the report dirty.
        /// </summary>
        public decimal Cargo
        {
            get => Entity?.Cargo ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cargo, value))
                    {
                        Entity.Cargo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Cargo);
                }
            }
        }
        public decimal ForwardDraft
        {
            get => Entity?.ForwardDraft ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForwardDraft, value))
                    {
                        Entity.ForwardDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ForwardDraft);
                }
            }
        }
        public decimal AfterDraft
        {
            get => Entity?.AfterDraft ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfterDraft, value))
                    {
                        Entity.AfterDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AfterDraft);
                }
            }
        }
        /// <summary>
        /// SetDetailsOnRefresh assigns this from the user picked in UserLookup. InitialiseLookup
        /// uses it to preselect that user.
        /// </summary>
        public string SuperintendentUserId
        {
            get => Entity?.SuperintendentUserId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuperintendentUserId, value))
                    {
                        Entity.SuperintendentUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SuperintendentUserId);
                }
            }
        }
        public string SuperintendentUserFirstName
        {
            get => Entity?.SuperintendentUserFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuperintendentUserFirstName, value))
                    {
                        Entity.SuperintendentUserFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SuperintendentUserFirstName);
                }
            }
        }
        public string SuperintendentUserLastName
        {
            get => Entity?.SuperintendentUserLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuperintendentUserLastName, value))
                    {
                        Entity.SuperintendentUserLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SuperintendentUserLastName);
                }
            }
        }
        public string SuperintendentUserDisplayName
        {
            get => Entity?.SuperintendentUserDisplayName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuperintendentUserDisplayName, value))
                    {
                        Entity.SuperintendentUserDisplayName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SuperintendentUserDisplayName);
                }
            }
        }
        public DateTime? ArrivalDate
        {
            get => Entity?.ArrivalDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ArrivalDate, value))
                    {
                        Entity.ArrivalDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ArrivalDate);
                }
            }
        }
        public DateTime? DepartureDate
        {
            get => Entity?.DepartureDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureDate, value))
                    {
                        Entity.DepartureDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }
        public string NatureofIncident
        {
            get => Entity?.NatureofIncident;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatureofIncident, value))
                    {
                        Entity.NatureofIncident = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NatureofIncident);
                }
            }
        }
        public string EffectsAndOtherCauses
        {
            get => Entity?.EffectsAndOtherCauses;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EffectsAndOtherCauses, value))
                    {
                        Entity.EffectsAndOtherCauses = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EffectsAndOtherCauses);
                }
            }
        }
        public string RepairsRequired
        {
            get => Entity?.RepairsRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RepairsRequired, value))
                    {
                        Entity.RepairsRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RepairsRequired);
                }
            }
        }
        /// <summary>
        /// The getter yields false when Entity is null, so an unbound wrapper reads as not deleted.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get => Entity?.CreatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        public string CreatedByUserName
        {
            get => Entity?.CreatedByUserName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByUserName, value))
                    {
                        Entity.CreatedByUserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedByUserName);
                }
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Wraps an existing response and passes false as the third base argument, where the
        /// new-report constructor passes true.
        /// </summary>
        public InsuranceClaimDamageDetailsResponseViewModel(InsuranceClaimDamageDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Starts a blank report around a freshly created entity. OnInitialised then creates empty
        /// owner-claim records and an empty vessel attribute collection.
        /// </summary>
        public InsuranceClaimDamageDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InsuranceClaimDamageDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Creates each lookup only if it is missing, then asks it to select the stored id. Each
        /// UpdateSelectionFromId call is discarded unawaited, so the selection may arrive after
        /// construction returns.
        /// </summary>
        private void InitialiseLookup()
        {
            if (UserLookup == null)
            {
                _isUserLookupBusy = true;
                // The user search covers only the marine operations, technical shore-based and
                // ship management departments.
                UserLookup = new UserLookupControlViewModel(NavigationContext, new List<UserDepartmentViewModel> {
                    new UserDepartmentViewModel(Departments.MarineOperations, NavigationContext),
                    new UserDepartmentViewModel(Departments.TechnicalShorebased, NavigationContext),
                    new UserDepartmentViewModel(Departments.ShipManagement, NavigationContext)
                }, null, SetDetailsOnRefresh, false);
            }
            if (PortLookup == null)
            {
                PortLookup = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);
            }
            // A blank PortId or SuperintendentUserId leaves the lookup with nothing selected.
            if (!string.IsNullOrWhiteSpace(PortId))
            {
                _ = PortLookup.UpdateSelectionFromId(PortId);
            }
            if (!string.IsNullOrWhiteSpace(SuperintendentUserId))
            {
                _ = UserLookup.UpdateSelectionFromId(SuperintendentUserId);
            }
        }
        /// <summary>
        /// A null selection is ignored, so clearing the lookup keeps the port id already on the
        /// entity.
        /// </summary>
        private void SelectedPortChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null)
            {
                PortLookup.SelectedItem = selectedItem;
                // The wrapper's PortIdentifier becomes the report's PortId. Because this bypasses
                // the PortId property, no dirty mark or PortId notification comes from this line.
                Entity.PortId = selectedItem.Entity.PortIdentifier;
            }
        }
        /// <summary>
        /// Refresh callback of the user lookup. It copies the chosen user's id into
        /// SuperintendentUserId, and after the first refresh it removes the busy state.
        /// </summary>
        private void SetDetailsOnRefresh(BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.UserSearchResponse> selectedUser)
        {
            if (selectedUser != null)
            {
                // The selection is applied only when the lookup exists and holds items.
                if(UserLookup != null && UserLookup.Any())
                {
                    UserLookup.SelectedItem = selectedUser;
                    SuperintendentUserId = selectedUser.Entity.UserId;
                }
            }
            if (_isUserLookupBusy)
            {
                RemoveIsBusy();
                _isUserLookupBusy = false;
            }

        }
        /// <summary>
        /// Clears or creates the list first, so stale positions disappear even if no request is
        /// made. A request is sent only when VesselId is not blank.
        /// </summary>
        async Task LoadVesselPositionList()
        {
            if (VesselPositionList == null)
                VesselPositionList = new SpecialisedObservableCollection<VesselPositionLookupViewModel>();
            else
                VesselPositionList.Clear();
            if (!string.IsNullOrWhiteSpace(VesselId) && Date != null)
            {
                // Uses the view model's current token, so a cancellation ends the request early.
                var token = GetCurrentCancellationToken();
                System.Collections.Generic.List<Contracts.Custom.Vessel.VesselPositionLookup> positionList = null;
                // AddIsBusy is paired with the RemoveIsBusy in finally, so the busy state is
                // released whether the call succeeds, fails or is cancelled.
                AddIsBusy();

                try
                {
                    positionList = await VMService.DataService.VesselServiceCoreAPI.GetVesPositionForRequisition(new EvraTo.Framework.Common.Model.VesselDetails.GetVesPositionForRequisitionRequest
                    {
                        VesselId = VesselId,
                        ExpectedDelieveryDate = Date
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty or null result adds nothing, leaving the cleared list in place.
                if (positionList != null && positionList.Any())
                {
                    VesselPositionList.AddRange(positionList.Select(x => new VesselPositionLookupViewModel(x, NavigationContext)).ToList());
                }
                // The stored position is reselected after every reload. If no loaded PosId
                // matches, FirstOrDefault gives null and the selection is cleared.
                if (PositionListId != null)
                {
                    VesselPositionList.SelectedItem =  VesselPositionList.FirstOrDefault(x => x.PosId == PositionListId);
                }
            }
        }

        /// <summary>
        /// Passed to every child view model and to UserDetails, so that an edit in any child
        /// reaches the owner through PropertyChangedAction.
        /// </summary>
        void OnPropertyChanged()
        {
            PropertyChangedAction?.Invoke();
        }
        /// <summary>
        /// Splits the entity's user list by AttributeType and Attribute. The OwnerClaim row with
        /// ReceivedFromInstDept becomes ReceivedFromInsDeptBy, the OwnerClaim row with ReceivedOPD
        /// becomes ReceivedOPDBy, and VesselAttributes rows fill UserDetails.
        /// </summary>
        private void InitialiseUserDetails()
        {
            if (Entity.UserDetailist != null && Entity.UserDetailist.Any())
            {
               
                // If several rows match, FirstOrDefault keeps the first and ignores the rest.
                if (Entity.UserDetailist.Any(x => x.AttributeType == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim) && x.Attribute == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedFromInstDept)))
                {
                    ReceivedFromInsDeptBy = new InsuranceClaimUserDetailslistResponseViewModel(Entity.UserDetailist.FirstOrDefault(x => x.AttributeType == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim) && x.Attribute == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedFromInstDept)), NavigationContext)
                    {
                        PropertyChangedAction = OnPropertyChanged
                    };
                }
                else
                {
                    // With no stored row, a blank one is created with the right keys and this
                    // report's vessel, claim and report ids, so the owner-claim field always has a
                    // record to edit and save.
                    ReceivedFromInsDeptBy = new InsuranceClaimUserDetailslistResponseViewModel(new InsuranceClaimUserDetailslistResponse
                    {
                        AttributeType = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim),
                        Attribute = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedFromInstDept),
                        VesselId = VesselId,
                        ClaimId = ClaimId,
                        DamageReportId = DamageReportId
                    }, NavigationContext)
                    {
                        PropertyChangedAction = OnPropertyChanged
                    };
                }
                if (Entity.UserDetailist.Any(x => x.AttributeType == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim) && x.Attribute == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedOPD)))
                {
                    ReceivedOPDBy = new InsuranceClaimUserDetailslistResponseViewModel(Entity.UserDetailist.FirstOrDefault(x => x.AttributeType == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim) && x.Attribute == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedOPD)), NavigationContext)
                    {
                        PropertyChangedAction = OnPropertyChanged
                    };
                }
                else
                {
                    ReceivedOPDBy = new InsuranceClaimUserDetailslistResponseViewModel(new InsuranceClaimUserDetailslistResponse
                    {
                        AttributeType = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim),
                        Attribute = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedOPD),
                        VesselId = VesselId,
                        ClaimId = ClaimId,
                        DamageReportId = DamageReportId
                    }, NavigationContext)
                    {
                        PropertyChangedAction = OnPropertyChanged
                    };
                }

                // The collection is given the report ids and OnPropertyChanged so that vessel
                // attribute rows can report edits.
                UserDetails = new InsuranceClaimUserDetailslistCollection(NavigationContext, OnPropertyChanged)
                {
                    VesselId = VesselId,
                    ClaimId = ClaimId,
                    DamageReportId = DamageReportId
                };
                if (Entity.UserDetailist.Any(x => x.AttributeType == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.VesselAttributes)))
                {
                    // The added rows receive no PropertyChangedAction of their own here; they are
                    // wrapped only with the navigation context.
                    UserDetails.AddRange(Entity.UserDetailist.Where(x => x.AttributeType == EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.VesselAttributes)).Select(x => new InsuranceClaimUserDetailslistResponseViewModel(x, NavigationContext)).ToList());
                }
                // Not awaited. RaisePropertyChanged follows at once, so the initialisation may
                // still be running when the view rebinds.
                _ = UserDetails.InitialiseVesselAttribute();
                RaisePropertyChanged(() => UserDetails);

            }
            else
            {
                // For an empty or null user list the same three objects are created blank.
                // InitialiseVesselAttribute is not called in this branch.
                UserDetails = new InsuranceClaimUserDetailslistCollection(NavigationContext, OnPropertyChanged)
                {
                    VesselId = VesselId,
                    ClaimId = ClaimId,
                    DamageReportId = DamageReportId
                };
                ReceivedFromInsDeptBy = new InsuranceClaimUserDetailslistResponseViewModel(new InsuranceClaimUserDetailslistResponse
                {
                    AttributeType = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim),
                    Attribute = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedFromInstDept),
                    VesselId = VesselId,
                    ClaimId = ClaimId,
                    DamageReportId = DamageReportId
                }, NavigationContext)
                {
                    PropertyChangedAction = OnPropertyChanged
                };
                ReceivedOPDBy = new InsuranceClaimUserDetailslistResponseViewModel(new InsuranceClaimUserDetailslistResponse
                {
                    AttributeType = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptUserType.OwnerClaim),
                    Attribute = EnumsHelper.GetKeyValue(InsuranceClaimDamageRptReportUser.ReceivedOPD),
                    VesselId = VesselId,
                    ClaimId = ClaimId,
                    DamageReportId = DamageReportId
                }, NavigationContext)
                {
                    PropertyChangedAction = OnPropertyChanged
                };

            }
        }
        /// <summary>
        /// Order matters: checklist, user records, then lookups, because InitialiseLookup reads
        /// PortId and SuperintendentUserId and Refresh on the user lookup needs the lookup to
        /// exist.
        /// </summary>
        private void OnInitialised()
        {
            if(Entity.Checklist != null && Entity.Checklist.Any())
            {
                foreach (var item in Entity.Checklist)
                {
                    // Stamps each checklist entity with this report's VesselId before it is
                    // wrapped.
                    item.VesselId = VesselId;
                }

                Checklist = new SpecialisedObservableCollection<InsuranceClaimChecklistResponseViewModel>(Entity.Checklist.Select(x => new InsuranceClaimChecklistResponseViewModel(x, NavigationContext){ PropertyChangedAction = OnPropertyChanged}));
            }
            // Only a report with a ClaimId takes its mode from the stored ids. For example,
            // PositionListId "P1" with a blank PortId gives position-list mode on and port mode
            // off. The backing fields are set directly, so neither setter's clearing or dirty
            // marking runs.
            if (!string.IsNullOrWhiteSpace(ClaimId))
            {
                _isPositionListChecked = !string.IsNullOrWhiteSpace(PositionListId);
                _isSelectPortChecked = !string.IsNullOrWhiteSpace(PortId);
            }
            InitialiseUserDetails();
            InitialiseLookup();
            if (UserLookup != null)
            {
                // Refresh leads the user lookup to run SetDetailsOnRefresh, which selects the
                // superintendent and clears the busy flag.
                UserLookup.Refresh();
            }
        }
       
        /// <summary>
        /// Sends Entity with the view model's own cancellation token rather than the entity and
        /// token passed in.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<InsuranceClaimDamageDetailsResponse>> ExecuteSave(InsuranceClaimDamageDetailsResponse entity, CancellationToken token)
        {
            // Rebuilds Entity.UserDetailist from the child view models before the save.
            FinalisingUserDetails();
            // The checklist entities replace the entity's list only when at least one checklist
            // item is dirty. Otherwise the list loaded at construction is sent unchanged.
            if(Checklist != null && Checklist.Where(x=>x.IsDirty).Any())
            {
                Entity.Checklist.Clear();
                Entity.Checklist = Checklist.Select(x => x.Entity).ToList();
            }
            return await VMService.DataService.SSInsuranceClaimAPI.SaveInsuranceClaimDamageReport(Entity, GetCurrentCancellationToken());
        }
        /// <summary>
        /// Writes the owner-claim records first, then the vessel attribute rows.
        /// </summary>
        private void FinalisingUserDetails()
        {
            // A null or empty list is replaced by a new list, so the Add calls below always have a
            // target.
            if(Entity.UserDetailist == null || !Entity.UserDetailist.Any())
            {
                Entity.UserDetailist = new List<InsuranceClaimUserDetailslistResponse>();
            }
            // Clearing drops every row loaded at construction. The saved list holds only what is
            // added back below.
            Entity.UserDetailist.Clear();
            if (ReceivedFromInsDeptBy != null)
            {
                Entity.UserDetailist.Add(ReceivedFromInsDeptBy.Entity);
            }
            if (ReceivedOPDBy != null)
            {
                Entity.UserDetailist.Add(ReceivedOPDBy.Entity);
            }
            // Vessel attribute rows are added only when the collection is dirty. For example, a
            // loaded list of two owner rows and three attribute rows with no attribute edits saves
            // as just the two owner rows.
            if (UserDetails.IsDirty)
            {
                Entity.UserDetailist.AddRange(UserDetails.Select(x => x.Entity));
            }
        }
        #endregion
        #region Implementation of ICleanup
        /// <summary>
        /// Detaches the owner callback first so that no child notification reaches the owner during
        /// teardown. Then each child is cleaned up and released before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (PropertyChangedAction != null)
            {
                PropertyChangedAction = null;
            }
            if(UserDetails != null)
            {
                UserDetails.Cleanup();
                UserDetails = null;
            }
            if(ReceivedOPDBy != null)
            {
                ReceivedOPDBy.Cleanup();
                ReceivedOPDBy = null;
            }
            if(ReceivedFromInsDeptBy != null)
            {
                ReceivedFromInsDeptBy.Cleanup();
                ReceivedFromInsDeptBy = null;
            }
            if(Checklist != null)
            {
                Checklist.Cleanup();
                Checklist = null;
            }
            if(VesselPositionList != null)
            {
                VesselPositionList.Cleanup();
                VesselPositionList = null;
            }
            if (PortLookup != null)
            {
                PortLookup.Cleanup();
                PortLookup = null;
            }
            if (UserLookup != null)
            {
                UserLookup.Cleanup();
                UserLookup = null;
            }

            // Runs last, after every child owned by this wrapper has been released.
            base.Cleanup();
        }
        #endregion
    }
}
