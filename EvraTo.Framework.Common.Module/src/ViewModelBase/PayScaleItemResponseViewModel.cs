/*
 * Exposes a pay scale item response entity as properties a view can bind to. Each property reads
 * straight from Entity and writes back into it, so the entity is the only state and no value is
 * cached in a field. With no Entity the getters return null, except PayAttribute, which returns 0
 * because it is an int. The only constructor hands an existing entity and a navigation context to
 * the base, and this class registers no validations, so it checks no value before writing it to
 * the entity.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a pay scale item response. Its setters follow the same rules as the request wrapper:
    /// no Entity means no effect, dirty marking happens only on a change, and the notification is
    /// always raised when an Entity is present.
    /// </summary>
    public class PayScaleItemResponseViewModel : BaseEntityWrapper<PayScaleItemResponse>
    {
        #region Properties
        /// <summary>
        /// Held as a string and written as given, with no parsing or format check, so any value,
        /// empty included, reaches the entity and is dirty-marked if it differs.
        /// </summary>
        public string PayScaleId
        {
            get
            {
                return Entity?.PayScaleId;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.PayScaleId, value))
                    {
                        Entity.PayScaleId = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PayScaleId);
                }
            }
        }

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
                    // Object.Equals on two strings compares their characters exactly, case
                    // included, so changing "<A>" to "<a>" counts as a change and marks the entity
                    // dirty.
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
                    // Null and an empty string are not equal here, so replacing a null Name with
                    // "" marks the entity dirty even though both look blank in a text box.
                    if (!Object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Name);
                }
            }
        }

        public string PaySlipName
        {
            get
            {
                return Entity?.PaySlipName;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.PaySlipName, value))
                    {
                        Entity.PaySlipName = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PaySlipName);
                }
            }
        }

        /// <summary>
        /// Like PaySlipName, this value is stored as entered, and a blank value is accepted.
        /// </summary>
        public string AccountingName
        {
            get
            {
                return Entity?.AccountingName;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.AccountingName, value))
                    {
                        Entity.AccountingName = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => AccountingName);
                }
            }
        }

        /// <summary>
        /// Named IsCalculatedPay here, while the detail model uses IsCalculatedPayment.
        /// </summary>
        public bool? IsCalculatedPay
        {
            get
            {
                return Entity?.IsCalculatedPay;
            }
            set
            {
                if (null != Entity)
                {
                    // For bool? values, null and false are different, so moving a check box from
                    // indeterminate to unchecked counts as a change and marks the entity dirty.
                    if (!Object.Equals(Entity.IsCalculatedPay, value))
                    {
                        Entity.IsCalculatedPay = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsCalculatedPay);
                }
            }
        }

        public bool? IsRateMultiplier
        {
            get
            {
                // Reads as null both when there is no Entity and when the entity's own flag is
                // null, so a binding cannot tell those two cases apart.
                return Entity?.IsRateMultiplier;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsRateMultiplier, value))
                    {
                        Entity.IsRateMultiplier = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsRateMultiplier);
                }
            }
        }

        public bool? IsDeduction
        {
            get
            {
                // Passes the entity's null through unchanged, so a deduction flag that was never
                // set shows as indeterminate rather than false.
                return Entity?.IsDeduction;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.IsDeduction, value))
                    {
                        Entity.IsDeduction = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsDeduction);
                }
            }
        }

        /// <summary>
        /// A plain string here, while the detail model carries the same kind of value as
        /// PayAttributeType and maps it to CrewTransactionType.
        /// </summary>
        public string Type
        {
            get
            {
                return Entity?.Type;
            }
            set
            {
                if (null != Entity)
                {
                    if (!Object.Equals(Entity.Type, value))
                    {
                        // Stored as a raw string; nothing in this class maps it to
                        // CrewTransactionType, so a key with no matching member is kept without
                        // error.
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => Type);
                }
            }
        }

        public string Formula
        {
            get
            {
                // Returned exactly as stored; this class neither parses the formula nor applies
                // any lock to it.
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

        public int PayAttribute
        {
            get
            {
                // Reads as 0 when there is no Entity, so a missing entity cannot be told apart
                // from an entity whose value is 0.
                return Entity!=null? Entity.PayAttribute:0;
            }
            set
            {
                if (null != Entity)
                {
                    // An int is boxed for this comparison; Object.Equals still compares by value,
                    // so an unchanged number is not dirty-marked.
                    if (!Object.Equals(Entity.PayAttribute, value))
                    {
                        Entity.PayAttribute = value;
                        AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => PayAttribute);
                }
            }
        }

        #endregion

        /// <summary>
        /// The caller must supply the entity to wrap. Unlike the request wrapper, this class has no
        /// constructor that creates an empty entity, and it runs no initialisation after the base
        /// call.
        /// </summary>
        public PayScaleItemResponseViewModel(PayScaleItemResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
