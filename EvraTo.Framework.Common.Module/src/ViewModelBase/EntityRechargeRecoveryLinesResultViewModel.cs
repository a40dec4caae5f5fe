/*
 * Wraps an EntityRechargeRecoveryLinesResult row for binding. It exposes the row's fields as
 * change-notifying properties and adds read-only values derived from them. Each setter writes
 * through to the wrapped entity and calls AddConditionalIsDirty only when the value actually
 * changed; it raises PropertyChanged either way, and does nothing when there is no entity.
 * InvoiceAgedDays turns DateEntered into a day count, AgedDaysStatus buckets that count into a
 * KPI, and AgedDaysDescription maps the KPI to text, so all three shift together with DateEntered
 * or the clock. GltId alone decides whether a line is labelled a recharge or a recovery.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityRechargeRecoveryLinesResultViewModel : BaseEntityWrapper<EntityRechargeRecoveryLinesResult>
    {
        /// <summary>
        /// Counts whole calendar days from the date part of DateEntered to today's local date,
        /// ignoring times of day, so an entry made 45 days ago at 23:59 yields 45. A missing date,
        /// today's date or a future date all give 0, so the result is never negative.
        /// </summary>
        public int InvoiceAgedDays
        {
            get
            {
                if (DateEntered.HasValue && DateEntered.Value.Date < DateTime.Now.Date)
                {
                    var today = DateTime.Now.Date;
                    return today.Subtract(DateEntered.Value.Date).Days;
                }
                return 0;
            }
        }

        /// <summary>
        /// Recomputes the age on every read, so the status can change without any setter running.
        /// Because the count is an int, the branches cover every value: 0–29 is Good, 30–60
        /// Average, 61–90 Caution and 91 or more Critical. For example, an age of 45 lands in
        /// Average and an age of 61 in Caution.
        /// </summary>
        public KPI AgedDaysStatus
        {
            get
            {
                var aged = InvoiceAgedDays;

                if (aged < 30)
                {
                    return KPI.Good;
                }
                else if (aged >= 30 && aged <= 60)
                {
                    return KPI.Average;
                }
                else if (aged >= 61 && aged <= 90)
                {
                    return KPI.Caution;
                }
                return KPI.Critical;
            }
        }

        /// <summary>
        /// The texts must stay in step with the thresholds in AgedDaysStatus. Each comparison reads
        /// AgedDaysStatus again, which recomputes the age from DateEntered and the clock.
        /// </summary>
        public string AgedDaysDescription
        {
            get
            {
                if (AgedDaysStatus == KPI.Good)
                {
                    return "Aged days < 30 days.";
                }
                else if (AgedDaysStatus == KPI.Average)
                {
                    return "Aged days is in range 30 - 60 days.";
                }
                else if (AgedDaysStatus == KPI.Caution)
                {
                    return "Aged days is in range 61 - 90 days.";
                }
                return "Aged days > 90 days.";
            }
        }

        /// <summary>
        /// A line counts as a recharge when GltId holds any non-whitespace character. A null, empty
        /// or blank GltId makes it a recovery line, and RechargeDescription follows the same test.
        /// </summary>
        public bool IsRecharge => !string.IsNullOrWhiteSpace(GltId);
        public string RechargeDescription => IsRecharge ? "Recharge Line" : "Recovery Line";
        /// <summary>
        /// Reads the entity directly rather than the DateEntered property. Returns null when there
        /// is no entity, no date, or the date equals DateTime.MinValue, so an unset default date
        /// shows blank. Otherwise gives a two-digit day, the current culture's abbreviated month
        /// and a four-digit year.
        /// </summary>
        public string FilteredDate => Entity != null && Entity.DateEntered.HasValue && Entity.DateEntered.Value != DateTime.MinValue ? Entity.DateEntered.Value.ToString("dd MMM yyyy") : null;

        #region Properties

        /// <summary>
        /// Every setter in this region follows one pattern. With no wrapped entity the assignment
        /// is dropped and no notification is raised. Otherwise the entity field is written and
        /// AddConditionalIsDirty is called only when object.Equals finds a difference, while
        /// RaisePropertyChanged fires even for an unchanged value.
        /// </summary>
        public string AccountId
        {
            get { return Entity?.AccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        /// <summary>
        /// Returns zero rather than failing when no entity is wrapped. Decimals compare by value,
        /// so assigning 1.00 over a stored 1.0 counts as no change: nothing is written, the stored
        /// scale is kept and AddConditionalIsDirty is not called.
        /// </summary>
        public decimal AmtInLineCurr
        {
            get { return Entity?.AmtInLineCurr ?? decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmtInLineCurr, value))
                    {
                        Entity.AmtInLineCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmtInLineCurr);
                }
            }
        }
        public decimal AmtInBaseCurr
        {
            get { return Entity?.AmtInBaseCurr ?? decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmtInBaseCurr, value))
                    {
                        Entity.AmtInBaseCurr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AmtInBaseCurr);
                }
            }
        }
        public string Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        public string LineText
        {
            get { return Entity?.LineText; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineText, value))
                    {
                        Entity.LineText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineText);
                }
            }
        }
        /// <summary>
        /// Feeds InvoiceAgedDays, AgedDaysStatus and AgedDaysDescription, but this setter raises a
        /// notification for DateEntered only, not for the values derived from it.
        /// </summary>
        public DateTime? DateEntered
        {
            get { return Entity?.DateEntered; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateEntered, value))
                    {
                        Entity.DateEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateEntered);
                }
            }
        }
        /// <summary>
        /// Changing GltId flips IsRecharge and RechargeDescription, which this setter does not
        /// announce.
        /// </summary>
        public string GltId
        {
            get { return Entity?.GltId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltId);
                }
            }
        }
        public string IdrId
        {
            get { return Entity?.IdrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IdrId, value))
                    {
                        Entity.IdrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IdrId);
                }
            }
        }
        public string Voucher
        {
            get { return Entity?.Voucher; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Voucher);
                }
            }
        }
        /// <summary>
        /// Like CurrType below, falls back to 0 when no entity is wrapped, so to a binding a
        /// missing entity looks the same as a real 0.
        /// </summary>
        public int RecordNo
        {
            get { return Entity?.RecordNo ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordNo, value))
                    {
                        Entity.RecordNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordNo);
                }
            }
        }
        public int CurrType
        {
            get { return Entity?.CurrType ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrType, value))
                    {
                        Entity.CurrType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrType);
                }
            }
        }
        public string ChartCurId
        {
            get { return Entity?.ChartCurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartCurId, value))
                    {
                        Entity.ChartCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartCurId);
                }
            }
        }
        public string GlrId
        {
            get { return Entity?.GlrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GlrId, value))
                    {
                        Entity.GlrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GlrId);
                }
            }
        }

        #endregion

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public EntityRechargeRecoveryLinesResultViewModel(EntityRechargeRecoveryLinesResult entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The entity-supplied constructors pass false as the third base argument, where the
        /// constructor that builds a fresh entity passes true; isStartMarkingDirty is forwarded as
        /// given.
        /// </summary>
        public EntityRechargeRecoveryLinesResultViewModel(EntityRechargeRecoveryLinesResult entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a fresh entity through the overload below, with isStartMarkingDirty set to true.
        /// </summary>
        public EntityRechargeRecoveryLinesResultViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new EntityRechargeRecoveryLinesResult.
        /// </summary>
        public EntityRechargeRecoveryLinesResultViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityRechargeRecoveryLinesResult(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public EntityRechargeRecoveryLinesResultViewModel()
        {
        }
    }
}
