/*
 * Exposes the Event and By fields of an InsuranceClaimLogs entity as bindable properties and
 * supplies the constructors that hand the entity to BaseEntityWrapper. Setters store a differing
 * value and call AddConditionalIsDirty. They raise property-changed for every assignment made
 * while an entity exists.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one entry of an insurance claim log with its Date, Event and By fields. Each setter
    /// writes through to the entity.
    /// </summary>
    public partial class InsuranceClaimLogsViewModel : BaseEntityWrapper<InsuranceClaimLogs>
    {

        #region Properties

        /// <summary>
        /// Reads null when no entity is wrapped. A value assigned in that state is dropped with no
        /// notification.
        /// </summary>
        public string Event
        {
            get
            {
                return Entity?.Event;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value matched, so bindings refresh on every assignment.
                    RaisePropertyChanged(() => Event);
                }
            }
        }

        public string By
        {
            get
            {
                return Entity?.By;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.By, value))
                    {
                        Entity.By = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => By);
                }
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true for a supplied entity.
        /// </summary>
        public InsuranceClaimLogsViewModel(InsuranceClaimLogs entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public InsuranceClaimLogsViewModel(InsuranceClaimLogs entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true into the overload that builds a fresh
        /// InsuranceClaimLogs.
        /// </summary>
        public InsuranceClaimLogsViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates its own InsuranceClaimLogs. This is the only overload that passes true as the
        /// third base argument.
        /// </summary>
        public InsuranceClaimLogsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InsuranceClaimLogs(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runs no setup of its own. Whatever Entity holds afterwards comes only from the base
        /// parameterless constructor.
        /// </summary>
        public InsuranceClaimLogsViewModel() { }


        #endregion
    }
}
