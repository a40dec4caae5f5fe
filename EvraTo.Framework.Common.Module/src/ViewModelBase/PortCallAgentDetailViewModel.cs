/*
 * Wraps a PortCallAgentDetail entity for data binding, exposing its three agent id and status
 * pairs as string properties that read from and write straight through to the wrapped Entity. Each
 * setter compares the new value with the stored one and marks the wrapper dirty through
 * AddConditionalIsDirty only on a real change. It then raises a change notification. Constructors
 * either wrap a caller's entity or create a new one, and pass that choice and the dirty-marking
 * flag on to BaseEntityWrapper.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortCallAgentDetailViewModel : BaseEntityWrapper<PortCallAgentDetail>
    {
        #region Properties
        /// <summary>
        /// Agent1Id shows the pattern every property here follows: with no Entity the getter yields
        /// null and the setter does nothing at all, not even a notification.
        /// </summary>
        public string Agent1Id
        {
            get { return Entity == null ? default(string) : Entity.Agent1Id; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings compares by value and is case-sensitive, and it
                    // treats two nulls as equal, so setting "AB" over "ab" counts as a change
                    // while null over null does not.
                    if (!object.Equals(Entity.Agent1Id, value))
                    {
                        Entity.Agent1Id = value;
                        // Dirty-marking happens only inside this check, so reassigning the current
                        // value leaves the wrapper's dirty state untouched.
                        AddConditionalIsDirty();
                    }

                    // The notification sits outside the equality check, so bound views are told to
                    // refresh on every assignment made while an Entity exists, even one that
                    // changed nothing.
                    RaisePropertyChanged(() => Agent1Id);
                }
            }
        }
        public string Agent1Status
        {
            get { return Entity == null ? default(string) : Entity.Agent1Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Status, value))
                    {
                        Entity.Agent1Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Agent1Status);
                }
            }
        }
        public string Agent2Id
        {
            get { return Entity == null ? default(string) : Entity.Agent2Id; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Id, value))
                    {
                        Entity.Agent2Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Agent2Id);
                }
            }
        }
        public string Agent2Status
        {
            get { return Entity == null ? default(string) : Entity.Agent2Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Status, value))
                    {
                        Entity.Agent2Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Agent2Status);
                }
            }
        }
        public string Agent3Id
        {
            get { return Entity == null ? default(string) : Entity.Agent3Id; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Id, value))
                    {
                        Entity.Agent3Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Agent3Id);
                }
            }
        }
        public string Agent3Status
        {
            get { return Entity == null ? default(string) : Entity.Agent3Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Status, value))
                    {
                        Entity.Agent3Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Agent3Status);
                }
            }
        }
        #endregion Properties
        #region Constructors
        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public PortCallAgentDetailViewModel(PortCallAgentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes false as the third base argument because the entity comes from the caller; the
        /// constructors that build their own entity pass true.
        /// </summary>
        public PortCallAgentDetailViewModel(PortCallAgentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public PortCallAgentDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Creates an empty PortCallAgentDetail to wrap, so every agent id and status starts at
        /// whatever that entity holds when new.
        /// </summary>
        public PortCallAgentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortCallAgentDetail(), context, true, isStartMarkingDirty, true)
        {

        }
        /// <summary>
        /// Leaves all setup to the base class's parameterless constructor; the null checks in each
        /// accessor allow for a wrapper that has no Entity.
        /// </summary>
        public PortCallAgentDetailViewModel() { }
        #endregion Constructors
    }
}
