/*
 * Wraps a CrewTravelDetail record for data binding. Each entity-backed property reads from and
 * writes to the wrapped Entity, calls AddConditionalIsDirty only when the stored value really
 * changes, and raises PropertyChanged. Three display-only values are derived from the entity once,
 * during construction, through EnumsHelper: the provider type description, the booking status
 * lookup and the travel type description. They are kept in the wrapper's own fields. Deleting goes
 * through the crewing data service by TravelId. On success it broadcasts a Deleted change on the
 * default MVVM Light messenger before returning the wrapper's Entity.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewTravelDetailViewModel : BaseEntityWrapper<CrewTravelDetail>
    {
        /// <summary>
        /// Provider type description derived from ProviderType. It lives in the wrapper, not in
        /// Entity, so it is not part of the record's data.
        /// </summary>
        private string _providerTypeDescription;
        /// <summary>
        /// Lookup built from BookingStatusId in OnInitialised. It stays null when the entity has no
        /// booking status id, and Cleanup resets it to null.
        /// </summary>
        private Lookup _bookingStatus;
        /// <summary>
        /// Description of a TravelType member chosen by IsCrewOnsigner. It is null when that flag
        /// is null.
        /// </summary>
        private string _travelTypeDescription;

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this pattern. The getter returns null (or 0
        /// for the plain int properties) while Entity is null, and the setter does nothing at all
        /// in that case. TravelId is also the key that ExecuteDelete passes to DeleteTravelDetail.
        /// </summary>
        public string TravelId
        {
            get { return Entity == null ? null : Entity.TravelId; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals decides whether anything is written. For strings
                    // the comparison is ordinal and case-sensitive, so "abc" to "ABC" counts as a
                    // change, as does null to an empty string.
                    if (!Equals(Entity.TravelId, value))
                    {
                        Entity.TravelId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever Entity exists, even when the value was equal and nothing was
                    // stored, so bindings are notified on every assignment.
                    RaisePropertyChanged(() => TravelId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity. The vessel is stored as text, not as an id.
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

        /// <summary>
        /// Rank text is stored independently of RankShortCode. Nothing here keeps the two in step
        /// when one of them changes.
        /// </summary>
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

        /// <summary>
        /// Nullable date. Assigning null over a stored date is a change and is marked, and the
        /// reverse is too.
        /// </summary>
        public DateTime? JoiningDate
        {
            get { return Entity == null ? null : Entity.JoiningDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. Assigning the same instant with a
                    // different Kind (Utc versus Local) is treated as no change, and the old Kind
                    // is kept.
                    if (!Equals(Entity.JoiningDate, value))
                    {
                        Entity.JoiningDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JoiningDate);
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no entity, so a displayed 0 does not tell an empty wrapper apart
        /// from a zero-day contract.
        /// </summary>
        public int ContractDays
        {
            get { return ((Entity == null) ? 0 : Entity.ContractDays); }
            set
            {
                if (Entity != null)
                {
                    // Both values box to int and compare by value. Setting 30 over a stored 30
                    // skips the dirty call but still raises PropertyChanged.
                    if (!Equals(Entity.ContractDays, value))
                    {
                        Entity.ContractDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractDays);
                }
            }
        }

        /// <summary>
        /// Stored as free text next to ContractDays. No conversion between units is done here.
        /// </summary>
        public string ContractLengthUnit
        {
            get { return Entity == null ? null : Entity.ContractLengthUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        public string TravelFrom
        {
            get { return Entity == null ? null : Entity.TravelFrom; }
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

        public string TravelTo
        {
            get { return Entity == null ? null : Entity.TravelTo; }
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

        /// <summary>
        /// Booking reference is free text. No format or uniqueness is checked before it is stored.
        /// </summary>
        public string BookingReference
        {
            get { return Entity == null ? null : Entity.BookingReference; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BookingReference, value))
                    {
                        Entity.BookingReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BookingReference);
                }
            }
        }

        /// <summary>
        /// Read by SetProviderTypeDescription only during construction. Setting it later does not
        /// refresh ProviderTypeDescription.
        /// </summary>
        public int ProviderType
        {
            get { return Entity == null ? 0 : Entity.ProviderType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProviderType, value))
                    {
                        Entity.ProviderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProviderType);
                }
            }
        }

        public string ProviderName
        {
            get { return Entity == null ? null : Entity.ProviderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProviderName, value))
                    {
                        Entity.ProviderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProviderName);
                }
            }
        }

        public string FlightDetails
        {
            get { return Entity == null ? null : Entity.FlightDetails; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FlightDetails, value))
                    {
                        Entity.FlightDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FlightDetails);
                }
            }
        }

        public string HotelDetails
        {
            get { return Entity == null ? null : Entity.HotelDetails; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HotelDetails, value))
                    {
                        Entity.HotelDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HotelDetails);
                }
            }
        }

        /// <summary>
        /// Crew name parts are separate fields. No combined display name is built in this class.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity == null ? null : Entity.CrewFirstName; }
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

        public string CrewLastName
        {
            get { return Entity == null ? null : Entity.CrewLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity == null ? null : Entity.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }


        public string CrewPersonalRank
        {
            get { return Entity == null ? null : Entity.CrewPersonalRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPersonalRank, value))
                    {
                        Entity.CrewPersonalRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalRank);
                }
            }
        }

        public string CrewPersonalRankShortCode
        {
            get { return Entity == null ? null : Entity.CrewPersonalRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPersonalRankShortCode, value))
                    {
                        Entity.CrewPersonalRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalRankShortCode);
                }
            }
        }

        public string Nationality
        {
            get { return Entity == null ? null : Entity.Nationality; }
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

        public string ServiceId
        {
            get { return Entity == null ? null : Entity.ServiceId; }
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

        /// <summary>
        /// Null, true and false are three distinct values here, so null to false is stored and
        /// marked as a change. OnInitialised maps this flag to TravelTypeDescription only at
        /// construction.
        /// </summary>
        public bool? IsCrewOnsigner
        {
            get { return Entity == null ? null : Entity.IsCrewOnsigner; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewOnsigner, value))
                    {
                        Entity.IsCrewOnsigner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewOnsigner);
                }
            }
        }

        /// <summary>
        /// Lineup id and LineupName are stored separately. Changing one does not update the other.
        /// </summary>
        public string LineupId
        {
            get { return Entity == null ? null : Entity.LineupId; }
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

        public string TransferDetails
        {
            get { return Entity == null ? null : Entity.TransferDetails; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransferDetails, value))
                    {
                        Entity.TransferDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransferDetails);
                }
            }
        }

        public DateTime? DepartureDate
        {
            get { return Entity == null ? null : Entity.DepartureDate; }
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

        public DateTime? ArrivalDate
        {
            get { return Entity == null ? null : Entity.ArrivalDate; }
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
        /// Source of the BookingStatus lookup, which OnInitialised builds once. Later assignments
        /// leave BookingStatus as it was.
        /// </summary>
        public int? BookingStatusId
        {
            get { return Entity == null ? null : Entity.BookingStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BookingStatusId, value))
                    {
                        Entity.BookingStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BookingStatusId);
                }
            }
        }

        public decimal? TravelCost
        {
            get { return Entity == null ? null : Entity.TravelCost; }
            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores scale. Assigning 1.00 over a stored 1.0 counts as
                    // equal, so the stored 1.0 is kept.
                    if (!Equals(Entity.TravelCost, value))
                    {
                        Entity.TravelCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCost);
                }
            }
        }

        /// <summary>
        /// Currency is a separate string. Nothing here checks that it is set whenever TravelCost
        /// is.
        /// </summary>
        public string TravelCostCurrency
        {
            get { return Entity == null ? null : Entity.TravelCostCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelCostCurrency, value))
                    {
                        Entity.TravelCostCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCostCurrency);
                }
            }
        }

        public string LineupName
        {
            get { return Entity == null ? null : Entity.LineupName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupName, value))
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupName);
                }
            }
        }

        public DateTime? LineupArrivalDate
        {
            get { return Entity == null ? null : Entity.LineupArrivalDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupArrivalDate, value))
                    {
                        Entity.LineupArrivalDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupArrivalDate);
                }
            }
        }

        public DateTime? LineupDepartureDate
        {
            get { return Entity == null ? null : Entity.LineupDepartureDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineupDepartureDate, value))
                    {
                        Entity.LineupDepartureDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupDepartureDate);
                }
            }
        }

        /// <summary>
        /// Creation and acceptance stamps are ordinary settable properties. The wrapper never fills
        /// them in itself.
        /// </summary>
        public DateTime? TravelCreatedOn
        {
            get { return Entity == null ? null : Entity.TravelCreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelCreatedOn, value))
                    {
                        Entity.TravelCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCreatedOn);
                }
            }
        }

        public string TravelCreatedBy
        {
            get { return Entity == null ? null : Entity.TravelCreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelCreatedBy, value))
                    {
                        Entity.TravelCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCreatedBy);
                }
            }
        }

        public DateTime? TravelAcceptedOn
        {
            get { return Entity == null ? null : Entity.TravelAcceptedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelAcceptedOn, value))
                    {
                        Entity.TravelAcceptedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelAcceptedOn);
                }
            }
        }

        public string TravelAcceptedBy
        {
            get { return Entity == null ? null : Entity.TravelAcceptedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelAcceptedBy, value))
                    {
                        Entity.TravelAcceptedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelAcceptedBy);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The base receives a newly created CrewTravelDetail rather than one supplied by the
        /// caller, together with isStartMarkingDirty. OnInitialised runs after the base constructor
        /// has finished, so the derived descriptions reflect the Entity the base exposes at that
        /// moment.
        /// </summary>
        public CrewTravelDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewTravelDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Derives the three display-only values from the entity's ids. It marks nothing dirty,
        /// because it only sets wrapper-owned properties whose setters never call
        /// AddConditionalIsDirty.
        /// </summary>
        private void OnInitialised()
        {
            SetProviderTypeDescription();

            // With no BookingStatusId, BookingStatus keeps its current value instead of defaulting
            // to a status. On a new wrapper that value is null.
            if (BookingStatusId != null)
            {
                // The id is looked up through its decimal string form. For example, an id of 3 is
                // looked up as "3".
                var bookingStatusParseResult = EnumsHelper.TryGetEnumById<TravelBookingStatus>(BookingStatusId.Value.ToString());
                // A null parse result falls back to TravelBookingStatus.Requested for both
                // identifier and description. An id whose lookup yields null therefore still shows
                // as Requested.
                BookingStatus = new Lookup
                {
                    Identifier = EnumsHelper.GetKeyValue(bookingStatusParseResult ?? TravelBookingStatus.Requested),
                    Description = EnumsHelper.GetDescription(bookingStatusParseResult ?? TravelBookingStatus.Requested)
                };
            }

            // Nested conditional: true gives the TravelBooked description, false gives
            // TravelNeeded, and null leaves TravelTypeDescription null.
            TravelTypeDescription = IsCrewOnsigner != null ? IsCrewOnsigner.Value ? EnumsHelper.GetDescription(TravelType.TravelBooked) : EnumsHelper.GetDescription(TravelType.TravelNeeded) : null;
        }

        /// <summary>
        /// Converts the numeric ProviderType into a TravelProvider member through its string form,
        /// as the booking status lookup does.
        /// </summary>
        private void SetProviderTypeDescription()
        {
            var providerType = EnumsHelper.TryGetEnumById<TravelProvider>(ProviderType.ToString());
            // When the lookup yields null, ProviderTypeDescription is left unchanged rather than
            // cleared.
            if (providerType != null)
            {
                ProviderTypeDescription = EnumsHelper.GetDescription(providerType.Value);
            }
        }

        #endregion

        /// <summary>
        /// Deletes by the TravelId of the entity argument, not the wrapper's own Entity. A null
        /// argument or a false result from the service returns null, and no message is sent.
        /// </summary>
        protected override async Task<UpdateResponse<CrewTravelDetail>> ExecuteDelete(CrewTravelDetail entity, CancellationToken token)
        {
            if (entity != null)
            {
                var result = await VMService.DataService.CrewingDataserviceAPI.DeleteTravelDetail(entity.TravelId, token);
                if (result)
                {
                    // Broadcasts a Deleted change on the default MVVM Light messenger. The payload
                    // is a new, empty CrewTravelDetailMainViewModel, so recipients get the change
                    // type and the navigation context ID rather than the deleted record. The ID is
                    // an empty string when there is no context.
                    Messenger.Default.Send(new EntityChangedMessage<CrewTravelDetailMainViewModel>(new CrewTravelDetailMainViewModel(), ChangeTypes.Deleted, NavigationContext?.ID ?? string.Empty));
                    // The response carries this wrapper's Entity, which can differ from the entity
                    // argument used for the delete.
                    return new UpdateResponse<CrewTravelDetail> { Result = Entity };
                }
            }
            return null;
        }

        /// <summary>
        /// Clears only the booking status lookup. The other derived descriptions and Entity are
        /// left as they are.
        /// </summary>
        public override void Cleanup()
        { 
            // Because of this guard, PropertyChanged for BookingStatus is raised only when there
            // was a lookup to clear.
            if (BookingStatus != null)
            {
                BookingStatus = null;
            }  
        }


        /// <summary>
        /// The display-only properties below raise PropertyChanged on every assignment, even for an
        /// unchanged value, and never call AddConditionalIsDirty.
        /// </summary>
        public string ProviderTypeDescription
        {
            get { return _providerTypeDescription; }
            set
            {
                _providerTypeDescription = value;
                RaisePropertyChanged(() => ProviderTypeDescription);
            }
        }

        /// <summary>
        /// Setting this property does not change BookingStatusId. The two are linked only through
        /// OnInitialised.
        /// </summary>
        public Lookup BookingStatus
        {
            get { return _bookingStatus; }
            set
            {
                _bookingStatus = value;
                RaisePropertyChanged(() => BookingStatus);
            }
        }

        /// <summary>
        /// Filled from IsCrewOnsigner in OnInitialised. Assigning it directly does not touch
        /// IsCrewOnsigner.
        /// </summary>
        public string TravelTypeDescription
        {
            get { return _travelTypeDescription; }
            set
            {
                _travelTypeDescription = value;
                RaisePropertyChanged(() => TravelTypeDescription);
            }
        }
    }
}
