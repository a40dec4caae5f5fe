/*
 * Wraps a TresIntegrationResponse so that its single message field can be shown through a bindable
 * property. The getter returns null when no entity is wrapped. The setter is ignored in that case,
 * writes and calls AddConditionalIsDirty only when the message differs by object.Equals, and then
 * always raises a change notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting.TRES;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TresIntegrationResponseViewModel : BaseEntityWrapper<TresIntegrationResponse>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the SuccessOrErrorMessage.
        /// </summary>
        public string SuccessOrErrorMessage
        {
            get
            {
                return Entity == null ? null : Entity.SuccessOrErrorMessage;
            }
            set
            {
                if (Entity != null)
                {
                    // Re-assigning an identical message is not an edit, but null and "" count as
                    // different messages.
                    if (!object.Equals(Entity.SuccessOrErrorMessage, value))
                    {
                        Entity.SuccessOrErrorMessage = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the message did not change.
                    RaisePropertyChanged(() => SuccessOrErrorMessage);
                }
            }
        }
        #endregion  Properties

        #region Constructors

        public TresIntegrationResponseViewModel(TresIntegrationResponse entity, INavigationContext context) : this(entity, context, true) { }

        public TresIntegrationResponseViewModel(TresIntegrationResponse entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public TresIntegrationResponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates an empty TresIntegrationResponse and passes true as the third base argument,
        /// unlike the entity overload, which passes false.
        /// </summary>
        public TresIntegrationResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new TresIntegrationResponse(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TresIntegrationResponseViewModel"/> class.
        /// </summary>
        public TresIntegrationResponseViewModel()
        {
            ;
        }

        #endregion Constructors
    }
}
