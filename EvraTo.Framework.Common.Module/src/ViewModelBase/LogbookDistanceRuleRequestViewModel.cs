/*
 * Wraps a LogbookDistanceRuleRequest entity so a view can bind to four of its fields. Each getter
 * reads through to the wrapped Entity and returns null when there is none. Each setter writes back
 * only when the new value differs, then calls AddConditionalIsDirty and raises a change
 * notification.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class LogbookDistanceRuleRequestViewModel : BaseEntityWrapper<LogbookDistanceRuleRequest>
    {
        #region Properties
        public string EntId
        {
            get { return Entity != null ? Entity.EntId : null; }
            set
            {
                // With no wrapped entity the setter does nothing: the value is dropped and no
                // notification is raised.
                if (Entity != null)
                {
                    if (!Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment, while only a real change marks the wrapper dirty.
                    RaisePropertyChanged(() => EntId);
                }
            }
        }
        public string RuleId
        {
            get { return Entity != null ? Entity.RuleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RuleId, value))
                    {
                        Entity.RuleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RuleId);
                }
            }
        }
        public string VgtId
        {
            get { return Entity != null ? Entity.VgtId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VgtId, value))
                    {
                        Entity.VgtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VgtId);
                }
            }
        }
        public decimal? DistanceFromNearestLand
        {
            // Null here means either no entity or no stored distance; callers cannot tell the two
            // apart.
            get { return Entity != null ? Entity.DistanceFromNearestLand : null; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so assigning 5.00 over a stored 5.0 counts
                    // as no change and leaves the entity's value and dirty state untouched.
                    if (!Equals(Entity.DistanceFromNearestLand, value))
                    {
                        Entity.DistanceFromNearestLand = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DistanceFromNearestLand);
                }
            }
        }
        #endregion
    }
}
