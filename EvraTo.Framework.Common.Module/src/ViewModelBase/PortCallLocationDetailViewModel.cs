/*
 * Wraps a PortCallLocationDetail entity so that one port call can be edited. Pass-through
 * properties write to the entity, mark it dirty only on a real change, and raise PropertyChanged
 * whenever an entity is present. Other properties are kept on the view model itself: date headers,
 * flags, lookups and agent slots. The constructor runs OnInitialised, which registers the
 * validation rules and derives the headers, the alert flag and the date editability from the four
 * status strings. InitialiseInternalLookups must then be called to create the charterer, port,
 * voyage and agent lookups; their selection callbacks copy the chosen values back into the entity
 * and raise this view model's change events. ExecuteSave sends the entity to the vessel service
 * and copies back the returned PosId, and Cleanup detaches subscribers and child lookups.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortCallLocationDetailViewModel : BaseEntityWrapper<PortCallLocationDetail>
    {
        /// <summary>
        /// Status string for the EOSP date (PosDate1). OnInitialised turns it into EospDateHeader,
        /// and SetIsPosStatusEst compares it with "EST" to decide whether PosDate1 can be edited.
        /// </summary>
        private string _posStatus1;
        /// <summary>
        /// Status string for the FAOP date (PosDate4). It also gates the other three dates: only
        /// while it is exactly "EST" can any of them be edited.
        /// </summary>
        private string _posStatus4;
        /// <summary>
        /// Status string for the berthed date (PosDate2). It feeds BerthDateHeader and the
        /// editability of PosDate2.
        /// </summary>
        private string _posStatus2;
        /// <summary>
        /// Status string for the unberthed date (PosDate3). It feeds UnBerthDateHeader and the
        /// editability of PosDate3.
        /// </summary>
        private string _posStatus3;
        private bool _canOpenPortServices;
        /// <summary>
        /// Backs PosTrade. Unlike most required fields, the trade is held here rather than on the
        /// entity, so setting it neither writes to the entity nor marks it dirty.
        /// </summary>
        private string _posTrade;
        /// <summary>
        /// Compared with PosDate1 in SetVisibilityForAlertIndication. While it is null, the alert
        /// indicator stays hidden.
        /// </summary>
        private DateTime? _alertAcknowledgementStartDate;
        /// <summary>
        /// Invoked after a real change to PosDate1 or PosDate4. This is a plain public delegate
        /// field rather than an event, so assigning to it replaces any handler already stored.
        /// </summary>
        public Action OnDateChaged;
        /// <summary>
        /// Backs IsNoCharter. The charter validation reads it on every check, so while it is true
        /// an empty CharterId passes.
        /// </summary>
        private bool _isNoCharter;
        /// <summary>
        /// The four header fields each hold the label computed for one date, such as "ETA" against
        /// "E.O.S.P." for the EOSP date.
        /// </summary>
        private string _eospDateHeader;
        private string _faopDateHeader;
        private string _berthDateHeader;
        private string _unBerthDateHeader;
        private CharterLookupViewModel _chartererLookupControl;
        private PortLookupControlViewModel _portLocationLookupControl;
        /// <summary>
        /// Activity types offered for the location type, filled by SetActivityTypeListAsync with
        /// only the entries whose Type is "Type".
        /// </summary>
        private List<PosActivityType> _portCallLocTypeList;
        private PosActivityType _portCallLocTypeSelectedItem;
        /// <summary>
        /// Backs IsHighAlert, which is true only when the port's alert flag is set and true.
        /// </summary>
        private bool _isHighAlert;
        private VoyageLookupControlViewModel _voyageLookupControl;
        /// <summary>
        /// The three agent lookups each pair with one id and one type field below. Slot 1 alone can
        /// be pre-filled from a default agent.
        /// </summary>
        private CompanyLookupControlViewModel _agent1Lookup;
        private CompanyLookupControlViewModel _agent2Lookup;
        private CompanyLookupControlViewModel _agent3Lookup;
        private VesselAgentType? _agent1Type;
        private VesselAgentType? _agent2Type;
        private VesselAgentType? _agent3Type;
        /// <summary>
        /// Agent ids per slot. UpdateAgentCount counts the non-blank ones, and
        /// UpdateAgentListForAdvPortPlanning copies them into the entity.
        /// </summary>
        private string _agent1Id;
        private string _agent2Id;
        private string _agent3Id;
        /// <summary>
        /// Held only so that Cleanup can release it.
        /// </summary>
        private LookupViewModel _plkIdActivitySelectedItem;
        /// <summary>
        /// The four editability flags are all written by SetIsPosStatusEst from the status strings.
        /// </summary>
        private bool _isPosDate1Editable;
        private bool _isPosDate2Editable;
        private bool _isPosDate3Editable;
        private bool _isPosDate4Editable;
        /// <summary>
        /// Read each time a date rule from CreateValidationsForEtaEtcDates runs. Changing it later
        /// alters the outcome without registering the rules again.
        /// </summary>
        private bool _isMandatoryEtaEtc;
        /// <summary>
        /// Set to true by OnActivityTypeChanged when the activity type becomes "DD".
        /// </summary>
        private bool _isLinkSurveyService;
        /// <summary>
        /// Written only by SetVisibilityForAlertIndication.
        /// </summary>
        private bool _isVisibleAlertIndication;

        /// <summary>
        /// Gets or sets the voyage number.
        /// </summary>
        public int? VoyageNumber
        {
            get { return Entity?.VoyageNumber; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so setting null over null does not
                    // mark the entity dirty.
                    if (!object.Equals(Entity.VoyageNumber, value))
                    {
                        Entity.VoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    // With no entity the setter does nothing, not even raise PropertyChanged; the
                    // same holds for every entity-backed property here.
                    RaisePropertyChanged(() => VoyageNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PosDate1.
        /// </summary>
        public DateTime? PosDate1
        {
            get { return Entity?.PosDate1; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook runs before the comparison and may rewrite the value.
                    // Equality is then judged on the adjusted value, so an input that adjusts to
                    // the stored date does not mark the entity dirty.
                    OnPosDate1Changing(ref value);
                    if (!object.Equals(Entity.PosDate1, value))
                    {
                        Entity.PosDate1 = value;
                        AddConditionalIsDirty();
                        // The side effects of a date change run only when the value actually
                        // differs. PropertyChanged is raised in every case, so bindings refresh
                        // even when the value is unchanged.
                        OnPosDate1Changed();
                    }
                    RaisePropertyChanged(() => PosDate1);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PosDate2.
        /// </summary>
        public DateTime? PosDate2
        {
            get { return Entity?.PosDate2; }
            set
            {
                if (Entity != null)
                {
                    // The hook may adjust the berthed date before it is compared. Unlike PosDate1,
                    // a real change here raises none of this view model's events, only the dirty
                    // mark and PropertyChanged.
                    OnPosDate2Changing(ref value);
                    if (!object.Equals(Entity.PosDate2, value))
                    {
                        Entity.PosDate2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosDate2);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PosDate3.
        /// </summary>
        public DateTime? PosDate3
        {
            get { return Entity?.PosDate3; }
            set
            {
                if (Entity != null)
                {
                    // Handled the same way as PosDate2: hook, compare, write and mark dirty, with
                    // no change events beyond PropertyChanged.
                    OnPosDate3Changing(ref value);
                    if (!object.Equals(Entity.PosDate3, value))
                    {
                        Entity.PosDate3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosDate3);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PosDate4.
        /// </summary>
        public DateTime? PosDate4
        {
            get { return Entity?.PosDate4; }
            set
            {
                if (Entity != null)
                {
                    OnPosDate4Changing(ref value);
                    if (!object.Equals(Entity.PosDate4, value))
                    {
                        Entity.PosDate4 = value;
                        AddConditionalIsDirty();
                        // A FAOP change notifies only the OnDateChaged delegate.
                        // ActivityDetailChanged and the alert indicator are driven by PosDate1
                        // alone.
                        OnPosDate4Changed();
                    }
                    RaisePropertyChanged(() => PosDate4);
                }
            }
        }

        /// <summary>
        /// Passenger count, held on the entity. CreateValidations limits it to the range 0 to 99999
        /// when given.
        /// </summary>
        public decimal? PAX
        {
            get { return Entity?.PAX; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PAX, value))
                    {
                        Entity.PAX = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PAX);
                }
            }
        }

        /// <summary>
        /// Crew count, held on the entity with the same 0 to 99999 limit as PAX.
        /// </summary>
        public decimal? Crew
        {
            get { return Entity?.Crew; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Crew, value))
                    {
                        Entity.Crew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Crew);
                }
            }
        }

        /// <summary>
        /// Set from the selected port in PortLocationLookupSelectedItemChanged. OnInitialised and
        /// that callback derive IsHighAlert from it.
        /// </summary>
        public bool? PortAlertAdded
        {
            get { return Entity?.PortAlertAdded; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortAlertAdded, value))
                    {
                        Entity.PortAlertAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortAlertAdded);
                }
            }
        }

        /// <summary>
        /// These three mapping flags live on this view model's entity. GetPortServicesDialog reads
        /// the flags of the selected port's own entity instead, not these.
        /// </summary>
        public bool? PortServiceMapped
        {
            get { return Entity?.PortServiceMapped; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortServiceMapped, value))
                    {
                        Entity.PortServiceMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortServiceMapped);
                }
            }
        }

        public bool? PortAgentMapped
        {
            get { return Entity?.PortAgentMapped; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortAgentMapped, value))
                    {
                        Entity.PortAgentMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortAgentMapped);
                }
            }
        }

        public bool? CompanyPortMapped
        {
            get { return Entity?.CompanyPortMapped; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyPortMapped, value))
                    {
                        Entity.CompanyPortMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyPortMapped);
                }
            }
        }

        /// <summary>
        /// Executed upon initialization of this entity.
        /// </summary>
        private void OnInitialised()
        {
            // Only an existing call derives the flag from its stored charter. A new call keeps the
            // default, so the charter stays required until the flag is set elsewhere.
            if (!IsNew)
            {
                // No charter is assumed when the id or the type is blank, or when the type is
                // "NC". A full charter is needed to clear the flag.
                _isNoCharter = !(!string.IsNullOrWhiteSpace(this.CharterId) && !string.IsNullOrWhiteSpace(this.CharterType)) || this.CharterType == "NC";
            }

            // Validations are registered before the headers and flags below are set, so the
            // changes those setters raise are checked against the rules.
            CreateValidations();
            // Each header uses the status of its own date: EOSP from PosStatus1, FAOP from
            // PosStatus4, berthed from PosStatus2 and unberthed from PosStatus3. For example, a
            // blank PosStatus2 gives a null status, so BerthDateHeader becomes "ETB". An unmatched
            // status key makes the parse throw here, and the exception leaves the constructor.
            this.EospDateHeader = this.GetDateHeader(this.GetPositionListDateStatus(PosStatus1), PortEventType.EOSP);
            this.FaopDateHeader = this.GetDateHeader(this.GetPositionListDateStatus(PosStatus4), PortEventType.FAOP);
            this.BerthDateHeader = this.GetDateHeader(this.GetPositionListDateStatus(PosStatus2), PortEventType.Berthed);
            this.UnBerthDateHeader = this.GetDateHeader(this.GetPositionListDateStatus(PosStatus3), PortEventType.UnBerthed);
            this.IsHighAlert = PortAlertAdded == null ? false : PortAlertAdded.Value;
            // True while no location type is chosen. The setter writes through to the entity, so
            // this can change the entity during construction.
            this.IsPortLocationSelect = this.PortLocType == null;
            // Runs last because it only reads the status strings, which are already in place by
            // this point.
            this.SetIsPosStatusEst();
        }

        /// <summary>
        /// Called by the PortLocType setter only when the type actually changes, after the entity
        /// has been updated and before PropertyChanged for PortLocType is raised.
        /// </summary>
        private void OnPortLocTypeChanged()
        {           
            this.IsPortLocationSelect = this.PortLocType == null;
            // The lookup exists only after InitialiseInternalLookups, so a type change made before
            // that leaves nothing to clear.
            if(this.PortLocationLookupControl != null)
            {
                // Changing the location type clears the chosen port, so a port of the old type
                // cannot stay selected.
                this.PortLocationLookupControl.SelectedItem = null;
            }
        }

        private void OnPortIdChanged()
        {
            // PortIdChanged runs before ActivityDetailChanged. Both run before the PortId setter
            // raises PropertyChanged, so handlers see the new entity value before bindings are
            // told.
            this.PortIdChanged?.Invoke(this, EventArgs.Empty);

            this.ActivityDetailChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnActivityTypeChanged()
        {
            // Only activity type "DD" turns survey linking on. Other types leave it as it was, so
            // it is never turned off here.
            if (string.IsNullOrWhiteSpace(this.ActivityType) == false && this.ActivityType == "DD")
            {
                this.IsLinkSurveyService = true;
            }
        }

        private void OnPosDate1Changed()
        {
            // The order is ActivityDetailChanged, then OnDateChaged, then the alert indicator.
            // Handlers of the first two therefore still see the old IsVisibleAlertIndication.
            this.ActivityDetailChanged?.Invoke(this, EventArgs.Empty);
            this.OnDateChaged?.Invoke();
            SetVisibilityForAlertIndication();
        }

        private void OnPosDate4Changed()
        {
            this.OnDateChaged?.Invoke();
        }

        private void OnVoyIdChanged()
        {
            // Reached only through the VoyId setter on a real change, for example when the voyage
            // lookup reports a new selection.
            this.VoyIdChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removed along with its handlers in Cleanup.
        /// </summary>
        public event EventHandler IsNoCharterChanged;

        /// <summary>
        /// Raised from OnVoyIdChanged and OnPortIdChanged on real changes to the voyage id and port
        /// id.
        /// </summary>
        public event EventHandler VoyIdChanged;
        public event EventHandler PortIdChanged;

        /// <summary>
        /// Raised on a real change of the port id or of the EOSP date (PosDate1).
        /// </summary>
        public event EventHandler ActivityDetailChanged;

        /// <summary>
        /// A new port call for the given context.
        /// </summary>
        public PortCallLocationDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool showErrorInPopup = true)
            : base(new PortCallLocationDetail(), context, true)
        {
            OnInitialised();
            // ShowErrorInPopup is assigned only after OnInitialised, so any code run during
            // initialisation reads it as false.
            ShowErrorInPopup = showErrorInPopup;
        }

        /// <summary>
        /// Whether validation errors are shown in a popup.
        /// </summary>
        public bool ShowErrorInPopup { get; }

        #region Commands
        private RelayCommand _openPortServicesCommand;
        public RelayCommand OpenPortServicesCommand
        {
            get
            {
                // The command is created on the first read and cached, so every later read returns
                // the same instance.
                return this._openPortServicesCommand ?? (this._openPortServicesCommand = new RelayCommand(this.OpenPortServices, this.CanOpenPortServices));
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// String id of the port's alert priority, copied from the selected port. Inside
        /// GetKPIForPriority, a local variable of the same name hides this field.
        /// </summary>
        private string _priorityId;

        /// <summary>
        /// Display text for the priority. GetKPIForPriority fills it from the enum description only
        /// while it is still blank.
        /// </summary>
        private string _priority;

        /// <summary>
        /// Receives the result of each read of PriorityKPI. The getter recomputes every time, so
        /// this field only holds the last result.
        /// </summary>
        private KPI _priorityKPI;

        private const string _portCallLocationConst = "Port Call/Location ";

        /// <summary>
        /// Called after a real EOSP change and after every port selection, the two events that can
        /// change its inputs. For example, an EOSP date one day after the acknowledgement start,
        /// with a non-blank PriorityId, shows the indicator; equal dates hide it.
        /// </summary>
        private void SetVisibilityForAlertIndication()
        {
            // The indicator shows only when the EOSP date is strictly later than the
            // acknowledgement start and the port has a priority. If either date is null, the
            // indicator is hidden.
            if (PosDate1 != null && PosDate1 != null && _alertAcknowledgementStartDate != null && _alertAcknowledgementStartDate != null &&
                PosDate1 > _alertAcknowledgementStartDate && !string.IsNullOrWhiteSpace(this.PriorityId))
            {
                this.IsVisibleAlertIndication = true;
            }
            else
            {
                this.IsVisibleAlertIndication = false;
            }
        }

        /// <summary>
        /// Overrides the save step of BaseEntityWrapper and passes the cancellation token through
        /// to the service call.
        /// </summary>
        protected override async Task<UpdateResponse<PortCallLocationDetail>> ExecuteSave(PortCallLocationDetail entity, System.Threading.CancellationToken token)
        {
            // The view model's own Entity is saved, not the entity argument, and the returned
            // PosId is copied onto the argument. The two are expected to be the same object.
            var result = await this.VMService.DataService.VesselServiceCoreAPI.SavePortCallLocationDetail(base.Entity, true, token);
            // A null response, or one with no Result, gives a null save result rather than an
            // exception.
            if (result != null && result.Result != null)
            {
                // Only PosId is taken from the service response. Every other field of the entity
                // stays as it was before the save.
                entity.PosId = result.Result.PosId;
                return new UpdateResponse<PortCallLocationDetail>() { Result = entity };
            }
            // A null return is how this override reports that the service gave nothing back.
            return null;
        }

        private void OpenPortServices()
        {
            // Navigates whatever dictionary is built, including the empty one given when no port
            // is selected.
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, this.GetPortServicesDialog());
        }

        /// <summary>
        /// ParentId is this view model's ID and VesselId is its VesId. PortId comes from the port
        /// lookup's selected entity, not from this.PortId, although the selection callback normally
        /// keeps the two the same.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            // Without a selected port that has an entity, the dialog gets an empty dictionary with
            // no ParentId, PortId or tab flags. Each tab flag is true only when its mapping is set
            // and true, so null counts as false.
            return this.PortLocationLookupControl != null && this.PortLocationLookupControl.SelectedItem != null && this.PortLocationLookupControl.SelectedItem.Entity != null ?
                  new Dictionary<string, object> { { "ParentId", this.ID }, { "PortId", this.PortLocationLookupControl.SelectedItem.Entity.PortIdentifier }, { "VesselId", this.VesId },
                { "HasAlertTab", this.PortLocationLookupControl.SelectedItem.Entity.PortAlertAdded.HasValue && this.PortLocationLookupControl.SelectedItem.Entity.PortAlertAdded.Value },
                    { "HasCompaniesTab", this.PortLocationLookupControl.SelectedItem.Entity.CompanyPortMapped.HasValue && this.PortLocationLookupControl.SelectedItem.Entity.CompanyPortMapped.Value },
                    { "HasAgentTab", this.PortLocationLookupControl.SelectedItem.Entity.PortAgentMapped.HasValue && this.PortLocationLookupControl.SelectedItem.Entity.PortAgentMapped.Value },
                    { "HasServiceTab", this.PortLocationLookupControl.SelectedItem.Entity.PortServiceMapped.HasValue && this.PortLocationLookupControl.SelectedItem.Entity.PortServiceMapped.Value },
                } : new Dictionary<string, object>();
        }

        /// <summary>
        /// Each rule pairs a property with a message function, and a null message means the value
        /// is valid. Every rule reads the current property values when it runs, so flags such as
        /// IsNoCharter and IsPortPlanning take effect without registering again.
        /// </summary>
        private void CreateValidations()
        {
            // The formatted message reads "Status of upcoming port call cannot be blank".
            base.AddPropertyValidation(() => this.PlkIdActivityStatus, () => string.IsNullOrWhiteSpace(this.PlkIdActivityStatus) ? string.Format("{0} cannot be blank", "Status of upcoming port call") : null);
            base.AddPropertyValidation(() => this.PortId, () => string.IsNullOrWhiteSpace(this.PortId) ? "Port/Location cannot be blank." : null);
            base.AddPropertyValidation(() => this.ActivityType, () => string.IsNullOrWhiteSpace(this.ActivityType) ? "Activity type cannot be blank." : null);
            // The charter is required only while the no-charter flag is false.
            base.AddPropertyValidation(() => this.CharterId, () =>!this.IsNoCharter && string.IsNullOrWhiteSpace(this.CharterId) ? "Charter cannot be blank." : null);
            // The voyage and trade are optional in port planning and required otherwise.
            base.AddPropertyValidation(() => this.VoyId, () => !this.IsPortPlanning && string.IsNullOrWhiteSpace(this.VoyId) ? "Voyage number cannot be blank." : null);
            // The EOSP date is required in every mode, unlike the other three dates, which are
            // checked only after CreateValidationsForEtaEtcDates.
            base.AddPropertyValidation(() => this.PosDate1, () => this.PosDate1 == null ? "EOSP date cannot be blank." : null);
            base.AddPropertyValidation(() => this.PosTrade, () =>
            {
                if (!this.IsPortPlanning && string.IsNullOrWhiteSpace(this.PosTrade))
                {
                    return "Trade cannot be blank";
                }
                else
                {
                    return null;
                }
            });
            // Example: -1 gives the "less than zero" message, 100000 gives "greater than 99999",
            // and 99999.5 also fails because it exceeds 99999. A null count passes.
            base.AddPropertyValidation(() => this.Crew, () =>
            {
                // Crew and passenger counts are optional. When given, they must be between 0 and
                // 99999 inclusive; fractions pass, because the type is decimal.
                if (this.Crew != null && this.Crew < 0)
                {
                    return "No. of crew cannot be less than zero";
                }
                else if (this.Crew != null && this.Crew > 99999)
                {
                    return string.Format("No. of crew cannot be greater than {0}", 99999);
                }
                else
                {
                    return null;
                }
            });
            // Same bounds and null handling as the crew rule, with passenger messages.
            base.AddPropertyValidation(() => this.PAX, () =>
            {
                if (this.PAX != null && this.PAX < 0)
                {
                    return "No. of passenger cannot be less than zero";
                }
                else if (this.PAX != null && this.PAX > 99999)
                {
                    return string.Format("No. of passenger cannot be greater than {0}", 99999);
                }
                else
                {
                    return null;
                }
            });
            // Unlike the other string rules, this one checks only for null, so an empty or blank
            // location type passes.
            base.AddPropertyValidation(() => this.PortLocType, () => this.PortLocType == null ? "Port/Location Type cannot be blank." : null);
        }

        /// <summary>
        /// These date-order rules are registered separately, and only when the caller asks for
        /// them. Until then, PosDate2 to PosDate4 are neither required nor order-checked.
        /// </summary>
        public void CreateValidationsForEtaEtcDates()
        {
            // Example: an EOSP and a berthed time one hour earlier fail with the order message.
            // Equal times pass, because only a negative Compare result is an error. If either date
            // is null, the order check is skipped.
            base.AddPropertyValidation(() => this.PosDate2, () =>
            {
                // The required check runs first, so a missing mandatory date reports "blank"
                // rather than an order error.
                if (this.IsMandatoryEtaEtc && !this.PosDate2.HasValue)
                {
                    return "Berthed date cannot be blank.";
                }
                else if (this.PosDate1.HasValue && this.PosDate2.HasValue && DateTime.Compare(this.PosDate2.Value, this.PosDate1.Value) < 0)
                {
                    return string.Format("The {0} cannot be less than {1}", "Berthed date", "EOSP date");
                }
                else
                {
                    return null;
                }
            });
            // The berthed date is checked first and the EOSP date second, and only the first
            // failure is reported. If PosDate2 is null, the unberthed date is compared with the
            // EOSP date directly.
            base.AddPropertyValidation(() => this.PosDate3, () =>
            {
                if (this.IsMandatoryEtaEtc && !this.PosDate3.HasValue)
                {
                    return "Unberthed date cannot be blank.";
                }
                else if (this.PosDate2.HasValue && this.PosDate3.HasValue && DateTime.Compare(this.PosDate3.Value, this.PosDate2.Value) < 0)
                {
                    return string.Format("The {0} cannot be less than {1}", "Unberthed date", "Berthed date");
                }
                else if (this.PosDate1.HasValue && this.PosDate3.HasValue && DateTime.Compare(this.PosDate3.Value, this.PosDate1.Value) < 0)
                {
                    return string.Format("The {0} cannot be less than {1}", "Unberthed date", "EOSP date");
                }
                else
                {
                    return null;
                }
            });
            // The FAOP date is compared with the nearest earlier date first: unberthed, then
            // berthed, then EOSP. So an FAOP earlier than all three reports only the unberthed
            // message.
            base.AddPropertyValidation(() => this.PosDate4, () =>
            {
                if (this.IsMandatoryEtaEtc && !this.PosDate4.HasValue)
                {
                    return "FAOP date cannot be blank.";
                }
                else if (this.PosDate4.HasValue && this.PosDate3.HasValue && DateTime.Compare(this.PosDate4.Value, this.PosDate3.Value) < 0)
                {
                    return string.Format("The {0} cannot be less than {1}", "FAOP date", "Unberthed date");
                }
                else if (this.PosDate4.HasValue && this.PosDate2.HasValue && DateTime.Compare(this.PosDate4.Value, this.PosDate2.Value) < 0)
                {
                    return string.Format("The {0} cannot be less than {1}", "FAOP date", "Berthed date");
                }
                else if (this.PosDate4.HasValue && this.PosDate1.HasValue && DateTime.Compare(this.PosDate4.Value, this.PosDate1.Value) < 0)
                {
                    return string.Format("The {0} cannot be less than {1}", "FAOP date", "EOSP date");
                }
                else
                {
                    return null;
                }
            });
        }


        /// <summary>
        /// A DateTime with a Local or Utc kind is relabelled as Unspecified. The clock value stays
        /// the same and is not converted, so 10:00 Utc becomes 10:00 Unspecified.
        /// </summary>
        private void UpdateDateTimeIfNotUnspecified(ref DateTime? value)
        {
            // A null value is left null; only a date whose kind is not Unspecified is rewritten.
            if (value.HasValue && value.Value.Kind != DateTimeKind.Unspecified)
            {
                value = DateTime.SpecifyKind(value.Value, DateTimeKind.Unspecified);
            }
        }

        private bool _isStatusProposed;

        private bool _isStatusConfirmed;

        /// <summary>
        /// Used only to feed GetDateHeader in OnInitialised, where a null result selects the
        /// estimate label.
        /// </summary>
        private PositionListDateStatus? GetPositionListDateStatus(string status)
        {
            if (string.IsNullOrWhiteSpace(status) == false)
            {
                // The stored status key is mapped to an enum member name before parsing.
                // Enum.Parse throws if the key has no matching member, so only null or blank input
                // falls back to null.
                return (PositionListDateStatus)Enum.Parse(typeof(PositionListDateStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionListDateStatus), status));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Each label depends on the date status. BTHD gives the actual-event label; ETB, a null
        /// status or any other status gives the estimate label. The result is null only for an
        /// event type not listed here.
        /// </summary>
        private string GetDateHeader(PositionListDateStatus? dateStatus, PortEventType eventType)
        {
            // Example: (BTHD, EOSP) gives "E.O.S.P." and (null, FAOP) gives "ETS". Both ETB and
            // any other status give the estimate label for each event.
            switch (eventType)
            {
                case PortEventType.Berthed:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.BTHD:
                            return "BTHD";
                        case PositionListDateStatus.ETB:
                            return "ETB";
                        default:
                            return "ETB";
                    }
                case PortEventType.EOSP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.BTHD:
                            return "E.O.S.P.";
                        case PositionListDateStatus.ETB:
                            return "ETA";
                        default:
                            return "ETA";
                    }
                case PortEventType.FAOP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.BTHD:
                            return "F.A.O.P.";
                        case PositionListDateStatus.ETB:
                            return "ETS";
                        default:
                            return "ETS";
                    }
                case PortEventType.UnBerthed:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.BTHD:
                            return "UNBTHD";
                        case PositionListDateStatus.ETB:
                            return "ETD BRTH";
                        default:
                            return "ETD BRTH";
                    }
            }

            // Reached only for an event type other than the four cases above.
            return null;
        }

        /// <summary>
        /// Initialises the internal lookups.
        /// </summary>
        public void InitialiseInternalLookups(AgentDetail defaultQuadenixAgent, bool isAdvancePortPlanning = false)
        {
            // The lookups are created here rather than at construction, so they stay null until
            // this runs. Code that reads them checks for null.
            this.ChartererLookupControl = new CharterLookupViewModel(base.NavigationContext, this.ChartererSelectedItemChanged, this.VesId, null, isAdvancePortPlanning);
            // The port lookup starts with no preselection. Its choices flow into
            // PortLocationLookupSelectedItemChanged, which sets the port id, alert flag and
            // priority.
            this.PortLocationLookupControl = new PortLookupControlViewModel(this.NavigationContext, null, null, this.PortLocationLookupSelectedItemChanged);
            // VesselId is copied from VesId when the lookup is created; a later change to VesId is
            // not passed on to it.
            this.VoyageLookupControl = new VoyageLookupControlViewModel(base.NavigationContext, true, isAdvancePortPlanning, this.SelectetalteFenChanged)
            {
                VesselId = this.VesId
            };

            // The default agent is shown as selected only when it has both a non-blank id and a
            // non-blank name. For example, an agent with an id but an empty name gives a null
            // SelectedItem.
            var agent1Params = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>
                    {
                        CompanyTypeEnum.Agent
                    },
                SelectedItem = defaultQuadenixAgent == null || string.IsNullOrWhiteSpace(defaultQuadenixAgent.AgentId) || string.IsNullOrWhiteSpace(defaultQuadenixAgent.AgentName) ? null : new CompanySearchResponse { CompanyId = defaultQuadenixAgent.AgentId, CompanyName = defaultQuadenixAgent.AgentName }
            };

            this.Agent1Lookup = new CompanyLookupControlViewModel(this.NavigationContext, agent1Params, this.Agent1LookupSelectedItemChanged);
            // Lookups 2 and 3 start with no selection and are limited to agent companies, like
            // lookup 1.
            this.Agent2Lookup = new CompanyLookupControlViewModel(this.NavigationContext, new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>
                    {
                        CompanyTypeEnum.Agent
                    }
            }, this.Agent2LookupSelectedItemChanged);
            this.Agent3Lookup = new CompanyLookupControlViewModel(this.NavigationContext, new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>
                    {
                        CompanyTypeEnum.Agent
                    }
            }, this.Agent3LookupSelectedItemChanged);
            // The default agent's id alone decides Agent1Id and the Primary type. So an agent with
            // an id but a blank name is stored without being shown as selected.
            this.Agent1Id = defaultQuadenixAgent != null && !string.IsNullOrWhiteSpace(defaultQuadenixAgent.AgentId) ? defaultQuadenixAgent.AgentId : null;
            // Agent1Id is assigned directly rather than through the lookup callback, so AgentCount
            // is not recounted here. Agent2Type and Agent3Type are not touched.
            this.Agent1Type = defaultQuadenixAgent != null && !string.IsNullOrWhiteSpace(defaultQuadenixAgent.AgentId) ? VesselAgentType.Primary : null;
        }

        /// <summary>
        /// Called when [charterer selected item changed].
        /// </summary>
        /// <param name="selectedCharterLookup">The selected charter lookup.</param>
        private void ChartererSelectedItemChanged(BaseScrollItem<CharterDetailLookupViewModel> selectedCharterLookup)
        {
            // Clearing the charter selection blanks all five charter fields together, so no
            // partial charter is left behind.
            if (selectedCharterLookup != null && selectedCharterLookup.Entity != null)
            {
                // Each charter setter marks the entity dirty only if its own field changes.
                // Selecting the same charter again therefore leaves the entity clean.
                this.CharterId = selectedCharterLookup.Entity.CharterId;
                this.CharterName = selectedCharterLookup.Entity.CharterName;
                this.CharterNumber = selectedCharterLookup.Entity.CharterNumber;
                this.CharterType = selectedCharterLookup.Entity.CharterType;
                this.CharterVessel = selectedCharterLookup.Entity.CharterVessel;
            }
            else
            {
                this.CharterId = null;
                this.CharterName = null;
                this.CharterNumber = null;
                this.CharterType = null;
                this.CharterVessel = null;
            }
        }

        /// <summary>
        /// Called when [port location selected item changed].
        /// </summary>
        /// <param name="selectedPort">The selected port.</param>
        private void PortLocationLookupSelectedItemChanged(PortLookupWrapper selectedPort)
        {
            // The port id, alert flag and priority are set or cleared together. The KPI is raised
            // by hand afterwards, because it is derived from PriorityId.
            if (selectedPort != null && selectedPort.Entity != null)
            {
                // The PortId setter fires PortIdChanged and ActivityDetailChanged on a real
                // change. Those handlers run before PortAlertAdded and PriorityId below are
                // updated, so they see the old values.
                this.PortId = selectedPort.Entity.PortIdentifier;
                this.PortAlertAdded = selectedPort.Entity.PortAlertAdded;
                this.PriorityId = selectedPort.Entity.PriorityId;
            }
            else
            {
                this.PortId = null;
                this.PortAlertAdded = null;
                this.PriorityId = null;
            }
            // PriorityKPI has no setter, so this notification makes bindings re-read it. Reading
            // it can in turn set Priority.
            this.RaisePropertyChanged(() => this.PriorityKPI);
            // A null alert flag counts as no high alert.
            this.IsHighAlert = this.PortAlertAdded != null && this.PortAlertAdded.Value ? true : false;
            SetVisibilityForAlertIndication();
        }

        /// <summary>
        /// Handles the SelectetalteFenChanged event of the VoyageLookupControl control.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            // A selection with a blank VoyageId is treated as no voyage and clears VoyId.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
            {
                this.VoyId = selectedItem.VoyageId;
            }
            else
            {
                this.VoyId = null;
            }
        }

        /// <summary>
        /// Stores the agent chosen in lookup 1, or clears the slot, and recounts the agents.
        /// </summary>
        private void Agent1LookupSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedAgent)
        {
            // Only the id changes. Agent1Type keeps its value even when the slot is cleared.
            this.Agent1Id = selectedAgent != null && selectedAgent.Entity != null ? selectedAgent.Entity.CompanyId : null;
            UpdateAgentCount();
        }

        /// <summary>
        /// Stores the agent chosen in lookup 2, or clears the slot, and recounts the agents.
        /// </summary>
        private void Agent2LookupSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedAgent)
        {
            this.Agent2Id = selectedAgent != null && selectedAgent.Entity != null ? selectedAgent.Entity.CompanyId : null;
            UpdateAgentCount();
        }

        /// <summary>
        /// Stores the agent chosen in lookup 3, or clears the slot, and recounts the agents.
        /// </summary>
        private void Agent3LookupSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedAgent)
        {
            this.Agent3Id = selectedAgent != null && selectedAgent.Entity != null ? selectedAgent.Entity.CompanyId : null;
            UpdateAgentCount();
        }

        private int _agentCount;
        private void UpdateAgentCount()
        {
            // Example: Agent1Id "A", Agent2Id " " and Agent3Id "C" give an AgentCount of 2.
            var itemsList = new List<bool>() {
                !string.IsNullOrWhiteSpace(this.Agent1Id),
                !string.IsNullOrWhiteSpace(this.Agent2Id),
                !string.IsNullOrWhiteSpace(this.Agent3Id)
            };
            // This counts how many of the three agent slots hold a non-blank id, from 0 to 3. It
            // says nothing about which slots are filled.
            this.AgentCount = itemsList.Where(value => value).Count();
        }

        /// <summary>
        /// Update Agent List for advanced port planning
        /// </summary>
        public void UpdateAgentListForAdvPortPlanning()
        {
            // With no entity, nothing is rebuilt and any existing list is left untouched.
            if (this.Entity != null)
            {
                // The list is rebuilt from scratch each time, so agents removed from the slots do
                // not linger. Blank slots are skipped, and slot order is kept.
                this.Entity.AgentDetailList = new List<AgentDetail>();

                if (!string.IsNullOrWhiteSpace(this.Agent1Id))
                {
                    // Each entry takes its slot's type as it stands, which may be null for a slot
                    // whose type was never set.
                    this.Entity.AgentDetailList.Add(new AgentDetail { AgentId = this.Agent1Id, AgentType = this.Agent1Type });
                }

                if (!string.IsNullOrWhiteSpace(this.Agent2Id))
                {
                    this.Entity.AgentDetailList.Add(new AgentDetail { AgentId = this.Agent2Id, AgentType = this.Agent2Type });
                }

                if (!string.IsNullOrWhiteSpace(this.Agent3Id))
                {
                    this.Entity.AgentDetailList.Add(new AgentDetail { AgentId = this.Agent3Id, AgentType = this.Agent3Type });
                }
            }
        }

        private async Task SetActivityTypeListAsync(System.Threading.CancellationToken token)
        {
            List<PosActivityType> activityTypeList = null;

            // AddIsBusy and RemoveIsBusy are paired through the finally block, so the busy count
            // stays balanced even when the fetch fails.
            this.AddIsBusy();

            try
            {
                // A cancelled fetch is swallowed and leaves the list null. Busy is always
                // released. Other exceptions propagate after the finally block runs.
                activityTypeList = await base.VMService.DataService.VesselServiceCoreAPI.GetPosActivityType(PosActivityTypeLookupCode.None, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // The list is never left null here. A failed or cancelled fetch gives an empty list,
            // and a successful one keeps only entries whose Type is "Type".
            if (this.PortCallLocTypeList == null)
            {
                this.PortCallLocTypeList = new List<PosActivityType>();
            }

            if (activityTypeList != null)
            {
                // The filter is an exact, case-sensitive match on "Type". The filtered list
                // replaces any list assigned above, and the setter raises PropertyChanged.
                PortCallLocTypeList = activityTypeList.Where(x => x.Type == "Type").ToList();
            }
        }

        private void SetIsPosStatusEst()
        {
            // The arrival, berthing and unberthing dates can be edited only while the departure
            // status (PosStatus4) is "EST". If PosStatus4 is anything else, all four dates are
            // locked, whatever their own status.
            this.IsPosDate4Editable = PosStatus4 == "EST";
            // Example: PosStatus4 "EST" with PosStatus1 "est" locks PosDate1, because the
            // comparison is case-sensitive.
            if (IsPosDate4Editable)
            {
                IsPosDate1Editable = PosStatus1 == "EST";
                IsPosDate2Editable = PosStatus2 == "EST";
                IsPosDate3Editable = PosStatus3 == "EST";
            }
            else
            {
                IsPosDate1Editable = false;
                IsPosDate2Editable = false;
                IsPosDate3Editable = false;
            }
        }

        private KPI GetKPIForPriority()
        {
            // A blank PriorityId gives no priority and a NotSet KPI. The description is filled in
            // only when Priority is still blank, so a value set earlier is kept.
            AlertPriority? _priorityId = string.IsNullOrWhiteSpace(this.PriorityId) ? null : this.PriorityId.GetEnumById<AlertPriority>();

            // Setting Priority inside this method raises PropertyChanged for Priority while
            // PriorityKPI is being read.
            if (string.IsNullOrWhiteSpace(this.Priority) && _priorityId != null)
                this.Priority = EnumsHelper.GetDescription(_priorityId.Value);

            switch (_priorityId)
            {
                // Critical and High show as errors, Medium and Low as warnings, and anything else
                // as NotSet.
                case AlertPriority.Critical:
                case AlertPriority.High:
                    return KPI.Error;
                case AlertPriority.Medium:
                case AlertPriority.Low:
                    return KPI.Warning;
                default:
                    return KPI.NotSet;
            }
        }

        /// <summary>
        /// Releases this instance for Release control.
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are removed one by one and the event is then nulled, so subscribers are no
            // longer held by this instance. ActivityDetailChanged is not cleared here.
            if (this.VoyIdChanged != null)
            {
                // GetInvocationList returns a separate array, so removing handlers inside the loop
                // does not disturb the iteration.
                foreach (var eventHandler in this.VoyIdChanged.GetInvocationList())
                {
                    this.VoyIdChanged -= (EventHandler)eventHandler;
                }
                this.VoyIdChanged = null;
            }

            if (this.IsNoCharterChanged != null)
            {
                foreach (var eventHandler in this.IsNoCharterChanged.GetInvocationList())
                {
                    this.IsNoCharterChanged -= (EventHandler)eventHandler;
                }
                this.IsNoCharterChanged = null;
            }

            if (this.PortIdChanged != null)
            {
                foreach (var eventHandler in this.PortIdChanged.GetInvocationList())
                {
                    this.PortIdChanged -= (EventHandler)eventHandler;
                }
                this.PortIdChanged = null;
            }

            // Each child lookup is cleaned up before its reference is dropped, so the child
            // releases its own handlers.
            if (this.ChartererLookupControl != null)
            {
                // The three lookups are set to null after cleanup; the setters raise
                // PropertyChanged, so bound views see them disappear.
                this.ChartererLookupControl.Cleanup();
                this.ChartererLookupControl = null;
            }

            if (this.PortLocationLookupControl != null)
            {
                this.PortLocationLookupControl.Cleanup();
                this.PortLocationLookupControl = null;
            }

            if (this.VoyageLookupControl != null)
            {
                this.VoyageLookupControl.Cleanup();
                this.VoyageLookupControl = null;
            }

            // The list is emptied before it is dropped, so any other holder of the same instance
            // also sees it empty.
            if (this.PortCallLocTypeList != null)
            {
                this.PortCallLocTypeList.Clear();
                this.PortCallLocTypeList = null;
            }

            if (this.PortCallLocTypeSelectedItem != null)
            {
                this.PortCallLocTypeSelectedItem = null;
            }

            if (this._plkIdActivitySelectedItem != null)
            {
                // The backing field is used directly, so no PropertyChanged is raised for it.
                this._plkIdActivitySelectedItem.Cleanup();
                this._plkIdActivitySelectedItem = null;
            }
            // The base cleanup runs last, after this class has released its own handlers and
            // children.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// A partial method with no implementing declaration does nothing, so the date then passes
        /// through unchanged to the comparison in its setter.
        /// </summary>
        partial void OnPosDate1Changing(ref DateTime? value);
        partial void OnPosDate2Changing(ref DateTime? value);
        partial void OnPosDate3Changing(ref DateTime? value);
        partial void OnPosDate4Changing(ref DateTime? value);

        /// <summary>
        /// The setter raises only PropertyChanged for IsNoCharter. Any charter validation result
        /// updates the next time the charter rule runs.
        /// </summary>
        public bool IsNoCharter
        {
            get { return _isNoCharter; }
            set
            {
                _isNoCharter = value;
                RaisePropertyChanged(() => IsNoCharter);
            }
        }

        /// <summary>
        /// The four header properties are set in OnInitialised from the status strings and can be
        /// overwritten by any caller.
        /// </summary>
        public string EospDateHeader
        {
            get { return _eospDateHeader; }
            set
            {
                _eospDateHeader = value;
                RaisePropertyChanged(() => EospDateHeader);
            }
        }

        public string FaopDateHeader
        {
            get { return _faopDateHeader; }
            set
            {
                _faopDateHeader = value;
                RaisePropertyChanged(() => FaopDateHeader);
            }
        }

        public string BerthDateHeader
        {
            get { return _berthDateHeader; }
            set
            {
                _berthDateHeader = value;
                RaisePropertyChanged(() => BerthDateHeader);
            }
        }

        public string UnBerthDateHeader
        {
            get { return _unBerthDateHeader; }
            set
            {
                _unBerthDateHeader = value;
                RaisePropertyChanged(() => UnBerthDateHeader);
            }
        }

        public CharterLookupViewModel ChartererLookupControl
        {
            get { return _chartererLookupControl; }
            set
            {
                _chartererLookupControl = value;
                RaisePropertyChanged(() => ChartererLookupControl);
            }
        }

        public PortLookupControlViewModel PortLocationLookupControl
        {
            get { return _portLocationLookupControl; }
            set
            {
                _portLocationLookupControl = value;
                RaisePropertyChanged(() => PortLocationLookupControl);
            }
        }

        /// <summary>
        /// SetActivityTypeListAsync replaces this list rather than filling it in place, and Cleanup
        /// clears it and sets it to null.
        /// </summary>
        public List<PosActivityType> PortCallLocTypeList
        {
            get { return _portCallLocTypeList; }
            set
            {
                _portCallLocTypeList = value;
                RaisePropertyChanged(() => PortCallLocTypeList);
            }
        }

        public PosActivityType PortCallLocTypeSelectedItem
        {
            get { return _portCallLocTypeSelectedItem; }
            set
            {
                _portCallLocTypeSelectedItem = value;
                RaisePropertyChanged(() => PortCallLocTypeSelectedItem);
            }
        }

        /// <summary>
        /// Set in OnInitialised and after each port selection, both from PortAlertAdded.
        /// </summary>
        public bool IsHighAlert
        {
            get { return _isHighAlert; }
            set
            {
                _isHighAlert = value;
                RaisePropertyChanged(() => IsHighAlert);
            }
        }

        /// <summary>
        /// Created by InitialiseInternalLookups and set to null by Cleanup after its own cleanup
        /// runs.
        /// </summary>
        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set
            {
                _voyageLookupControl = value;
                RaisePropertyChanged(() => VoyageLookupControl);
            }
        }

        public CompanyLookupControlViewModel Agent1Lookup
        {
            get { return _agent1Lookup; }
            set
            {
                _agent1Lookup = value;
                RaisePropertyChanged(() => Agent1Lookup);
            }
        }

        public CompanyLookupControlViewModel Agent2Lookup
        {
            get { return _agent2Lookup; }
            set
            {
                _agent2Lookup = value;
                RaisePropertyChanged(() => Agent2Lookup);
            }
        }

        public CompanyLookupControlViewModel Agent3Lookup
        {
            get { return _agent3Lookup; }
            set
            {
                _agent3Lookup = value;
                RaisePropertyChanged(() => Agent3Lookup);
            }
        }

        /// <summary>
        /// Only Agent1Type is assigned here, set to Primary when a default agent id is given; the
        /// slot callbacks leave all three types alone.
        /// </summary>
        public VesselAgentType? Agent1Type
        {
            get { return _agent1Type; }
            set
            {
                _agent1Type = value;
                RaisePropertyChanged(() => Agent1Type);
            }
        }

        public VesselAgentType? Agent2Type
        {
            get { return _agent2Type; }
            set
            {
                _agent2Type = value;
                RaisePropertyChanged(() => Agent2Type);
            }
        }

        public VesselAgentType? Agent3Type
        {
            get { return _agent3Type; }
            set
            {
                _agent3Type = value;
                RaisePropertyChanged(() => Agent3Type);
            }
        }

        /// <summary>
        /// The id setters do not recount agents by themselves. The lookup callbacks call
        /// UpdateAgentCount after setting an id.
        /// </summary>
        public string Agent1Id
        {
            get { return _agent1Id; }
            set
            {
                _agent1Id = value;
                RaisePropertyChanged(() => Agent1Id);
            }
        }

        public string Agent2Id
        {
            get { return _agent2Id; }
            set
            {
                _agent2Id = value;
                RaisePropertyChanged(() => Agent2Id);
            }
        }

        public string Agent3Id
        {
            get { return _agent3Id; }
            set
            {
                _agent3Id = value;
                RaisePropertyChanged(() => Agent3Id);
            }
        }

        /// <summary>
        /// These four flags are written together by SetIsPosStatusEst, so setting one directly
        /// lasts only until the next call.
        /// </summary>
        public bool IsPosDate1Editable
        {
            get { return _isPosDate1Editable; }
            set
            {
                _isPosDate1Editable = value;
                RaisePropertyChanged(() => IsPosDate1Editable);
            }
        }

        public bool IsPosDate2Editable
        {
            get { return _isPosDate2Editable; }
            set
            {
                _isPosDate2Editable = value;
                RaisePropertyChanged(() => IsPosDate2Editable);
            }
        }

        public bool IsPosDate3Editable
        {
            get { return _isPosDate3Editable; }
            set
            {
                _isPosDate3Editable = value;
                RaisePropertyChanged(() => IsPosDate3Editable);
            }
        }

        public bool IsPosDate4Editable
        {
            get { return _isPosDate4Editable; }
            set
            {
                _isPosDate4Editable = value;
                RaisePropertyChanged(() => IsPosDate4Editable);
            }
        }

        public bool IsMandatoryEtaEtc
        {
            get { return _isMandatoryEtaEtc; }
            set
            {
                _isMandatoryEtaEtc = value;
                RaisePropertyChanged(() => IsMandatoryEtaEtc);
            }
        }

        /// <summary>
        /// Set to true when ActivityType becomes "DD"; other activity types never reset it.
        /// </summary>
        public bool IsLinkSurveyService
        {
            get { return _isLinkSurveyService; }
            set
            {
                _isLinkSurveyService = value;
                RaisePropertyChanged(() => IsLinkSurveyService);
            }
        }

        public bool IsVisibleAlertIndication
        {
            get { return _isVisibleAlertIndication; }
            set
            {
                _isVisibleAlertIndication = value;
                RaisePropertyChanged(() => IsVisibleAlertIndication);
            }
        }

        /// <summary>
        /// Setting PriorityId does not notify PriorityKPI. The port callback raises that change
        /// itself after setting the id.
        /// </summary>
        public string PriorityId
        {
            get { return _priorityId; }
            set
            {
                _priorityId = value;
                RaisePropertyChanged(() => PriorityId);
            }
        }

        public string Priority
        {
            get { return _priority; }
            set
            {
                _priority = value;
                RaisePropertyChanged(() => Priority);
            }
        }

        public KPI PriorityKPI
        {
            // Each read recomputes the KPI from PriorityId and may fill Priority as a side effect.
            get { return _priorityKPI = GetKPIForPriority(); }
        }

        /// <summary>
        /// Holds a value from 0 to 3, written by UpdateAgentCount.
        /// </summary>
        public int AgentCount
        {
            get { return _agentCount; }
            set
            {
                _agentCount = value;
                RaisePropertyChanged(() => AgentCount);
            }
        }

        /// <summary>
        /// The five charter properties are written together by ChartererSelectedItemChanged.
        /// CharterId and CharterType also decide the no-charter flag in OnInitialised.
        /// </summary>
        public string CharterId
        {
            get { return Entity != null ? Entity.CharterId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterId, value))
                    {
                        Entity.CharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterId);
                }
            }
        }

        public string CharterName
        {
            get { return Entity != null ? Entity.CharterName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterName, value))
                    {
                        Entity.CharterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterName);
                }
            }
        }

        public string CharterNumber
        {
            get { return Entity != null ? Entity.CharterNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterNumber, value))
                    {
                        Entity.CharterNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterNumber);
                }
            }
        }

        public string CharterType
        {
            get { return Entity != null ? Entity.CharterType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterType);
                }
            }
        }

        public string CharterVessel
        {
            get { return Entity != null ? Entity.CharterVessel : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVessel, value))
                    {
                        Entity.CharterVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterVessel);
                }
            }
        }

        /// <summary>
        /// The status setters only store the value and notify. Headers and editability are derived
        /// from the statuses in OnInitialised.
        /// </summary>
        public string PosStatus1
        {
            get { return _posStatus1; }
            set
            {
                _posStatus1 = value;
                RaisePropertyChanged(() => PosStatus1);
            }
        }

        /// <summary>
        /// This status gates the editability of all four dates through SetIsPosStatusEst.
        /// </summary>
        public string PosStatus4
        {
            get { return _posStatus4; }
            set
            {
                _posStatus4 = value;
                RaisePropertyChanged(() => PosStatus4);
            }
        }

        public string PosStatus2
        {
            get { return _posStatus2; }
            set
            {
                _posStatus2 = value;
                RaisePropertyChanged(() => PosStatus2);
            }
        }

        public string PosStatus3
        {
            get { return _posStatus3; }
            set
            {
                _posStatus3 = value;
                RaisePropertyChanged(() => PosStatus3);
            }
        }

        /// <summary>
        /// Stored on the entity, so changing it marks the entity dirty. OnInitialised and
        /// OnPortLocTypeChanged set it to whether PortLocType is null.
        /// </summary>
        public bool IsPortLocationSelect
        {
            get { return Entity != null ? Entity.IsPortLocationSelect : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPortLocationSelect, value))
                    {
                        Entity.IsPortLocationSelect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPortLocationSelect);
                }
            }
        }

        public string PortLocType
        {
            get { return Entity != null ? Entity.PortLocType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortLocType, value))
                    {
                        Entity.PortLocType = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity is updated and before PropertyChanged, so
                        // a location type change clears the port lookup's selection before
                        // bindings refresh.
                        OnPortLocTypeChanged();
                    }
                    RaisePropertyChanged(() => this.PortLocType);
                }
            }
        }

        public string ActivityType
        {
            get { return Entity != null ? Entity.ActivityType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityType, value))
                    {
                        Entity.ActivityType = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, so setting "DD" again does nothing more.
                        OnActivityTypeChanged();
                    }
                    RaisePropertyChanged(() => this.ActivityType);
                }
            }
        }

        /// <summary>
        /// Plain stored flag with change notification; nothing in this class derives it.
        /// </summary>
        public bool CanOpenPortServices
        {
            get { return _canOpenPortServices; }
            set
            {
                _canOpenPortServices = value;
                RaisePropertyChanged(() => CanOpenPortServices);
            }
        }

        /// <summary>
        /// Read by InitialiseInternalLookups for the charterer and voyage lookups, and by
        /// GetPortServicesDialog as VesselId.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Required by the validation registered in CreateValidations.
        /// </summary>
        public string PlkIdActivityStatus
        {
            get { return Entity != null ? Entity.PlkIdActivityStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdActivityStatus, value))
                    {
                        Entity.PlkIdActivityStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkIdActivityStatus);
                }
            }
        }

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
                        // Fires PortIdChanged and ActivityDetailChanged only when the id really
                        // differs, so reselecting the same port raises neither event.
                        OnPortIdChanged();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string VoyId
        {
            get { return Entity != null ? Entity.VoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                        // Fires VoyIdChanged only on a real change, before PropertyChanged for
                        // VoyId.
                        OnVoyIdChanged();
                    }
                    RaisePropertyChanged(() => this.VoyId);
                }
            }
        }

        /// <summary>
        /// While true, the voyage and trade rules accept blank values.
        /// </summary>
        public bool IsPortPlanning
        {
            get { return Entity != null ? Entity.IsPortPlanning : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPortPlanning, value))
                    {
                        Entity.IsPortPlanning = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPortPlanning);
                }
            }
        }

        /// <summary>
        /// Checked by the trade validation unless IsPortPlanning is true. The setter raises
        /// PropertyChanged on every assignment, even when the value is the same.
        /// </summary>
        public string PosTrade
        {
            get { return _posTrade; }
            set
            {
                _posTrade = value;
                RaisePropertyChanged(() => PosTrade);
            }
        }
    }

}
