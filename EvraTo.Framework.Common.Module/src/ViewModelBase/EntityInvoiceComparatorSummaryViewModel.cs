/*
 * Wraps one EntityInvoiceComparatorSummary for binding, using the same write-through pattern as
 * the detail wrapper. Setters ignore writes while no entity is attached, mark the wrapper dirty
 * only on a real change, and otherwise raise PropertyChanged even when the value is unchanged.
 */
using System;
using System.Reflection;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Both constructors pass true in the position where the detail wrapper passes
    /// isStartMarkingDirty, so no caller can choose it, and there is no parameterless constructor.
    /// </summary>
    public class EntityInvoiceComparatorSummaryViewModel : BaseEntityWrapper<EntityInvoiceComparatorSummary>
    {
        public EntityInvoiceComparatorSummaryViewModel(EntityInvoiceComparatorSummary entity, INavigationContext context) : base(entity, context, false, true, true) { }

        public EntityInvoiceComparatorSummaryViewModel(INavigationContext context) : base(new EntityInvoiceComparatorSummary(), context, true, true, true) { }

        #region Entity Properties

        public UserMenuItemType ComparatorSummaryListType
        {
            // With no entity this reads as the zero value of UserMenuItemType.
            get => Entity?.ComparatorSummaryListType ?? default(UserMenuItemType);
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComparatorSummaryListType, value))
                    {
                        Entity.ComparatorSummaryListType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorSummaryListType);
                }
            }
        }

        public int ComparatorAgedLimit
        {
            // 0 means either a stored limit of 0 or no entity, and a view cannot tell them apart.
            get => Entity?.ComparatorAgedLimit ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComparatorAgedLimit, value))
                    {
                        Entity.ComparatorAgedLimit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComparatorAgedLimit);
                }
            }
        }
        #endregion
    }
}
