/*
 * Wraps an InvoiceComparatorStatus without exposing any of its members, offering only constructors
 * that either take an existing value or use the type's default. The short overloads default
 * isStartMarkingDirty to true.
 */
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceComparatorStatusViewModel : BaseEntityWrapper<InvoiceComparatorStatus>
    {
        #region Constructors

        public InvoiceComparatorStatusViewModel(InvoiceComparatorStatus entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public InvoiceComparatorStatusViewModel(InvoiceComparatorStatus entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InvoiceComparatorStatusViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Supplies default(InvoiceComparatorStatus) instead of a newly built value, together with
        /// true as the third base argument.
        /// </summary>
        public InvoiceComparatorStatusViewModel(INavigationContext context, bool isStartMarkingDirty) : base(default(InvoiceComparatorStatus), context, true, isStartMarkingDirty, true)
        {
        }

        public InvoiceComparatorStatusViewModel() { }


        #endregion
    }
}
