/*
 * Defines only constructors for a LuboilAndFreshWaterType wrapper and no properties of its own.
 * Entity-taking overloads pass false as the base's third argument, while context-only ones create
 * a new LuboilAndFreshWaterType and pass true. The two-argument forms default isStartMarkingDirty
 * to true.
 */
#nullable disable
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LuboilAndFreshWaterTypeViewModel : BaseEntityWrapper<LuboilAndFreshWaterType>
    {

        #region Properties
        #endregion

        #region Constructors
        public LuboilAndFreshWaterTypeViewModel(LuboilAndFreshWaterType entity, INavigationContext context) : this(entity, context, true) { }
        public LuboilAndFreshWaterTypeViewModel(LuboilAndFreshWaterType entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty) { }

        public LuboilAndFreshWaterTypeViewModel(INavigationContext context) : this(context, true) { }
        public LuboilAndFreshWaterTypeViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LuboilAndFreshWaterType(), context, true, isStartMarkingDirty) { }

        /// <summary>
        /// Supplies no entity to the base class.
        /// </summary>
        public LuboilAndFreshWaterTypeViewModel()
        {

        }
        #endregion

    }
}
