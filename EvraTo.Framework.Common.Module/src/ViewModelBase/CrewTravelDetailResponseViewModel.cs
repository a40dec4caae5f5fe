/*
 * Presents one crew travel event record to the UI. Each entity-backed property reads from and
 * writes to the wrapped CrewTravelDetailResponse, and raises property-changed notification.
 * Construction runs SetServiceType and registers the validation rules. It then derives view-only
 * state from the record: Pay and EffectiveDate from the flight type, the link kind (service,
 * vessel, client or none) from which id is filled, and a client-or-vessel display name. Real
 * changes to FromDate or ToDate fan out into notifications for the date-only, ETD and ETA views,
 * so dependent cross-field validators re-run. On save, the link ids not matching the chosen kind
 * are cleared and the record is converted to a CrewTravelEventDetail with ETA's time folded into
 * ToDate. It is then sent through the crewing data service, and server-reported errors are shown
 * in an alert and give a null response.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Resources.Messages;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewTravelDetailResponseViewModel : BaseEntityWrapper<CrewTravelDetailResponse>
    {
        #region Entity wrapped properties

        #region Property - CtkId

        /// <summary>
        /// Pattern shared by each entity-wrapped property from here through LinkedToType. The
        /// getter returns null, or the type's default, while no Entity is wrapped. The setter does
        /// nothing at all in that case, not even notify. With an Entity, the value is written and
        /// AddConditionalIsDirty is called only when Equals reports a difference. The
        /// property-changed notification is raised on every assignment, including one that repeats
        /// the current value.
        /// </summary>
        public string CtkId
        {
            get { return Entity == null ? null : Entity.CtkId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtkId, value))
                    {
                        Entity.CtkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtkId);
                }
            }
        }

        #endregion Property - CtkId

        #region Property - CrewId

        /// <summary>
        /// Required field: the CrewId rule in CreateValidation reports an error while this is null,
        /// empty or whitespace.
        /// </summary>
        public string CrewId
        {
            get { return Entity == null ? null : Entity.CrewId; }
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

        #endregion Property - CrewId

        #region Property - CrewPCN

        public string CrewPCN
        {
            get { return Entity == null ? null : Entity.CrewPCN; }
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

        #endregion Property - CrewPCN

        #region Property - ZennozaNumber

        public string ZennozaNumber
        {
            get { return Entity == null ? null : Entity.ZennozaNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ZennozaNumber, value))
                    {
                        Entity.ZennozaNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ZennozaNumber);
                }
            }
        }

        #endregion Property - ZennozaNumber

        #region Property - CrewSurname

        /// <summary>
        /// Stored and notified like the other wrapped strings; no rule or derived property in this
        /// class reads it.
        /// </summary>
        public string CrewSurname
        {
            get { return Entity == null ? null : Entity.CrewSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        #endregion Property - CrewSurname

        #region Property - CrewForename

        public string CrewForename
        {
            get { return Entity == null ? null : Entity.CrewForename; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewForename, value))
                    {
                        Entity.CrewForename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForename);
                }
            }
        }

        #endregion Property - CrewForename

        #region Property - CrewMiddleNames

        public string CrewMiddleNames
        {
            get { return Entity == null ? null : Entity.CrewMiddleNames; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleNames, value))
                    {
                        Entity.CrewMiddleNames = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleNames);
                }
            }
        }

        #endregion Property - CrewMiddleNames

        #region Property - CreatedBy

        public string CreatedBy
        {
            get { return Entity == null ? null : Entity.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        #endregion Property - CreatedBy

        #region Property - CreatedOn

        /// <summary>
        /// Non-nullable, so with no Entity the getter yields default(DateTime) rather than null.
        /// </summary>
        public DateTime CreatedOn
        {
            get { return Entity == null ? default(DateTime) : Entity.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals boxes both DateTime values and compares them by value, so
                    // assigning the same instant again calls no dirty marking but still notifies.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        #endregion Property - CreatedOn

        #region Property - UpdatedBy

        public string UpdatedBy
        {
            get { return Entity == null ? null : Entity.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        #endregion Property - UpdatedBy

        #region Property - UpdatedOn

        public DateTime UpdatedOn
        {
            get { return Entity == null ? default(DateTime) : Entity.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        #endregion Property - UpdatedOn

        #region Property - CostCode

        /// <summary>
        /// Required field: its rule reports an error while this is blank or whitespace.
        /// </summary>
        public string CostCode
        {
            get { return Entity == null ? null : Entity.CostCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostCode, value))
                    {
                        Entity.CostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostCode);
                }
            }
        }

        #endregion Property - CostCode

        #region Property - LocatorCode

        /// <summary>
        /// Required field: its rule reports an error while this is blank or whitespace.
        /// </summary>
        public string LocatorCode
        {
            get { return Entity == null ? null : Entity.LocatorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocatorCode, value))
                    {
                        Entity.LocatorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocatorCode);
                }
            }
        }

        #endregion Property - LocatorCode

        #region Property - LinkToVesselId

        /// <summary>
        /// One of three link ids, with SetId and LinkToClientId. OnInitialised picks
        /// SelectedServiceType from whichever is filled first by priority. SetServiceType nulls the
        /// ones that do not match the selected type. Its validator only errors when Vessel is the
        /// selected type and this is blank.
        /// </summary>
        public string LinkToVesselId
        {
            get { return Entity == null ? null : Entity.LinkToVesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkToVesselId, value))
                    {
                        Entity.LinkToVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkToVesselId);
                }
            }
        }

        #endregion Property - LinkToVesselId

        #region Property - VesselName

        /// <summary>
        /// Preferred over ClientName when OnInitialised builds ClientOrVesselDescription. It also
        /// carries the "Service is missing" error when Service is selected without a SetId.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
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

        #endregion Property - VesselName

        #region Property - SetId

        /// <summary>
        /// Highest-priority link. A non-blank SetId makes OnInitialised choose Service even when a
        /// vessel or client id is also present, and it is sent as ServiceId on save.
        /// </summary>
        public string SetId
        {
            get { return Entity == null ? null : Entity.SetId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        #endregion Property - SetId

        #region Property - StsId

        public string StsId
        {
            get { return Entity == null ? null : Entity.StsId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        #endregion Property - StsId

        #region Property - SetStartDate

        /// <summary>
        /// Nullable, so with no Entity the getter returns null. Its validator reports the same
        /// "Service is missing" condition as VesselName and SetEndDate.
        /// </summary>
        public DateTime? SetStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SetStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetStartDate, value))
                    {
                        Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetStartDate);
                }
            }
        }

        #endregion Property - SetStartDate

        #region Property - SetEndDate

        public DateTime? SetEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SetEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetEndDate, value))
                    {
                        Entity.SetEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetEndDate);
                }
            }
        }

        #endregion Property - SetEndDate

        #region Property - FromDate

        /// <summary>
        /// Holds the full date and time; FromDateOnly exposes only the date part, and the FromDate
        /// and FromDateOnly rules both require it to be present.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();

                        // Called only on a real change and after the dirty call, so the derived
                        // date-only, ETD and ETA notifications reflect the value just stored.
                        OnFromDateChanged();
                    }

                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        #endregion Property - FromDate

        #region Property - ToDate

        /// <summary>
        /// Mirror of FromDate. The time stored here is not what gets saved: ExecuteSave keeps only
        /// its date and takes the time of day from ETA.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();

                        // Called only on a real change, so re-assigning the same ToDate does not
                        // re-announce ToDateOnly, ETD or ETA beyond the plain ToDate notification.
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        #endregion Property - ToDate

        #region Property - FlightType

        /// <summary>
        /// Holds the description text of a CrewZENNOZAFlightType member rather than the member
        /// name. OnInitialised and ExecuteSave both map it back through
        /// EnumsHelper.GetEnumItemFromDescription before Enum.Parse.
        /// </summary>
        public string FlightType
        {
            get { return Entity == null ? null : Entity.FlightType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FlightType, value))
                    {
                        Entity.FlightType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FlightType);
                }
            }
        }

        #endregion Property - FlightType

        #region Property - Notes

        public string Notes
        {
            get { return Entity == null ? null : Entity.Notes; }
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

        #endregion Property - Notes

        #region Property - IsActive

        /// <summary>
        /// Defaults to false when no Entity is wrapped, and is copied straight into the save
        /// request.
        /// </summary>
        public bool IsActive
        {
            get { return Entity == null ? default(bool) : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        #endregion Property - IsActive

        #region Property - Errors

        /// <summary>
        /// Error text carried on this record. ExecuteSave decides success from the Errors of the
        /// record the server returns, not from this value.
        /// </summary>
        public string Errors
        {
            get { return Entity == null ? null : Entity.Errors; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Errors, value))
                    {
                        Entity.Errors = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Errors);
                }
            }
        }

        #endregion Property - Errors

        #region Property - RankDescription

        public string RankDescription
        {
            get { return Entity == null ? null : Entity.RankDescription; }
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

        #endregion Property - RankDescription

        #region Property - RankShortCode

        public string RankShortCode
        {
            get { return Entity == null ? null : Entity.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        #endregion Property - RankShortCode

        #region Property - CrewTitle

        public string CrewTitle
        {
            get { return Entity == null ? null : Entity.CrewTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewTitle, value))
                    {
                        Entity.CrewTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTitle);
                }
            }
        }

        #endregion Property - CrewTitle

        #region Property - LinkToClientId

        /// <summary>
        /// Lowest-priority link: OnInitialised picks Client only when both SetId and LinkToVesselId
        /// are blank.
        /// </summary>
        public string LinkToClientId
        {
            get { return Entity == null ? null : Entity.LinkToClientId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkToClientId, value))
                    {
                        Entity.LinkToClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkToClientId);
                }
            }
        }

        #endregion Property - LinkToClientId

        #region Property - ClientName

        /// <summary>
        /// Used for ClientOrVesselDescription only when VesselName is blank or whitespace.
        /// </summary>
        public string ClientName
        {
            get { return Entity == null ? null : Entity.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        #endregion Property - ClientName

        #region Property - LinkedToType

        public string LinkedToType
        {
            get { return Entity == null ? null : Entity.LinkedToType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedToType, value))
                    {
                        Entity.LinkedToType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedToType);
                }
            }
        }

        #endregion Property - LinkedToType

        /// <summary>
        /// View-only state, not stored on the entity, and assigning it never calls the dirty logic.
        /// Changing it does not clear any link ids; that happens in SetServiceType at construction
        /// and at the start of ExecuteSave.
        /// </summary>
        public CrewTravelServiceType SelectedServiceType
        {
            get
            {
                return _selectedServiceType;
            }
            set
            {
                _selectedServiceType = value;
                RaisePropertyChanged(() => SelectedServiceType);
            }
        }

        /// <summary>
        /// Display text assigned once in OnInitialised. Later edits to VesselName or ClientName do
        /// not update it unless it is reassigned.
        /// </summary>
        public string ClientOrVesselDescription
        {
            get
            {
                return _clientOrVesselDescription;
            }
            set
            {
                _clientOrVesselDescription = value;
                RaisePropertyChanged(() => ClientOrVesselDescription);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing record. The third base argument is false here and true in the
        /// blank-record constructor; isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public CrewTravelDetailResponseViewModel(CrewTravelDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the entity, because every step in
            // OnInitialised reads entity-backed properties.
            this.OnInitialised();
        }

        /// <summary>
        /// Creates a blank CrewTravelDetailResponse to wrap. With all ids blank, OnInitialised sets
        /// SelectedServiceType to None, and FlightType is blank so Pay and EffectiveDate stay null.
        /// </summary>
        public CrewTravelDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTravelDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Gate for ClearVesselName: ServiceTypeChanged is raised only once this is false. It
        /// starts true.
        /// </summary>
        bool _isInitialLoad = true;

        private void OnInitialised()
        {
            // Runs before SelectedServiceType is derived below, so it acts on whatever the backing
            // field holds at this point, which on a new instance is its initial value. It nulls
            // the link ids that do not match that value.
            SetServiceType();
            CreateValidation();
            // A blank or whitespace flight type skips the mapping, leaving Pay and EffectiveDate
            // null.
            if (!string.IsNullOrWhiteSpace(FlightType))
            {
                // The stored flight type is a description. It is mapped back to an enum member
                // name and then parsed. Enum.Parse throws if the name it receives is not a member
                // of CrewZENNOZAFlightType.
                var crewZennozaFlagType = (CrewZENNOZAFlightType)Enum.Parse(typeof(CrewZENNOZAFlightType), EnumsHelper.GetEnumItemFromDescription(typeof(CrewZENNOZAFlightType), FlightType));
                // Eta takes EffectiveDate from ToDate; every other flight type takes it from
                // FromDate. Pay gets a fixed code for each branch. EffectiveDate is copied once
                // here and is not refreshed when the dates change later.
                if (crewZennozaFlagType == CrewZENNOZAFlightType.Eta)
                {
                    Pay = "FDS";
                    this.EffectiveDate = this.ToDate;
                }
                else
                {
                    Pay = "LDS";
                    this.EffectiveDate = this.FromDate;
                }
            }

            // Priority is SetId, then LinkToVesselId, then LinkToClientId. Example: SetId blank,
            // LinkToVesselId "V1" and LinkToClientId "C1" give Vessel. All three blank give None,
            // which the SelectedServiceType rule reports as an error.
            SelectedServiceType = !string.IsNullOrWhiteSpace(SetId) ? EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Service :
                                  !string.IsNullOrWhiteSpace(LinkToVesselId) ? EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Vessel :
                                  !string.IsNullOrWhiteSpace(LinkToClientId) ? EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Client :
                                  EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.None;
            // VesselName wins when both names are set; null when neither is.
            ClientOrVesselDescription = !string.IsNullOrWhiteSpace(VesselName) ? VesselName : !string.IsNullOrWhiteSpace(ClientName) ? ClientName : null;
        }

        private void OnFromDateChanged()
        {
            // _selectedFromDate holds the last date part announced. FromDateOnly and ToDateOnly
            // are re-announced only when that date part, or whether it exists, changes. Example:
            // moving FromDate from 09:00 to 15:00 on the same day leaves FromDateOnly equal to
            // _selectedFromDate, so only ETD and ETA are raised.
            if (_selectedFromDate != FromDateOnly || _selectedFromDate.HasValue != FromDateOnly.HasValue)
            {
                _selectedFromDate = FromDateOnly;
                RaisePropertyChanged(() => FromDateOnly);
                // ToDateOnly is raised too because its rule compares against FromDateOnly, so its
                // error state can change when only the from date moves.
                RaisePropertyChanged(() => ToDateOnly);
            }

            // Raised on every real FromDate change, so the ETD and ETA cross-checks re-run even
            // though their own values are not touched here.
            RaisePropertyChanged(() => ETD);
            RaisePropertyChanged(() => ETA);
        }


        /// <summary>
        /// Mirror of OnFromDateChanged, tracking _selectedToDate. Example: changing ToDate from one
        /// day to the next re-announces both date-only views so the from/to rules re-evaluate.
        /// </summary>
        private void OnToDateChanged()
        {
            if (_selectedToDate != ToDateOnly || ToDateOnly.HasValue != _selectedToDate.HasValue)
            {
                _selectedToDate = ToDateOnly;
                RaisePropertyChanged(() => FromDateOnly);
                RaisePropertyChanged(() => ToDateOnly);
            }

            RaisePropertyChanged(() => ETD);
            RaisePropertyChanged(() => ETA);
        }

        #endregion
        #region Event

        /// <summary>
        /// Fired through RaiseIsSelectedChanged with EventArgs.Empty; all its handlers are detached
        /// in Cleanup.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        #endregion

        #region Event Handlers

        bool _isSelected;
        /// <summary>
        /// Sets the backing field directly and notifies bindings for IsSelected, but does not raise
        /// IsSelectedChanged. A selection change made this way therefore reaches the UI without
        /// reaching subscribers of that event.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            this._isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        private void RaiseIsSelectedChanged()
        {
            // The null check skips the call when nobody is subscribed; the sender passed is this
            // instance.
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Validtion Implementation

        private DateTime? _fromDateOnly;
        private DateTime? _toDateOnly;
        private DateTime? _eTA;
        private DateTime? _eTD;
        /// <summary>
        /// Last date part announced by OnFromDateChanged. It starts null, so the first change that
        /// gives FromDate a value always re-announces the date-only views.
        /// </summary>
        private DateTime? _selectedFromDate;
        /// <summary>
        /// Last date part announced by OnToDateChanged, with the same null start as
        /// _selectedFromDate.
        /// </summary>
        private DateTime? _selectedToDate;
        private string _pay;
        private string _payId;
        private bool _includeInHeader;
        private DateTime? _effectiveDate;

        /// <summary>
        /// Date-only view over FromDate for bindings. Reading strips the time, so 14:30 on a day
        /// reads as midnight of that day. Writing assigns the incoming value to FromDate as given,
        /// replacing any time of day FromDate had with the incoming value's time.
        /// </summary>
        public DateTime? FromDateOnly
        {
            get
            {
                var result = FromDate.HasValue ? FromDate.Value.Date : default(DateTime?);
                return result;
            }
            set
            {
                FromDate = value;
            }
        }

        /// <summary>
        /// Date-only view over ToDate with the same read and write behaviour as FromDateOnly. A
        /// write passes through ToDate's setter and so through OnToDateChanged.
        /// </summary>
        public DateTime? ToDateOnly
        {
            get
            {
                var result = ToDate.HasValue ? ToDate.Value.Date : default(DateTime?);
                return result;
            }
            set
            {
                ToDate = value;
            }
        }
        /// <summary>
        /// Default validation create
        /// </summary>
        public void CreateValidation()
        {
            // Requires a from date and rejects one whose date part is after the to date's. Times
            // are ignored: 18:00 and 08:00 on the same day pass. The rules in this method signal
            // "valid" with either null or string.Empty.
            AddPropertyValidation(() => FromDateOnly, () =>
            {
                if (!FromDateOnly.HasValue)
                {
                    return "From date cannot be blank.";
                }
                else if (ToDateOnly.HasValue && FromDateOnly.Value.Date > ToDateOnly.Value.Date)
                {
                    return "From date cannot be greater than to date.";
                }
                return null;
            });

            AddPropertyValidation(() => ETD, () =>
            {
                // Applies only when ETA is set. A null ETD makes the lifted comparison false, so a
                // missing ETD is not an error here.
                if (ETA.HasValue && ETD > ETA)
                {
                    return "ETD cannot be greater than ETA.";
                }
                return null;
            });


            AddPropertyValidation(() => ToDateOnly, () =>
            {
                // Both dates must be present for a check; a missing ToDateOnly is allowed. It
                // compares date parts only, so it never fires for two times on the same day.
                if (ToDateOnly.HasValue && FromDateOnly.HasValue && ToDateOnly < FromDateOnly)
                {
                    return "To date cannot be less than from date.";
                }
                return null;
            });

            AddPropertyValidation(() => ETA, () =>
            {
                // Requires both ETA and ETD, mirroring the ETD rule from the other side so both
                // fields show the error.
                if (ETA.HasValue && ETD.HasValue && ETA < ETD)
                {
                    return "ETA Cannot be less than ETD.";
                }
                return null;
            });

            // Whitespace-only input counts as blank.
            AddPropertyValidation(() => CrewId, () =>
            {
                var errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(CrewId))
                {
                    errorMessage = "Crew cannot be blank";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => LocatorCode, () =>
            {
                var errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(LocatorCode))
                {
                    errorMessage = "Locator code cannot be blank";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => CostCode, () =>
            {
                var errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(CostCode))
                {
                    errorMessage = "Cost code cannot be blank";
                }
                return errorMessage;
            });

            // Same presence check as the FromDateOnly rule, attached to FromDate so a binding on
            // the full date also shows it.
            AddPropertyValidation(() => FromDate, () =>
            {
                var errorMessage = string.Empty;
                if (FromDate == null)
                {
                    errorMessage = "From date cannot be blank.";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                var errorMessage = string.Empty;
                // Compares full timestamps, unlike the ToDateOnly rule. Example: FromDate 10:00
                // and ToDate 09:00 on the same day give an error here but none on ToDateOnly. If
                // either side is null, the comparison is false and no error is reported.
                if (FromDate > ToDate)
                {
                    errorMessage = "To date cannot be less than From date.";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => FlightType, () =>
            {
                var errorMessage = string.Empty;
                // A blank flight type fails here. It also leaves Pay and EffectiveDate unset in
                // OnInitialised.
                if (string.IsNullOrWhiteSpace(FlightType))
                {
                    errorMessage = "Flight type cannot be blank";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => VesselName, () =>
            {
                var errorMessage = string.Empty;
                // VesselName, SetStartDate and SetEndDate share this condition: Service is the
                // selected type but no SetId is chosen. The error therefore surfaces on the
                // service's display fields rather than on SetId.
                if (string.IsNullOrWhiteSpace(SetId) && SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Service)
                {
                    errorMessage = "Service is missing";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => SetStartDate, () =>
            {
                var errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(SetId) && SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Service)
                {
                    errorMessage = "Service is missing";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => SetEndDate, () =>
            {
                var errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(SetId) && SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Service)
                {
                    errorMessage = "Service is missing";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => LinkToVesselId, () =>
            {
                var errorMessage = string.Empty;
                // Errors only while Vessel is the selected type; with another type a blank vessel
                // id is expected.
                if (string.IsNullOrWhiteSpace(LinkToVesselId) && SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Vessel)
                {
                    errorMessage = "Vessel cannot be blank";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => LinkToClientId, () =>
            {
                var errorMessage = string.Empty;
                // Errors only while Client is the selected type.
                if (string.IsNullOrWhiteSpace(LinkToClientId) && SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Client)
                {
                    errorMessage = "Client cannot be blank";
                }
                return errorMessage;
            });

            AddPropertyValidation(() => SelectedServiceType, () =>
            {
                var errorMessage = string.Empty;
                // None is what OnInitialised picks when no link id is filled, so a new blank
                // record fails this rule until a type is chosen.
                if (SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.None)
                {
                    errorMessage = "Link cannot be blank.";
                }
                return errorMessage;
            });

        }
        #region Service Linking

        bool _isServiceSelected;
        bool _isClientSelected;
        bool _isVesselSelected;
        /// <summary>
        /// Backing field for SelectedServiceType. Until OnInitialised assigns it, it holds the
        /// enum's default value, which is what SetServiceType sees during construction.
        /// </summary>
        CrewTravelServiceType _selectedServiceType;
        string _clientOrVesselDescription;

        /// <summary>
        /// Keeps only the id matching SelectedServiceType: None clears all three, and each other
        /// type clears the other two. A value matching none of the four branches clears nothing.
        /// The ids go through their property setters, so each clear calls AddConditionalIsDirty
        /// when the id was set, and notifies. Example: Vessel with SetId "S1" and LinkToVesselId
        /// "V1" leaves only "V1".
        /// </summary>
        private void SetServiceType()
        {
            if (SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.None)
            {
                SetId = null;
                LinkToVesselId = null;
                LinkToClientId = null;
            }
            else if (SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Service)
            {
                LinkToVesselId = null;
                LinkToClientId = null;
            }
            else if (SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Vessel)
            {
                LinkToClientId = null;
                SetId = null;
            }
            else if (SelectedServiceType == EvraTo.DataServices.Shared.Enumerations.Crew.CrewTravelServiceType.Client)
            {
                LinkToVesselId = null;
                SetId = null;
            }

        }
        #endregion

        /// <summary>
        /// Raised only from ClearVesselName, with null EventArgs; all its handlers are detached in
        /// Cleanup.
        /// </summary>
        public event EventHandler ServiceTypeChanged;
        private void ClearVesselName(){
            // Raises ServiceTypeChanged only after _isInitialLoad is false; it changes no field
            // itself.
            if (!_isInitialLoad)
            {
                if (ServiceTypeChanged != null)
                    ServiceTypeChanged(this, null);
            }
        }
        #endregion


        #region Save


        protected override async Task<UpdateResponse<CrewTravelDetailResponse>> ExecuteSave(CrewTravelDetailResponse entity, CancellationToken token)
        {
            // Clears the link ids on the wrapped Entity that do not match SelectedServiceType
            // before the request is built from the entity argument.
            SetServiceType();
            // Stays null unless the server returns a record with blank Errors; null is what the
            // caller receives on every failure path.
            UpdateResponse<CrewTravelDetailResponse> response = null;

            // CtkId is sent as TravelEventId and SetId as ServiceId. FlightType goes through the
            // same description-to-enum mapping as OnInitialised. ToDate is rebuilt as its date
            // part plus ETA's time of day: ToDate at 08:00 with ETA at 17:45 is sent as 17:45 on
            // that day, and with ETA null GetValueOrDefault gives midnight, so 00:00 is sent.
            // FromDate is sent unchanged. PayId and IncludeInHeader come from this view model, not
            // the entity.
            var crewTravel = new EvraTo.Contracts.Custom.Crew.CrewTravelEventDetail
            {
                CostCode = entity.CostCode,
                CrewId = entity.CrewId,
                FlightType = (CrewZENNOZAFlightType)Enum.Parse(typeof(CrewZENNOZAFlightType), EnumsHelper.GetEnumItemFromDescription(typeof(CrewZENNOZAFlightType), entity.FlightType)),
                FromDate = entity.FromDate,
                LocatorCode = entity.LocatorCode,
                Notes = entity.Notes,
                ToDate = entity.ToDate.HasValue ? entity.ToDate.Value.Date.Add(this.ETA.GetValueOrDefault().TimeOfDay) : entity.ToDate,
                TravelEventId = entity.CtkId,
                IsActive = entity.IsActive,
                ServiceId = entity.SetId,
                LinkToVesselId = entity.LinkToVesselId,
                LinkToClientId = entity.LinkToClientId, PayId = PayId, IncludeInHeader = IncludeInHeader
            };

            // The cancellation token is passed through to the data service call unchanged.
            UpdateResponse<CrewTravelDetailResponse> result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewTravelEvent(crewTravel, token);

            // Success requires a non-null response whose Result has blank or whitespace Errors.
            if (result != null && result.Result != null && string.IsNullOrWhiteSpace(result.Result.Errors))
            {
                response = result;
            }
            else if (result != null && result.Result != null && !string.IsNullOrWhiteSpace(result.Result.Errors))
            {
                // The server's Errors text is appended to a fixed prefix and shown as an error
                // alert. The response stays null, so the caller also sees the failure.
                VMService.DialogService.AlertOnUI(MessageType.Error, (result != null && !string.IsNullOrWhiteSpace(result.Result.Errors)) ? "Travel event save failed due to : " + result.Result.Errors : "Travel event save failed due to : ");
            }
            // A null result or a null Result matches neither branch: null is returned and no alert
            // is shown.
            return response;
        }


        /// <summary>
        /// Removes every handler from both events one at a time, then nulls the event fields, so
        /// this instance keeps no references to its subscribers.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                foreach (EventHandler subscriber in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= subscriber;
                }
                IsSelectedChanged = null;
            }
            if (ServiceTypeChanged != null)
            {
                foreach (EventHandler subscriber in ServiceTypeChanged.GetInvocationList())
                {
                    ServiceTypeChanged -= subscriber;
                }
                ServiceTypeChanged = null;
            }
        }


        #endregion

        

        /// <summary>
        /// Held only in the view model, not on the entity, and assigning it never calls the dirty
        /// logic. ExecuteSave merges its time of day into ToDate, and OnFromDateChanged and
        /// OnToDateChanged re-announce it.
        /// </summary>
        public DateTime? ETA
        {
            get { return _eTA; }
            set
            {
                _eTA = value;
                RaisePropertyChanged(() => ETA);
            }
        }

        /// <summary>
        /// View-only, used by the ETD and ETA rules; it is not copied into the save request.
        /// </summary>
        public DateTime? ETD
        {
            get { return _eTD; }
            set
            {
                _eTD = value;
                RaisePropertyChanged(() => ETD);
            }
        }

        /// <summary>
        /// Set to a fixed code by OnInitialised according to the flight type; it is not copied into
        /// the save request.
        /// </summary>
        public string Pay
        {
            get { return _pay; }
            set
            {
                _pay = value;
                RaisePropertyChanged(() => Pay);
            }
        }

        /// <summary>
        /// View-only value copied into the save request as PayId; setting it does not call the
        /// dirty logic.
        /// </summary>
        public string PayId
        {
            get { return _payId; }
            set
            {
                _payId = value;
                RaisePropertyChanged(() => PayId);
            }
        }

        /// <summary>
        /// View-only flag copied into the save request; setting it does not call the dirty logic.
        /// </summary>
        public bool IncludeInHeader
        {
            get { return _includeInHeader; }
            set
            {
                _includeInHeader = value;
                RaisePropertyChanged(() => IncludeInHeader);
            }
        }

        /// <summary>
        /// Set once by OnInitialised from ToDate for Eta flights or from FromDate otherwise, and
        /// not refreshed when those dates change.
        /// </summary>
        public DateTime? EffectiveDate
        {
            get { return _effectiveDate; }
            set
            {
                _effectiveDate = value;
                RaisePropertyChanged(() => EffectiveDate);
            }
        }
    }

}
