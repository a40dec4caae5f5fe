/*
 * Wraps an InvoiceComparatorDynamicColumn without exposing any of its members, offering only the
 * four chained constructors and a parameterless one; the two short overloads default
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
    public class InvoiceComparatorDynamicColumnViewModel : BaseEntityWrapper<InvoiceComparatorDynamicColumn>
    {
        #region Constructors

        public InvoiceComparatorDynamicColumnViewModel(InvoiceComparatorDynamicColumn entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public InvoiceComparatorDynamicColumnViewModel(InvoiceComparatorDynamicColumn entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InvoiceComparatorDynamicColumnViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Passes default(InvoiceComparatorDynamicColumn) rather than a newly built value, so the
        /// wrapped entity is that type's default, which is null if it is a reference type.
        /// </summary>
        public InvoiceComparatorDynamicColumnViewModel(INavigationContext context, bool isStartMarkingDirty) : base(default(InvoiceComparatorDynamicColumn), context, true, isStartMarkingDirty, true)
        {
        }

        public InvoiceComparatorDynamicColumnViewModel() { }


        #endregion
    }
}
