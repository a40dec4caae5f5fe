/*
 * Wraps one charter or cruise record so a screen can edit it, validate it and save it through the
 * vessel service. Both constructors run OnInitialised, which listens on the messenger for history
 * lists sent under this instance's ID, adds the validation rules and works out the cruise and
 * project-order flags from CharterType. Most properties read and write the wrapped entity, mark it
 * dirty only when a value really changes, and raise a change notice. Offshore project orders call
 * InitialiseLookupsForProjectOrder and CreateProjectValidations, which swap in port lookups,
 * attachments and a smaller rule set. SetCharterList finds the nearest neighbouring charter dates,
 * and Cleanup undoes the registrations.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts;
using CharterCruiseDetailTypes = EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Enumerations.Document;

#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CharterCruiseDetailViewModel : BaseEntityWrapper<CharterCruiseDetail>
    {
        public Func<bool> ValidatePosCharterHistories;

        /// <summary>
        /// The anchors make the pattern match only when the whole input is digits. An empty string
        /// also matches. IsValidCharterNo uses it to check the charter number.
        /// </summary>
        private Regex _regex = new Regex("^\\d*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Starts as true. OnInitialised keeps it true unless CharterType is a voyage charter or a
        /// project order, so any other or unset type leaves the record treated as a cruise charter.
        /// </summary>
        private bool _isCruiseCharter = true;
        /// <summary>
        /// Start date of the nearest charter that begins after this record ends. Only
        /// SetCharterList writes it, and only when it finds such a charter.
        /// </summary>
        private DateTime? _closestStartDate;
        /// <summary>
        /// End date of the nearest charter that ends before this record starts. If that charter has
        /// no end date, its start date is stored instead. Only SetCharterList writes it.
        /// </summary>
        private DateTime? _closestEndDate;
        /// <summary>
        /// Other charters for the vessel, kept in descending order of start date by SetCharterList.
        /// </summary>
        private List<VoyageCharterCruiseDetail> _charterList;
        private bool _isProjectOrder;
        private PortLookupControlViewModel _startPortLookup;
        private PortLookupControlViewModel _endPortLookup;
        private DocumentDetailCollectionViewModel _items;
        private Lookup _selectedStartUTC; // Lookup selected for UTC time.
        private Lookup _selectedEndUTC; // Lookup selected for UTC time.
        /// <summary>
        /// Set by OnMinAvgBallastSpeedChanged whenever MinAvgBallastSpeed changes value.
        /// </summary>
        private bool _ballastMandatory;
        /// <summary>
        /// Set by OnMinAvgLoadedSpeedChanged whenever MinAvgLoadedSpeed changes value.
        /// </summary>
        private bool _loadedMandatory;
        private bool? _isOperatorCharterVisible;

        private bool? isTimeCharter;
        private bool? isVoyageCharter;
        /// <summary>
        /// Backing field for IsNoCharter. It is null until the property is first set.
        /// </summary>
        private bool? isNoCharter;
        private bool? isOperatorCharter;
        /// <summary>
        /// Backs IsCharterNumberMandatory. SetMandatoryFields also reads it directly to decide
        /// whether wind force is required.
        /// </summary>
        private bool _isCharterNumberMandatory;
        private bool _isCPEndMandatory;
        private bool _isWindForceMandatory;
        private bool _isPassengerVessel;
        private bool _isOffShoreVessel;
        private bool _canEditView;
        private bool _isCharterCruiseNumberEnabled;
        /// <summary>
        /// Copy of Items.AttachmentCount. RaiseDocChanges refreshes it each time the document
        /// collection reports a change.
        /// </summary>
        private int _attachmentCount = 0;
        /// <summary>
        /// Raised only when IsNoCharter is switched to true. Cleanup detaches every handler so
        /// subscribers do not keep this view model alive.
        /// </summary>
        public event EventHandler TypeChanged;
        private RelayCommand _editProjectOrderCommand;
        /// <summary>
        /// The command is created on first access and the same instance is returned after that, so
        /// bindings always see one object. Running it calls EditProjectOrder.
        /// </summary>
        public RelayCommand EditProjectOrderCommand
        {
            get
            {
                return
                    _editProjectOrderCommand ??
                    (_editProjectOrderCommand = new RelayCommand(EditProjectOrder));
            }
        }

        /// <summary>
        /// Hands the wrapped entity, a true flag and the cancellation token to the vessel service
        /// and returns its task without awaiting it. Completion and errors go to whoever awaits
        /// ExecuteSave.
        /// </summary>
        protected override System.Threading.Tasks.Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<CharterCruiseDetail>> ExecuteSave(CharterCruiseDetail entity, System.Threading.CancellationToken token)
        {
            return this.VMService.DataService.VesselServiceCoreAPI.SaveCharterCruiseDetail(entity, true, token);
        }

        #region constructor

        /// <summary>
        /// Time zone lookup for the start date. The validation rule requires it for every vessel.
        /// The setter raises a change notice even when the same value is assigned again.
        /// </summary>
        public Lookup SelectedStartUTC
        {
            get
            {
                return _selectedStartUTC;
            }
            set
            {
                _selectedStartUTC = value;
                RaisePropertyChanged(() => SelectedStartUTC);
            }
        }

        /// <summary>
        /// Time zone lookup for the end date. The validation rule requires it only when
        /// IsPassengerVessel is true.
        /// </summary>
        public Lookup SelectedEndUTC
        {
            get
            {
                return _selectedEndUTC;
            }
            set
            {
                _selectedEndUTC = value;
                RaisePropertyChanged(() => SelectedEndUTC);
            }
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the base's third argument, where the other
        /// constructor passes true. Everything after the base call is done in OnInitialised.
        /// </summary>
        public CharterCruiseDetailViewModel(CharterCruiseDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a blank CharterCruiseDetail to edit. It then runs the same OnInitialised steps
        /// as the other constructor.
        /// </summary>
        public CharterCruiseDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CharterCruiseDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The order matters here. The messenger hook and the rules are set up first, then the type
        /// flags are derived. The flags are written to fields, so their change notices are raised
        /// by hand at the end. Worked cases: a CruiseCharter type gives cruise true and project
        /// false. A VoyageCharter type gives both false. A ProjectOrder type skips the first chain,
        /// then the second chain sets project true and cruise false.
        /// </summary>
        private void OnInitialised()
        {
            // The token ID limits delivery to lists sent with this instance's ID. Cleanup must
            // unregister with the same type, token and handler.
            Messenger.Default.Register<List<CharterCruiseDetailTypes.PosCharterHistory>>(this, ID, AddCharterOrder);
            CreateValidations();
            if (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.CruiseCharter))
            {
                _isCruiseCharter = true;
            }
            else if (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.VoyageCharter))
            {
                _isCruiseCharter = false;
            }

            // This check has to come after the cruise check above, because a project order
            // overrides _isCruiseCharter to false. If the type is neither ProjectOrder nor
            // VoyageCharter, _isProjectOrder keeps its previous value.
            if (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.ProjectOrder))
            {
                _isProjectOrder = true;
                _isCruiseCharter = false;
            }
            else if (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.VoyageCharter))
            {
                _isProjectOrder = false;
            }
            this.RaisePropertyChanged(() => IsCruiseCharter);
            this.RaisePropertyChanged(() => IsProjectOrder);
        }

        #endregion

        /// <summary>
        /// Has an effect only for offshore vessels. It sets IsProjectOrder from the current
        /// CharterType, clears the charterer reference, switches off cruise mode without a change
        /// notice, and recomputes whether the number field can be edited. For other vessels it does
        /// nothing.
        /// </summary>
        private void OnCharterTypeChanged()
        {
            if (this.IsOffShoreVessel)
            {
                IsProjectOrder = (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.ProjectOrder)) ? true : false;
                ChtChartererRef = null;
                _isCruiseCharter = false;
                SetCharterCruiseEnability();
            }
        }
        /// <summary>
        /// Opens the project order editor for this vessel. It passes the current histories and
        /// start date. ID is also the messenger token that AddCharterOrder is registered under.
        /// </summary>
        private void EditProjectOrder()
        {
            this.VMService.ModuleNavigationService.VoyageReporting.NavigateEditProjectOrderView(NavigationContext, VesId, this.ID,
                this.PosCharterHistories, this.StartDate);
        }

        #region Lookup
        /// <summary>
        /// Creates new start and end port lookups on every call, with callbacks that copy the
        /// chosen port into StartPort or EndPort. The attachment collection is created only once,
        /// for the Charter_Cruise sub-module under the ProjectOrder category. Later calls keep the
        /// existing one.
        /// </summary>
        public void InitialiseLookupsForProjectOrder()
        {
            StartPortLookup = new PortLookupControlViewModel(NavigationContext, null, null,
                                                            StartLookupChanged);
            EndPortLookup = new PortLookupControlViewModel(NavigationContext, null, null,
                                                            EndLookupChanged);
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext,
                    new AttachmentParameters
                    {
                        VesselId = VesId,
                        DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.Charter_Cruise,
                        Category = DocumentCategory.ProjectOrder,
                        EtxId = "GLAS00000074"
                    });
                // Keeps AttachmentCount in step with the collection each time documents are added
                // or removed.
                Items.OnDocumentCollectionChanged += RaiseDocChanges;
            }


        }
        /// <summary>
        /// Stores the selected port's identifier in EndPort. If the selection is cleared or has no
        /// entity, EndPort is set to null, which the passenger-vessel rule reports as blank.
        /// </summary>
        private void EndLookupChanged(PortLookupWrapper selectedEndPort)
        {
            if (selectedEndPort != null && selectedEndPort.Entity != null)
            {
                this.EndPort = selectedEndPort.Entity.PortIdentifier;
            }
            else
            {
                this.EndPort = null;
            }
        }

        /// <summary>
        /// Stores the selected port's identifier in StartPort, or null when nothing usable is
        /// selected. A null StartPort fails the start port rule in both rule sets.
        /// </summary>
        private void StartLookupChanged(PortLookupWrapper selectedStartPort)
        {
            if (selectedStartPort != null && selectedStartPort.Entity != null)
            {
                this.StartPort = selectedStartPort.Entity.PortIdentifier;
            }
            else
            {
                this.StartPort = null;
            }
        }


        /// <summary>
        /// Finds the neighbouring charters around this record. A record with a ChtId uses its own
        /// StartDate, which must have a value, and its EndDate, or StartDate when there is no end
        /// date. A new record uses the current time for both. Every charter in the list must have a
        /// StartDate. A null list makes OrderByDescending throw before any check runs.
        /// </summary>
        public void SetCharterList(List<VoyageCharterCruiseDetail> charterList)
        {
            charterList = charterList.OrderByDescending(c => c.StartDate).ToList();
            _charterList = charterList;
            if (_charterList != null && _charterList.Any())
            {
                DateTime newStartDate = DateTime.Now;
                DateTime newEndDate = DateTime.Now;
                if (!string.IsNullOrWhiteSpace(ChtId))
                {
                    newStartDate = StartDate.Value;
                    newEndDate = EndDate.HasValue ? EndDate.Value : StartDate.Value;
                }
                VoyageCharterCruiseDetail startLimitCharter = null;
                VoyageCharterCruiseDetail endLimitCharter = null;
                // Both bounds start from the charter with the latest start date. max is its end
                // date, or its start date when it has no end date.
                DateTime min = _charterList.FirstOrDefault().StartDate.Value;
                DateTime max = _charterList.FirstOrDefault().EndDate.HasValue ? _charterList.FirstOrDefault().EndDate.Value : min;
                // The list runs from the latest start to the earliest. Each charter that starts
                // after this record's end lowers max, so the loop finishes on the earliest such
                // charter. Example: starts on Mar 1, Feb 1 and Jan 1, and this record runs Jan 10
                // to Jan 20. max becomes Mar 1, then Feb 1, and the Feb 1 charter becomes
                // endLimitCharter.
                foreach (var c in charterList)
                {
                    if (c.StartDate.Value <= max && c.StartDate.Value > newEndDate)
                    {
                        max = c.StartDate.Value;
                        endLimitCharter = c;
                    }
                }
                // Stops at the first charter, latest start first, that finishes before this record
                // starts and not after max. An open-ended charter counts if it starts before this
                // record and not after min. Continuing the example: Mar 1 to Mar 20 and Feb 1 to
                // Feb 15 fail, Jan 1 to Jan 5 matches, and min becomes Jan 5.
                foreach (var c in charterList)
                {
                    if (c.EndDate.HasValue && c.EndDate.Value <= max && c.EndDate.Value < newStartDate)
                    {
                        min = c.EndDate.Value;
                        startLimitCharter = c;
                        break;
                    }
                    if (!c.EndDate.HasValue && c.StartDate.Value <= min && c.StartDate.Value < newStartDate)
                    {
                        min = c.StartDate.Value;
                        startLimitCharter = c;
                        break;
                    }
                }
                // The closest-date fields change only when a neighbour was found. If none was
                // found, they keep whatever an earlier call stored.
                if (startLimitCharter != null)
                {
                    _closestEndDate = startLimitCharter.EndDate.HasValue ? startLimitCharter.EndDate.Value : startLimitCharter.StartDate.Value;

                }
                if (endLimitCharter != null)
                {
                    _closestStartDate = endLimitCharter.StartDate.Value;
                }
            }
        }
        /// <summary>
        /// Uses IsCharterNumberMandatory, CanEditView and the vessel type flags, so those must be
        /// set first. Wind force is required only for editable charters with a mandatory number
        /// that are neither passenger nor offshore vessels. Cruise mode follows the passenger flag
        /// through a setter that only stores and notifies.
        /// </summary>
        public void SetMandatoryFields()
        {
            IsWindForceMandatory = _isCharterNumberMandatory && CanEditView && !_isPassengerVessel && !_isOffShoreVessel;
            IsCruiseCharter = _isPassengerVessel;
        }

        /// <summary>
        /// Regex.Match returns a failed match with an empty Value rather than null. The method
        /// therefore returns true only when the whole of Number is digits. Examples: "1234" gives
        /// true, "12a4" gives false, and blank input gives false without running the regex.
        /// </summary>
        private bool IsValidCharterNo(string charterNo)
        {
            if (!string.IsNullOrWhiteSpace(charterNo))
            {
                Match match = _regex.Match(charterNo);
                return match != null && match.Value == Number;
            }
            return false;
        }

        /// <summary>
        /// Passenger vessels switch CharterType between cruise and voyage charter to follow the
        /// flag. For all vessels the charterer reference is cleared and the number field's enabled
        /// state is recomputed.
        /// </summary>
        private void OnIsCruiseCharterChanged()
        {
            if (this.IsPassengerVessel)
            {
                CharterType = _isCruiseCharter ? EnumsHelper.GetKeyValue(VoyageCharterType.CruiseCharter) : EnumsHelper.GetKeyValue(VoyageCharterType.VoyageCharter);
            }
            ChtChartererRef = null;
            SetCharterCruiseEnability();
        }

        /// <summary>
        /// A null or zero speed compares as not greater than 0, so ballast consumption is required
        /// only for a positive speed on an editable view. Example: 12.5 with CanEditView true gives
        /// true, and null gives false.
        /// </summary>
        private void OnMinAvgBallastSpeedChanged()
        {
            BallastMandatory = MinAvgBallastSpeed > 0 && CanEditView;
        }
        /// <summary>
        /// Same rule as the ballast case, applied to MinAvgLoadedSpeed and LoadedMandatory.
        /// </summary>
        private void OnMinAvgLoadedSpeedChanged()
        {
            LoadedMandatory = MinAvgLoadedSpeed > 0 && CanEditView;
        }

        /// <summary>
        /// Examples: "12" gives 12. "abc", an empty string, null, or a value beyond Int32's range
        /// such as "99999999999" all give null.
        /// </summary>
        private static int? ToNullableInt(string number)
        {
            int n;
            if (Int32.TryParse(number, out n))
                return n;
            return null;
        }

        /// <summary>
        /// Each rule's lambda reads the current state every time it runs, so later changes to the
        /// vessel type or mandatory flags change the result without registering the rule again. A
        /// null result means the value is valid.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => StartPort, () => string.IsNullOrWhiteSpace(StartPort) ? "Start port cannot be blank." : null);
            AddPropertyValidation(() => EndPort, () => string.IsNullOrWhiteSpace(EndPort) && IsPassengerVessel ? "End port cannot be blank." : null);
            AddPropertyValidation(() => StartDate, ValidateStartDate);
            AddPropertyValidation(() => EndDate, ValidateEndDate);
            AddPropertyValidation(() => SelectedStartUTC, () => SelectedStartUTC == null ? "Delivery date GMT cannot be blank." : null);
            AddPropertyValidation(() => SelectedEndUTC, () => SelectedEndUTC == null && IsPassengerVessel ? "Delivery date GMT cannot be blank." : null);
            AddPropertyValidation(() => ChtCharterer, ValidateCharterer);
            AddPropertyValidation(() => CpDate, () => IsCharterNumberMandatory && CpDate == null ? "C/P start date cannot be blank." : null);
            // When the C/P end date is required and missing, that message takes priority.
            // Otherwise the end date may not come before CpDate. A missing date on either side
            // skips the ordering check.
            AddPropertyValidation(() => ChtCpendDate,
                                  () => IsCPEndDateMandatory && ChtCpendDate == null ? "C/P end date cannot be blank." : (ChtCpendDate != null && CpDate != null && ChtCpendDate < CpDate ? "C/P end date cannot be less than C/P start date." : null));
            AddPropertyValidation(() => ChtChartererRef, ValidateCharterRef);
            // Charter number is checked only when IsCharterNumberMandatory is true. In that case a
            // blank value fails first, then any value with a non-digit. When the number is not
            // mandatory, any text passes.
            AddPropertyValidation(() => Number, () => IsCharterNumberMandatory && string.IsNullOrWhiteSpace(Number) ? "Charter number cannot be blank." : (IsCharterNumberMandatory && !string.IsNullOrWhiteSpace(Number) && !IsValidCharterNo(Number) ? "Charter number is invalid" : null));
            AddPropertyValidation(() => VoyageNumber, () => IsCharterNumberMandatory && VoyageNumber == null ? "Voyage number cannot be blank." : null);
            AddPropertyValidation(() => WindForce, () => _isWindForceMandatory && string.IsNullOrWhiteSpace(WindForce) ? "Wind force cannot be blank." : null);
            // Passenger count is required only on passenger vessels, and when present must be from
            // 0 to 99999. Examples: -1 gives the less-than-zero message and 100000 gives the
            // upper-limit message.
            AddPropertyValidation(() => Pax, () => _isPassengerVessel && Pax == null ? "No. of passenger cannot be blank" : (Pax != null && Pax < 0 ? "No. of passenger cannot be less than zero" : (Pax != null && Pax > 99999 ? string.Format("No. of passenger cannot be greater than {0}", 99999) : null)));
            // Crew is always required and must be from 1 to 99999. Example: 0 gives the
            // less-than-or-equal-to-zero message.
            AddPropertyValidation(() => Crew, () => Crew == null ? "No. of crew cannot be blank" : (Crew != null && Crew <= 0 ? "No. of crew cannot be less than or equal to zero" : (Crew != null && Crew > 99999 ? string.Format("No. of crew cannot be greater than {0}", 99999) : null)));
        }

        /// <summary>
        /// Calls ResetValidation before adding the smaller project-order rule set. End port, end
        /// time zone, charterer, C/P dates, charter number, voyage number and wind force are not
        /// checked here. Passenger count becomes optional, the charterer reference is labelled
        /// Project No., and project crew must be from 1 to 99999.
        /// </summary>
        public void CreateProjectValidations()
        {
            ResetValidation();
            AddPropertyValidation(() => StartPort, () => string.IsNullOrWhiteSpace(StartPort) ? "Start port cannot be blank." : null);
            AddPropertyValidation(() => StartDate, ValidateStartDate);
            AddPropertyValidation(() => EndDate, ValidateEndDate);
            AddPropertyValidation(() => SelectedStartUTC, () => SelectedStartUTC == null ? "Delivery date GMT cannot be blank." : null);
            // The project number is required only while _isProjectOrder is true. The flag is read
            // each time validation runs.
            AddPropertyValidation(() => ChtChartererRef, ()=> string.IsNullOrWhiteSpace(ChtChartererRef) && _isProjectOrder ? string.Format("{0} cannot be blank", "Project No.") : null);
            AddPropertyValidation(() => Pax, () =>  Pax != null && Pax < 0 ? "No. of passenger cannot be less than zero" : (Pax != null && Pax > 99999 ? string.Format("No. of passenger cannot be greater than {0}", 99999) : null));
            AddPropertyValidation(() => Crew, () => Crew == null ? "No. of crew cannot be blank" : (Crew != null && Crew <= 0 ? "No. of crew cannot be less than or equal to zero" : (Crew != null && Crew > 99999 ? string.Format("No. of crew cannot be greater than {0}", 99999) : null)));
            AddPropertyValidation(() => ChtProjectCrew, () => ChtProjectCrew == null ? string.Format("{0} cannot be blank", "No. of Project Crew") : (ChtProjectCrew != null && ChtProjectCrew <= 0 ? "No. of project crew cannot be less than or equal to zero" : (ChtProjectCrew != null && ChtProjectCrew > 99999 ? string.Format("No. of project crew cannot be greater than {0}", 99999) : null)));
        }

        /// <summary>
        /// Start date is required for every vessel type and charter type.
        /// </summary>
        private string ValidateStartDate()
        {
            if (!StartDate.HasValue)
            {
                return "Start date cannot be blank.";
            }
            return null;
        }

        /// <summary>
        /// A missing end date is an error only for passenger vessels. Equal start and end dates
        /// pass. The ordering check runs only when both dates are set, so a start after the end
        /// fails.
        /// </summary>
        private string ValidateEndDate()
        {
            if (IsPassengerVessel && !EndDate.HasValue)
            {
                return "End date cannot be blank.";
            }

            else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value > EndDate.Value)
            {
                return "End date cannot be less than start date. ";
            }

            return null;
        }

        /// <summary>
        /// Requires the charterer reference only while cruise mode is on.
        /// </summary>
        private string ValidateCharterRef()
        {
            if (_isCruiseCharter && string.IsNullOrWhiteSpace(ChtChartererRef))
            {
                return "Charter/Cruise number cannot be blank.";
            }
            return string.Empty;
        }

        /// <summary>
        /// IsNoCharter != true treats both null and false as a charter being present. The charterer
        /// is required unless "no charter" is chosen or the vessel carries passengers.
        /// </summary>
        private string ValidateCharterer()
        {
            if (string.IsNullOrWhiteSpace(ChtCharterer) && IsNoCharter != true && !_isPassengerVessel)
            {
                return "Charter cannot be blank.";
            }
            return null;
        }

        /// <summary>
        /// Clears the dirty flag on each attached document. Cleanup calls this before tearing down
        /// the collection.
        /// </summary>
        private void ClearDirtyItems()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
        }



        #endregion

        #region Helper Methods

        /// <summary>
        /// Messenger handler for history lists sent under this instance's ID. If a list already
        /// exists it is emptied and refilled in place, so other holders of that list see the new
        /// entries, but no dirty flag or change notice is raised. With no existing list, the setter
        /// stores the new one and marks the record dirty.
        /// </summary>
        private void AddCharterOrder(List<CharterCruiseDetailTypes.PosCharterHistory> addedEntries)
        {
            if (PosCharterHistories != null)
            {
                PosCharterHistories.Clear();
                PosCharterHistories.AddRange(addedEntries);
            }
            else
            {
                PosCharterHistories = addedEntries;
            }
        }


        #endregion

        #region Cleanup

        /// <summary>
        /// Undoes what construction and setup did: the messenger registration, TypeChanged
        /// subscribers, port lookups and the attachment collection. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<CharterCruiseDetailTypes.PosCharterHistory>>(this, ID, AddCharterOrder);
            // Removes each subscribed delegate in turn, then nulls the field, so no handler
            // remains afterwards.
            if (TypeChanged != null)
            {
                foreach (EventHandler handler in TypeChanged.GetInvocationList())
                {
                    TypeChanged -= handler;
                }
                TypeChanged = null;
            }
            if (StartPortLookup != null)
            {
                StartPortLookup.Cleanup();
                StartPortLookup = null;
            }
            if (EndPortLookup != null)
            {
                EndPortLookup.Cleanup();
                EndPortLookup = null;
            }
            // The field is used rather than the Items property, so nulling it here raises no
            // change notice.
            if (_items != null)
            {
                ClearDirtyItems();
                _items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }

        #endregion

        #region Membery Copied From Entity Wrapper
        /// <summary>
        /// Sets and gets the BallastDoConsumption which refers to entity field 'BallastDoConsumption'.
        /// </summary>
        public Single? BallastDoConsumption
        {
            // Every entity-backed property here works the same way. The getter returns null when
            // no entity is wrapped. The setter does nothing without an entity. It writes and marks
            // dirty only when Object.Equals reports a different value, but raises a change notice
            // on every assignment. Example: assigning null over null gives a notice but no dirty
            // flag.
            get { return Entity != null ? Entity.BallastDoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BallastDoConsumption, value))
                    {
                        Entity.BallastDoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BallastDoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the BallastFoConsumption which refers to entity field 'BallastFoConsumption'.
        /// </summary>
        public Single? BallastFoConsumption
        {
            get { return Entity != null ? Entity.BallastFoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BallastFoConsumption, value))
                    {
                        Entity.BallastFoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BallastFoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the BallastGoConsumption which refers to entity field 'BallastGoConsumption'.
        /// </summary>
        public Single? BallastGoConsumption
        {
            get { return Entity != null ? Entity.BallastGoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BallastGoConsumption, value))
                    {
                        Entity.BallastGoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BallastGoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the BallastLngConsumption which refers to entity field 'BallastLngConsumption'.
        /// </summary>
        public Single? BallastLngConsumption
        {
            get { return Entity != null ? Entity.BallastLngConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BallastLngConsumption, value))
                    {
                        Entity.BallastLngConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BallastLngConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the BallastLsfoConsumption which refers to entity field 'BallastLsfoConsumption'.
        /// </summary>
        public Single? BallastLsfoConsumption
        {
            get { return Entity != null ? Entity.BallastLsfoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BallastLsfoConsumption, value))
                    {
                        Entity.BallastLsfoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BallastLsfoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the BudgetDistance which refers to entity field 'BudgetDistance'.
        /// </summary>
        public Decimal? BudgetDistance
        {
            get { return Entity != null ? Entity.BudgetDistance : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetDistance, value))
                    {
                        Entity.BudgetDistance = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BudgetDistance);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ChtCpendDate which refers to entity field 'ChtCpendDate'.
        /// </summary>
        public DateTime? ChtCpendDate
        {
            // Checked against CpDate by the C/P end date rule. It is cleared when IsNoCharter
            // becomes true.
            get { return Entity != null ? Entity.ChtCpendDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChtCpendDate, value))
                    {
                        Entity.ChtCpendDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ChtCpendDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ChtCplRpm which refers to entity field 'ChtCplRpm'.
        /// </summary>
        public Decimal? ChtCplRpm
        {
            // Stored without any check in this class.
            get { return Entity != null ? Entity.ChtCplRpm : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChtCplRpm, value))
                    {
                        Entity.ChtCplRpm = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ChtCplRpm);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ChtProjectCrew which refers to entity field 'ChtProjectCrew'.
        /// </summary>
        public Int32? ChtProjectCrew
        {
            // Checked only by the project-order rule set, which requires a value from 1 to 99999.
            get { return Entity != null ? Entity.ChtProjectCrew : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChtProjectCrew, value))
                    {
                        Entity.ChtProjectCrew = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ChtProjectCrew);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CpDate which refers to entity field 'CpDate'.
        /// </summary>
        public DateTime? CpDate
        {
            // Required by the rules only while IsCharterNumberMandatory is true. It is also the
            // lower bound for ChtCpendDate.
            get { return Entity != null ? Entity.CpDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CpDate, value))
                    {
                        Entity.CpDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CpDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Crew which refers to entity field 'Crew'.
        /// </summary>
        public Int32? Crew
        {
            // Both rule sets require a value from 1 to 99999.
            get { return Entity != null ? Entity.Crew : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Crew, value))
                    {
                        Entity.Crew = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Crew);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EconomicDoConsumption which refers to entity field 'EconomicDoConsumption'.
        /// </summary>
        public Decimal? EconomicDoConsumption
        {
            get { return Entity != null ? Entity.EconomicDoConsumption : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EconomicDoConsumption, value))
                    {
                        Entity.EconomicDoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EconomicDoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EconomicFoConsumption which refers to entity field 'EconomicFoConsumption'.
        /// </summary>
        public Decimal? EconomicFoConsumption
        {
            get { return Entity != null ? Entity.EconomicFoConsumption : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EconomicFoConsumption, value))
                    {
                        Entity.EconomicFoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EconomicFoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EconomicGoConsumption which refers to entity field 'EconomicGoConsumption'.
        /// </summary>
        public Decimal? EconomicGoConsumption
        {
            get { return Entity != null ? Entity.EconomicGoConsumption : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EconomicGoConsumption, value))
                    {
                        Entity.EconomicGoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EconomicGoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EconomicLngConsumption which refers to entity field 'EconomicLngConsumption'.
        /// </summary>
        public Decimal? EconomicLngConsumption
        {
            get { return Entity != null ? Entity.EconomicLngConsumption : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EconomicLngConsumption, value))
                    {
                        Entity.EconomicLngConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EconomicLngConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EconomicLsfoConsumption which refers to entity field 'EconomicLsfoConsumption'.
        /// </summary>
        public Decimal? EconomicLsfoConsumption
        {
            get { return Entity != null ? Entity.EconomicLsfoConsumption : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EconomicLsfoConsumption, value))
                    {
                        Entity.EconomicLsfoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EconomicLsfoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EndDate which refers to entity field 'EndDate'.
        /// </summary>
        public DateTime? EndDate
        {
            // Required for passenger vessels and must not come before StartDate. SetCharterList
            // uses it as this record's end, falling back to StartDate when it has no value.
            get { return Entity != null ? Entity.EndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EndTimeZone which refers to entity field 'EndTimeZone'.
        /// </summary>
        public Decimal? EndTimeZone
        {
            get { return Entity != null ? Entity.EndTimeZone : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndTimeZone, value))
                    {
                        Entity.EndTimeZone = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndTimeZone);
                }
            }
        }

        /// <summary>
        /// Sets and gets the HasDocuments which refers to entity field 'HasDocuments'.
        /// </summary>
        public Boolean? HasDocuments
        {
            // Stored as given. The attachment count shown on screen comes from Items, not from
            // this flag.
            get { return Entity != null ? Entity.HasDocuments : default(Boolean?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HasDocuments, value))
                    {
                        Entity.HasDocuments = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => HasDocuments);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsDeleted which refers to entity field 'IsDeleted'.
        /// </summary>
        public Boolean? IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(Boolean?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Sets and gets the LoadedDoConsumption which refers to entity field 'LoadedDoConsumption'.
        /// </summary>
        public Single? LoadedDoConsumption
        {
            get { return Entity != null ? Entity.LoadedDoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LoadedDoConsumption, value))
                    {
                        Entity.LoadedDoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LoadedDoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the LoadedGoConsumption which refers to entity field 'LoadedGoConsumption'.
        /// </summary>
        public Single? LoadedGoConsumption
        {
            get { return Entity != null ? Entity.LoadedGoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LoadedGoConsumption, value))
                    {
                        Entity.LoadedGoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LoadedGoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the LoadedlFoConsumption which refers to entity field 'LoadedlFoConsumption'.
        /// </summary>
        public Single? LoadedlFoConsumption
        {
            get { return Entity != null ? Entity.LoadedlFoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LoadedlFoConsumption, value))
                    {
                        Entity.LoadedlFoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LoadedlFoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the LoadedlLngConsumption which refers to entity field 'LoadedlLngConsumption'.
        /// </summary>
        public Single? LoadedlLngConsumption
        {
            get { return Entity != null ? Entity.LoadedlLngConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LoadedlLngConsumption, value))
                    {
                        Entity.LoadedlLngConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LoadedlLngConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the LoadedLsfoConsumption which refers to entity field 'LoadedLsfoConsumption'.
        /// </summary>
        public Single? LoadedLsfoConsumption
        {
            get { return Entity != null ? Entity.LoadedLsfoConsumption : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LoadedLsfoConsumption, value))
                    {
                        Entity.LoadedLsfoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LoadedLsfoConsumption);
                }
            }
        }

        /// <summary>
        /// Sets and gets the MinAvgBallastSpeed which refers to entity field 'MinAvgBallastSpeed'.
        /// </summary>
        public Single? MinAvgBallastSpeed
        {
            // Changes here also recompute BallastMandatory, through the hook below.
            get { return Entity != null ? Entity.MinAvgBallastSpeed : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MinAvgBallastSpeed, value))
                    {
                        Entity.MinAvgBallastSpeed = value;
                        AddConditionalIsDirty();
                        // Runs only when the value actually changes, after the dirty flag is set.
                        // BallastMandatory therefore reflects CanEditView as it was at that
                        // moment.
                        OnMinAvgBallastSpeedChanged();
                    }
                    this.RaisePropertyChanged(() => MinAvgBallastSpeed);
                }
            }
        }

        /// <summary>
        /// Sets and gets the MinAvgEconomicSpeed which refers to entity field 'MinAvgEconomicSpeed'.
        /// </summary>
        public Decimal? MinAvgEconomicSpeed
        {
            get { return Entity != null ? Entity.MinAvgEconomicSpeed : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MinAvgEconomicSpeed, value))
                    {
                        Entity.MinAvgEconomicSpeed = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MinAvgEconomicSpeed);
                }
            }
        }

        /// <summary>
        /// Sets and gets the MinAvgLoadedSpeed which refers to entity field 'MinAvgLoadedSpeed'.
        /// </summary>
        public Single? MinAvgLoadedSpeed
        {
            // Changes here also recompute LoadedMandatory.
            get { return Entity != null ? Entity.MinAvgLoadedSpeed : default(Single?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MinAvgLoadedSpeed, value))
                    {
                        Entity.MinAvgLoadedSpeed = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, the same as the ballast hook.
                        OnMinAvgLoadedSpeedChanged();
                    }
                    this.RaisePropertyChanged(() => MinAvgLoadedSpeed);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Pax which refers to entity field 'Pax'.
        /// </summary>
        public Int32? Pax
        {
            // Allowed range is 0 to 99999. It is required only by the passenger-vessel rule in
            // CreateValidations.
            get { return Entity != null ? Entity.Pax : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Pax, value))
                    {
                        Entity.Pax = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Pax);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Rpm which refers to entity field 'Rpm'.
        /// </summary>
        public Decimal? Rpm
        {
            get { return Entity != null ? Entity.Rpm : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Rpm, value))
                    {
                        Entity.Rpm = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Rpm);
                }
            }
        }

        /// <summary>
        /// Sets and gets the StartDate which refers to entity field 'StartDate'.
        /// </summary>
        public DateTime? StartDate
        {
            // Required by both rule sets. SetCharterList reads its Value for records that have a
            // ChtId, so it must be set before that call.
            get { return Entity != null ? Entity.StartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the StartTimeZone which refers to entity field 'StartTimeZone'.
        /// </summary>
        public Decimal? StartTimeZone
        {
            get { return Entity != null ? Entity.StartTimeZone : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartTimeZone, value))
                    {
                        Entity.StartTimeZone = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartTimeZone);
                }
            }
        }

        /// <summary>
        /// Sets and gets the SuperNum which refers to entity field 'SuperNum'.
        /// </summary>
        public Int32? SuperNum
        {
            // Stored without any check in this class.
            get { return Entity != null ? Entity.SuperNum : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SuperNum, value))
                    {
                        Entity.SuperNum = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SuperNum);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VoyageNumber which refers to entity field 'VoyageNumber'.
        /// </summary>
        public Int32? VoyageNumber
        {
            // Required only while IsCharterNumberMandatory is true.
            get { return Entity != null ? Entity.VoyageNumber : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VoyageNumber, value))
                    {
                        Entity.VoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VoyageNumber);
                }
            }
        }
        #endregion Membery Copied From Entity Wrapper

        /// <summary>
        /// The setter only stores the value and notifies. It does not call
        /// OnIsCruiseCharterChanged, so CharterType and the number field's enabled state stay as
        /// they are until those methods run.
        /// </summary>
        public bool IsCruiseCharter
        {
            get { return _isCruiseCharter; }
            set
            {
                _isCruiseCharter = value;
                RaisePropertyChanged(() => IsCruiseCharter);
            }
        }

        /// <summary>
        /// Read by the project-number rule and by SetCharterCruiseEnability. OnCharterTypeChanged
        /// sets it for offshore vessels.
        /// </summary>
        public bool IsProjectOrder
        {
            get { return _isProjectOrder; }
            set
            {
                _isProjectOrder = value;
                RaisePropertyChanged(() => IsProjectOrder);
            }
        }

        /// <summary>
        /// Replaced on each InitialiseLookupsForProjectOrder call. Cleanup cleans it up and sets it
        /// to null.
        /// </summary>
        public PortLookupControlViewModel StartPortLookup
        {
            get { return _startPortLookup; }
            set
            {
                _startPortLookup = value;
                RaisePropertyChanged(() => StartPortLookup);
            }
        }

        public PortLookupControlViewModel EndPortLookup
        {
            get { return _endPortLookup; }
            set
            {
                _endPortLookup = value;
                RaisePropertyChanged(() => EndPortLookup);
            }
        }

        /// <summary>
        /// Attachment collection for project orders. It stays null until
        /// InitialiseLookupsForProjectOrder creates it.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public bool BallastMandatory
        {
            get { return _ballastMandatory; }
            set
            {
                _ballastMandatory = value;
                RaisePropertyChanged(() => BallastMandatory);
            }
        }

        public bool LoadedMandatory
        {
            get { return _loadedMandatory; }
            set
            {
                _loadedMandatory = value;
                RaisePropertyChanged(() => LoadedMandatory);
            }
        }

        /// <summary>
        /// Controls the CpDate, Number and VoyageNumber rules, and feeds SetMandatoryFields.
        /// Choosing "no charter" forces it to false.
        /// </summary>
        public bool IsCharterNumberMandatory
        {
            get { return _isCharterNumberMandatory; }
            set
            {
                _isCharterNumberMandatory = value;
                RaisePropertyChanged(() => IsCharterNumberMandatory);
            }
        }

        /// <summary>
        /// The wind force rule reads the backing field directly, so it always uses the latest value
        /// set here.
        /// </summary>
        public bool IsWindForceMandatory
        {
            get { return _isWindForceMandatory; }
            set
            {
                _isWindForceMandatory = value;
                RaisePropertyChanged(() => IsWindForceMandatory);
            }
        }

        /// <summary>
        /// Changes which end date, end port, end time zone, charterer and passenger count rules
        /// apply. Setting it does not re-run SetMandatoryFields.
        /// </summary>
        public bool IsPassengerVessel
        {
            get { return _isPassengerVessel; }
            set
            {
                _isPassengerVessel = value;
                RaisePropertyChanged(() => IsPassengerVessel);
            }
        }

        /// <summary>
        /// OnCharterTypeChanged does its work only while this is true. SetMandatoryFields uses it
        /// to drop the wind force requirement.
        /// </summary>
        public bool IsOffShoreVessel
        {
            get { return _isOffShoreVessel; }
            set
            {
                _isOffShoreVessel = value;
                RaisePropertyChanged(() => IsOffShoreVessel);
            }
        }

        public bool IsCPEndDateMandatory
        {
            get { return _isCPEndMandatory; }
            set
            {
                _isCPEndMandatory = value;
                RaisePropertyChanged(() => IsCPEndDateMandatory);
            }
        }

        /// <summary>
        /// Set returns true only when the stored value changes. Switching it to true sets
        /// CharterType to NoCharter, drops the charter number and C/P end requirements, clears both
        /// C/P dates, then raises TypeChanged. Switching it to false or null only stores the value.
        /// </summary>
        public bool? IsNoCharter
        {
            get { return isNoCharter; }
            set
            {
                if (Set(() => IsNoCharter, ref isNoCharter, value))
                {
                    if (value.HasValue && value == true)
                    {
                        CharterType = EnumsHelper.GetKeyValue(VoyageCharterType.NoCharter);
                        IsCharterNumberMandatory = false;
                        IsCPEndDateMandatory = false;
                        CpDate = null;
                        ChtCpendDate = null;
                        if (TypeChanged != null)
                        {
                            TypeChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        public bool IsCharterCruiseNumberEnabled
        {
            get { return _isCharterCruiseNumberEnabled; }
            // Set raises a change notice only when the value differs.
            set { Set(() => IsCharterCruiseNumberEnabled, ref _isCharterCruiseNumberEnabled, value); }
        }

        public int AttachmentCount
        {
            get { return _attachmentCount; }
            set { Set(() => AttachmentCount, ref _attachmentCount, value); }
        }

        /// <summary>
        /// The field can be edited only on an editable view that is in cruise or project-order
        /// mode. Example: CanEditView true, cruise false and project true give true. With
        /// CanEditView false it is always false.
        /// </summary>
        public void SetCharterCruiseEnability()
        {
            IsCharterCruiseNumberEnabled = CanEditView && (_isCruiseCharter || _isProjectOrder);
        }

        /// <summary>
        /// Falls back to 0 once Items has been cleared.
        /// </summary>
        private void RaiseDocChanges()
        {
            AttachmentCount = Items != null ? Items.AttachmentCount : 0;
        }

        /// <summary>
        /// The setter does not recompute the flags that depend on it, such as BallastMandatory,
        /// LoadedMandatory, IsWindForceMandatory or IsCharterCruiseNumberEnabled. Those keep the
        /// value they had when last computed.
        /// </summary>
        public bool CanEditView
        {
            get { return _canEditView; }
            set
            {
                _canEditView = value;
                RaisePropertyChanged(() => CanEditView);
            }
        }

        /// <summary>
        /// Assigning it here does not re-derive IsCruiseCharter or IsProjectOrder. Only
        /// OnInitialised and OnCharterTypeChanged read it for that purpose.
        /// </summary>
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

        public string ChtCharterer
        {
            get { return Entity != null ? Entity.ChtCharterer : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtCharterer, value))
                    {
                        Entity.ChtCharterer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtCharterer);
                }
            }
        }

        /// <summary>
        /// Validated as the charter or cruise number normally, and as the project number under the
        /// project rules. It is cleared whenever cruise mode or an offshore charter type changes.
        /// </summary>
        public string ChtChartererRef
        {
            get { return Entity != null ? Entity.ChtChartererRef : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtChartererRef, value))
                    {
                        Entity.ChtChartererRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtChartererRef);
                }
            }
        }

        /// <summary>
        /// A blank value makes SetCharterList treat this as a new record placed at the current
        /// time.
        /// </summary>
        public string ChtId
        {
            get { return Entity != null ? Entity.ChtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtId);
                }
            }
        }

        /// <summary>
        /// Written by the end port lookup callback. It is required only for passenger vessels, and
        /// only under CreateValidations.
        /// </summary>
        public string EndPort
        {
            get { return Entity != null ? Entity.EndPort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndPort, value))
                    {
                        Entity.EndPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndPort);
                }
            }
        }

        /// <summary>
        /// Under CreateValidations, it must be all digits whenever IsCharterNumberMandatory is
        /// true.
        /// </summary>
        public string Number
        {
            get { return Entity != null ? Entity.Number : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Number, value))
                    {
                        Entity.Number = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Number);
                }
            }
        }

        /// <summary>
        /// Written by the start port lookup callback and required in both rule sets.
        /// </summary>
        public string StartPort
        {
            get { return Entity != null ? Entity.StartPort : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartPort, value))
                    {
                        Entity.StartPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartPort);
                }
            }
        }

        /// <summary>
        /// Used as the vessel for the attachment collection and the project-order navigation. Set
        /// it before InitialiseLookupsForProjectOrder runs.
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
        /// Required only when IsWindForceMandatory is true, as computed by SetMandatoryFields.
        /// </summary>
        public string WindForce
        {
            get { return Entity != null ? Entity.WindForce : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WindForce, value))
                    {
                        Entity.WindForce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WindForce);
                }
            }
        }

        /// <summary>
        /// Assigning a new list goes through the normal dirty check. AddCharterOrder may change the
        /// existing list in place without either a dirty flag or a notice.
        /// </summary>
        public List<CharterCruiseDetailTypes.PosCharterHistory> PosCharterHistories
        {
            get { return Entity != null ? Entity.PosCharterHistories : default(List<CharterCruiseDetailTypes.PosCharterHistory>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosCharterHistories, value))
                    {
                        Entity.PosCharterHistories = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosCharterHistories);
                }
            }
        }
    }
}
