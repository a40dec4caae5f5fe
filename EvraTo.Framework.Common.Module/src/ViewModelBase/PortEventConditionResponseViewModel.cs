/*
 * Wraps a PortEventConditionResponse entity so its nullable yes/no answers and one optional
 * activity date can be bound and edited. All eleven properties share one setter pattern: when
 * Entity is null the write is dropped silently, otherwise the value is copied into the entity,
 * AddConditionalIsDirty is called only if it differs from the stored one, and the change
 * notification is raised in both cases. The getters pass through Entity's values and return null
 * when there is no Entity, so a null answer cannot tell an unanswered flag apart from nothing
 * being wrapped.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortEventConditionResponseViewModel : BaseEntityWrapper<PortEventConditionResponse>
    {
        /// <summary>
        /// bool? keeps three states; object.Equals treats two nulls as equal, so clearing an answer
        /// that is already null leaves the dirty state untouched.
        /// </summary>
        public bool? FutureActivityAlreadyStarted
        {
            get => Entity?.FutureActivityAlreadyStarted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FutureActivityAlreadyStarted, value))
                    {
                        Entity.FutureActivityAlreadyStarted = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding that pushed an
                    // identical value still gets a notification to re-read.
                    RaisePropertyChanged(() => FutureActivityAlreadyStarted);
                }
            }
        }

        public bool? SeaPassageEospNotCompleted
        {
            get => Entity?.SeaPassageEospNotCompleted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeaPassageEospNotCompleted, value))
                    {
                        Entity.SeaPassageEospNotCompleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeaPassageEospNotCompleted);
                }
            }
        }

        public bool? IsEospRequired
        {
            get => Entity?.IsEospRequired;
            set
            {
                // The Entity check comes first, so a value set before an entity is attached is
                // lost and no notification is raised for it.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEospRequired, value))
                    {
                        Entity.IsEospRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEospRequired);
                }
            }
        }

        public bool? PortActivityWithoutFaop
        {
            get => Entity?.PortActivityWithoutFaop;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortActivityWithoutFaop, value))
                    {
                        Entity.PortActivityWithoutFaop = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortActivityWithoutFaop);
                }
            }
        }

        public bool? CreatePortActivity
        {
            get => Entity?.CreatePortActivity;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatePortActivity, value))
                    {
                        Entity.CreatePortActivity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatePortActivity);
                }
            }
        }

        public DateTime? ActivityDate
        {
            get => Entity?.ActivityDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so assigning the
                    // same instant with a different Kind counts as no change and the stored Kind
                    // is kept.
                    if (!object.Equals(Entity.ActivityDate, value))
                    {
                        Entity.ActivityDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityDate);
                }
            }
        }

        public bool? IncompleteAnchorageEvent
        {
            get => Entity?.IncompleteAnchorageEvent;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncompleteAnchorageEvent, value))
                    {
                        Entity.IncompleteAnchorageEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncompleteAnchorageEvent);
                }
            }
        }

        public bool? IncompleteRiverOnPassageEvent
        {
            get => Entity?.IncompleteRiverOnPassageEvent;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncompleteRiverOnPassageEvent, value))
                    {
                        Entity.IncompleteRiverOnPassageEvent = value;
                        // AddConditionalIsDirty runs after the entity already holds the new value.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncompleteRiverOnPassageEvent);
                }
            }
        }

        public bool? IncompleteCanalTransitEvent
        {
            get => Entity?.IncompleteCanalTransitEvent;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncompleteCanalTransitEvent, value))
                    {
                        Entity.IncompleteCanalTransitEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncompleteCanalTransitEvent);
                }
            }
        }

        public bool? IsIncompletePortNoon
        {
            get => Entity?.IsIncompletePortNoon;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsIncompletePortNoon, value))
                    {
                        Entity.IsIncompletePortNoon = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncompletePortNoon);
                }
            }
        }

        /// <summary>
        /// A change from false to null counts as a change and marks the wrapper dirty, since null
        /// and false are not equal under object.Equals.
        /// </summary>
        public bool? IncompleteShorePowerEvent
        {
            get => Entity?.IncompleteShorePowerEvent;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncompleteShorePowerEvent, value))
                    {
                        Entity.IncompleteShorePowerEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncompleteShorePowerEvent);
                }
            }
        }
    }
}
