/*
 * Wraps a PayScaleItemRequest for data binding through Code, Name and Formula. Each setter does
 * nothing while no entity is attached. Otherwise it writes the value, calls AddConditionalIsDirty
 * only when the value really changed, and raises a property-changed notification in either case.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayScaleItemRequestViewModel : BaseEntityWrapper<PayScaleItemRequest>
    {
        /// <summary>
        /// Entity setup is left to the base class; if no entity is attached, the getters return
        /// null and the setters do nothing.
        /// </summary>
        public PayScaleItemRequestViewModel()
        {
        }

        /// <summary>
        /// Starts from a new, empty request, with the extra true argument passed to the base
        /// wrapper.
        /// </summary>
        public PayScaleItemRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new PayScaleItemRequest(), context, true)
        {
        }

        #region Properties
        public string Code
        {
            get
            {
                return Entity?.Code;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.Code, value))
                    {
                        Entity.Code = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Code);
                }
            }
        }

        public string Name
        {
            get
            {
                return Entity?.Name;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// No validation is registered here, so Code, Name and Formula are stored exactly as
        /// entered.
        /// </summary>
        public string Formula
        {
            get
            {
                return Entity?.Formula;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.Formula, value))
                    {
                        Entity.Formula = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Formula);
                }
            }
        }
        #endregion
    }
}
