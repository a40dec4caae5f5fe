/*
 * Exposes one crew seniority assumption detail for binding, each property mapping the field of the
 * same name on the wrapped CrewSeniorityAssumDetail entity. Getters return null, or false for the
 * flag, when no entity is wrapped, and setters then do nothing, not even notify. Otherwise a
 * setter writes the value, calls AddConditionalIsDirty only when Equals reports a change, and
 * raises the change notification even when the value is unchanged. The class declares no
 * constructor, calculation or validation of its own.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewSeniorityAssumDetailViewModel : BaseEntityWrapper<CrewSeniorityAssumDetail>
    {
        #region Binding Properties
        /// <summary>
        /// String values are compared with Equals, which is ordinal and case-sensitive for strings,
        /// so changing only letter case still marks the entity dirty.
        /// </summary>
        public string HeaderId
        {
            get
            {
                return Entity?.HeaderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }
        public string RankId
        {
            get
            {
                return Entity?.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        public string SeniorityId
        {
            get
            {
                return Entity?.SeniorityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityId, value))
                    {
                        Entity.SeniorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityId);
                }
            }
        }
        public string VesselGroupId
        {
            get
            {
                return Entity?.VesselGroupId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselGroupId, value))
                    {
                        Entity.VesselGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselGroupId);
                }
            }
        }
        /// <summary>
        /// The ?? false makes a missing entity read as false; setting the flag then has no effect
        /// and raises no notification.
        /// </summary>
        public bool IsSeniorityDefault
        {
            get
            {
                return Entity?.IsSeniorityDefault ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSeniorityDefault, value))
                    {
                        Entity.IsSeniorityDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSeniorityDefault);
                }
            }
        }
        /// <summary>
        /// Compared with Equals on the boxed decimals, which compares numeric value, so replacing
        /// 1.0 with 1.00 is not a change and does not mark the entity dirty; null against a number
        /// is a change.
        /// </summary>
        public decimal? SeniorityCost
        {
            get
            {
                return Entity?.SeniorityCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityCost, value))
                    {
                        Entity.SeniorityCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityCost);
                }
            }
        }
        /// <summary>
        /// Same pattern as the other ids; without an entity the assigned value is dropped silently.
        /// </summary>
        public string SeniorityDetailId
        {
            get
            {
                return Entity?.SeniorityDetailId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityDetailId, value))
                    {
                        Entity.SeniorityDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityDetailId);
                }
            }
        }
        #endregion
    }
}
