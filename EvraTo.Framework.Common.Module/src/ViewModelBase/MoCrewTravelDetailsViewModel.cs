/*
 * Wraps a crew travel details entity for display and editing. Each entity property reads from and
 * writes to the wrapped entity, marks the wrapper dirty only when a value really changes, and
 * raises change notification. Both constructors end in OnInitialised, which fills the display-only
 * values: travel type text, formatted cost, time taken to accept, the from/to route text and the
 * planning status code and description. The entity setters shown here do not recompute those
 * display values, so a later change to, say, TravelCost leaves ActualCostFormatted as it was until
 * the helper methods run again.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MoCrewTravelDetailsViewModel : BaseEntityWrapper<MoCrewTravelDetails>
    {
        /// <summary>
        /// Backing fields for the display-only values. OnInitialised and its helpers fill them;
        /// they are never written to the entity.
        /// </summary>
        private string _actualCostFormatted;
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        private string _travelTypeDescription;
        private string _travelFromTo;
        private string _travelFromToDescription;
        private string _travelCostFormatted;
        private string _travelTimeToAccept;

        #region Entity Properties

        /// <summary>
        /// Every entity property follows this pattern. The getter yields null when there is no
        /// Entity. The setter drops the value silently when Entity is null and raises no
        /// notification. The static Equals compares by value, so an equal value skips the write and
        /// AddConditionalIsDirty, but RaisePropertyChanged still fires.
        /// </summary>
        public string CrewPcn { get { return Entity?.CrewPcn; } set { if (Entity != null) { if (!Equals(Entity.CrewPcn, value)) { Entity.CrewPcn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewPcn); } } }

        public string CrewForeName { get { return Entity?.CrewForeName; } set { if (Entity != null) { if (!Equals(Entity.CrewForeName, value)) { Entity.CrewForeName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewForeName); } } }

        public string CrewSurname { get { return Entity?.CrewSurname; } set { if (Entity != null) { if (!Equals(Entity.CrewSurname, value)) { Entity.CrewSurname = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewSurname); } } }

        public string CrewId { get { return Entity?.CrewId; } set { if (Entity != null) { if (!Equals(Entity.CrewId, value)) { Entity.CrewId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewId); } } }

        public string Nationality { get { return Entity?.Nationality; } set { if (Entity != null) { if (!Equals(Entity.Nationality, value)) { Entity.Nationality = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Nationality); } } }

        public string NationalityId { get { return Entity?.NationalityId; } set { if (Entity != null) { if (!Equals(Entity.NationalityId, value)) { Entity.NationalityId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => NationalityId); } } }

        public string CrewRankShortCode { get { return Entity?.CrewRankShortCode; } set { if (Entity != null) { if (!Equals(Entity.CrewRankShortCode, value)) { Entity.CrewRankShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewRankShortCode); } } }

        public string CrewRankDesc { get { return Entity?.CrewRankDesc; } set { if (Entity != null) { if (!Equals(Entity.CrewRankDesc, value)) { Entity.CrewRankDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewRankDesc); } } }

        public string PlanningStatusId { get { return Entity?.PlanningStatusId; } set { if (Entity != null) { if (!Equals(Entity.PlanningStatusId, value)) { Entity.PlanningStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PlanningStatusId); } } }

        public string LineupId { get { return Entity?.LineupId; } set { if (Entity != null) { if (!Equals(Entity.LineupId, value)) { Entity.LineupId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LineupId); } } }

        public string LineupDesc { get { return Entity?.LineupDesc; } set { if (Entity != null) { if (!Equals(Entity.LineupDesc, value)) { Entity.LineupDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LineupDesc); } } }

        public string VesselId { get { return Entity?.VesselId; } set { if (Entity != null) { if (!Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } } }

        public string VesselName { get { return Entity?.VesselName; } set { if (Entity != null) { if (!Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }

        /// <summary>
        /// For nullable dates the static Equals treats two nulls as equal, so clearing an already
        /// empty date does not mark the wrapper dirty.
        /// </summary>
        public DateTime? TravelAcceptedOn { get { return Entity?.TravelAcceptedOn; } set { if (Entity != null) { if (!Equals(Entity.TravelAcceptedOn, value)) { Entity.TravelAcceptedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelAcceptedOn); } } }

        public string TravelAcceptedBy { get { return Entity?.TravelAcceptedBy; } set { if (Entity != null) { if (!Equals(Entity.TravelAcceptedBy, value)) { Entity.TravelAcceptedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelAcceptedBy); } } }

        public string TravelId { get { return Entity?.TravelId; } set { if (Entity != null) { if (!Equals(Entity.TravelId, value)) { Entity.TravelId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelId); } } }

        public string TravelStatus { get { return Entity?.TravelStatus; } set { if (Entity != null) { if (!Equals(Entity.TravelStatus, value)) { Entity.TravelStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelStatus); } } }

        /// <summary>
        /// A nullable int is boxed for Equals, and two boxed ints with the same value compare
        /// equal, so setting the same status again is not a change.
        /// </summary>
        public int? TravelStatusId { get { return Entity?.TravelStatusId; } set { if (Entity != null) { if (!Equals(Entity.TravelStatusId, value)) { Entity.TravelStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelStatusId); } } }

        public string TravelFrom { get { return Entity?.TravelFrom; } set { if (Entity != null) { if (!Equals(Entity.TravelFrom, value)) { Entity.TravelFrom = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelFrom); } } }

        public string TravelTo { get { return Entity?.TravelTo; } set { if (Entity != null) { if (!Equals(Entity.TravelTo, value)) { Entity.TravelTo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelTo); } } }

        /// <summary>
        /// Changing the cost here does not refresh ActualCostFormatted, which is built only in
        /// OnInitialised.
        /// </summary>
        public decimal? TravelCost { get { return Entity?.TravelCost; } set { if (Entity != null) { if (!Equals(Entity.TravelCost, value)) { Entity.TravelCost = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelCost); } } }

        public string TravelPic { get { return Entity?.TravelPic; } set { if (Entity != null) { if (!Equals(Entity.TravelPic, value)) { Entity.TravelPic = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelPic); } } }

        public DateTime? TravelUpdatedOn { get { return Entity?.TravelUpdatedOn; } set { if (Entity != null) { if (!Equals(Entity.TravelUpdatedOn, value)) { Entity.TravelUpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelUpdatedOn); } } }

        public string TravelCreatedBy { get { return Entity?.TravelCreatedBy; } set { if (Entity != null) { if (!Equals(Entity.TravelCreatedBy, value)) { Entity.TravelCreatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelCreatedBy); } } }

        public DateTime? TravelCreatedOn { get { return Entity?.TravelCreatedOn; } set { if (Entity != null) { if (!Equals(Entity.TravelCreatedOn, value)) { Entity.TravelCreatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelCreatedOn); } } }

        public string PnrDetails { get { return Entity?.PnrDetails; } set { if (Entity != null) { if (!Equals(Entity.PnrDetails, value)) { Entity.PnrDetails = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PnrDetails); } } }

        public string LineupCreatedBy { get { return Entity?.LineupCreatedBy; } set { if (Entity != null) { if (!Equals(Entity.LineupCreatedBy, value)) { Entity.LineupCreatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LineupCreatedBy); } } }

        public string CMPCellDesc { get { return Entity?.CMPCellDesc; } set { if (Entity != null) { if (!Equals(Entity.CMPCellDesc, value)) { Entity.CMPCellDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CMPCellDesc); } } }

        /// <summary>
        /// Used with TravelCost to build ActualCostFormatted; an empty currency suppresses the
        /// formatted cost entirely.
        /// </summary>
        public string TravelCurrency { get { return Entity?.TravelCurrency; } set { if (Entity != null) { if (!Equals(Entity.TravelCurrency, value)) { Entity.TravelCurrency = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelCurrency); } } }

        public string PortDesc { get { return Entity?.PortDesc; } set { if (Entity != null) { if (!Equals(Entity.PortDesc, value)) { Entity.PortDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PortDesc); } } }

        public DateTime? ArrivalDate { get { return Entity?.ArrivalDate; } set { if (Entity != null) { if (!Equals(Entity.ArrivalDate, value)) { Entity.ArrivalDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ArrivalDate); } } }

        public DateTime? DepartureDate { get { return Entity?.DepartureDate; } set { if (Entity != null) { if (!Equals(Entity.DepartureDate, value)) { Entity.DepartureDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DepartureDate); } } }

        public DateTime? DateOfJoining { get { return Entity?.DateOfJoining; } set { if (Entity != null) { if (!Equals(Entity.DateOfJoining, value)) { Entity.DateOfJoining = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DateOfJoining); } } }

        public DateTime? EndOfContract { get { return Entity?.EndOfContract; } set { if (Entity != null) { if (!Equals(Entity.EndOfContract, value)) { Entity.EndOfContract = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EndOfContract); } } }

        /// <summary>
        /// Read in OnInitialised and cast to TravelType, so only the value present at construction
        /// sets TravelTypeDescription.
        /// </summary>
        public int? TravelTypeId { get { return Entity?.TravelTypeId; } set { if (Entity != null) { if (!Equals(Entity.TravelTypeId, value)) { Entity.TravelTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TravelTypeId); } } }
        #endregion

        /// <summary>
        /// Starts from a newly created entity, so the display values reflect whatever that entity
        /// holds on creation. With no cost, dates or route set, the formatted cost is empty and the
        /// time to accept is null.
        /// </summary>
        public MoCrewTravelDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MoCrewTravelDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, so the display values come from its current data.
        /// SetPlanningStatusShortCode reads Entity.PlanningStatusId with no null check, so this
        /// path relies on Entity being set by the base constructor.
        /// </summary>
        public MoCrewTravelDetailsViewModel(MoCrewTravelDetails entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The stored integer is cast straight to TravelType before its description is looked
            // up; a null id gives a null description rather than an empty one.
            TravelTypeDescription = TravelTypeId != null ? EnumsHelper.GetDescription((TravelType)TravelTypeId.Value) : null;
            // Both cost and currency are required, otherwise the result is an empty string, not
            // null. N2 uses the current culture. For example, 1234.5 with "USD" gives "USD
            // 1,234.50" where the group separator is a comma.
            ActualCostFormatted = (TravelCost.HasValue && !String.IsNullOrEmpty(TravelCurrency)) ? TravelCurrency + " " + string.Format("{0:N2}", TravelCost) : string.Empty;

            // Time to accept is shown only when both the creation and the acceptance timestamps
            // exist.
            if (TravelCreatedOn != null && TravelAcceptedOn != null)
            {
                // Subtracting the two dates gives the elapsed TimeSpan. If the acceptance precedes
                // the creation, the span is negative and every component in the text carries a
                // minus sign.
                TimeSpan timetoAccept = TravelAcceptedOn.Value - TravelCreatedOn.Value;
                // Days are unpadded, while hours and minutes are padded to two digits; seconds are
                // dropped. For example, creation at 08:15 and acceptance two days later at 10:45
                // gives "2D 02H 30M". A 50 hour gap gives "2D 02H 00M", because Days counts whole
                // days and Hours holds the remainder.
                TravelTimeToAccept = string.Format("{0}D {1:00}H {2:00}M", timetoAccept.Days, timetoAccept.Hours, timetoAccept.Minutes);
            }
            else
            {
                // Setting null explicitly still raises a change notification, so bound views clear
                // any previous text.
                TravelTimeToAccept = null;
            }

            // The route text and the planning status are independent of the values computed above,
            // so these two calls can run in either order.
            SetTravelFromToDesc();
            SetPlanningStatusShortCode();
        }

        #region Private Methods
        /// <summary>
        /// Builds a short route label and a longer two-line description from TravelFrom and
        /// TravelTo. Whitespace-only values count as missing. When both are missing, no branch runs
        /// and both properties keep their earlier values, which are null on the first call.
        /// </summary>
        private void SetTravelFromToDesc()
        {
            bool travelFromExists = !string.IsNullOrWhiteSpace(TravelFrom);
            bool travelToExists = !string.IsNullOrWhiteSpace(TravelTo);

            if (travelFromExists && travelToExists)
            {
                // For example, "Manila" and "Rotterdam" give "Manila - Rotterdam" here. The
                // description becomes "From : Manila", a line break, then " To : Rotterdam" with a
                // leading space.
                TravelFromTo = string.Format("{0} - {1}", TravelFrom, TravelTo);
                TravelFromToDescription = string.Format("From : {0} \n To : {1}", TravelFrom, TravelTo);
            }
            else if (travelFromExists && !travelToExists)
            {
                // Only the origin is known, so the label is the origin alone and the description
                // has just the "From" part.
                TravelFromTo = TravelFrom;
                TravelFromToDescription = string.Format("From : {0}", TravelFrom);
            }
            else if (!travelFromExists && travelToExists)
            {
                // Only the destination is known, so the label is the destination alone and the
                // description has just the "To" part.
                TravelFromTo = TravelTo;
                TravelFromToDescription = string.Format("To : {0}", TravelTo);
            }
        }

        /// <summary>
        /// Maps the entity's planning status id to a short code and a description by comparing it
        /// with each known key in turn. The first match wins, so a key shared by two enums resolves
        /// to the earlier branch. An id that matches nothing leaves both properties unchanged. The
        /// method is public, so callers can run it again after PlanningStatusId changes.
        /// </summary>
        public void SetPlanningStatusShortCode()
        {
            // A null id skips the whole chain, which also keeps the Equals calls below from
            // running on null.
            if (Entity.PlanningStatusId != null)
            {
                if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.CheckedSigned))
                {
                    // For these branches the short code comes from the enum description, and the
                    // description is the enum member name. For example, CheckedSigned yields
                    // "CheckedSigned" as PlanningStatusDescription.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.CheckedSigned);
                    PlanningStatusDescription = CrewPlanningStatus.CheckedSigned.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Embarkation))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Embarkation);
                    PlanningStatusDescription = CrewPlanningStatus.Embarkation.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Disembarkation))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Disembarkation);
                    PlanningStatusDescription = CrewPlanningStatus.Disembarkation.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ShoreLeave))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ShoreLeave);
                    PlanningStatusDescription = CrewPlanningStatus.ShoreLeave.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SignOff))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SignOff);
                    PlanningStatusDescription = CrewPlanningStatus.SignOff.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SignOn))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SignOn);
                    PlanningStatusDescription = CrewPlanningStatus.SignOn.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ChangeOfRellief))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ChangeOfRellief);
                    PlanningStatusDescription = CrewPlanningStatus.ChangeOfRellief.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnLeave))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnLeave);
                    PlanningStatusDescription = CrewPlanningStatus.OnLeave.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Standby))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Standby);
                    PlanningStatusDescription = CrewPlanningStatus.Standby.ToString();
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Training))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Training);
                    PlanningStatusDescription = CrewPlanningStatus.Training.ToString();
                }
                else if (Entity.PlanningStatusId.Equals(EnumsHelper.GetKeyValue(CrewStatus.Embarked)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetKeyValue(CrewStatus.Embarked);
                    PlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.Embarked);
                }
                else if (Entity.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Wait))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Wait);
                    PlanningStatusDescription = CrewPlanningStatus.Wait.ToString();
                }
                else if (Entity.PlanningStatusId.Equals(EnumsHelper.GetKeyValue(OptimiserPublishDiscardStatus.Optimized)))
                {
                    // Literal code and text, so changing the Optimized enum's description does not
                    // change what is shown here.
                    PlanningStatusShortCode = "O";
                    PlanningStatusDescription = "Optimised";
                }
            }
        }
        #endregion

        /// <summary>
        /// The display-only properties below store a plain field and always raise a notification.
        /// Because they never call AddConditionalIsDirty or touch the entity, they have no effect
        /// on dirty tracking or on saved data.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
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

        /// <summary>
        /// Filled from TravelTypeId through TravelType's description; it is null when no travel
        /// type is set.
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

        /// <summary>
        /// Short route label such as "A - B", or just one end when only one is known.
        /// </summary>
        public string TravelFromTo
        {
            get { return _travelFromTo; }
            set
            {
                _travelFromTo = value;
                RaisePropertyChanged(() => TravelFromTo);
            }
        }

        /// <summary>
        /// Multi-line route text; it contains a newline when both ends are known.
        /// </summary>
        public string TravelFromToDescription
        {
            get { return _travelFromToDescription; }
            set
            {
                _travelFromToDescription = value;
                RaisePropertyChanged(() => TravelFromToDescription);
            }
        }

        /// <summary>
        /// Elapsed time from travel creation to acceptance, in the "nD HHH MMM" form, or null when
        /// either timestamp is missing.
        /// </summary>
        public string TravelTimeToAccept
        {
            get { return _travelTimeToAccept; }
            set
            {
                _travelTimeToAccept = value;
                RaisePropertyChanged(() => TravelTimeToAccept);
            }
        }

        /// <summary>
        /// Currency plus the cost formatted to two decimals, or an empty string when either part is
        /// missing.
        /// </summary>
        public string ActualCostFormatted
        {
            get { return _actualCostFormatted; }
            set
            {
                _actualCostFormatted = value;
                RaisePropertyChanged(() => ActualCostFormatted);
            }
        }
    }
}
