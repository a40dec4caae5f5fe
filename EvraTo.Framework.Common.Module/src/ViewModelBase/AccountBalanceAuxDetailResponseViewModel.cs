/*
 * Exposes one auxiliary balance row as bindable properties over a wrapped
 * AccountBalanceAuxDetailResponse, keeping no fields of its own. Getters read straight from the
 * entity. Setters compare the incoming value with the stored one using object.Equals, store it and
 * call AddConditionalIsDirty only when the two differ, and then raise a change notification. With
 * no entity, getters return null and setters do nothing.
 */
#region Namespace
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Public Class
    /// <summary>
    /// Bindable wrapper over one auxiliary balance row; every setter follows the same rule of
    /// writing through to Entity only when one is attached.
    /// </summary>
    public class AccountBalanceAuxDetailResponseViewModel: BaseEntityWrapper<AccountBalanceAuxDetailResponse>
    {
        /// <summary>
        /// Passes no entity to the base; while Entity is null, setters neither store nor notify,
        /// and getters return null.
        /// </summary>
        public AccountBalanceAuxDetailResponseViewModel()
        {
        }

        /// <summary>
        /// Uses the two-argument base constructor, so any dirty-marking settings come from
        /// BaseEntityWrapper's own handling of that overload.
        /// </summary>
        public AccountBalanceAuxDetailResponseViewModel(AccountBalanceAuxDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Forwards the dirty-marking flag unchanged, with false fixed before it; what both flags
        /// mean is decided by BaseEntityWrapper.
        /// </summary>
        public AccountBalanceAuxDetailResponseViewModel(AccountBalanceAuxDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #region Property

        public string ShortCode
        {
            get { return Entity != null ? Entity.ShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value and case-sensitively, so changing "ab" to "AB" is
                    // stored and marks the row dirty, while re-entering "ab" does neither.
                    if (!object.Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so a binding still re-reads the field;
                    // only the store and the dirty mark are skipped.
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }

        public string AuxiliaryDescription
        {
            get { return Entity != null ? Entity.AuxiliaryDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxiliaryDescription, value))
                    {
                        Entity.AuxiliaryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryDescription);
                }
            }
        }

        public decimal? OriginalBalance
        {
            // A missing entity reads as null rather than zero, so an unloaded row shows an empty
            // cell instead of a zero balance.
            get { return Entity == null ? default(decimal?) : Entity.OriginalBalance; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so clearing an already empty
                    // balance does not mark the row dirty.
                    if (!object.Equals(Entity.OriginalBalance, value))
                    {
                        Entity.OriginalBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalBalance);
                }
            }
        }

        public decimal? BaseBalance
        {
            get { return Entity == null ? default(decimal?) : Entity.BaseBalance; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale: 10.0 and 10.00 are equal, so writing 10.00
                    // over 10.0 keeps the stored 10.0 and marks nothing.
                    if (!object.Equals(Entity.BaseBalance, value))
                    {
                        Entity.BaseBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseBalance);
                }
            }
        }

        public decimal? BaseBalanceUSD
        {
            get { return Entity == null ? default(decimal?) : Entity.BaseBalanceUSD; }
            set
            {
                if (Entity != null)
                {
                    // Each balance column is stored and compared independently; setting one never
                    // recalculates the others.
                    if (!object.Equals(Entity.BaseBalanceUSD, value))
                    {
                        Entity.BaseBalanceUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseBalanceUSD);
                }
            }
        }

        public string Curr
        {
            get { return Entity != null ? Entity.Curr : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Curr, value))
                    {
                        Entity.Curr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Curr);
                }
            }
        }

        /// <summary>
        /// Curr and CurrencyType are separate entity fields; setting one leaves the other as it is
        /// and converts no balance.
        /// </summary>
        public string CurrencyType
        {
            get { return Entity != null ? Entity.CurrencyType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyType, value))
                    {
                        Entity.CurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyType);
                }
            }
        }


        #endregion
    }
    #endregion
}
