/*
 * Exposes a BankFileDetail record to bindable UI code: each property reads from and writes through
 * to the Entity held by the BaseEntityWrapper base class, so the entity is the only store of
 * values. Every setter follows the same order. It does nothing when no entity is wrapped, writes
 * and calls AddConditionalIsDirty only when Equals reports a difference, and then raises
 * PropertyChanged whether or not anything changed. The constructors either wrap an existing entity
 * or create a new one, and they pass a dirty-marking flag to the base class.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BankFileDetailViewModel: BaseEntityWrapper<BankFileDetail>
    {
        #region PROPERTIES

        public string CenterId
        {
            // Returns null both when no entity is wrapped and when the entity holds null, so a
            // caller cannot tell the two cases apart from this property.
            get => Entity?.CenterId;
            set
            {
                // With no entity the assignment is dropped and no notification is raised, so a
                // bound control keeps showing whatever it last read.
                if (Entity != null)
                {
                    if (!Equals(Entity.CenterId, value))
                    {
                        Entity.CenterId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even after an assignment of an equal value, so a binding can re-read
                    // the property; only the dirty mark depends on a real change.
                    RaisePropertyChanged(() => CenterId);
                }
            }
        }

        public string CenterName
        {
            get => Entity?.CenterName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CenterName, value))
                    {
                        Entity.CenterName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CenterName);
                }
            }
        }

        public decimal Amount
        {
            // A missing entity reads as 0, the same as a stored zero amount.
            get => Entity?.Amount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value and ignores scale, so assigning 1.00
                    // over a stored 1.0 counts as no change: the entity keeps 1.0 and nothing is
                    // marked dirty.
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public string PlpIds
        {
            get => Entity?.PlpIds;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlpIds, value))
                    {
                        Entity.PlpIds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlpIds);
                }
            }
        }

        public string AbtId
        {
            get => Entity?.AbtId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AbtId, value))
                    {
                        Entity.AbtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AbtId);
                }
            }
        }

        public string BankFileName
        {
            get => Entity?.BankFileName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankFileName, value))
                    {
                        Entity.BankFileName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BankFileName);
                }
            }
        }

        public string PbfId
        {
            get => Entity?.PbfId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PbfId, value))
                    {
                        Entity.PbfId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PbfId);
                }
            }
        }

        public int NumberOfTransactions
        {
            get => Entity?.NumberOfTransactions ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfTransactions, value))
                    {
                        Entity.NumberOfTransactions = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfTransactions);
                }
            }
        }

        public DateTime? GeneratedOn
        {
            get => Entity?.GeneratedOn;
            set
            {
                if (Entity != null)
                {
                    // For nullable dates, null against null is equal, and DateTime equality
                    // compares ticks only. A value that differs from the stored one only in Kind
                    // is therefore not written.
                    if (!Equals(Entity.GeneratedOn, value))
                    {
                        Entity.GeneratedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneratedOn);
                }
            }
        }
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Wraps an existing entity with dirty marking on by default. It passes false as the third
        /// base argument, where the new-entity constructors pass true.
        /// </summary>
        public BankFileDetailViewModel(BankFileDetail entity, INavigationContext context) : this(entity, context, true) { }

        public BankFileDetailViewModel(BankFileDetail entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true) { }

        public BankFileDetailViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a fresh BankFileDetail, so Entity is non-null and every setter has a target.
        /// </summary>
        public BankFileDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new BankFileDetail(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Gives the base no entity; if Entity stays null, getters return null, 0 or no date and
        /// setters do nothing.
        /// </summary>
        public BankFileDetailViewModel() { }

        #endregion
    }
}
