/*
 * Wraps one DigitalVerificationBatchEventDetail entity for binding. The entity-backed properties
 * read and write straight through to its fields, while four display-only names are fetched on
 * demand and an IsSeaPassage flag is derived once at construction. Five lazily built relay
 * commands drive the screen. Three of them hand voyage reporting parameters, drawn from the
 * entity's ids and dates, to the navigation service. The other two fill the display names by
 * calling the crew service or the shared user and role service. Both lookups share the base
 * cancellation token and busy state, releasing the prior token before taking a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class DigitalVerificationBatchEventDetailViewModel : BaseEntityWrapper<DigitalVerificationBatchEventDetail>
    {
        #region Field
        /// <summary>
        /// These display fields are not stored on the entity. The crew and user lookups fill them
        /// on demand, and they never mark the model dirty.
        /// </summary>
        private string _rnkDescription;
        /// <summary>
        /// Filled by GetCrewPersonalDetailsByCrewId or GetCrewPersonalDetailsByCrewIdTp, whichever
        /// crew id the vessel lookup picks. Both write the same forename, space, surname form, so
        /// the screen cannot tell which source supplied it.
        /// </summary>
        private string _crwFullName;
        /// <summary>
        /// These two are filled by the office lookup. The user name comes from GetUserDetailsAsync
        /// and the role name from GetRoleDetailsAsync, and each is written independently, so one
        /// can be filled while the other stays blank.
        /// </summary>
        private string _usrNameApprovedBy;
        private string _roleNameApprovedBy;
        /// <summary>
        /// Set only once, at construction, from SpaId and PsfId. Later edits to those ids do not
        /// update it.
        /// </summary>
        private bool _isSeaPassage;
        #endregion

        #region Properties
        /// <summary>
        /// Written only by GetCrewRanksAsync. OpenVesselConfirmation reads it, together with
        /// CrwFullName, to decide whether the vessel lookup must run again, so giving both a
        /// non-blank value from outside stops any further crew service calls.
        /// </summary>
        public string RnkDescription
        {
            get => _rnkDescription;
            set => Set(() => RnkDescription, ref _rnkDescription, value);
        }

        public string CrwFullName
        {
            get => _crwFullName;
            set => Set(() => CrwFullName, ref _crwFullName, value);
        }

        /// <summary>
        /// Written only by GetUserDetailsAsync. Together with RoleNameApprovedBy it gates
        /// OpenOfficeConfirmation in the same way the crew fields gate the vessel side.
        /// </summary>
        public string UsrNameApprovedBy
        {
            get => _usrNameApprovedBy;
            set => Set(() => UsrNameApprovedBy, ref _usrNameApprovedBy, value);
        }

        public string RoleNameApprovedBy
        {
            get => _roleNameApprovedBy;
            set => Set(() => RoleNameApprovedBy, ref _roleNameApprovedBy, value);
        }

        /// <summary>
        /// The setter is public, so a caller can overwrite the flag directly. It then no longer
        /// matches the rule applied in OnInitialised.
        /// </summary>
        public bool IsSeaPassage
        {
            get => _isSeaPassage;
            set => Set(() => IsSeaPassage, ref _isSeaPassage, value);
        }

        /// <summary>
        /// Every entity-backed property below follows the same pattern. While Entity is null, reads
        /// give null and writes are ignored without raising any change. The Changing hook may
        /// rewrite the value before it is compared. Dirty marking and the Changed hook run only
        /// when the value really differs, but PropertyChanged is raised on every write, even an
        /// equal one.
        /// </summary>
        public string VesId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.vesId;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    // object.Equals on strings compares ordinally and case-sensitively. Changing
                    // "abc" to "ABC", or adding a trailing space, counts as a change and marks the
                    // model dirty, while assigning an equal string again does not.
                    if (!object.Equals(Entity.vesId, value))
                    {
                        Entity.vesId = value;
                        // The entity field is written before AddConditionalIsDirty and the Changed
                        // hook run, so both already see the new value.
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    // Because this sits outside the equality check, a view whose input the
                    // Changing hook rewrote back to the stored value is still told to re-read, and
                    // it shows what was actually kept.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// Passed as PosId to voyage reporting in NavigateVoyageReportWithAutoOpen. No other method
        /// here reads it.
        /// </summary>
        public string PosId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.posId;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!object.Equals(Entity.posId, value))
                    {
                        Entity.posId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        public string ActivityName
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityName;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!object.Equals(Entity.activityName, value))
                    {
                        Entity.activityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }
        /// <summary>
        /// Feeds both ends of the voyage reporting date filter. It is the basis of FilterStartDate,
        /// and it is also the basis of FilterEndDate whenever ActivityEndDate is null.
        /// </summary>
        public DateTime? ActivityStartDate
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityStartDate;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityStartDateChanging(ref value);
                    // Nullable DateTime equality compares ticks only, not Kind. Writing a UTC
                    // value with the same ticks as a stored local one is treated as no change, so
                    // the stored value and its Kind stay as they were.
                    if (!object.Equals(Entity.activityStartDate, value))
                    {
                        Entity.activityStartDate = value;
                        AddConditionalIsDirty();
                        OnActivityStartDateChanged();
                    }
                    RaisePropertyChanged(() => ActivityStartDate);
                }
            }
        }
        /// <summary>
        /// When this has a value, it alone decides FilterEndDate, and ActivityStartDate is then
        /// ignored for the upper bound.
        /// </summary>
        public DateTime? ActivityEndDate
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityEndDate;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityEndDateChanging(ref value);
                    if (!object.Equals(Entity.activityEndDate, value))
                    {
                        Entity.activityEndDate = value;
                        AddConditionalIsDirty();
                        OnActivityEndDateChanged();
                    }
                    RaisePropertyChanged(() => ActivityEndDate);
                }
            }
        }
        /// <summary>
        /// Sent as VoyageId by ViewVoyageDetails. A null here is passed on as it is, with no check.
        /// </summary>
        public string VoyId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.voyId;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVoyIdChanging(ref value);
                    if (!object.Equals(Entity.voyId, value))
                    {
                        Entity.voyId = value;
                        AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }
        public string VoyNumber
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.voyNumber;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVoyNumberChanging(ref value);
                    if (!object.Equals(Entity.voyNumber, value))
                    {
                        Entity.voyNumber = value;
                        AddConditionalIsDirty();
                        OnVoyNumberChanged();
                    }
                    RaisePropertyChanged(() => VoyNumber);
                }
            }
        }
        public string ActivityFromPortId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityFromPortId;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityFromPortIdChanging(ref value);
                    if (!object.Equals(Entity.activityFromPortId, value))
                    {
                        Entity.activityFromPortId = value;
                        AddConditionalIsDirty();
                        OnActivityFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityFromPortId);
                }
            }
        }
        /// <summary>
        /// Stored independently of ActivityFromPortId. Setting the id does not refresh the name or
        /// the country code, so each of the three has to be written on its own.
        /// </summary>
        public string ActivityFromPortName
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityFromPortName;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityFromPortNameChanging(ref value);
                    if (!object.Equals(Entity.activityFromPortName, value))
                    {
                        Entity.activityFromPortName = value;
                        AddConditionalIsDirty();
                        OnActivityFromPortNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityFromPortName);
                }
            }
        }
        public string ActivityFromPortCountryCode
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityFromPortCountryCode;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityFromPortCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.activityFromPortCountryCode, value))
                    {
                        Entity.activityFromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnActivityFromPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => ActivityFromPortCountryCode);
                }
            }
        }
        /// <summary>
        /// Holds three states: null, true and false. object.Equals treats null and false as
        /// different, so clearing a stored false to null counts as a change and marks the model
        /// dirty.
        /// </summary>
        public Boolean? ActivityFromPortAlertAdded
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityFromPortAlertAdded;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityFromPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.activityFromPortAlertAdded, value))
                    {
                        Entity.activityFromPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnActivityFromPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => ActivityFromPortAlertAdded);
                }
            }
        }
        public string ActivityToPortId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityToPortId;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityToPortIdChanging(ref value);
                    if (!object.Equals(Entity.activityToPortId, value))
                    {
                        Entity.activityToPortId = value;
                        AddConditionalIsDirty();
                        OnActivityToPortIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityToPortId);
                }
            }
        }
        /// <summary>
        /// Like the from-port name, this is not derived from ActivityToPortId and must be assigned
        /// separately.
        /// </summary>
        public string ActivityToPortName
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityToPortName;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityToPortNameChanging(ref value);
                    if (!object.Equals(Entity.activityToPortName, value))
                    {
                        Entity.activityToPortName = value;
                        AddConditionalIsDirty();
                        OnActivityToPortNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityToPortName);
                }
            }
        }
        public string ActivityToPortCountryCode
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityToPortCountryCode;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityToPortCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.activityToPortCountryCode, value))
                    {
                        Entity.activityToPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnActivityToPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => ActivityToPortCountryCode);
                }
            }
        }
        public Boolean? ActivityToPortAlertAdded
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.activityToPortAlertAdded;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityToPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.activityToPortAlertAdded, value))
                    {
                        Entity.activityToPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnActivityToPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => ActivityToPortAlertAdded);
                }
            }
        }
        /// <summary>
        /// The voyage reporting filter is built from the activity dates, not from these event
        /// dates.
        /// </summary>
        public DateTime? EventStartDate
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.eventStartDate;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnEventStartDateChanging(ref value);
                    if (!object.Equals(Entity.eventStartDate, value))
                    {
                        Entity.eventStartDate = value;
                        AddConditionalIsDirty();
                        OnEventStartDateChanged();
                    }
                    RaisePropertyChanged(() => EventStartDate);
                }
            }
        }
        public DateTime? EventEndDate
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.eventEndDate;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnEventEndDateChanging(ref value);
                    if (!object.Equals(Entity.eventEndDate, value))
                    {
                        Entity.eventEndDate = value;
                        AddConditionalIsDirty();
                        OnEventEndDateChanged();
                    }
                    RaisePropertyChanged(() => EventEndDate);
                }
            }
        }
        public string EventName
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.eventName;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnEventNameChanging(ref value);
                    if (!object.Equals(Entity.eventName, value))
                    {
                        Entity.eventName = value;
                        AddConditionalIsDirty();
                        OnEventNameChanged();
                    }
                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        public Decimal? TotalConsumption
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.totalConsumption;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalConsumptionChanging(ref value);
                    // Boxed decimals compare by numeric value, ignoring scale. Writing 1.00 over a
                    // stored 1.0 is seen as equal, so the entity keeps 1.0 and the model is not
                    // marked dirty.
                    if (!object.Equals(Entity.totalConsumption, value))
                    {
                        Entity.totalConsumption = value;
                        AddConditionalIsDirty();
                        OnTotalConsumptionChanged();
                    }
                    RaisePropertyChanged(() => TotalConsumption);
                }
            }
        }
        public Decimal? TotalDistance
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.totalDistance;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalDistanceChanging(ref value);
                    if (!object.Equals(Entity.totalDistance, value))
                    {
                        Entity.totalDistance = value;
                        AddConditionalIsDirty();
                        OnTotalDistanceChanged();
                    }
                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }
        /// <summary>
        /// Only stored and bound here. The vessel lookup resolves names from the crew ids and does
        /// not read this date.
        /// </summary>
        public DateTime? VerifiedOn
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.verifiedOn;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVerifiedOnChanging(ref value);
                    if (!object.Equals(Entity.verifiedOn, value))
                    {
                        Entity.verifiedOn = value;
                        AddConditionalIsDirty();
                        OnVerifiedOnChanged();
                    }
                    RaisePropertyChanged(() => VerifiedOn);
                }
            }
        }
        /// <summary>
        /// When non-blank, this id takes precedence over CrwIdTpVerifiedBy in the vessel lookup.
        /// Changing it does not clear CrwFullName, so a name fetched for the old id stays until a
        /// lookup runs again, and a lookup runs only while a display field is blank.
        /// </summary>
        public string CrwIdVerifiedBy
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.crwIdVerifiedBy;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrwIdVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.crwIdVerifiedBy, value))
                    {
                        Entity.crwIdVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnCrwIdVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => CrwIdVerifiedBy);
                }
            }
        }
        /// <summary>
        /// Used only when CrwIdVerifiedBy is blank, and then sent to the temporary crew endpoint.
        /// </summary>
        public string CrwIdTpVerifiedBy
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.crwIdTpVerifiedBy;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrwIdTpVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.crwIdTpVerifiedBy, value))
                    {
                        Entity.crwIdTpVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnCrwIdTpVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => CrwIdTpVerifiedBy);
                }
            }
        }
        /// <summary>
        /// Sent as the only entry of RankIDs in GetCrewRanksAsync. A blank value skips that call
        /// altogether.
        /// </summary>
        public string RnkIdVerifiedBy
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.rnkIdVerifiedBy;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnRnkIdVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.rnkIdVerifiedBy, value))
                    {
                        Entity.rnkIdVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnRnkIdVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => RnkIdVerifiedBy);
                }
            }
        }
        /// <summary>
        /// Only stored and bound here. The office lookup uses the user and role ids, not this date.
        /// </summary>
        public DateTime? ApprovedOn
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.approvedOn;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovedOnChanging(ref value);
                    if (!object.Equals(Entity.approvedOn, value))
                    {
                        Entity.approvedOn = value;
                        AddConditionalIsDirty();
                        OnApprovedOnChanged();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }
        /// <summary>
        /// As on the vessel side, changing this id leaves UsrNameApprovedBy as it was until a later
        /// office lookup runs.
        /// </summary>
        public string UsrIdApprovedBy
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.usrIdApprovedBy;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnUsrIdApprovedByChanging(ref value);
                    if (!object.Equals(Entity.usrIdApprovedBy, value))
                    {
                        Entity.usrIdApprovedBy = value;
                        AddConditionalIsDirty();
                        OnUsrIdApprovedByChanged();
                    }
                    RaisePropertyChanged(() => UsrIdApprovedBy);
                }
            }
        }
        /// <summary>
        /// Sent as the only entry of roleIdentifiers in GetRoleDetailsAsync. A blank value skips
        /// that call.
        /// </summary>
        public string RoleIdApprovedBy
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.roleIdApprovedBy;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdApprovedByChanging(ref value);
                    if (!object.Equals(Entity.roleIdApprovedBy, value))
                    {
                        Entity.roleIdApprovedBy = value;
                        AddConditionalIsDirty();
                        OnRoleIdApprovedByChanged();
                    }
                    RaisePropertyChanged(() => RoleIdApprovedBy);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised for IsSeaPassage, and passed together with SpaId to the total
        /// consumption dialog.
        /// </summary>
        public string PsfId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.psfId;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);
                    if (!object.Equals(Entity.psfId, value))
                    {
                        Entity.psfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }
        public string SpaId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.spaId;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);
                    if (!object.Equals(Entity.spaId, value))
                    {
                        Entity.spaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();
                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }
        /// <summary>
        /// Sent as PlaId in the voyage reporting parameter.
        /// </summary>
        public string PlaIdActivityType
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.plaIdActivityType;
                }
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlaIdActivityTypeChanging(ref value);
                    if (!object.Equals(Entity.plaIdActivityType, value))
                    {
                        Entity.plaIdActivityType = value;
                        AddConditionalIsDirty();
                        OnPlaIdActivityTypeChanged();
                    }
                    RaisePropertyChanged(() => PlaIdActivityType);
                }
            }
        }
        #endregion

        #region Commands
        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            // Built on first read and cached, so bindings that read the property more than once
            // share one instance until Cleanup clears it. No canExecute delegate is passed, so the
            // command is enabled at all times.
            get => _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand =
                new RelayCommand(NavigateVoyageReportWithAutoOpen));
        }

        private RelayCommand _viewVoyageDetailsCommand;
        public RelayCommand ViewVoyageDetailsCommand
        {
            // Cached the same way. It opens the voyage details view read-only for VoyId.
            get => _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand =
                new RelayCommand(ViewVoyageDetails));
        }

        private RelayCommand _navigateToTotalConsumptionDialogCommand;
        public RelayCommand NavigateToTotalConsumptionDialogCommand
        {
            // Cached the same way. It opens the total consumption dialog with this event's PsfId
            // and SpaId.
            get => _navigateToTotalConsumptionDialogCommand ?? (_navigateToTotalConsumptionDialogCommand =
                new RelayCommand(NavigateToTotalConsumptionDialog));
        }

        private RelayCommand _openVesselConfirmationCommand;
        public RelayCommand OpenVesselConfirmationCommand
        {
            // Runs OpenVesselConfirmation, which starts the crew rank and name lookup without
            // awaiting it.
            get => _openVesselConfirmationCommand ?? (_openVesselConfirmationCommand =
                new RelayCommand(OpenVesselConfirmation));
        }

        private RelayCommand _openOfficeConfirmationCommand;
        public RelayCommand OpenOfficeConfirmationCommand
        {
            // Runs OpenOfficeConfirmation, which starts the user and role lookups without awaiting
            // them.
            get => _openOfficeConfirmationCommand ?? (_openOfficeConfirmationCommand =
                new RelayCommand(OpenOfficeConfirmation));
        }
        #endregion
        #region Constructor
        /// <summary>
        /// A new, empty DigitalVerificationBatchEventDetail is always wrapped here, so every
        /// entity-backed property starts null until it is assigned. OnCreated runs before
        /// OnInitialised, so the partial hook sees the entity before IsSeaPassage is derived.
        /// </summary>
        public DigitalVerificationBatchEventDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new DigitalVerificationBatchEventDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Methods
        private void OnInitialised()
        {
            // Any passage with a non-blank SpaId counts as a sea passage, and so does one with a
            // blank PsfId even when SpaId is also blank. Only a non-blank PsfId with a blank SpaId
            // gives false. This runs once at construction, against the fresh empty entity, so
            // SpaId and PsfId are both null here and IsSeaPassage starts true. Nothing shown
            // reruns it when those ids are set later.
            IsSeaPassage = !string.IsNullOrWhiteSpace(SpaId) || string.IsNullOrWhiteSpace(PsfId);
        }
        /// <summary>
        /// Opens voyage reporting with this event's position, vessel and activity type, and a date
        /// filter that pads the activity by one month on each side. Auto-open is requested.
        /// </summary>
        private void NavigateVoyageReportWithAutoOpen()
        {
            // Read from VMService each time the command runs rather than cached, so it uses
            // whichever navigation service VMService holds at that moment.
            IVoyageReportingNavigation voyageReportingNavigation = VMService.ModuleNavigationService.VoyageReporting;
            // Both filter bounds drop the time of day and shift by one month using AddMonths,
            // which clamps to the last valid day. A start at 10:30 on day 15 gives midnight on day
            // 15 of the month before. An end on day 31, followed by a 30-day month, gives day 30
            // of that month. With no dates at all, both bounds are null.
            VoyageListParameter voyageListParameter = new VoyageListParameter
            {
                PosId = PosId,
                VesselId = VesId,
                PlaId = PlaIdActivityType,
                FilterStartDate = ActivityStartDate == null ? null : ActivityStartDate.Value.Date.AddMonths(-1),
                FilterEndDate = ActivityEndDate == null ? ActivityStartDate == null ? null : ActivityStartDate.Value.Date.AddMonths(1) : ActivityEndDate.Value.Date.AddMonths(1),
                IsAutoViewOpen = true
            };
            voyageReportingNavigation.NavigateStart(voyageListParameter);
        }
        /// <summary>
        /// Unlike NavigateVoyageReportWithAutoOpen, this passes NavigationContext along with the
        /// parameter, and it uses the dedicated add/edit voyage entry point.
        /// </summary>
        private void ViewVoyageDetails()
        {
            // The details are opened read-only, and this wrapper's ID is passed as the parent.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext,
                new VoyageListParameter { VoyageId = VoyId, VesselId = VesId, ParentId = ID, CanEditView = false });
        }
        private void NavigateToTotalConsumptionDialog()
        {
            // Passes both the PsfId and SpaId, one of which may be blank, and leaves the dialog to
            // work out which consumption to show.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToVerificationCertificateTotalConsumptionDialog(NavigationContext,
                new VoyageListParameter { PsfId = PsfId, SpaId = SpaId });
        }
        /// <summary>
        /// Returns at once. The returned task is discarded, so the command does not wait for the
        /// lookups, and the busy state set inside covers that wait.
        /// </summary>
        private void OpenVesselConfirmation()
        {
            // The lookup runs only while the name or the rank is still blank. Once both are
            // filled, opening again makes no service call. If either lookup returned nothing,
            // every open tries again.
            if (string.IsNullOrWhiteSpace(CrwFullName) ||
                string.IsNullOrWhiteSpace(RnkDescription))
                _ = OpenVesselConfirmationAsync();
        }
        private async Task OpenVesselConfirmationAsync()
        {
            // AddIsBusy must be paired with the RemoveIsBusy in finally, so the busy state is
            // released on success, cancellation and failure alike.
            AddIsBusy();
            try
            {
                // The previous token is released before a new one is taken, so a vessel lookup
                // still in flight is dropped by the next one. The office lookup uses the same base
                // token, so starting one can cut off the other.
                ReleaseCurrentCancelationToken();
                // Taken after the release, so this lookup holds the fresh token. Every helper
                // below receives this same token.
                var cancellationToken = GetCurrentCancellationToken();
                // The rank is fetched before the name and is independent of it. A blank
                // RnkIdVerifiedBy skips that call, and the name lookup still runs.
                await GetCrewRanksAsync(cancellationToken);
                // CrwIdVerifiedBy takes precedence over CrwIdTpVerifiedBy. The temporary crew id
                // is used only when the regular one is blank, and when both are blank no name is
                // looked up.
                if (!string.IsNullOrWhiteSpace(CrwIdVerifiedBy))
                {
                    await GetCrewPersonalDetailsByCrewId(cancellationToken);
                }
                else if (!string.IsNullOrWhiteSpace(CrwIdTpVerifiedBy))
                {
                    await GetCrewPersonalDetailsByCrewIdTp(cancellationToken);
                }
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
        /// This only writes RnkDescription when the service returns at least one rank. An empty or
        /// cancelled result leaves the earlier value untouched rather than clearing it.
        /// </summary>
        private async Task GetCrewRanksAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(RnkIdVerifiedBy))
            {
                // Starts null, so a cancelled call falls through to the check below and writes
                // nothing.
                List<CrewRanksDetailsResponse> response = null;
                CrewRanksDetailsRequest request = new CrewRanksDetailsRequest
                {
                    RankIDs = new List<string> { RnkIdVerifiedBy }
                };
                try
                {
                    // The single-id request still returns a list. Only its first entry is used, in
                    // the order the service returns it.
                    response = await VMService.DataService.CrewAPI.GetCrewRanks(request, token);
                }
                catch (OperationCanceledException)
                {

                }

                // Any() already guarantees an entry, but FirstOrDefault is still checked because
                // the list may hold a null element.
                if ((response != null) && (response.Any()))
                {
                    var sortedResponse = response.FirstOrDefault();
                    if (sortedResponse != null)
                    {
                        RnkDescription = sortedResponse.Description;
                    }
                }
            }
        }
        /// <summary>
        /// Resolves a regular crew member's display name from CrwIdVerifiedBy. The caller only
        /// comes here when that id is non-blank.
        /// </summary>
        private async Task GetCrewPersonalDetailsByCrewId(CancellationToken token)
        {
            // The request carries just one id. Any entries past the first in the reply are
            // ignored.
            CrewPersonalDetailsRequest crewRequest = new CrewPersonalDetailsRequest
            {
                CrewIDs = new List<string> { CrwIdVerifiedBy }
            };
            // Stays null when the call is cancelled, which skips the name update and keeps any
            // earlier CrwFullName.
            List<CrewPersonalDetailsResponse> response = null;
            try
            {
                response = await VMService.DataService.CrewAPI.GetCrewPersonalDetails(crewRequest, token);
            }
            catch (OperationCanceledException)
            {

            }

            // The null check comes first in the short-circuit, so Any() is never called on a null
            // list.
            if ((response != null) && (response.Any()))
            {
                var sortedResponse = response.FirstOrDefault();
                if (sortedResponse != null)
                {
                    // The name is forename and surname joined by one space. A missing part leaves
                    // a stray space, so "Ana" with a null surname gives "Ana ". That result is not
                    // whitespace, so it counts as filled for the check in OpenVesselConfirmation.
                    CrwFullName = $"{sortedResponse.ForeName} {sortedResponse.SurName}";
                }
            }
        }
        /// <summary>
        /// Same as the regular crew lookup, but for CrwIdTpVerifiedBy, and it uses the temporary
        /// crew endpoint.
        /// </summary>
        private async Task GetCrewPersonalDetailsByCrewIdTp(CancellationToken token)
        {
            // Uses separate request and response types from the regular crew lookup. Here only the
            // list property name and the endpoint differ.
            TempCrewPersonalDetailsRequest crewRequest = new TempCrewPersonalDetailsRequest
            {
                TempCrewIDs = new List<string> { CrwIdTpVerifiedBy }
            };
            List<TempCrewPersonalDetailsResponse> response = null;
            try
            {
                response = await VMService.DataService.CrewAPI.GetTempCrewPersonalDetails(crewRequest, token);
            }
            catch (OperationCanceledException)
            {

            }

            if ((response != null) && (response.Any()))
            {
                var sortedResponse = response.FirstOrDefault();
                if (sortedResponse != null)
                {
                    // Uses the same forename and surname format as the regular crew name, so both
                    // sources look alike on screen.
                    CrwFullName = $"{sortedResponse.ForeName} {sortedResponse.SurName}";
                }
            }
        }
        private void OpenOfficeConfirmation()
        {
            // As with the vessel side, the lookup is skipped only when both the user name and the
            // role name are already filled.
            if (string.IsNullOrWhiteSpace(UsrNameApprovedBy) ||
                string.IsNullOrWhiteSpace(RoleNameApprovedBy))
                _ = OpenOfficeConfirmationAsync();
        }
        /// <summary>
        /// Mirrors OpenVesselConfirmationAsync in how it pairs the busy calls and handles the
        /// token.
        /// </summary>
        private async Task OpenOfficeConfirmationAsync()
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var cancellationToken = GetCurrentCancellationToken();
                // The user and role lookups run in parallel. Each guards its own id and swallows
                // its own cancellation, so one blank id or an empty reply does not stop the other
                // from filling in.
                await Task.WhenAll(new List<Task> { GetUserDetailsAsync(cancellationToken), GetRoleDetailsAsync(cancellationToken) });
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Reached only after both lookups have finished, because WhenAll waits for the
                // slower one, so the busy state covers both.
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Fills UsrNameApprovedBy from the first user the shared service returns for
        /// UsrIdApprovedBy. A blank id or an empty reply leaves the field as it was.
        /// </summary>
        private async Task GetUserDetailsAsync(CancellationToken token)
        {
            // A blank id makes this method finish at once, and WhenAll then waits only on the role
            // lookup.
            if (!string.IsNullOrWhiteSpace(UsrIdApprovedBy))
            {
                UserDetailRequest request = new UserDetailRequest
                {
                    userIds = new List<string> { UsrIdApprovedBy }
                };

                List<UserDetailResponse> response = null;
                try
                {
                    // userIds holds one id. The first entry of the reply, if it is not null,
                    // supplies userName.
                    response = await VMService.DataService.SSSharedAPI.GetUserDetails(request, token);
                }
                catch (OperationCanceledException)
                {

                }

                if ((response != null) && (response.Any()))
                {
                    var sortedResponse = response.FirstOrDefault();
                    if (sortedResponse != null)
                    {
                        UsrNameApprovedBy = sortedResponse.userName;
                    }
                }
            }
        }
        /// <summary>
        /// Fills RoleNameApprovedBy from the first role returned for RoleIdApprovedBy. It follows
        /// the same rules as the user lookup and runs alongside it.
        /// </summary>
        private async Task GetRoleDetailsAsync(CancellationToken token)
        {
            // A blank role id makes this finish at once, leaving the user lookup to run alone.
            if (!string.IsNullOrWhiteSpace(RoleIdApprovedBy))
            {
                RoleDetailRequest request = new RoleDetailRequest
                {
                    roleIdentifiers = new List<string> { RoleIdApprovedBy }
                };

                List<RoleDetailResponse> response = null;
                try
                {
                    response = await VMService.DataService.SSSharedAPI.GetRoleDetails(request, token);
                }
                catch (OperationCanceledException)
                {

                }

                if ((response != null) && (response.Any()))
                {
                    var sortedResponse = response.FirstOrDefault();
                    if (sortedResponse != null)
                    {
                        RoleNameApprovedBy = sortedResponse.roleName;
                    }
                }
            }
        }
        #endregion

        #region Overrides 
        /// <summary>
        /// Free references
        /// </summary>
        public override void Cleanup()
        {
            // The cached commands are dropped so their delegates no longer hold this instance. If
            // the commands are read again after cleanup, the getters build new ones.
            _navigateVoyageReportingWithAutoOpenCommand = null;
            _viewVoyageDetailsCommand = null;
            _navigateToTotalConsumptionDialogCommand = null;
            _openOfficeConfirmationCommand = null;
            _openVesselConfirmationCommand = null;
            // Called after the command fields are cleared, so the base type's own release steps
            // run last.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// The setters above call these partial hooks. A Changing hook receives the incoming value
        /// by ref and may replace it, and a Changed hook runs only after a differing value was
        /// stored. Where no body is given for a hook, its call in the setter does nothing and its
        /// arguments are not evaluated.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnActivityStartDateChanging(ref DateTime? value);
        partial void OnActivityStartDateChanged();
        partial void OnActivityEndDateChanging(ref DateTime? value);
        partial void OnActivityEndDateChanged();
        partial void OnVoyIdChanging(ref string value);
        partial void OnVoyIdChanged();
        partial void OnVoyNumberChanging(ref string value);
        partial void OnVoyNumberChanged();
        partial void OnActivityFromPortIdChanging(ref string value);
        partial void OnActivityFromPortIdChanged();
        partial void OnActivityFromPortNameChanging(ref string value);
        partial void OnActivityFromPortNameChanged();
        partial void OnActivityFromPortCountryCodeChanging(ref string value);
        partial void OnActivityFromPortCountryCodeChanged();
        partial void OnActivityFromPortAlertAddedChanging(ref Boolean? value);
        partial void OnActivityFromPortAlertAddedChanged();
        partial void OnActivityToPortIdChanging(ref string value);
        partial void OnActivityToPortIdChanged();
        partial void OnActivityToPortNameChanging(ref string value);
        partial void OnActivityToPortNameChanged();
        partial void OnActivityToPortCountryCodeChanging(ref string value);
        partial void OnActivityToPortCountryCodeChanged();
        partial void OnActivityToPortAlertAddedChanging(ref Boolean? value);
        partial void OnActivityToPortAlertAddedChanged();
        partial void OnEventStartDateChanging(ref DateTime? value);
        partial void OnEventStartDateChanged();
        partial void OnEventEndDateChanging(ref DateTime? value);
        partial void OnEventEndDateChanged();
        partial void OnEventNameChanging(ref string value);
        partial void OnEventNameChanged();
        /// <summary>
        /// These decimal hooks run before the value-based equality check. A hook that rounded 2.345
        /// to 2.35 would therefore make a write of 2.345 over a stored 2.35 count as no change.
        /// </summary>
        partial void OnTotalConsumptionChanging(ref Decimal? value);
        partial void OnTotalConsumptionChanged();
        partial void OnTotalDistanceChanging(ref Decimal? value);
        partial void OnTotalDistanceChanged();
        partial void OnVerifiedOnChanging(ref DateTime? value);
        partial void OnVerifiedOnChanged();
        partial void OnCrwIdVerifiedByChanging(ref string value);
        partial void OnCrwIdVerifiedByChanged();
        partial void OnCrwIdTpVerifiedByChanging(ref string value);
        partial void OnCrwIdTpVerifiedByChanged();
        partial void OnRnkIdVerifiedByChanging(ref string value);
        partial void OnRnkIdVerifiedByChanged();
        partial void OnApprovedOnChanging(ref DateTime? value);
        partial void OnApprovedOnChanged();
        partial void OnUsrIdApprovedByChanging(ref string value);
        partial void OnUsrIdApprovedByChanged();
        partial void OnRoleIdApprovedByChanging(ref string value);
        partial void OnRoleIdApprovedByChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPlaIdActivityTypeChanging(ref string value);
        partial void OnPlaIdActivityTypeChanged();
    }
}
