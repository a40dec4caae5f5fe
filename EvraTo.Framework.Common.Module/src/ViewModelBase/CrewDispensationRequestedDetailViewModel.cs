/*
 * A view-model that wraps a crew dispensation request entity. It exposes each entity field as a
 * property that raises change notification and, on a real change, marks the wrapper dirty. At
 * construction, OnInitialised builds the crew display name, filters the status choices and works
 * out how long approval took. It also keeps the status the record had when it loaded, so that
 * status is never filtered out of the choices. The choices depend on two permission flags and on
 * whether the current user is the approver. SetWaiverRestrictions uses the same inputs to set the
 * two disable flags, but nothing here calls it, so callers must invoke it themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDispensationRequestedDetailViewModel : BaseEntityWrapper<Contracts.Custom.Crew.CrewDispensationRequestedDetail>
    {
        #region Fields

        /// <summary>
        /// True only while OnInitialised builds the name and status list; it is set back to false
        /// before the approval duration is computed.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// The full set of status options passed to the first constructor, before filtering; null
        /// when the parameterless-entity constructor is used.
        /// </summary>
        private List<TableAttribute> _statusListInternal;
        /// <summary>
        /// The status id captured at load. SetStatusList always keeps this option, even when it
        /// would otherwise hide Approved or Rejected.
        /// </summary>
        private string _dispensationStatusIdBeforeEdit;
        /// <summary>
        /// The current user's id. It is compared ordinally and case-sensitively with ApprovedById
        /// in SetStatusList and with ApprovedByUserId in SetWaiverRestrictions.
        /// </summary>
        private string _userId;
        private string _crewFullName;
        private TableAttribute _selectedStatus;
        private BaseScrollItem<UserSearchResponse> _approvedByUser;
        /// <summary>
        /// A view-model-only approver id that SetStatusList reads. It is separate from the entity's
        /// ApprovedByUserId, which SetWaiverRestrictions uses.
        /// </summary>
        private string _approvedById;
        private SpecialisedObservableCollection<TableAttribute> _statusList;
        private bool _disableApprover;
        private bool _disableStatus;
        /// <summary>
        /// The approval duration (ApprovedOn minus CreatedOn), computed once in OnInitialised.
        /// </summary>
        private TimeSpan? _timeSpentForApproval;
        private bool _isHighlightRow;

        #endregion

        #region Properties

        /// <summary>
        /// Looks up the Crew security key on every access rather than caching it. When true, this
        /// permission lifts the Approved/Rejected filtering in SetStatusList and both restrictions
        /// in SetWaiverRestrictions.
        /// </summary>
        public bool DocumentWaiverAdminControl => VMService.ModuleService.GetSecurityKey("Crew",
                                                                         "95BCC02D-FF1B-411C-A05C-345417C70662"
                                                                          ).Permission;

        /// <summary>
        /// Also looked up on each access. This permission lifts the Approved/Rejected filtering and
        /// DisableStatus, but not DisableApprover.
        /// </summary>
        public bool ApproveRejectCrewDispensationControl => VMService.ModuleService.GetSecurityKey("Crew",
                                                                                "4DFC5BB3-0893-4846-86DB-EE28417D4A16"
                                                                                 ).Permission;

        /// <summary>
        /// Computed on each read, and no setter raises change for it, so a binding refreshes only
        /// when something notifies it.
        /// </summary>
        public bool IsShowServiceInactiveAlert
        {
            get
            {
                // If there is no linked service, no alert is shown, whatever IsServiceInactive
                // holds.
                if (string.IsNullOrWhiteSpace(ServiceId))
                {
                    return false;
                }

                // A null IsServiceInactive counts as false. Statuses are compared as strings
                // against the enum key values, so only Pending and Approved trigger the alert.
                return IsServiceInactive.GetValueOrDefault() &&
                       (DispensationStatusId == EnumsHelper.GetKeyValue(DispensationStatus.Pending)
                        || DispensationStatusId == EnumsHelper.GetKeyValue(DispensationStatus.Approved));
            }
        }

        /// <summary>
        /// Formats the approval duration, for example one day, two hours and thirty minutes gives
        /// "1D 02H 30M". Days are not padded and seconds are dropped. If ApprovedOn is earlier than
        /// CreatedOn, the parts are negative: minus ninety minutes gives "0D -01H -30M".
        /// </summary>
        public string TimeSpentForApprovalFormatted
        {
            get
            {
                if (TimeSpentForApproval.HasValue)
                {
                    var days = TimeSpentForApproval.Value.Days;
                    var hours = TimeSpentForApproval.Value.Hours;
                    var minutes = TimeSpentForApproval.Value.Minutes;
                    return $"{days}D {hours:00}H {minutes:00}M";
                }
                else
                {
                    // Null when either date was missing at load, because TimeSpentForApproval then
                    // stays unset.
                    return null;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity. The fields and SelectedStatus are assigned before
        /// OnInitialised because SetStatusList reads _statusListInternal, _userId and the incoming
        /// selection.
        /// </summary>
        public CrewDispensationRequestedDetailViewModel(Contracts.Custom.Crew.CrewDispensationRequestedDetail entity,
            INavigationContext context, bool isStartMarkingDirty, List<TableAttribute> statusListInternal, string userId,
            TableAttribute selectedStatus,
            BaseScrollItem<UserSearchResponse> approvedByUser) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            _statusListInternal = statusListInternal;
            _userId = userId;
            // Assigned here so SetStatusList can clone it and then reselect the matching instance
            // from the filtered list.
            SelectedStatus = selectedStatus;
            ApprovedByUser = approvedByUser;
            OnInitialised();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Produces "Surname, FirstName " with a trailing space, for example "Smith, Ann ".
        /// MiddleName is left out, and the result is empty when Surname is blank. The Surname and
        /// CrewFirstName setters don't call this, so later edits don't refresh CrewFullName.
        /// </summary>
        private void SetCrewFullName()
        {
            CrewFullName = string.IsNullOrWhiteSpace(Surname) ? string.Empty : Surname + ", " + CrewFirstName + " ";
        }

        /// <summary>
        /// Rebuilds StatusList from _statusListInternal, hiding Approved and Rejected from users
        /// who may not choose them, then restores the selection by matching BitValue.
        /// </summary>
        private void SetStatusList()
        {
            TableAttribute currentStatus = null;
            if (SelectedStatus != null)
            {
                // A clone is taken before the list is cleared, so the selection's BitValue is
                // still available for matching after the old items are removed.
                currentStatus = SelectedStatus.GetClone();
            }

            // After its first creation the existing collection is cleared and refilled in place,
            // so anything bound to StatusList keeps the same instance.
            if (StatusList == null)
            {
                StatusList = new SpecialisedObservableCollection<TableAttribute>();
            }
            else
            {
                StatusList.Clear();
            }

            if (_statusListInternal != null && _statusListInternal.Any())
            {
                // Convert.ToInt32 throws if an enum key value or the captured status id is not
                // numeric. A blank captured id becomes null and matches no option.
                var approvedId = Convert.ToInt32(EnumsHelper.GetKeyValue(DispensationStatus.Approved));
                var rejectedId = Convert.ToInt32(EnumsHelper.GetKeyValue(DispensationStatus.Rejected));
                int? dispensationStatusIdBeforeEdit = !string.IsNullOrWhiteSpace(_dispensationStatusIdBeforeEdit)
                    ? Convert.ToInt32(_dispensationStatusIdBeforeEdit)
                    : null;
                // Uses ApprovedById, the view-model field, not the entity's ApprovedByUserId.
                bool isApprover = !string.IsNullOrWhiteSpace(ApprovedById) && ApprovedById.Equals(_userId);
                foreach (TableAttribute status in _statusListInternal)
                {
                    bool isApprovedOrRejected = (status.BitValue == approvedId || status.BitValue == rejectedId);
                    bool isInitialStatus = dispensationStatusIdBeforeEdit.HasValue &&
                                           (status.BitValue == dispensationStatusIdBeforeEdit.Value);
                    // An Approved or Rejected option is kept only if it is the status captured at
                    // load, or the user holds either permission, or the user is the approver. For
                    // example, a Pending record opened by a user with no permission who is not the
                    // approver offers neither Approved nor Rejected. If the record loaded as
                    // Approved, Approved stays in the list but Rejected is still hidden.
                    if (isApprovedOrRejected && !isInitialStatus && !DocumentWaiverAdminControl
                                                      && !ApproveRejectCrewDispensationControl && !isApprover)
                    {
                        continue;
                    }
                    StatusList.Add(status);
                }
            }

            // Reselects by BitValue so SelectedStatus points at an instance inside the new list,
            // not at the clone or the old item.
            if (currentStatus != null && StatusList.Any(type => type.BitValue == currentStatus.BitValue))
            {
                SelectedStatus = StatusList.FirstOrDefault(type => type.BitValue == currentStatus.BitValue);
            }
            else if (!string.IsNullOrWhiteSpace(DispensationStatusId))
            {
                SelectedStatus = StatusList.FirstOrDefault(type =>
                    type.BitValue == Convert.ToInt32(DispensationStatusId));
            }
        }

        #endregion

        #region Custom Methods

        /// <summary>
        /// Sets both disable flags from the current status and permissions. Callers must run it
        /// again after the status or approver changes, because no setter here does.
        /// </summary>
        public void SetWaiverRestrictions()
        {
            bool isApprover = !string.IsNullOrWhiteSpace(ApprovedByUserId) && ApprovedByUserId.Equals(_userId);
            // The approver can't be changed once the status is Approved or Expired, unless the
            // user has the document waiver admin permission. ApproveRejectCrewDispensationControl
            // and being the approver don't lift this.
            DisableApprover = (DispensationStatusId == EnumsHelper.GetKeyValue(DispensationStatus.Approved)
                               || DispensationStatusId == EnumsHelper.GetKeyValue(DispensationStatus.Expired)) &&
                              !DocumentWaiverAdminControl;

            // The status is locked once it is Approved or Rejected, unless the user holds either
            // permission or is the approver. For example, an approved record opened by its
            // approver with no permissions gives DisableApprover true and DisableStatus false.
            DisableStatus = (DispensationStatusId == EnumsHelper.GetKeyValue(DispensationStatus.Approved)
                             || DispensationStatusId == EnumsHelper.GetKeyValue(DispensationStatus.Rejected)) &&
                            !DocumentWaiverAdminControl && !ApproveRejectCrewDispensationControl && !isApprover;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern: the getter returns null when Entity
        /// is null, and the setter then does nothing. Otherwise the value is written and
        /// AddConditionalIsDirty runs only when static Equals finds a difference. Change
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public string DispensationId
        {
            get => Entity?.DispensationId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DispensationId, value))
                    {
                        Entity.DispensationId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DispensationId);
                }
            }
        }

        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string Surname
        {
            get => Entity?.Surname;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        public string DispensationType
        {
            get => Entity?.DispensationType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DispensationType, value))
                    {
                        Entity.DispensationType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DispensationType);
                }
            }
        }

        public string DispensationName
        {
            get => Entity?.DispensationName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DispensationName, value))
                    {
                        Entity.DispensationName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DispensationName);
                }
            }
        }

        /// <summary>
        /// Changing this doesn't rebuild StatusList, update SelectedStatus, refresh the disable
        /// flags, or notify IsShowServiceInactiveAlert. It is the value SetStatusList falls back to
        /// and that SetWaiverRestrictions tests.
        /// </summary>
        public string DispensationStatusId
        {
            get => Entity?.DispensationStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DispensationStatusId, value))
                    {
                        Entity.DispensationStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DispensationStatusId);
                }
            }
        }

        public string DispensationStatusDescription
        {
            get => Entity?.DispensationStatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DispensationStatusDescription, value))
                    {
                        Entity.DispensationStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DispensationStatusDescription);
                }
            }
        }

        /// <summary>
        /// A blank value suppresses IsShowServiceInactiveAlert.
        /// </summary>
        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public DateTime? ServiceStartDate
        {
            get => Entity?.ServiceStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public DateTime? ServiceEndDate
        {
            get => Entity?.ServiceEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public bool? IsExpired
        {
            get => Entity?.IsExpired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsExpired, value))
                    {
                        Entity.IsExpired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsExpired);
                }
            }
        }

        public DateTime? ExpiryDate
        {
            get => Entity?.ExpiryDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        public string RequestedBy
        {
            get => Entity?.RequestedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        public DateTime? RequestedOn
        {
            get => Entity?.RequestedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, a real change here also runs the OnApprovedByChanged hook,
        /// after the dirty mark and before change notification.
        /// </summary>
        public string ApprovedBy
        {
            get => Entity?.ApprovedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                        OnApprovedByChanged();
                    }

                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        /// <summary>
        /// Read only in OnInitialised to derive TimeSpentForApproval, so a later change doesn't
        /// update the duration.
        /// </summary>
        public DateTime? ApprovedOn
        {
            get => Entity?.ApprovedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }

        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string CrewPCN
        {
            get => Entity?.CrewPCN;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        /// <summary>
        /// SetWaiverRestrictions compares this ordinally with _userId to decide whether the current
        /// user is the approver.
        /// </summary>
        public string ApprovedByUserId
        {
            get => Entity?.ApprovedByUserId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedByUserId, value))
                    {
                        Entity.ApprovedByUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovedByUserId);
                }
            }
        }

        /// <summary>
        /// Paired with ApprovedOn in OnInitialised; a null value leaves the approval duration
        /// unset.
        /// </summary>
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

        public string WaiverProcess
        {
            get => Entity?.WaiverProcess;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WaiverProcess, value))
                    {
                        Entity.WaiverProcess = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WaiverProcess);
                }
            }
        }

        /// <summary>
        /// A null value counts as false in IsShowServiceInactiveAlert.
        /// </summary>
        public bool? IsServiceInactive
        {
            get => Entity?.IsServiceInactive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsServiceInactive, value))
                    {
                        Entity.IsServiceInactive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsServiceInactive);
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts from a new, empty entity. _statusListInternal and _userId stay null, so
        /// StatusList ends empty and SelectedStatus stays null.
        /// </summary>
        public CrewDispensationRequestedDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new Contracts.Custom.Crew.CrewDispensationRequestedDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }


        #region Private Methods

        /// <summary>
        /// Order matters: the load-time status must be captured before SetStatusList, which relies
        /// on it to keep the original option visible.
        /// </summary>
        private void OnInitialised()
        {
            {
                _isInitialLoad = true;
                _dispensationStatusIdBeforeEdit = DispensationStatusId;
                SetCrewFullName();
                SetStatusList();
                _isInitialLoad = false;
            }

            // Only computed when both dates exist, for example creation at 09:00 one day and
            // approval at 11:30 the next gives a duration of one day, two hours and thirty
            // minutes.
            if (ApprovedOn != null && CreatedOn != null)
            {
                TimeSpentForApproval = ApprovedOn.Value - CreatedOn.Value;
            }
        }

        #endregion
        /// <summary>
        /// Runs only on a real change of ApprovedBy; it does nothing unless another part of this
        /// partial class implements it.
        /// </summary>
        partial void OnApprovedByChanged();

        /// <summary>
        /// Set by SetCrewFullName. Assigning it raises change even when the value is the same.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Not written back to DispensationStatusId; the setter only stores the value and notifies.
        /// </summary>
        public TableAttribute SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                _selectedStatus = value;
                RaisePropertyChanged(() => SelectedStatus);
            }
        }

        /// <summary>
        /// Passed in by the first constructor and only stored and notified here.
        /// </summary>
        public BaseScrollItem<UserSearchResponse> ApprovedByUser
        {
            get { return _approvedByUser; }
            set
            {
                _approvedByUser = value;
                RaisePropertyChanged(() => ApprovedByUser);
            }
        }

        public string ApprovedById
        {
            get { return _approvedById; }
            set
            {
                _approvedById = value;
                RaisePropertyChanged(() => ApprovedById);
            }
        }

        /// <summary>
        /// Filled by SetStatusList, which replaces the collection only when it is null.
        /// </summary>
        public SpecialisedObservableCollection<TableAttribute> StatusList
        {
            get { return _statusList; }
            set
            {
                _statusList = value;
                RaisePropertyChanged(() => StatusList);
            }
        }

        /// <summary>
        /// Written only by SetWaiverRestrictions; false until that runs.
        /// </summary>
        public bool DisableApprover
        {
            get { return _disableApprover; }
            set
            {
                _disableApprover = value;
                RaisePropertyChanged(() => DisableApprover);
            }
        }

        /// <summary>
        /// Written only by SetWaiverRestrictions; false until that runs.
        /// </summary>
        public bool DisableStatus
        {
            get { return _disableStatus; }
            set
            {
                _disableStatus = value;
                RaisePropertyChanged(() => DisableStatus);
            }
        }

        /// <summary>
        /// The setter doesn't raise change for TimeSpentForApprovalFormatted, so bindings to the
        /// formatted text don't refresh from it.
        /// </summary>
        public TimeSpan? TimeSpentForApproval
        {
            get { return _timeSpentForApproval; }
            set
            {
                _timeSpentForApproval = value;
                RaisePropertyChanged(() => TimeSpentForApproval);
            }
        }
    }
}
