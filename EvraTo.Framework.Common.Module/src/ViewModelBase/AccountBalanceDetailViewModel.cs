/*
 * Presents one account balance line, from identifiers and descriptions through several balance
 * figures to nested budget and auxiliary objects, as properties a view can bind to. Every property
 * reads from and writes to the wrapped AccountBalanceDetail, so the entity holds all the state and
 * nothing is cached here. Each setter stores the value and calls AddConditionalIsDirty only when
 * object.Equals reports a difference, then raises its notification whenever an entity is present.
 * No setter touches another property, so related figures must each be set by the caller.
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
    /// Bindable wrapper over one account balance line; reads return null, zero or false while no
    /// entity is attached, and writes are then ignored.
    /// </summary>
    public class AccountBalanceDetailViewModel : BaseEntityWrapper<AccountBalanceDetail>
    {
        /// <summary>
        /// Passes no entity to the base; while Entity is null, every setter is a no-op that raises
        /// no notification.
        /// </summary>
        public AccountBalanceDetailViewModel()
        {
        }

        /// <summary>
        /// The only constructor that takes an entity; it forwards the dirty-marking flag with false
        /// fixed before it, leaving the meaning of both to BaseEntityWrapper.
        /// </summary>
        public AccountBalanceDetailViewModel(AccountBalanceDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }


        #region Property

        public string AccountID
        {
            get { return Entity != null ? Entity.AccountID : null; }
            set
            {
                if (Entity != null)
                {
                    // Identifier strings compare ordinally, so "1000 " with a trailing space
                    // differs from "1000" and is stored as a change.
                    if (!object.Equals(Entity.AccountID, value))
                    {
                        Entity.AccountID = value;
                        AddConditionalIsDirty();
                    }
                    // The expression form takes the name from the member itself, so renaming
                    // AccountID keeps the notification matched to its binding.
                    RaisePropertyChanged(() => AccountID);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    // A null description is stored as given; writing null over an existing null
                    // neither stores nor marks dirty.
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string CurrencyID
        {
            get { return Entity != null ? Entity.CurrencyID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyID);
                }
            }
        }

        public string AccountType
        {
            get { return Entity != null ? Entity.AccountType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountType, value))
                    {
                        Entity.AccountType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountType);
                }
            }
        }

        public decimal? OriginalBalance
        {
            get { return Entity == null ? default(decimal?) : Entity.OriginalBalance; }
            set
            {
                if (Entity != null)
                {
                    // Nullable decimals compare by numeric value, so 5 and 5.00 are equal and the
                    // stored scale is kept, while null against 0 counts as a change.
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
                    if (!object.Equals(Entity.BaseBalance, value))
                    {
                        Entity.BaseBalance = value;
                        AddConditionalIsDirty();
                    }
                    // BaseBalance, BaseBalanceUSD and LocalBalance are separate fields; setting
                    // one leaves the others untouched.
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
                    if (!object.Equals(Entity.BaseBalanceUSD, value))
                    {
                        Entity.BaseBalanceUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseBalanceUSD);
                }
            }
        }

        /// <summary>
        /// BudgetData is compared by reference unless the contract overrides Equals, so assigning a
        /// new instance with equal contents still marks the line dirty.
        /// </summary>
        public AccountBalanceBudgetDetail BudgetData
        {
            get { return Entity != null ? Entity.BudgetData : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetData, value))
                    {
                        Entity.BudgetData = value;
                        AddConditionalIsDirty();
                    }
                    // Reassigning the same instance after editing it in place still raises the
                    // notification but leaves the dirty state alone, because the reference
                    // comparison sees no change.
                    RaisePropertyChanged(() => BudgetData);
                }
            }
        }

        /// <summary>
        /// Kept apart from CurrencyID; changing either one updates neither the other nor any
        /// balance.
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


        public decimal? LocalBalance
        {
            // No entity reads as null here, unlike ChartDetailSequence and IsVoyage, whose
            // non-nullable types fall back to 0 and false.
            get { return Entity == null ? default(decimal?) : Entity.LocalBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocalBalance, value))
                    {
                        Entity.LocalBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalBalance);
                }
            }
        }

        public int ChartDetailSequence
        {
            // Non-nullable, so a missing entity reads as 0, which cannot be told apart from a real
            // sequence of 0.
            get { return Entity != null ? Entity.ChartDetailSequence : default(int); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares values, so an equal sequence
                    // number does not mark the line dirty.
                    if (!object.Equals(Entity.ChartDetailSequence, value))
                    {
                        // No range is enforced here; negative or repeated sequence numbers are
                        // stored as given.
                        Entity.ChartDetailSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDetailSequence);
                }
            }
        }

        /// <summary>
        /// Like BudgetData, this nested object counts as changed whenever a different instance is
        /// assigned.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAccountAuxiliaries
        {
            get { return Entity != null ? Entity.ApplicableAccountAuxiliaries : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableAccountAuxiliaries, value))
                    {
                        // Only the reference is replaced; the previously held object is not
                        // altered.
                        Entity.ApplicableAccountAuxiliaries = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableAccountAuxiliaries);
                }
            }
        }

        public string MasterChartAccount
        {
            get { return Entity != null ? Entity.MasterChartAccount : null; }
            set
            {
                if (Entity != null)
                {
                    // Stored apart from AccountID; nothing here checks that the two refer to
                    // related accounts.
                    if (!object.Equals(Entity.MasterChartAccount, value))
                    {
                        Entity.MasterChartAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterChartAccount);
                }
            }
        }

        public bool IsVoyage
        {
            // A missing entity reads as false, the same as an entity that is not flagged.
            get { return Entity != null ? Entity.IsVoyage : default(bool); }
            set
            {
                // Setting false while no entity is attached still does nothing, even though the
                // getter already reads false.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVoyage, value))
                    {
                        Entity.IsVoyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVoyage);
                }
            }
        }


        #endregion
    }
    #endregion
}
