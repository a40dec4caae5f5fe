/*
 * Wraps a finance search-request entity for binding, exposing its IsFetchConsumed flag as a
 * property that marks the wrapper dirty on real changes and raises change notifications.
 * Constructors either wrap a supplied entity or create a new one, forwarding flags to the base
 * wrapper; only the supplied-entity path calls AddValidationRules.
 */
using System;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class SeafarerRecoveriesSearchRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.SeafarerRecoveriesSearchRequest>
    {
       public bool IsFetchConsumed
        {
            get
            {
                // With no wrapped entity the flag reads as false instead of throwing.
                return Entity?.IsFetchConsumed ?? false;
            }
            set
            {
                // Setting while no entity is wrapped is silently ignored, with no notification.
                if (Entity != null)
                {
                    // Dirty marking happens only on an actual change, yet the notification below
                    // is raised even when the value is unchanged.
                    if (!Object.Equals(Entity.IsFetchConsumed, value))
                    {
                        Entity.IsFetchConsumed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFetchConsumed);
                }
            }
        }

        #region [ Constructor ]

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public SeafarerRecoveriesSearchRequestViewModel(EvraTo.Framework.Common.Model.Finance.SeafarerRecoveriesSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
            { }

        public SeafarerRecoveriesSearchRequestViewModel(EvraTo.Framework.Common.Model.Finance.SeafarerRecoveriesSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        public SeafarerRecoveriesSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
            {  }

        /// <summary>
        /// Creates a fresh entity and passes true as the third base argument, where the
        /// supplied-entity constructor passes false.
        /// </summary>
        public SeafarerRecoveriesSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Finance.SeafarerRecoveriesSearchRequest(), context, true, isStartMarkingDirty, true)
        { }

        public SeafarerRecoveriesSearchRequestViewModel()
            : base()
        { }

        #endregion
        #region [ Validation ]

        #endregion
    }
}
