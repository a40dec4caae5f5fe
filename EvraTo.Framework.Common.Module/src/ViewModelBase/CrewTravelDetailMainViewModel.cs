/*
 * Wraps a crew travel record for data binding, marks it dirty when a field changes, and keeps an
 * actual-versus-target cost check up to date. Entity-backed setters write through to the wrapped
 * record and raise change notifications. Changes to currency or departure date rerun the cost
 * logic: GetConvertedCost may fetch an exchange rate, and then CalculateActualAmountInUSD,
 * CheckIfApprovedByMandatory and SetActualCostInConvertedCurrencyMessage refresh the converted
 * cost, the two cost flags and the display message. The two-argument constructor also derives the
 * provider flags and segment texts once. The rules added by CreateValidations read
 * IsExternalProvider and IsApprovedByMandatory when they are evaluated, so those flags must
 * already be current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.ShipSure.DAL.ActionServices;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Models;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewTravelDetailMainViewModel : BaseEntityWrapper<CrewTravelDetailMain>
    {
        #region Fields

        /// <summary>
        /// Set only in OnInitialised, from the group currency or "USD" when that is missing or
        /// blank. With the parameterless constructor it stays null, so every check that needs it to
        /// be non-blank fails.
        /// </summary>
        private string _defaultApplicationCurrency;
        /// <summary>
        /// Text built by SetActualCostInConvertedCurrencyMessage. It is null when neither the
        /// exceeded message nor the converted-cost message applies.
        /// </summary>
        private string _actualCostInConvertedCurrency;
        /// <summary>
        /// Chooses which target cost is compared. Setting it does not recompute anything, so the
        /// cost flags and message only follow it on the next currency, date or conversion update.
        /// </summary>
        private bool _isCrewOnSigner;
        /// <summary>
        /// Result of the last rate lookup. Only the ConversionRate of its first element is used. A
        /// cancelled lookup leaves the previous list in place.
        /// </summary>
        private List<AmountConversionDetail> _amountConversionDetails;
        /// <summary>
        /// Derived by CheckIfApprovedByMandatory. The TravelApprovedBy validation rule reads it.
        /// </summary>
        private bool _isApprovedByMandatory;
        private bool _isActualCostExceedsTargetCost;

        /// <summary>
        /// Provider flags derived once from TravelProvider by GetProviderDetails. Changing
        /// TravelProvider later does not update them.
        /// </summary>
        private bool _isVTRavelProvider;
        private bool _isExternalProvider;
        private bool _isFly2cProvider;
        /// <summary>
        /// Text of the first segment of each type, copied from Entity.CrewTravelSegments when the
        /// view model is built.
        /// </summary>
        private string _flightDetails;
        private string _hotelInstructions;
        private string _transferDetails;
        /// <summary>
        /// These three flags are true when the matching text is blank, and all three are true when
        /// the entity has no segments.
        /// </summary>
        private bool _isFlightDetailsAvailable;
        private bool _isHotelInstructionsAvailable;
        private bool _isTransferDetailsAvailable;
        /// <summary>
        /// Set at construction from whether TravelBookingReference is non-blank.
        /// </summary>
        private bool _isFlightDetailsCheckboxEnable;
        
        #endregion Fields

        #region Properties

        /// <summary>
        /// Plain notifying property. Nothing here reads it back; it exists for display.
        /// </summary>
        public string ActualCostInConvertedCurrency
        {
            get { return _actualCostInConvertedCurrency; }
            set { _actualCostInConvertedCurrency = value; this.RaisePropertyChanged(() => ActualCostInConvertedCurrency); }
        }

        /// <summary>
        /// Entity-backed property pattern used throughout. With no Entity the getter returns the
        /// default and the setter does nothing, not even notify. With an Entity, the record is
        /// marked dirty only when the value really differs, but the change notification is raised
        /// on every set.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }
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

        public string CurId
        {
            get
            {
                return Entity != null ? Entity.CurId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // A new currency is stored and marked dirty before OnCurIdChanged runs, so the
                    // cost recalculation sees the new CurId.
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                        // Currency changes decide whether a rate lookup is needed at all.
                        OnCurIdChanged();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        public bool IsCancelled
        {
            get
            {
                return Entity != null ? Entity.IsCancelled : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public string LineupId
        {
            get
            {
                return Entity != null ? Entity.LineupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        public string ServiceId
        {
            get
            {
                return Entity != null ? Entity.ServiceId : null;
            }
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

        public string TravelBookingReference
        {
            get
            {
                return Entity != null ? Entity.TravelBookingReference : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelBookingReference, value))
                    {
                        Entity.TravelBookingReference = value;
                        AddConditionalIsDirty();
                        // Partial hook. It does nothing unless another part of this class
                        // implements it.
                        OnTravelBookingReferenceChanged();
                    }
                    RaisePropertyChanged(() => TravelBookingReference);
                }
            }
        }

        public string TravelFrom
        {
            get
            {
                return Entity != null ? Entity.TravelFrom : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelFrom, value))
                    {
                        Entity.TravelFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelFrom);
                }
            }
        }

        public string TravelId
        {
            get
            {
                return Entity != null ? Entity.TravelId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelId, value))
                    {
                        Entity.TravelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelId);
                }
            }
        }

        /// <summary>
        /// Provider code. The flags read from it are computed only at construction, with null
        /// treated as 10.
        /// </summary>
        public int? TravelProvider
        {
            get
            {
                return Entity != null ? Entity.TravelProvider : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelProvider, value))
                    {
                        Entity.TravelProvider = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelProvider);
                }
            }
        }

        public string TravelProviderName
        {
            get
            {
                return Entity != null ? Entity.TravelProviderName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelProviderName, value))
                    {
                        Entity.TravelProviderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelProviderName);
                }
            }
        }

        public int? TravelStatus
        {
            get
            {
                return Entity != null ? Entity.TravelStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelStatus, value))
                    {
                        Entity.TravelStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelStatus);
                }
            }
        }

        public string TravelTo
        {
            get
            {
                return Entity != null ? Entity.TravelTo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelTo, value))
                    {
                        Entity.TravelTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelTo);
                }
            }
        }

        public int? TravelType
        {
            get
            {
                return Entity != null ? Entity.TravelType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelType, value))
                    {
                        Entity.TravelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelType);
                }
            }
        }

        /// <summary>
        /// Cost in the CurId currency. The conversion multiplies it by the fetched rate. A change
        /// here runs only the OnTriCostChanged hook, not the shown conversion logic.
        /// </summary>
        public decimal? TriCost
        {
            get
            {
                return Entity != null ? Entity.TriCost : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TriCost, value))
                    {
                        Entity.TriCost = value;
                        AddConditionalIsDirty();
                        // Partial hook, a no-op unless implemented elsewhere in the class.
                        OnTriCostChanged();
                    }
                    RaisePropertyChanged(() => TriCost);
                }
            }
        }

        public bool TriHasLoungeAccess
        {
            get
            {
                return Entity != null ? Entity.TriHasLoungeAccess : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TriHasLoungeAccess, value))
                    {
                        Entity.TriHasLoungeAccess = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TriHasLoungeAccess);
                }
            }
        }

        public bool TriIsOkayToBoard
        {
            get
            {
                return Entity != null ? Entity.TriIsOkayToBoard : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TriIsOkayToBoard, value))
                    {
                        Entity.TriIsOkayToBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TriIsOkayToBoard);
                }
            }
        }

        public int? TriNumberOfFlights
        {
            get
            {
                return Entity != null ? Entity.TriNumberOfFlights : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TriNumberOfFlights, value))
                    {
                        Entity.TriNumberOfFlights = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TriNumberOfFlights);
                }
            }
        }

        public string TriResponsibleForTravel
        {
            get
            {
                return Entity != null ? Entity.TriResponsibleForTravel : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TriResponsibleForTravel, value))
                    {
                        Entity.TriResponsibleForTravel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TriResponsibleForTravel);
                }
            }
        }

        /// <summary>
        /// The exchange rate is requested for this date, so a change reruns the conversion through
        /// OnDepartureDateChanged.
        /// </summary>
        public DateTime? DepartureDate
        {
            get
            {
                return Entity != null ? Entity.DepartureDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartureDate, value))
                    {
                        Entity.DepartureDate = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new date, because GetConvertedCost reads
                        // DepartureDate.
                        OnDepartureDateChanged();
                    }
                    RaisePropertyChanged(() => DepartureDate);
                }
            }
        }

        public DateTime? ArrivalDate
        {
            get
            {
                return Entity != null ? Entity.ArrivalDate : null;
            }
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

        public string ResponsibleForTravelUserName
        {
            get
            {
                return Entity != null ? Entity.ResponsibleForTravelUserName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleForTravelUserName, value))
                    {
                        Entity.ResponsibleForTravelUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleForTravelUserName);
                }
            }
        }

        public bool IsOfficeVisit
        {
            get
            {
                return Entity != null ? Entity.IsOfficeVisit : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOfficeVisit, value))
                    {
                        Entity.IsOfficeVisit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeVisit);
                }
            }
        }

        public string TravelCluster
        {
            get
            {
                return Entity != null ? Entity.TravelCluster : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelCluster, value))
                    {
                        Entity.TravelCluster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCluster);
                }
            }
        }

        public string TravelPIC
        {
            get
            {
                return Entity != null ? Entity.TravelPIC : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelPIC, value))
                    {
                        Entity.TravelPIC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelPIC);
                }
            }
        }

        public string TravelApprovedBy
        {
            get
            {
                return Entity != null ? Entity.TravelApprovedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelApprovedBy, value))
                    {
                        Entity.TravelApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelApprovedBy);
                }
            }
        }

        public string TravelApprovedByUserName
        {
            get
            {
                return Entity != null ? Entity.TravelApprovedByUserName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelApprovedByUserName, value))
                    {
                        Entity.TravelApprovedByUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelApprovedByUserName);
                }
            }
        }

        /// <summary>
        /// The two target costs are compared against the actual cost. IsCrewOnSigner picks which
        /// one.
        /// </summary>
        public decimal? OnSignerTargetCost
        {
            get
            {
                return Entity != null ? Entity.OnSignerTargetCost : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnSignerTargetCost, value))
                    {
                        Entity.OnSignerTargetCost = value;
                        AddConditionalIsDirty();
                        // Partial hook, a no-op unless implemented elsewhere. The cost flags are
                        // not refreshed by this setter itself.
                        OnOnSignerTargetCostChanged();
                    }
                    RaisePropertyChanged(() => OnSignerTargetCost);
                }
            }
        }

        public decimal? OffSignerTargetCost
        {
            get
            {
                return Entity != null ? Entity.OffSignerTargetCost : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OffSignerTargetCost, value))
                    {
                        Entity.OffSignerTargetCost = value;
                        AddConditionalIsDirty();
                        OnOffSignerTargetCostChanged();
                    }
                    RaisePropertyChanged(() => OffSignerTargetCost);
                }
            }
        }

        /// <summary>
        /// Holds the cost converted into _defaultApplicationCurrency, whichever currency that is.
        /// It is null when CurId already equals that currency or when TriCost is null.
        /// </summary>
        public decimal? ActualCostInUSD
        {
            get
            {
                return Entity != null ? Entity.ActualCostInUSD : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualCostInUSD, value))
                    {
                        Entity.ActualCostInUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualCostInUSD);
                }
            }
        }


        #endregion Properties

        #region Ctor & Inits

        /// <summary>
        /// A wrapper over a new entity with no navigation context, e.g. to name the type in a message.
        /// </summary>
        public CrewTravelDetailMainViewModel()
        {
        }

        /// <summary>
        /// Wraps a fresh CrewTravelDetailMain and then derives currency, provider, segment and cost
        /// state.
        /// </summary>
        public CrewTravelDetailMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTravelDetailMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Same fallback as CheckIfApprovedByMandatory, so both normally compare CurId against
            // the same code.
            _defaultApplicationCurrency = VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)
                                      ? VMService.ModuleService.GlobalSettings.GroupCurrency
                                      : "USD";

            // Order matters: the segment texts must be read before their availability flags are
            // derived inside GetTravelSegmentDetails. On a fresh entity CurId is blank, so
            // IsApprovedByMandatory starts false.
            GetProviderDetails();
            GetTravelSegmentDetails();
            IsFlightDetailsCheckboxEnable = !string.IsNullOrWhiteSpace(TravelBookingReference);
            CheckIfApprovedByMandatory();
            SetActualCostInConvertedCurrencyMessage();
        }

        /// <summary>
        /// If the cost is already in the group currency, no conversion is needed: the converted
        /// value is cleared and the flags are rechecked. Otherwise an asynchronous lookup starts.
        /// Example: with group currency USD and CurId set to EUR, a rate for EUR to USD on
        /// DepartureDate is requested.
        /// </summary>
        private void OnCurIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(CurId) && !string.IsNullOrWhiteSpace(_defaultApplicationCurrency) && CurId == _defaultApplicationCurrency)
            {
                ActualCostInUSD = null;
                CheckIfApprovedByMandatory();
            }
            else
            {
                // The task is stored but not awaited, so the setter returns while the lookup runs.
                // The message at the end of this method therefore uses the old converted value.
                // GetConvertedCost refreshes the flags and message itself when it finishes.
                var action = GetConvertedCost();
            }
            SetActualCostInConvertedCurrencyMessage();
        }

        /// <summary>
        /// Unlike OnCurIdChanged, the lookup starts here only when a cost and a date are present.
        /// The flags are rechecked in every branch.
        /// </summary>
        private void OnDepartureDateChanged()
        {
            if (!string.IsNullOrWhiteSpace(CurId) && !string.IsNullOrWhiteSpace(_defaultApplicationCurrency) && CurId == _defaultApplicationCurrency)
            {
                ActualCostInUSD = null;
            }
            else if (!string.IsNullOrWhiteSpace(CurId) && TriCost != null && DepartureDate != null)
            {
                var action = GetConvertedCost();
            }
            CheckIfApprovedByMandatory();
            SetActualCostInConvertedCurrencyMessage();
        }

        #endregion Ctor & Inits

        /// <summary>
        /// Equality is by TravelId alone, so two records that both have a null TravelId compare
        /// equal. vm must not be null, because its property is read directly.
        /// </summary>
        public bool Equals(CrewTravelDetailMainViewModel vm)
        {
            return Equals(vm.TravelId, TravelId);
        }

        #region Private Methods

        /// <summary>
        /// Shows at most one message, and the exceeded message takes precedence. Example: group
        /// currency USD, CurId EUR, TriCost 100, rate 1.1 gives a converted cost of 110. Against a
        /// target of 100 the text says 110 USD exceeds the target cost. Against a target of 120 it
        /// shows the converted cost instead.
        /// </summary>
        private void SetActualCostInConvertedCurrencyMessage()
        {
            var targetCost = IsCrewOnSigner ? OnSignerTargetCost : OffSignerTargetCost;
            // When CurId is the group currency, TriCost is already in that currency and no
            // converted value exists.
            var actualCost = !string.IsNullOrWhiteSpace(_defaultApplicationCurrency) && CurId == _defaultApplicationCurrency
                             ? TriCost
                             : ActualCostInUSD;

            // A lifted decimal comparison with a null target yields false, so there is no exceeded
            // message when the chosen target is null.
            var costExceededMessage = actualCost != null && !string.IsNullOrWhiteSpace(_defaultApplicationCurrency) && actualCost > targetCost
                                      ? "The Actual Cost of " + decimal.Round(actualCost.Value, 2) +
                                        " " + _defaultApplicationCurrency + " exceeds the target cost."
                                      : null;

            // The converted-cost message appears only when the currencies differ, so a cost
            // entered in the group currency that stays within target produces no message.
            var actualCostConvertedCurrencyMessage = actualCost != null && !string.IsNullOrWhiteSpace(_defaultApplicationCurrency)
                                              && !string.IsNullOrWhiteSpace(CurId) && !string.Equals(_defaultApplicationCurrency, CurId)
                                             ? "The Actual Cost in " + _defaultApplicationCurrency + ": " + decimal.Round(actualCost.Value, 2)
                                             : null;

            ActualCostInConvertedCurrency = !string.IsNullOrWhiteSpace(costExceededMessage) ? costExceededMessage : actualCostConvertedCurrencyMessage;
        }

        /// <summary>
        /// Sets both cost flags. The approval currency is read from settings again rather than from
        /// the field, using the same "USD" fallback.
        /// </summary>
        private void CheckIfApprovedByMandatory()
        {
            string approvalCurrency = VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)
                                      ? VMService.ModuleService.GlobalSettings.GroupCurrency
                                      : "USD";
            var targetCost = IsCrewOnSigner ? OnSignerTargetCost : OffSignerTargetCost;
            // approvalCurrency is never blank after the fallback, so a blank CurId selects
            // ActualCostInUSD here.
            var actualCost = CurId == approvalCurrency ? TriCost : ActualCostInUSD;

            IsActualCostExceedsTargetCost = actualCost != null && targetCost != null && actualCost > targetCost;

            // The message is refreshed here, so any caller of this method also gets an up-to-date
            // message.
            SetActualCostInConvertedCurrencyMessage();
            // Because approvalCurrency always has a value, this early exit is reached only for a
            // blank CurId. That is the one case where IsApprovedByMandatory is false while
            // IsActualCostExceedsTargetCost may be true.
            if (string.IsNullOrWhiteSpace(CurId) || string.IsNullOrWhiteSpace(approvalCurrency))
            {
                IsApprovedByMandatory = false;
                return;
            }
            IsApprovedByMandatory = targetCost != null && actualCost != null && actualCost > targetCost;
        }

        /// <summary>
        /// Converts TriCost with the first fetched rate. Example: a rate of 1.25 and TriCost 200
        /// give 250. When no rate list is available and TriCost is set, ActualCostInUSD keeps its
        /// previous value.
        /// </summary>
        private void CalculateActualAmountInUSD()
        {
            if (!string.IsNullOrWhiteSpace(CurId) && !string.IsNullOrWhiteSpace(_defaultApplicationCurrency) && CurId == _defaultApplicationCurrency)
            {
                ActualCostInUSD = null;
            }
            else if (_amountConversionDetails != null && _amountConversionDetails.Any() && TriCost != null)
            {
                var converstionRate = _amountConversionDetails.FirstOrDefault().ConversionRate;
                var actualCostInUSD = converstionRate * TriCost.Value;
                ActualCostInUSD = actualCostInUSD;
            }
            // A null cost always clears the converted value, even if a rate is present.
            if (TriCost == null)
            {
                ActualCostInUSD = null;
            }
        }

        /// <summary>
        /// Requests a two-decimal rounded conversion of TriCost, or 0 if it is null, from CurId to
        /// the group currency on DepartureDate. It then recomputes the converted cost, the flags
        /// and the message. The recomputation also runs when the preconditions fail and no request
        /// is sent, using whatever rate list is already held.
        /// </summary>
        public async Task GetConvertedCost()
        {
            if (!string.IsNullOrWhiteSpace(CurId) && !string.IsNullOrWhiteSpace(_defaultApplicationCurrency) && DepartureDate != null)
            {
                List<AmountConversionDetail> conversionDetailsList = new List<AmountConversionDetail>();
                var conversionDetails = new AmountConversionDetail
                {
                    FromCurrency = CurId,
                    ToCurrency = _defaultApplicationCurrency,
                    ConversionDate = (DateTime)DepartureDate,
                    FromCurrencyAmount = TriCost ?? 0
                };
                conversionDetailsList.Add(conversionDetails);

                if (conversionDetailsList != null && conversionDetailsList.Any())
                {
                    // Increments the busy state for the duration of the call. The finally block
                    // releases it on success, cancellation or error.
                    AddIsBusy();
                    try
                    {
                        var request = new RoundedCurrencyExchangeAmountsRequest
                        {
                            CurrencyDetails = conversionDetailsList,
                            DecimalPoint = 2
                        };
                        // Replaces the stored rate list. A cancellation skips this assignment, so
                        // the previous list is kept.
                        _amountConversionDetails = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        // An exception other than cancellation still passes through here and then
                        // leaves the method, skipping the recalculation below.
                        RemoveIsBusy();
                    }
                }
            }
            // The order is required: the converted cost must be updated before
            // CheckIfApprovedByMandatory compares it.
            CalculateActualAmountInUSD();
            CheckIfApprovedByMandatory();
            SetActualCostInConvertedCurrencyMessage();
        }

        #region Flight,Hotel and Transfer Details

        /// <summary>
        /// Maps the provider code to three exclusive flags: 10, 20 and 30. A null code counts as
        /// 10, and any other value clears all three.
        /// </summary>
        private void GetProviderDetails()
        {
            var provider = TravelProvider ?? 10;
            IsVTRavelProvider = provider == 10;
            RaisePropertyChanged(() => IsVTRavelProvider);
            // The field is written directly and the notification raised by hand, which has the
            // same effect as using the setter.
            _isExternalProvider = provider == 20;
            RaisePropertyChanged(() => IsExternalProvider);
            IsFly2cProvider = provider == 30;
            RaisePropertyChanged(() => IsFly2cProvider);
        }

        /// <summary>
        /// Takes the first segment of each type. With no segments at all, every availability flag
        /// is true and the texts stay null.
        /// </summary>
        private void GetTravelSegmentDetails()
        {
            if (Entity != null && Entity.CrewTravelSegments != null && Entity.CrewTravelSegments.Any())
            {
                if (Entity.CrewTravelSegments.Any(x => x.TravelSegmentType ==(int)TravelSegmentTypes.Flight))
                {
                    FlightDetails = Entity.CrewTravelSegments.First(x => x.TravelSegmentType ==(int)TravelSegmentTypes.Flight).TravelSegmentDetails;
                }

                if (Entity.CrewTravelSegments.Where(x => x.TravelSegmentType ==(int)TravelSegmentTypes.Hotel).Any())
                {
                    HotelInstructions = Entity.CrewTravelSegments.First(x => x.TravelSegmentType ==(int)TravelSegmentTypes.Hotel).TravelSegmentDetails;
                }

                if (Entity.CrewTravelSegments.Where(x => x.TravelSegmentType ==(int)TravelSegmentTypes.Transfer).Any())
                {
                    TransferDetails = Entity.CrewTravelSegments.First(x => x.TravelSegmentType ==(int)TravelSegmentTypes.Transfer).TravelSegmentDetails;
                }
                // Availability is derived from the texts just read, so a type with no segment, or
                // a blank one, reports true.
                SetFlightTransferHotelDetailsAvailability();
            }
            else
            {
                IsTransferDetailsAvailable = IsFlightDetailsAvailable = IsHotelInstructionsAvailable = true;
            }
        }

        private void SetFlightTransferHotelDetailsAvailability()
        {
            IsFlightDetailsAvailable = string.IsNullOrWhiteSpace(FlightDetails);
            IsTransferDetailsAvailable = string.IsNullOrWhiteSpace(TransferDetails);
            IsHotelInstructionsAvailable = string.IsNullOrWhiteSpace(HotelInstructions);
        }

        #endregion Flight,Hotel and Transfer Details

        #region Validation

        /// <summary>
        /// Each rule is added only if its key is not registered yet, so repeated calls do not stack
        /// duplicate rules. An empty string means the rule passes.
        /// </summary>
        public void CreateValidations()
        {
            if (!ValidationRules.ContainsKey("TravelProviderName"))
            {
                AddPropertyValidation(() => TravelProviderName, () =>
                {
                    string error = string.Empty;
                    // The provider name is required only for provider code 20, as captured in
                    // IsExternalProvider at construction.
                    if (string.IsNullOrWhiteSpace(TravelProviderName) && IsExternalProvider)
                    {
                        error = "Provider name cannot be blank.";
                    }
                    return error;
                });
            }
                                           
            if (!ValidationRules.ContainsKey("TravelApprovedBy"))
            {
                AddPropertyValidation(() => TravelApprovedBy, () =>
                {
                    string error = string.Empty;
                    // An approver is required only when CheckIfApprovedByMandatory last found the
                    // actual cost above the target.
                    if (string.IsNullOrWhiteSpace(TravelApprovedBy) && IsApprovedByMandatory)
                    {
                        error = "Approved by cannot be blank.";
                    }
                    return error;
                });
            }
            if (!ValidationRules.ContainsKey("TravelStatus"))
            {
                AddPropertyValidation(() => TravelStatus, () =>
                {
                    string error = string.Empty;
                    // Fails whenever no status is set, whatever the other fields hold.
                    if (!TravelStatus.HasValue)
                    {
                        error = "Booking status cannot be blank";
                    }
                    return error;
                });
            }
        }
        #endregion Validation

        #endregion Private Methods

        /// <summary>
        /// Drops the rate list before the base class cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_amountConversionDetails != null)
            {
                _amountConversionDetails.Clear();
                _amountConversionDetails = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Optional change hooks called from the setters above. They do nothing unless implemented
        /// elsewhere in the class.
        /// </summary>
        partial void OnTravelBookingReferenceChanged();
        partial void OnTriCostChanged();
        partial void OnOnSignerTargetCostChanged();
        partial void OnOffSignerTargetCostChanged();

        /// <summary>
        /// Not backed by the entity and not marked dirty. It only selects between
        /// OnSignerTargetCost and OffSignerTargetCost.
        /// </summary>
        public bool IsCrewOnSigner
        {
            get { return _isCrewOnSigner; }
            set
            {
                _isCrewOnSigner = value;
                RaisePropertyChanged(() => IsCrewOnSigner);
            }
        }

        /// <summary>
        /// True when CurId is non-blank, both costs are known, and the actual cost exceeds the
        /// selected target.
        /// </summary>
        public bool IsApprovedByMandatory
        {
            get { return _isApprovedByMandatory; }
            set
            {
                _isApprovedByMandatory = value;
                RaisePropertyChanged(() => IsApprovedByMandatory);
            }
        }

        /// <summary>
        /// The same comparison as IsApprovedByMandatory, but it ignores whether CurId is blank.
        /// </summary>
        public bool IsActualCostExceedsTargetCost
        {
            get { return _isActualCostExceedsTargetCost; }
            set
            {
                _isActualCostExceedsTargetCost = value;
                RaisePropertyChanged(() => IsActualCostExceedsTargetCost);
            }
        }

        public bool IsVTRavelProvider
        {
            get { return _isVTRavelProvider; }
            set
            {
                _isVTRavelProvider = value;
                RaisePropertyChanged(() => IsVTRavelProvider);
            }
        }

        public bool IsExternalProvider
        {
            get { return _isExternalProvider; }
            set
            {
                _isExternalProvider = value;
                RaisePropertyChanged(() => IsExternalProvider);
            }
        }

        public bool IsFly2cProvider
        {
            get { return _isFly2cProvider; }
            set
            {
                _isFly2cProvider = value;
                RaisePropertyChanged(() => IsFly2cProvider);
            }
        }

        public string FlightDetails
        {
            get { return _flightDetails; }
            set
            {
                _flightDetails = value;
                RaisePropertyChanged(() => FlightDetails);
            }
        }

        public string HotelInstructions
        {
            get { return _hotelInstructions; }
            set
            {
                _hotelInstructions = value;
                RaisePropertyChanged(() => HotelInstructions);
            }
        }

        public string TransferDetails
        {
            get { return _transferDetails; }
            set
            {
                _transferDetails = value;
                RaisePropertyChanged(() => TransferDetails);
            }
        }

        /// <summary>
        /// True means the flight text is blank, or that the entity had no segments at construction.
        /// </summary>
        public bool IsFlightDetailsAvailable
        {
            get { return _isFlightDetailsAvailable; }
            set
            {
                _isFlightDetailsAvailable = value;
                RaisePropertyChanged(() => IsFlightDetailsAvailable);
            }
        }

        public bool IsHotelInstructionsAvailable
        {
            get { return _isHotelInstructionsAvailable; }
            set
            {
                _isHotelInstructionsAvailable = value;
                RaisePropertyChanged(() => IsHotelInstructionsAvailable);
            }
        }

        public bool IsTransferDetailsAvailable
        {
            get { return _isTransferDetailsAvailable; }
            set
            {
                _isTransferDetailsAvailable = value;
                RaisePropertyChanged(() => IsTransferDetailsAvailable);
            }
        }

        /// <summary>
        /// Fixed at construction from TravelBookingReference. The shown setters do not update it
        /// later.
        /// </summary>
        public bool IsFlightDetailsCheckboxEnable
        {
            get { return _isFlightDetailsCheckboxEnable; }
            set
            {
                _isFlightDetailsCheckboxEnable = value;
                RaisePropertyChanged(() => IsFlightDetailsCheckboxEnable);
            }
        }
    }
}
