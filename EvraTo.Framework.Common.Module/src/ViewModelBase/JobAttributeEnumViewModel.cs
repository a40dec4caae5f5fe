/*
 * Wraps a JobAttributeEnum in the shared entity wrapper without adding any properties of its own,
 * supplying only the usual set of constructor overloads.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class JobAttributeEnumViewModel : BaseEntityWrapper<JobAttributeEnum>
    {
        #region Constructor

        public JobAttributeEnumViewModel(JobAttributeEnum entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Passes false as the third base argument for a supplied value.
        /// </summary>
        public JobAttributeEnumViewModel(JobAttributeEnum entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public JobAttributeEnumViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Passes default(JobAttributeEnum) rather than a constructed instance, so the wrapper
        /// starts from the type's default value. Here the third base argument is true, and the
        /// shorter overload defaults isStartMarkingDirty to true.
        /// </summary>
        public JobAttributeEnumViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(default(JobAttributeEnum), context, true, isStartMarkingDirty, true)
        {
        }

        public JobAttributeEnumViewModel()
        {
        }

        #endregion
    }
}
