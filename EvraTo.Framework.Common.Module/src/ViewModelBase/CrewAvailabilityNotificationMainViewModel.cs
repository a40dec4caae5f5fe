/*
 * Wraps a CrewAvailabilityNotificationMain entity so its fields can be bound and edited. Each
 * property reads through to the entity. On set, each property writes the value, calls
 * AddConditionalIsDirty only when the value actually differs, and raises a change notification.
 * FromDate and PreferredOnBoardDate are first cut to a bare date before that comparison.
 * CreateValidations registers the two date rules, and ExecuteSave hands the entity to the crewing
 * data service, reporting success by returning the wrapper's Entity. While Entity is null, getters
 * return null or a default and setters do nothing.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TM = EvraTo.DataServices.Shared.Contracts;

using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewAvailabilityNotificationMainViewModel : BaseEntityWrapper<CrewAvailabilityNotificationMain>
    {
        public bool? CanIsEstimated
        {
            get
            {
                return Entity?.CanIsEstimated;
            }
            set
            {
                // Every setter here follows this pattern. With no entity, the assignment is
                // dropped and no notification fires. With an entity, the notification fires even
                // when the value is unchanged, but AddConditionalIsDirty runs only on a real
                // change.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanIsEstimated, value))
                    {
                        Entity.CanIsEstimated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanIsEstimated);
                }
            }
        }
        public int? ContractLength
        {
            get
            {
                return Entity?.ContractLength;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }
        public string ContractLengthUnit
        {
            get
            {
                return Entity?.ContractLengthUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        public string CrewAvailabilityNotificationId
        {
            get
            {
                return Entity?.CrewAvailabilityNotificationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewAvailabilityNotificationId, value))
                    {
                        Entity.CrewAvailabilityNotificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewAvailabilityNotificationId);
                }
            }
        }
        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        public DateTime? FromDate
        {
            get
            {
                return Entity?.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Normalisation runs before the equality test. So if the stored value is
                    // midnight and the same day is set again at 09:00, the two compare equal and
                    // AddConditionalIsDirty is skipped, though the notification still fires.
                    OnFromDateChanging(ref value);
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public bool IsAvailable
        {
            get
            {
                // The entity's flag is not nullable, so a missing entity reads as false rather
                // than null.
                return Entity?.IsAvailable ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAvailable, value))
                    {
                        Entity.IsAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAvailable);
                }
            }
        }
        public DateTime? PreferredOnBoardDate
        {
            get
            {
                return Entity?.PreferredOnBoardDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPreferredOnBoardDateChanging(ref value);
                    if (!object.Equals(Entity.PreferredOnBoardDate, value))
                    {
                        Entity.PreferredOnBoardDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreferredOnBoardDate);
                }
            }
        }
        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        public DateTime UpdatedOn
        {
            get
            {
                // With no entity this reads as default(DateTime), midnight of year 1, rather than
                // null.
                return Entity?.UpdatedOn ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Wraps an entity supplied by the caller. It differs from the other constructor in two
        /// ways: it passes false as the base's third argument, and it does not call OnInitialised.
        /// </summary>
        public CrewAvailabilityNotificationMainViewModel(CrewAvailabilityNotificationMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Starts from a freshly constructed entity, passes true as the base's third argument, then
        /// calls OnInitialised, which only this constructor does.
        /// </summary>
        public CrewAvailabilityNotificationMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewAvailabilityNotificationMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Drops the time of day and tags the result Unspecified, so a value at 14:30 is stored as
        /// midnight of the same calendar day. No time-zone conversion happens, so the day kept is
        /// the one in the value's own kind. A null value passes through unchanged.
        /// </summary>
        void OnFromDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }
        /// <summary>
        /// Same normalisation as OnFromDateChanging, applied to the preferred on-board date.
        /// </summary>
        void OnPreferredOnBoardDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// This is an overload, not an override of object.Equals. Two wrappers match when their
        /// notification ids are equal, including when both ids are null, whatever their other
        /// fields hold. vm must not be null, because its property is read directly.
        /// </summary>
        public bool Equals(CrewAvailabilityNotificationMainViewModel vm)
        {
            return object.Equals(vm.CrewAvailabilityNotificationId, this.CrewAvailabilityNotificationId);
        }

        /// <summary>
        /// The rules exist only once this has been called. Each delegate returns an empty string
        /// when the value passes and a message otherwise.
        /// </summary>
        public void CreateValidations()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                string error = string.Empty;

                // A missing FromDate is an error. Otherwise it is compared by day only against
                // DateTime.Now.Date on the local clock, so today passes and yesterday fails.
                if (!FromDate.HasValue)
                {
                    error = "From date cannot be blank";
                }
                else if (FromDate.Value.Date < DateTime.Now.Date)
                {
                    error = "From date cannot be less than today's date.";
                }
                return error;
            });
            AddPropertyValidation(() => PreferredOnBoardDate, () =>
            {
                string error = string.Empty;

                // PreferredOnBoardDate is optional: the check runs only when both dates are set. A
                // preferred date on the same day as FromDate passes; only an earlier day fails.
                // This rule reads FromDate but is registered against PreferredOnBoardDate alone.
                if (PreferredOnBoardDate.HasValue && FromDate.HasValue)
                {
                    if (PreferredOnBoardDate.Value.Date < FromDate.Value.Date)
                    {
                        error = "Preferred onboard date cannot be less than from date.";
                    }
                }
                return error;
            });
        }

        /// <summary>
        /// Returns null both for a null entity and when SaveCrewAvailability reports false, so
        /// callers cannot tell those cases apart. On success the response carries this wrapper's
        /// Entity, not the argument passed in. The token is passed straight to the service call,
        /// and exceptions from that call are not caught here.
        /// </summary>
        protected override async Task<UpdateResponse<CrewAvailabilityNotificationMain>> ExecuteSave(CrewAvailabilityNotificationMain crewAvailabilityNotificationMain, CancellationToken token)
        {
            if (null != crewAvailabilityNotificationMain)
            {
                var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewAvailability(crewAvailabilityNotificationMain, token);

                if (result)
                {
                    return new UpdateResponse<CrewAvailabilityNotificationMain> { Result = Entity };
                }
            }
            return null;
        }
    }
}
