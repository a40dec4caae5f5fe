/*
 * Wraps a SaveHoursDetail entity for the view layer. The constructors either adopt an existing
 * entity or create a new empty one, and pass that choice plus a dirty-tracking flag to
 * BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SaveHoursDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.WorkAndRest.SaveHoursDetail>
    {
        #region Constructor Block.
        /// <summary>
        /// Callers that omit isStartMarkingDirty get the same behaviour as passing true.
        /// </summary>
        public SaveHoursDetailViewModel(EvraTo.Contracts.Custom.WorkAndRest.SaveHoursDetail entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true) {
        }
        
        public SaveHoursDetailViewModel(EvraTo.Contracts.Custom.WorkAndRest.SaveHoursDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public SaveHoursDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : this(context, true) {
        }

        /// <summary>
        /// Creates a fresh entity here and passes true as the third base argument; the
        /// entity-taking overload passes false instead.
        /// </summary>
        public SaveHoursDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.WorkAndRest.SaveHoursDetail(), context, true, isStartMarkingDirty, true) {
        }

        public SaveHoursDetailViewModel()
        {
        }
        #endregion
    }
}
