/*
 * Wraps one PortInadequacies entity for an edit screen: most properties read and write entity
 * fields directly, mark the entity dirty on a real change and raise property-changed. The three
 * arrival, occurrence and departure date-times are held in nullable fields apart from the entity.
 * OnInitialised loads them, turning DateTime.MinValue into blank, and ExecuteSave writes them back
 * with the current minute as a fallback. Each date-time is shown as a day part and a time part,
 * and a change to any of them re-raises all six parts so the cross-checking validation rules are
 * re-run. Port and company lookups are built from the stored ids, and their callbacks write the
 * user's selection back into the entity. Every constructor except the parameterless one runs
 * OnInitialised, which sets the dates, then binds the lookups, then registers the validation
 * rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortInadequaciesViewModel : BaseEntityWrapper<PortInadequacies>
    {
        #region Fields
        /// <summary>
        /// Working copies of the three date-times, where null means the picker is blank. They are
        /// kept apart from the entity because the entity fields are non-nullable DateTime. Edits
        /// here reach the entity only when ExecuteSave copies them into ArrivalDate, OccurenceDate
        /// and DepartureDate.
        /// </summary>
        private DateTime? _arrivalDateTime;
        private DateTime? _departureDateTime;
        private DateTime? _occurenceDateTime;
        /// <summary>
        /// Backing fields for the two lookup view models. BindLookUps assigns them and Cleanup
        /// releases them.
        /// </summary>
        private PortLookupControlViewModel _portLookup;
        private CompanyLookupControlViewModel _companyLookup;
        #endregion
        #region Public Properties
        /// <summary>
        /// With no entity this returns default(DateTime), which equals DateTime.MinValue and is
        /// read as blank in OnInitialised. The property-changed event is raised even when the value
        /// is unchanged, but the entity is marked dirty only on a real change.
        /// </summary>
        public DateTime ArrivalDate
        {
            get { return Entity == null ? new DateTime() : Entity.ArrivalDate; }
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
        /// <summary>
        /// Follows the same pattern as ArrivalDate. With no entity it reads DateTime.MinValue,
        /// which OnInitialised turns into a blank DepartureDateTime, and a set is ignored.
        /// </summary>
        public DateTime DepartureDate
        {
            get { return Entity == null ? new DateTime() : Entity.DepartureDate; }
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
        /// <summary>
        /// ExecuteSave writes this from OccurenceDateTime, or from the current minute when that is
        /// blank.
        /// </summary>
        public DateTime OccurenceDate
        {
            get { return Entity == null ? new DateTime() : Entity.OccurenceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OccurenceDate, value))
                    {
                        Entity.OccurenceDate = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => OccurenceDate);


                }
            }
        }
        /// <summary>
        /// The validation date rules compare this day-only value. For example, 10 Mar 23:00 and 10
        /// Mar 01:00 both read as 10 Mar, so they count as the same day.
        /// </summary>
        public DateTime? ArrivalOnlyDate
        {
            // Only the day is exposed here. The setter passes the value to ArrivalDateTime
            // unchanged, so whatever the picker sends, including its time of day, replaces the
            // full value.
            get => ArrivalDateTime == null ? null : ArrivalDateTime.Value.Date;
            set
            {
                // This goes through the ArrivalDateTime setter, so OnArrivalDateTimeChanged
                // re-raises the other date and time parts.
                ArrivalDateTime = value;
            }
        }
        /// <summary>
        /// Mirrors ArrivalOnlyDate for departure: it reads the day of DepartureDateTime, and a set
        /// replaces the whole DepartureDateTime.
        /// </summary>
        public DateTime? DepartureOnlyDate
        {
            get => DepartureDateTime == null ? null : DepartureDateTime.Value.Date;
            set
            {
                DepartureDateTime = value;
            }
        }
        /// <summary>
        /// Mirrors ArrivalOnlyDate for occurrence: it reads the day of OccurenceDateTime, and a set
        /// replaces the whole OccurenceDateTime.
        /// </summary>
        public DateTime? OccurenceOnlyDate
        {
            get => OccurenceDateTime == null ? null : OccurenceDateTime.Value.Date;
            set
            {
                OccurenceDateTime = value;
            }
        }
        /// <summary>
        /// The four port-type flags act as a radio group. Setting a flag to false does nothing, and
        /// only the flag that becomes true writes PortType.
        /// </summary>
        public bool IsUnloadingPort
        {
            get
            {
                // PortType is nullable, so with no entity or no port type chosen all four flags
                // read false.
                return Entity != null && Entity.PortType == PortOperationType.Unloading;
            }
            set
            {
                // The write goes through PortType, which calls OnPortTypeChanged only on a real
                // change. That refreshes all four flags, so the flag that was true before now
                // reads false.
                if (value)
                    PortType = PortOperationType.Unloading;
            }
        }
        public bool IsLoadingPort
        {
            get
            {
                // Same radio-group rule as IsUnloadingPort, for Loading.
                return Entity != null && Entity.PortType == PortOperationType.Loading;
            }
            set
            {
                if (value)
                    PortType = PortOperationType.Loading;
            }
        }
        public bool IsShipyard
        {
            get
            {
                // Same radio-group rule as IsUnloadingPort, for Shipyard.
                return Entity != null && Entity.PortType == PortOperationType.Shipyard;
            }
            set
            {
                if (value)
                    PortType = PortOperationType.Shipyard;
            }
        }
        public bool IsOther
        {
            get
            {
                // Same radio-group rule as IsUnloadingPort, for Other.
                return Entity != null && Entity.PortType == PortOperationType.Other;
            }
            set
            {
                if (value)
                    PortType = PortOperationType.Other;
            }
        }
        /// <summary>
        /// IsRefuse is the inverse of Confirmation. With no entity it reads false, even though
        /// Confirmation would then also read as false.
        /// </summary>
        public bool IsRefuse
        {
            get
            {
                return Entity != null && !Entity.Confirmation;
            }
            set
            {
                // The write goes through Confirmation, so a real change marks the entity dirty and
                // OnConfirmationChanged refreshes IsConfirm and IsRefuse.
                Confirmation = !value;
            }
        }
        /// <summary>
        /// The inverse of PriorNotification. With no entity it reads false, just as
        /// PriorNotification does.
        /// </summary>
        public bool IsPriorNotificationNotGiven
        {
            get
            {
                return Entity != null && !Entity.PriorNotification;
            }
            set
            {
                // The write goes through PriorNotification. A real change there also resets
                // Confirmation to false.
                PriorNotification = !value;
            }
        }

        #endregion
        #region Execution Methods

        /// <summary>
        /// The three date setters write into Entity before the service call, and each one marks the
        /// entity dirty only if its value actually changes. The entity argument is then passed to
        /// the service together with a literal true.
        /// </summary>
        protected override Task<UpdateResponse<PortInadequacies>> ExecuteSave(PortInadequacies entity, CancellationToken token)
        {
            // Seconds and sub-second parts are cut off, so a fallback time of 14:37:52.418 is
            // stored as 14:37:00.
            var now = DateTime.Now;
            now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            // A time left blank on screen is saved as the current minute rather than as
            // DateTime.MinValue, so the entity always carries a real value after a save.
            ArrivalDate = ArrivalDateTime.HasValue ? ArrivalDateTime.Value : now;
            OccurenceDate = OccurenceDateTime.HasValue ? OccurenceDateTime.Value : now;
            DepartureDate = DepartureDateTime.HasValue ? DepartureDateTime.Value : now;
            // The service task is returned without being awaited, so any failure appears only
            // where the caller awaits it.
            return VMService.DataService.VesselServiceCoreAPI.SavePortInadequaciesDetails(entity, true, token);
        }
        /// <summary>
        /// The date and time rules of all three fields cross-check each other, so a change to one
        /// field re-raises all six date and time parts so that every error message is re-evaluated.
        /// </summary>
        private void OnArrivalDateTimeChanged()
        {
            // The second test is already covered by the inequality of nullable values and adds no
            // extra case. The date-part properties are refreshed only when the calendar day
            // changes, while the time-part properties are refreshed on every change.
            if (_selectedArrivalDate != ArrivalOnlyDate || _selectedArrivalDate!=null && ArrivalOnlyDate==null)
            {
                // Storing the day lets the next change tell a time-only edit from a day change.
                // Moving 10:00 to 11:00 on the same day leaves this equal to ArrivalOnlyDate, so
                // the three date parts are not re-raised.
                _selectedArrivalDate = ArrivalOnlyDate;
            RaisePropertyChanged(() => DepartureOnlyDate);
            RaisePropertyChanged(() => ArrivalOnlyDate);
            RaisePropertyChanged(() => OccurenceOnlyDate);
            }
            // The time parts are re-raised on every change, because any change to the full value
            // can change the results of the time rules.
            RaisePropertyChanged(() => ArrivalOnlyTime);
            RaisePropertyChanged(() => DepartureOnlyTime);
            RaisePropertyChanged(() => OccurenceOnlyTime);
        }
        /// <summary>
        /// Works like OnArrivalDateTimeChanged, using _selectedDepartureDate to track the last day
        /// for which the date parts were raised.
        /// </summary>
        private void OnDepartureDateTimeChanged()
        {
            if (_selectedDepartureDate != DepartureOnlyDate || _selectedDepartureDate != null && DepartureOnlyDate == null)
            {
                // Records the new departure day so that later time-only edits skip the date
                // refresh.
                _selectedDepartureDate = DepartureOnlyDate;
                RaisePropertyChanged(() => DepartureOnlyDate);
                RaisePropertyChanged(() => ArrivalOnlyDate);
                RaisePropertyChanged(() => OccurenceOnlyDate);
            }
            // The time parts are raised unconditionally, because the departure time rules compare
            // full date-times.
            RaisePropertyChanged(() => ArrivalOnlyTime);
            RaisePropertyChanged(() => DepartureOnlyTime);
            RaisePropertyChanged(() => OccurenceOnlyTime);
        }
        /// <summary>
        /// Works like OnArrivalDateTimeChanged, using _selectedOccurenceDate to track the day.
        /// </summary>
        private void OnOccurenceDateTimeChanged()
        {
            if (_selectedOccurenceDate != OccurenceOnlyDate || _selectedOccurenceDate != null && OccurenceOnlyDate == null)
            {
                // Records the new occurrence day. A change from a set value to null also lands
                // here, because the two nullable values are then unequal.
                _selectedOccurenceDate = OccurenceOnlyDate;
                RaisePropertyChanged(() => DepartureOnlyDate);
                RaisePropertyChanged(() => ArrivalOnlyDate);
                RaisePropertyChanged(() => OccurenceOnlyDate);
            }
            // The time parts are raised unconditionally, because the occurrence time rules compare
            // full date-times.
            RaisePropertyChanged(() => ArrivalOnlyTime);
            RaisePropertyChanged(() => DepartureOnlyTime);
            RaisePropertyChanged(() => OccurenceOnlyTime);
        }



        /// <summary>
        /// Builds both lookup view models from the entity's current PortId, Port, CompanyId and
        /// CompanyName, and gives each one a callback that writes later selections back into the
        /// entity. OnInitialised calls it after the entity's dates are loaded.
        /// </summary>
        private void BindLookUps()
        {
            var port = default(PortLookupWrapper);

            // The lookup is preselected only when a port id exists. Otherwise it starts with no
            // selection.
            if (!String.IsNullOrWhiteSpace(PortId))
            {
                // The wrapper carries only the stored name and identifier. Other PortDetail fields
                // keep their defaults, and this is enough for the lookup to show the current port.
                port = new PortLookupWrapper
                {
                    Entity = new PortDetail()
                    {
                        PortName = Port,
                        PortIdentifier=PortId,
                    }

                };
            }

            // When PortId is blank, port is still null here, so the lookup opens with nothing
            // selected.
            PortLookup = new PortLookupControlViewModel(NavigationContext, port, null, PortLookupControlOnSelectedItemChanged);
            // Like the port, a company is preselected only when CompanyId is not blank. Otherwise
            // companyItem stays null.
            var companyItem = default(CompanySearchResponse);
            if (!String.IsNullOrWhiteSpace(CompanyId))
            {
                companyItem = new CompanySearchResponse()
                {
                    CompanyId = CompanyId,
                    CompanyName = CompanyName,
                };
            }
            // Only office-type companies are offered in the lookup.
            var companyArg = new CompanyLookupParameters
            {
                CompanyType = CompanyTypeEnum.Office,
                SelectedItem = companyItem,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Office }
            };
            // Assigning through the CompanyLookup property raises property-changed, so a bound
            // view picks up the new lookup.
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, companyArg, CompanyLookupOnSelectedItemChanged, false);
        }


        #endregion

        #region Lookup Events
        /// <summary>
        /// Runs when the port lookup selection changes, and writes the choice through PortId and
        /// Port. Those setters mark the entity dirty on a real change and raise property-changed.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                // A port without an identifier leaves the current PortId and Port untouched. Only
                // a null port or a null entity clears them.
                if (!String.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PortId = port.Entity.PortIdentifier;
                    Port = port.Entity.PortName;


                }
            }
            else
            { 
                // Clearing PortId makes the PortId rule fail with its blank-port message.
                PortId = null;
                Port = null;
            }
        }

        /// <summary>
        /// Runs when the company lookup selection changes. The email is copied from the search
        /// result along with the id and name, so CompanyEmail always follows the selected company.
        /// </summary>
        private void CompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> companyDetail)
        {
            // A company entry with an empty CompanyId counts as no selection and clears the id,
            // the name and the email, so CompanyId validation will fail.
            if (companyDetail != null && companyDetail.Entity != null && !String.IsNullOrEmpty(companyDetail.Entity.CompanyId))
            {
                CompanyId = companyDetail.Entity.CompanyId;
                CompanyName = companyDetail.Entity.CompanyName;

                // This and the else branch are the only places in this class that write
                // CompanyEmail from a lookup result.
                CompanyEmail = companyDetail.Entity.Email;

            }
            else
            { CompanyId = null;
                CompanyName = null;
                CompanyEmail = null;
            }

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Registers one rule per bound property. Each rule returns a message string, or null when
        /// every test passes, and it stops at the first failing test, so the order of the tests
        /// decides which message is shown.
        /// </summary>
        private void AddValidation()
        {
            // IsNullOrWhiteSpace makes an id made only of spaces fail the same way as a missing
            // one.
            AddPropertyValidation(() => PortId, () =>
            {
                if (String.IsNullOrWhiteSpace(PortId))
                {
                    return "From port cannot be blank.";
                }

                return null;
            });

            // Berth is stored as typed. An empty or all-space value fails this rule.
            AddPropertyValidation(() => Berth, () =>
            {
                if (string.IsNullOrWhiteSpace(Berth))
                {
                    return "Berth cannot be blank";
                }

                return null;
            });
            AddPropertyValidation(() => ArrivalOnlyDate, () =>
            {
                // A blank day is reported first, so the comparisons below only run with a real
                // arrival day.
                if(ArrivalOnlyDate == null)
                {
                    return "Arrival date cannot be blank";
                }
                // Comparisons with a null nullable DateTime are false, so a blank departure or
                // occurrence date skips these rules. That field reports its own blank error
                // instead.
                if (ArrivalOnlyDate > DepartureOnlyDate)
                {
                    // Example: arrival on 12 Mar and departure on 11 Mar fails here. Arrival and
                    // departure on the same day pass this day-level test.
                    return "Arrival date cannot be more than departure date";
                }
                if (ArrivalOnlyDate > OccurenceOnlyDate)
                {
                    return "Arrival date cannot be more than occurrence date";
                }

                return null;
            });
            // Example: on the same day, arrival 10:00, occurrence 10:00 and departure 10:00 pass
            // the occurrence test because the times are equal, then fail the departure test
            // because arrival is not before departure.
            AddPropertyValidation(() => ArrivalOnlyTime, () =>
            {
                if (ArrivalDateTime == null)
                {
                    return "Arrival time cannot be blank";
                }
                // Arrival may equal occurrence but must come strictly before departure. The time
                // rules compare the full date-time, and the date rules compare only the day.
                if (ArrivalDateTime > OccurenceDateTime)
                {
                    return "Arrival time cannot be more than occurrence time";
                }
                if (ArrivalDateTime >= DepartureDateTime)
                {
                    return "Arrival time cannot be more than or equal departure time";
                }

                return null;
            });
            // The day-level departure rule allows equal days, so arrival, occurrence and departure
            // may all fall on one day. The time rules then enforce strict order.
            AddPropertyValidation(() => DepartureOnlyDate, () =>
            {
                if (DepartureOnlyDate == null)
                {
                    return "Departure date cannot be blank";
                }
                // If ArrivalOnlyDate is null this comparison is false, so only the arrival rule
                // reports the blank.
                if (DepartureOnlyDate < ArrivalOnlyDate)
                {
                    return "Departure date cannot be less than arrival date";
                }
                if (DepartureOnlyDate < OccurenceOnlyDate)
                {
                    return "Departure date cannot be less than occurrence date";
                }
                return null;
            });
            // A blank departure is reported before any comparison, so the later tests always have
            // a value on this side.
            AddPropertyValidation(() => DepartureOnlyTime, () =>
            {
                if (DepartureDateTime == null)
                {
                    return "Departure time cannot be blank";
                }
                // Departure must come strictly after both occurrence and arrival, which mirrors
                // the arrival and occurrence rules from the other side.
                if (DepartureDateTime <= OccurenceDateTime)
                {
                    // Example: departure 09:00 and occurrence 09:00 on the same day fail here,
                    // because equal times are not allowed.
                    return "Departure time cannot be less than or equal occurrence time";
                }
                if (DepartureDateTime <= ArrivalDateTime)
                {
                    return "Departure time cannot be less than or equal to arrival time";
                }

                return null;
            });
            // Occurrence must fall on a day from the arrival day to the departure day, with both
            // ends included.
            AddPropertyValidation(() => OccurenceOnlyDate, () =>
            {
                if (OccurenceOnlyDate == null)
                {
                    return "Occurrence date cannot be blank";
                }
                if (OccurenceOnlyDate > DepartureOnlyDate)
                {
                    // The upper bound is checked before the lower one, so when both fail only the
                    // departure message is shown.
                    return "Occurrence date cannot be more than departure date";
                }
                if (OccurenceOnlyDate < ArrivalOnlyDate)
                {
                    return "Occurrence date cannot be less than arrival date";
                }


                return null;
            });
            AddPropertyValidation(() => OccurenceOnlyTime, () =>
            {
                if (OccurenceDateTime == null)
                {
                    return "Occurrence time cannot be blank";
                }
                // Occurrence must lie in the range from arrival, inclusive, up to departure,
                // exclusive.
                if (OccurenceDateTime >= DepartureDateTime)
                {
                    return "Occurrence time cannot be more than or equal to departure time";
                }
                // Example: arrival 08:30 and occurrence 08:15 on the same day fail here, while
                // occurrence 08:30 passes.
                if (OccurenceDateTime < ArrivalDateTime)
                {
                    return "Occurrence time cannot be less than arrival time";
                }

                return null;
            });

            // The company callback sets CompanyId to null when no usable company is chosen, so
            // this message appears after such a choice.
            AddPropertyValidation(() => CompanyId, () =>
            {
                if (string.IsNullOrWhiteSpace(CompanyId))
                {
                    return "Select valid company name";
                }
                return null;
            });



        }
        #endregion
        /// <summary>
        /// Each lookup is cleaned up before its reference is dropped. The validator callback is
        /// released as well, so it does not keep outside objects alive.
        /// </summary>
        public override void Cleanup()
        {
            if (PortLookup != null)
            {
                // Each lookup's own Cleanup runs before the reference is dropped, and setting the
                // property to null raises property-changed.
                PortLookup.Cleanup();
                PortLookup = null;
            }
            if (CompanyLookup != null)
            {
                CompanyLookup.Cleanup();
                CompanyLookup = null;
            }
            if (ValidatesPortInadequacyRecords != null)
            {
                ValidatesPortInadequacyRecords = null;
            }
            // The base cleanup runs last, after this class has released its own lookups and
            // delegate.
            base.Cleanup();
        }
        /// <summary>
        /// A public delegate set from outside this class, which Cleanup sets to null.
        /// </summary>
        public Func<bool> ValidatesPortInadequacyRecords = null;

        /// <summary>
        /// Set to true inside OnInitialised, after the lookups are bound and before the validation
        /// rules are added.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// The last calendar day for which each date part was re-raised. Because they start as
        /// null, the first non-null date loaded in OnInitialised triggers a full date refresh.
        /// </summary>
        private DateTime? _selectedArrivalDate = null;
        private DateTime? _selectedDepartureDate = null;
        private DateTime? _selectedOccurenceDate = null;
        /// <summary>
        /// OnInitialised runs after the base constructor returns, so Entity is already set when the
        /// dates and lookups are read.
        /// </summary>
        public PortInadequaciesViewModel(PortInadequacies entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Forwards isStartMarkingDirty and two literal flags to the base constructor, then runs
        /// the same setup as the other constructors.
        /// </summary>
        public PortInadequaciesViewModel(PortInadequacies entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// A new, empty PortInadequacies entity is created here, and the flag passed to the base
        /// constructor differs from the one used for an existing entity.
        /// </summary>
        public PortInadequaciesViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PortInadequacies(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so no lookups or validation rules are set up.
        /// </summary>
        public PortInadequaciesViewModel()
        {
        }

        /// <summary>
        /// Assigning the three date-times runs their change handlers, which re-raise all six date
        /// and time parts and record the selected days.
        /// </summary>
        private void OnInitialised()
        {
            // A DateTime.MinValue coming from the entity is treated as "not entered" and shown as
            // a blank picker instead of year 0001.
            ArrivalDateTime = (ArrivalDate == DateTime.MinValue) ? null : ArrivalDate;
            // The same MinValue-to-blank rule applies to occurrence and departure.
            OccurenceDateTime = (OccurenceDate == DateTime.MinValue) ? null : OccurenceDate;
            DepartureDateTime = (DepartureDate == DateTime.MinValue) ? null : DepartureDate;
            // The lookups are built from PortId, Port, CompanyId and CompanyName, so they must be
            // bound after the entity is in place to show the stored selection.
            BindLookUps();
            _isInitialised = true;
            // Validation rules are added last, once the date-time fields and lookups have their
            // starting values.
            AddValidation();
        }

        /// <summary>
        /// Called only when PortType really changes. All four flags are raised, so the flag that
        /// was true before clears on screen.
        /// </summary>
        private void OnPortTypeChanged()
        {
            RaisePropertyChanged(() => IsUnloadingPort);
            RaisePropertyChanged(() => IsLoadingPort);
            RaisePropertyChanged(() => IsShipyard);
            RaisePropertyChanged(() => IsOther);
        }
        private void OnPriorNotificationChanged()
        {
            // IsPriorNotificationGiven reads its own entity field and is raised here only so that
            // the view refreshes.
            RaisePropertyChanged(() => IsPriorNotificationGiven);
            RaisePropertyChanged(() => IsPriorNotificationNotGiven);
            // Any change to prior notification resets Confirmation, so a confirmation given under
            // the earlier notification state does not carry over.
            Confirmation = false;
        }

        /// <summary>
        /// Called only when Confirmation really changes. IsConfirm reads a separate entity field,
        /// while IsRefuse is derived from Confirmation.
        /// </summary>
        private void OnConfirmationChanged()
        {
            RaisePropertyChanged(() => IsConfirm);
            RaisePropertyChanged(() => IsRefuse);
        }

        /// <summary>
        /// The setter has no equality check, so every assignment raises property-changed.
        /// </summary>
        public PortLookupControlViewModel PortLookup
        {
            get { return _portLookup; }
            set
            {
                _portLookup = value;
                RaisePropertyChanged(() => PortLookup);
            }
        }

        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }

        /// <summary>
        /// The Berth rule reads this value. With no entity it reads null, which fails that rule.
        /// </summary>
        public string Berth
        {
            get { return Entity != null ? Entity.Berth : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Berth, value))
                    {
                        Entity.Berth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Berth);
                }
            }
        }

        /// <summary>
        /// Set together with CompanyId by the company lookup callback, and read by BindLookUps to
        /// preselect the company.
        /// </summary>
        public string CompanyName
        {
            get { return Entity != null ? Entity.CompanyName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }

        /// <summary>
        /// The port name shown in the lookup. It is written together with PortId by the port
        /// callback.
        /// </summary>
        public string Port
        {
            get { return Entity != null ? Entity.Port : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Port, value))
                    {
                        Entity.Port = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Port);
                }
            }
        }

        /// <summary>
        /// The value the CompanyId rule checks, and the value BindLookUps tests before preselecting
        /// a company.
        /// </summary>
        public string CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }
        /// <summary>
        /// There is no equality check and no dirty marking. Every set, including the same value,
        /// raises property-changed and runs OnArrivalDateTimeChanged.
        /// </summary>
        public DateTime? ArrivalDateTime
        {
            get { return _arrivalDateTime; }
            set
            {
                _arrivalDateTime = value;
                RaisePropertyChanged(() => ArrivalDateTime);
                OnArrivalDateTimeChanged();
            }
        }

        /// <summary>
        /// The time picker's half of ArrivalDateTime; the picker sends the full value.
        /// </summary>
        public DateTime? ArrivalOnlyTime
        {
            get => ArrivalDateTime;
            set
            {
                // Setting the time part replaces the whole ArrivalDateTime, so the handler
                // refreshes all six parts.
                ArrivalDateTime = value;
            }
        }

        /// <summary>
        /// The time picker's half of DepartureDateTime; the picker sends the full value.
        /// </summary>
        public DateTime? DepartureOnlyTime
        {
            get => DepartureDateTime;
            set
            {
                // Setting the time part replaces the whole DepartureDateTime and runs
                // OnDepartureDateTimeChanged.
                DepartureDateTime = value;
            }
        }

        /// <summary>
        /// The time picker's half of OccurenceDateTime; the picker sends the full value.
        /// </summary>
        public DateTime? OccurenceOnlyTime
        {
            get => OccurenceDateTime;
            set
            {
                // Setting the time part replaces the whole OccurenceDateTime and runs
                // OnOccurenceDateTimeChanged.
                OccurenceDateTime = value;
            }
        }

        /// <summary>
        /// Follows the same pattern as ArrivalDateTime: no equality check, and the value reaches
        /// the entity only in ExecuteSave.
        /// </summary>
        public DateTime? DepartureDateTime
        {
            get { return _departureDateTime; }
            set
            {
                _departureDateTime = value;
                RaisePropertyChanged(() => DepartureDateTime);
                OnDepartureDateTimeChanged();
            }
        }

        /// <summary>
        /// Follows the same pattern as ArrivalDateTime, with OnOccurenceDateTimeChanged as its
        /// handler.
        /// </summary>
        public DateTime? OccurenceDateTime
        {
            get { return _occurenceDateTime; }
            set
            {
                _occurenceDateTime = value;
                RaisePropertyChanged(() => OccurenceDateTime);
                OnOccurenceDateTimeChanged();
            }
        }

        /// <summary>
        /// Nullable, so with no entity, or with no type chosen, none of the four flags reads true.
        /// </summary>
        public PortOperationType? PortType
        {
            get { return Entity != null ? Entity.PortType : default(PortOperationType?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortType, value))
                    {
                        Entity.PortType = value;
                        AddConditionalIsDirty();
                        // The flag refresh comes after the entity is updated, so the four flags
                        // read the new type.
                        OnPortTypeChanged();
                    }
                    RaisePropertyChanged(() => this.PortType);
                }
            }
        }

        public bool Confirmation
        {
            get { return Entity != null ? Entity.Confirmation : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Confirmation, value))
                    {
                        Entity.Confirmation = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so IsRefuse reads the new value.
                        OnConfirmationChanged();
                    }
                    RaisePropertyChanged(() => this.Confirmation);
                }
            }
        }

        public bool PriorNotification
        {
            get { return Entity != null ? Entity.PriorNotification : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PriorNotification, value))
                    {
                        Entity.PriorNotification = value;
                        AddConditionalIsDirty();
                        // The handler sets Confirmation to false. If Confirmation was already
                        // false, that inner set changes nothing and does not mark the entity dirty
                        // again.
                        OnPriorNotificationChanged();
                    }
                    RaisePropertyChanged(() => this.PriorNotification);
                }
            }
        }

        /// <summary>
        /// Filled in only by the company lookup callback in this class.
        /// </summary>
        public string CompanyEmail
        {
            get { return Entity != null ? Entity.CompanyEmail : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyEmail, value))
                    {
                        Entity.CompanyEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyEmail);
                }
            }
        }

        /// <summary>
        /// Written together with Port by the port callback, and checked by the PortId rule.
        /// </summary>
        public string PortId
        {
            get { return Entity != null ? Entity.PortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        /// <summary>
        /// A separate entity field from PriorNotification. Its setter does not run
        /// OnPriorNotificationChanged or reset Confirmation.
        /// </summary>
        public bool IsPriorNotificationGiven
        {
            get { return Entity != null ? Entity.IsPriorNotificationGiven : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPriorNotificationGiven, value))
                    {
                        Entity.IsPriorNotificationGiven = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPriorNotificationGiven);
                }
            }
        }

        /// <summary>
        /// A separate entity field from Confirmation. Setting it neither changes Confirmation nor
        /// refreshes IsRefuse.
        /// </summary>
        public bool IsConfirm
        {
            get { return Entity != null ? Entity.IsConfirm : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsConfirm, value))
                    {
                        Entity.IsConfirm = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsConfirm);
                }
            }
        }
        /// <summary>
        /// Follows the same pass-through pattern: no entity reads null and a set is ignored.
        /// </summary>
        public string CertifiedBy
        {
            get { return Entity == null ? default(string) : Entity.CertifiedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertifiedBy, value))
                    {
                        Entity.CertifiedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertifiedBy);
                }
            }
        }

        public string CertifierFirstName
        {
            get { return Entity == null ? default(string) : Entity.CertifierFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertifierFirstName, value))
                    {
                        Entity.CertifierFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertifierFirstName);
                }
            }
        }

        public string CertifierLastName
        {
            get { return Entity == null ? default(string) : Entity.CertifierLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertifierLastName, value))
                    {
                        Entity.CertifierLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertifierLastName);
                }
            }
        }

        public string EnpId
        {
            get { return Entity == null ? default(string) : Entity.EnpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnpId, value))
                    {
                        Entity.EnpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnpId);
                }
            }
        }

        /// <summary>
        /// List&lt;T&gt; compares by reference, so adding or removing items in the same list does
        /// not mark the entity dirty or raise property-changed. Only assigning a different list
        /// does.
        /// </summary>
        public List<PortInadequacyRecords> PortInadequacyRecords
        {
            get { return Entity == null ? default(List<PortInadequacyRecords>) : Entity.PortInadequacyRecords; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortInadequacyRecords, value))
                    {
                        Entity.PortInadequacyRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortInadequacyRecords);
                }
            }
        }

        /// <summary>
        /// Follows the same pass-through pattern as the other string fields.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
    }
}
