using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.CodeDom.Compiler;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper to encapsulate the CrewMonthHistory Detail.
    /// </summary>
    public class CrewMonthHistoryViewModel : BaseEntityWrapper<CrewMonthHistory>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewMonthHistoryViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public CrewMonthHistoryViewModel(CrewMonthHistory entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewMonthHistoryViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewMonthHistoryViewModel(CrewMonthHistory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewMonthHistoryViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public CrewMonthHistoryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewMonthHistoryViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewMonthHistoryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewMonthHistory(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewMonthHistoryViewModel"/> class.
        /// </summary>
        public CrewMonthHistoryViewModel()
        {
        }

        #endregion


    }
}
