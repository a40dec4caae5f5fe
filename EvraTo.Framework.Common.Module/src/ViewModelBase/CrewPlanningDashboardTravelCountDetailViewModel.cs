/*
 * Wraps one record of crew, lineup and travel fields as bindable properties and adds computed
 * display strings on top of it. Each field property reads and writes straight through to Entity,
 * calls AddConditionalIsDirty when the stored value changes, and raises PropertyChanged through an
 * expression that names the property. The constructor passes the base a newly constructed record
 * and then runs OnInitialised. OnInitialised derives the travel type text, cost text,
 * time-to-accept text, route texts and planning status texts from that record in one pass. These
 * derived strings live in private fields. They are rebuilt only when OnInitialised runs or
 * SetPlanningStatusShortCode is called again, because no field setter triggers a rebuild.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPlanningDashboardTravelCountDetailViewModel : BaseEntityWrapper<CrewPlanningDashboardTravelCountDetail>
    {

      
        /// <summary>
        /// Display text derived from the entity fields. It is filled once by OnInitialised and
        /// SetPlanningStatusShortCode, so editing a source field through its setter does not update
        /// it.
        /// </summary>
        private string _planningStatusShortCode;
        /// <summary>
        /// Which method fills which field: SetPlanningStatusShortCode writes this field together
        /// with _planningStatusShortCode. OnInitialised writes _travelTypeDescription,
        /// _travelCostFormatted and _travelTimeToAccept. SetTravelFromToDesc writes _travelFromTo
        /// and _travelFromToDescription. Until one of them assigns a field, that field keeps the C#
        /// default of null.
        /// </summary>
        private string _planningStatusDescription;
        private string _travelTypeDescription;
        private string _travelFromTo;
        private string _travelFromToDescription;
        private string _travelCostFormatted;
        private string _travelTimeToAccept;

        #region Properties

       

        /// <summary>
        /// Every entity-backed property below follows one pattern. The getter returns the type
        /// default (null) when Entity is null. The setter does nothing, not even notify, when
        /// Entity is null. Otherwise it marks the row dirty only when the value actually differs,
        /// and always raises PropertyChanged.
        /// </summary>
        public string LineupName
        {
            // With no entity the result is null, the same as an entity whose name is unset, so a
            // binding cannot tell the two cases apart.
            get
            {
                return Entity != null ? Entity.LineupName : default;
            }
            set
            {
                // An assignment made while Entity is null is dropped rather than kept for later,
                // so a value set before the entity exists is lost.
                if (Entity != null)
                {
                    // Object.Equals handles nulls on both sides, so assigning null over null
                    // counts as no change and does not mark the row dirty.
                    if (!Equals(Entity.LineupName, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so the dirty
                        // logic already sees the new value in place.
                        Entity.LineupName = value;
                        // This call sits only inside the change branch, so re-assigning an
                        // identical value never reaches it.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment while dirty tracking stays untouched.
                    RaisePropertyChanged(() => LineupName);
                }
            }
        }
        public string LineupCreatedBy
        {
            get
            {
                return Entity != null ? Entity.LineupCreatedBy : default;
            }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive. For example, replacing
                    // "smith" with "Smith" counts as a change and reaches AddConditionalIsDirty.
                    if (!Equals(Entity.LineupCreatedBy, value))
                    {
                        Entity.LineupCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupCreatedBy);
                }
            }
        }
        public DateTime? LineupArrivalDate
        {
            get
            {
                // Nullable dates: with no entity this yields null, the same as an entity whose
                // date is unset.
                return Entity == null ? default : Entity.LineupArrivalDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values are compared by DateTime.Equals, which looks only at
                    // ticks and ignores Kind. The same clock time tagged Utc instead of Local
                    // counts as unchanged, and the entity keeps its old Kind.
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
            get
            {
                return Entity == null ? default : Entity.LineupDepartureDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Nothing here checks that departure falls after arrival. Each date is stored
                    // on its own, and neither setter looks at the other.
                    if (!Equals(Entity.LineupDepartureDate, value))
                    {
                        Entity.LineupDepartureDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupDepartureDate);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The vessel name is stored as given, with no trimming. A value differing only
                    // by trailing spaces therefore counts as a change.
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string PortDescription
        {
            get
            {
                return Entity != null ? Entity.PortDescription : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortDescription, value))
                    {
                        Entity.PortDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortDescription);
                }
            }
        }
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default;
            }
            set
            {
                if (Entity != null)
                {
                    // No derived display text in this class reads CrewId, so changing it refreshes
                    // only its own binding.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public string CrewPCN
        {
            get
            {
                return Entity != null ? Entity.CrewPCN : default;
            }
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
        public string CrewLastName
        {
            get
            {
                return Entity != null ? Entity.CrewLastName : default;
            }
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
        public string CrewFirstName
        {
            get
            {
                return Entity != null ? Entity.CrewFirstName : default;
            }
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
        public string NationalityId
        {
            get
            {
                return Entity != null ? Entity.NationalityId : default;
            }
            set
            {
                if (Entity != null)
                {
                    // NationalityId and Nationality are stored independently. Setting the id does
                    // not look up or update the readable name, and setting the name does not
                    // change the id.
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }
        public string Nationality
        {
            get
            {
                return Entity != null ? Entity.Nationality : default;
            }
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
        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : default;
            }
            set
            {
                if (Entity != null)
                {
                    // RankShortCode and RankDescription pair up the same way: each setter touches
                    // only its own field, so the two can disagree if only one is assigned.
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default;
            }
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
        public string CmpCellDesc
        {
            get
            {
                return Entity != null ? Entity.CmpCellDesc : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpCellDesc, value))
                    {
                        Entity.CmpCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpCellDesc);
                }
            }
        }
        public string HomeAirportId
        {
            get
            {
                return Entity != null ? Entity.HomeAirportId : default;
            }
            set
            {
                if (Entity != null)
                {
                    // HomeAirportId and HomeAirportDescription are separate entity fields.
                    // Changing the id leaves the description as it was.
                    if (!Equals(Entity.HomeAirportId, value))
                    {
                        Entity.HomeAirportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HomeAirportId);
                }
            }
        }
        public string HomeAirportDescription
        {
            get
            {
                return Entity != null ? Entity.HomeAirportDescription : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HomeAirportDescription, value))
                    {
                        Entity.HomeAirportDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HomeAirportDescription);
                }
            }
        }
        public string ServiceId
        {
            get
            {
                return Entity != null ? Entity.ServiceId : default;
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
        public string CsaId
        {
            get
            {
                return Entity != null ? Entity.CsaId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CsaId, value))
                    {
                        // Writing a new CsaId does not rerun SetPlanningStatusShortCode. The
                        // status texts keep their old values until that public method is called.
                        Entity.CsaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CsaId);
                }
            }
        }
        /// <summary>
        /// Unlike CsaId and StsId, this id is numeric, so a null entity and an unset value both
        /// read as null.
        /// </summary>
        public int? SasId
        {
            get
            {
                return Entity == null ? default : Entity.SasId;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed int? values, and null differs from 0. Assigning 0 over
                    // an unset id therefore counts as a change and reaches AddConditionalIsDirty.
                    if (!Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }
        public string StsId
        {
            get
            {
                return Entity != null ? Entity.StsId : default;
            }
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
        public DateTime? SetStartDate
        {
            get
            {
                return Entity == null ? default : Entity.SetStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    // SetStartDate and SetEndDate are independent: no ordering between them is
                    // checked, and neither feeds any derived text here.
                    if (!Equals(Entity.SetStartDate, value))
                    {
                        Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetStartDate);
                }
            }
        }
        public DateTime? SetEndDate
        {
            get
            {
                return Entity == null ? default : Entity.SetEndDate;
            }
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
        public string TravelId
        {
            get
            {
                return Entity != null ? Entity.TravelId : default;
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
        /// Read by OnInitialised and cast to TravelType. The stored number must match a TravelType
        /// member for the description lookup to be meaningful.
        /// </summary>
        public int? TravelTypeId
        {
            get
            {
                return Entity == null ? default : Entity.TravelTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    // OnInitialised is private and the constructor runs it, so changing
                    // TravelTypeId here leaves TravelTypeDescription showing the text computed
                    // earlier.
                    if (!Equals(Entity.TravelTypeId, value))
                    {
                        Entity.TravelTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelTypeId);
                }
            }
        }
        public int? TravelStatusId
        {
            get
            {
                return Entity == null ? default : Entity.TravelStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    // No derived text in this class reads TravelStatusId. It is separate from
                    // TravelBookingStatusDesc, which is stored as a field of its own.
                    if (!Equals(Entity.TravelStatusId, value))
                    {
                        Entity.TravelStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelStatusId);
                }
            }
        }      
        public string TravelFrom
        {
            get
            {
                return Entity != null ? Entity.TravelFrom : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The route texts are built by the private SetTravelFromToDesc during
                    // OnInitialised, so a new TravelFrom does not update TravelFromTo or
                    // TravelFromToDescription.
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
            get
            {
                return Entity != null ? Entity.TravelTo : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The same holds for TravelTo: the route texts keep the endpoints read at
                    // initialisation.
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
        /// These are the actual cost and currency. The formatted cost text is built from TravelCost
        /// and TravelCurrency, not from these two.
        /// </summary>
        public decimal? TravelActCost
        {
            get
            {
                return Entity == null ? default : Entity.TravelActCost;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, not scale. Assigning 5.00 over 5.0
                    // counts as unchanged, and the entity keeps 5.0.
                    if (!Equals(Entity.TravelActCost, value))
                    {
                        Entity.TravelActCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelActCost);
                }
            }
        }
        public string TravelActCurrency
        {
            get
            {
                return Entity != null ? Entity.TravelActCurrency : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Currency codes compare ordinal and case-sensitive, so "eur" over "EUR" is a
                    // change.
                    if (!Equals(Entity.TravelActCurrency, value))
                    {
                        Entity.TravelActCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelActCurrency);
                }
            }
        }       
        public string TravelCreatedBy
        {
            get
            {
                return Entity != null ? Entity.TravelCreatedBy : default;
            }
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
        public DateTime? TravelCreatedOn
        {
            get
            {
                return Entity == null ? default : Entity.TravelCreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // TravelTimeToAccept was computed from the creation and acceptance timestamps
                    // at initialisation. Setting either one here does not recompute it.
                    if (!Equals(Entity.TravelCreatedOn, value))
                    {
                        Entity.TravelCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCreatedOn);
                }
            }
        }
        public string TravelAcceptedBy
        {
            get
            {
                return Entity != null ? Entity.TravelAcceptedBy : default;
            }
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
        public DateTime? TravelAcceptedOn
        {
            get
            {
                return Entity == null ? default : Entity.TravelAcceptedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // As with TravelCreatedOn, a new acceptance time leaves TravelTimeToAccept
                    // unchanged until OnInitialised runs again.
                    if (!Equals(Entity.TravelAcceptedOn, value))
                    {
                        Entity.TravelAcceptedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelAcceptedOn);
                }
            }
        }
        public string TravelPersonInCharge
        {
            get
            {
                return Entity != null ? Entity.TravelPersonInCharge : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelPersonInCharge, value))
                    {
                        Entity.TravelPersonInCharge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelPersonInCharge);
                }
            }
        }
        public string TravelPNR
        {
            get
            {
                return Entity != null ? Entity.TravelPNR : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The booking reference is stored exactly as given. Its case and surrounding
                    // spaces both count when deciding whether it changed.
                    if (!Equals(Entity.TravelPNR, value))
                    {
                        Entity.TravelPNR = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelPNR);
                }
            }
        }
        /// <summary>
        /// Source of ActualCostFormatted together with TravelCurrency. Both must be set or the
        /// formatted text is empty.
        /// </summary>
        public decimal? TravelCost
        {
            get
            {
                return Entity == null ? default : Entity.TravelCost;
            }
            set
            {
                if (Entity != null)
                {
                    // ActualCostFormatted is not rebuilt by this setter. A changed cost keeps
                    // showing the old formatted text.
                    if (!Equals(Entity.TravelCost, value))
                    {
                        Entity.TravelCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCost);
                }
            }
        }
        public string TravelCurrency
        {
            get
            {
                return Entity != null ? Entity.TravelCurrency : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Like TravelCost, a new currency does not refresh ActualCostFormatted. A
                    // whitespace-only currency would still pass the non-empty test in
                    // OnInitialised.
                    if (!Equals(Entity.TravelCurrency, value))
                    {
                        Entity.TravelCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCurrency);
                }
            }
        }
        public string TravelBookingStatusDesc
        {
            get
            {
                return Entity != null ? Entity.TravelBookingStatusDesc : default;
            }
            set
            {
                if (Entity != null)
                {
                    // This description is stored independently of TravelStatusId, and nothing here
                    // derives one from the other.
                    if (!Equals(Entity.TravelBookingStatusDesc, value))
                    {
                        Entity.TravelBookingStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelBookingStatusDesc);
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// The row always starts from a fresh, empty entity. OnInitialised therefore runs against
        /// that empty entity: TravelTypeDescription and TravelTimeToAccept come out null, and
        /// ActualCostFormatted comes out empty. Any later fill of the entity needs these values
        /// recomputed to show real text.
        /// </summary>
        public CrewPlanningDashboardTravelCountDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new CrewPlanningDashboardTravelCountDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor, so it reads Entity as the base left
            // it. It must stay after the base call, because the derived properties read Entity
            // through the field properties.
            OnInitialised();
        }

        #endregion Constructors

        #region Private methods



        /// <summary>
        /// The travel cost with its currency, e.g. "EUR 1,234.50"; empty without both.
        /// </summary>
        public string ActualCostFormatted
        {
            // Backs onto _travelCostFormatted even though the property name differs.
            get { return _travelCostFormatted; }
            // This setter goes through the base Set helper, while the other derived text
            // properties assign their field and raise PropertyChanged on every call.
            set { Set(() => ActualCostFormatted, ref _travelCostFormatted, value); }
        }

        /// <summary>
        /// Builds every derived display string in one pass. The order does not matter between steps
        /// because each reads only entity fields.
        /// </summary>
        private void OnInitialised()
        {
            // The description comes from the TravelType attribute text, and null when no travel
            // type is set.
            TravelTypeDescription = TravelTypeId.HasValue ? EnumsHelper.GetDescription<TravelType>((TravelType)TravelTypeId.Value) : null;
            // The cost text needs both a value and a non-empty currency. A cost without a currency
            // shows nothing, not a bare number. The number uses the current culture's N2 format.
            // For example, currency "EUR" with cost 1234.5 gives "EUR 1,234.50" under an en-US
            // culture. A zero cost still prints as "EUR 0.00".
            ActualCostFormatted = (TravelCost.HasValue && !string.IsNullOrEmpty(TravelCurrency)) ?
                                    TravelCurrency + " " + string.Format("{0:N2}", TravelCost)
                                    : string.Empty;

            // Both timestamps are required. If either is missing, the text is null rather than a
            // zero duration.
            if (this.TravelCreatedOn.HasValue && this.TravelAcceptedOn.HasValue)
            {
                // Subtraction of two DateTime values ignores their Kind, so both are taken to be
                // in the same time basis.
                var timeToAccept = this.TravelAcceptedOn.Value - this.TravelCreatedOn.Value;
                // Seconds and smaller parts are dropped, and days are not padded. For example,
                // created 09:15 on day 1 and accepted 14:40 on day 3 gives 2 days 5 h 25 m, shown
                // as "2D 05H 25M". If acceptance precedes creation, each component is negative and
                // carries its own minus sign.
                TravelTimeToAccept = string.Format("{0}D {1:00}H {2:00}M", timeToAccept.Days, timeToAccept.Hours, timeToAccept.Minutes);
            }
            else
            {
                // Clears any text from an earlier run, so a row that loses a timestamp shows
                // nothing rather than a stale duration.
                TravelTimeToAccept = null;
            }
            // SetTravelFromToDesc leaves both route texts untouched when neither endpoint has a
            // value, so on a fresh row they stay null.
            SetTravelFromToDesc();
            // Runs last and leaves the status texts untouched for a null or unmatched CsaId.
            // Unlike the other steps, it also reads Entity without a null check.
            SetPlanningStatusShortCode();
        }
        /// <summary>
        /// Builds the short route text and the tooltip-style description. Blank or whitespace-only
        /// endpoints count as absent.
        /// </summary>
        private void SetTravelFromToDesc()
        {
            // Whitespace only decides presence. A present value is used untrimmed, so " LHR" keeps
            // its leading space in both texts.
            var travelFromHasValue = !string.IsNullOrWhiteSpace(TravelFrom);
            // When both endpoints are blank, none of the branches below runs, and both texts keep
            // whatever they held before, which is null on a fresh row.
            var travelToHasValue = !string.IsNullOrWhiteSpace(TravelTo);
            // Both ends present: for example, "LHR" and "SIN" give "LHR - SIN" and a two-line
            // description split by a newline.
            if (travelFromHasValue && travelToHasValue)
            {
                TravelFromTo = string.Format("{0} - {1}", TravelFrom, TravelTo);
                // The separator is a bare "\n", not Environment.NewLine. Spaces sit on both sides
                // of it, so the second line begins with a space, as in " To : SIN".
                TravelFromToDescription = string.Format("From : {0} \n To : {1}", TravelFrom, TravelTo);
            }
            else if (travelFromHasValue && !travelToHasValue)
            {
                // Only the origin is known: the short text is the origin alone, with no dash, and
                // the description omits the "To" line.
                TravelFromTo = TravelFrom;
                TravelFromToDescription = string.Format("From : {0}", TravelFrom);
            }
            else if (!travelFromHasValue && travelToHasValue)
            {
                // Only the destination is known: the short text is just the destination, and the
                // description carries only the "To" line.
                TravelFromTo = TravelTo;
                TravelFromToDescription = string.Format("To : {0}", TravelTo);
            }
        }



        /// <summary>
        /// Maps the raw CsaId key to a short code and a readable status. It reads Entity directly,
        /// not through the null-guarded property, so Entity is expected to be set. Being public, it
        /// can be called again after CsaId changes to refresh the two texts.
        /// </summary>
        public void SetPlanningStatusShortCode()
        {
            // With no status id, both texts are left as they were.
            if (Entity.CsaId != null)
            {
                // Keys are compared as strings with ordinal equality, so casing and surrounding
                // spaces must match the enum key exactly. The first matching branch wins, so if
                // two enums ever share a key, the earlier one takes precedence.
                if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.BtStarted))
                {
                    // For planning statuses, the enum description serves as the short code and the
                    // enum member name as the long text.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.BtStarted);
                    // ToString on an enum member returns its name, so the long text here is
                    // "BtStarted", not a display phrase.
                    PlanningStatusDescription = CrewPlanningStatus.BtStarted.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.BtFinished))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.BtFinished);
                    PlanningStatusDescription = CrewPlanningStatus.BtFinished.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.InProgress))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.InProgress);
                    // The same pattern holds for every planning status branch: the description
                    // from EnumsHelper becomes the short code, and the member name becomes the
                    // long text.
                    PlanningStatusDescription = CrewPlanningStatus.InProgress.ToString(); ;
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnLeave))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnLeave);
                    PlanningStatusDescription = CrewPlanningStatus.OnLeave.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Onboard))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Onboard);
                    PlanningStatusDescription = CrewPlanningStatus.Onboard.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Officesg))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Officesg);
                    PlanningStatusDescription = CrewPlanningStatus.Officesg.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Planned);
                    PlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TRClosed))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TRClosed);
                    PlanningStatusDescription = CrewPlanningStatus.TRClosed.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.TROpen))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.TROpen);
                    PlanningStatusDescription = CrewPlanningStatus.TROpen.ToString();
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.UnAssigned))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.UnAssigned);
                    PlanningStatusDescription = CrewPlanningStatus.UnAssigned.ToString();
                }
                else if (Entity.CsaId.Equals(EnumsHelper.GetKeyValue(CrewStatus.Active)))
                {
                    // The outer null check means CsaId is an instance here, so Equals is called on
                    // a real string. This branch reverses the planning-status pattern: the key
                    // itself becomes the short code, and the description becomes the long text.
                    PlanningStatusShortCode = EnumsHelper.GetKeyValue(CrewStatus.Active);
                    PlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.Active);
                }
                else if (Entity.CsaId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotEmbarked))
                {
                    // This branch comes after the CrewStatus.Active check, so a NotEmbarked key
                    // equal to the Active key would be shown as Active.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotEmbarked);
                    PlanningStatusDescription = CrewPlanningStatus.NotEmbarked.ToString();
                }
                else if (Entity.CsaId.Equals(EnumsHelper.GetKeyValue(OptimiserPublishDiscardStatus.Optimised)))
                {
                    // Fixed literals are used here instead of EnumsHelper. Changing the enum's
                    // description or name does not alter these texts.
                    PlanningStatusShortCode = "O";
                    PlanningStatusDescription = "Optimised";
                }
            }
        }
        #endregion PrivateMethods

        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                // The value is stored with no equality check and never touches Entity, so derived
                // texts never reach AddConditionalIsDirty.
                _planningStatusShortCode = value;
                // Raised on every assignment, including a repeat of the same value. This means
                // each call to SetPlanningStatusShortCode notifies bindings even when nothing
                // changed.
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        public string TravelTypeDescription
        {
            get { return _travelTypeDescription; }
            set
            {
                // Holds the text that OnInitialised computes from TravelTypeId. Assigning it
                // directly does not write back to the entity.
                _travelTypeDescription = value;
                RaisePropertyChanged(() => TravelTypeDescription);
            }
        }

        public string TravelFromTo
        {
            get { return _travelFromTo; }
            set
            {
                // The short route text is set only by SetTravelFromToDesc. Writing it here changes
                // the display alone, not TravelFrom or TravelTo.
                _travelFromTo = value;
                RaisePropertyChanged(() => TravelFromTo);
            }
        }

        public string TravelFromToDescription
        {
            get { return _travelFromToDescription; }
            set
            {
                // The text may contain a newline, so any control bound to it must allow multi-line
                // text to show both endpoints.
                _travelFromToDescription = value;
                RaisePropertyChanged(() => TravelFromToDescription);
            }
        }

        public string TravelTimeToAccept
        {
            get { return _travelTimeToAccept; }
            set
            {
                // Holds either the "D H M" text or null. It never holds an empty string, so a
                // binding can treat null as "not yet accepted or not yet created".
                _travelTimeToAccept = value;
                RaisePropertyChanged(() => TravelTimeToAccept);
            }
        }
    }
}
