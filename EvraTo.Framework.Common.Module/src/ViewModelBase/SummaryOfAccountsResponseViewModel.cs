/*
 * Wraps a SummaryOfAccountsResponse record for binding. Each property reads from and writes to
 * Entity, and when Entity is null a get returns null, zero or an empty nullable while a set does
 * nothing. A setter writes the value and calls AddConditionalIsDirty only when the value differs,
 * then raises PropertyChanged. No state is kept here beyond Entity, so every value shown is the
 * record's own value. The three constructors differ only in how the record and the isNew flag
 * reach the base class.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property copies one field of SummaryOfAccountsResponse and follows the pattern where
    /// an edit marks dirty only on a real change and always notifies.
    /// </summary>
    public class SummaryOfAccountsResponseViewModel : BaseEntityWrapper<SummaryOfAccountsResponse>
    {
        public string AccountCode
        {
            // With no Entity this returns null, the same value as a record whose AccountCode is
            // unset.
            get => Entity == null ? null : Entity.AccountCode;
            set
            {
                // With no Entity the whole assignment is dropped, including the notification, so
                // the value is lost rather than stored for later.
                if (Entity != null)
                {
                    // object.Equals compares strings by content, so assigning an equal string
                    // built elsewhere is no change. A move from null to "" does count as a change.
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        // This line is reached only on a real change, so assigning the same code
                        // repeatedly leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // The expression form names the property at compile time, so renaming
                    // AccountCode also renames the notification.
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        public string AccountDescription
        {
            get => Entity == null ? null : Entity.AccountDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }
        /// <summary>
        /// Stored as its own field, so setting AccountCode or AccountDescription does not update it
        /// and it raises no notification of its own.
        /// </summary>
        public string AccountCodeAndDescription
        {
            get => Entity == null ? null : Entity.AccountCodeAndDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCodeAndDescription, value))
                    {
                        Entity.AccountCodeAndDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Only AccountCodeAndDescription is announced here, so bindings on AccountCode
                    // or AccountDescription are not refreshed by this setter.
                    RaisePropertyChanged(() => AccountCodeAndDescription);
                }
            }
        }
        public string PayScaleId
        {
            get => Entity == null ? null : Entity.PayScaleId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleId, value))
                    {
                        Entity.PayScaleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleId);
                }
            }
        }
        public string PayScaleName
        {
            get => Entity == null ? null : Entity.PayScaleName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleName, value))
                    {
                        Entity.PayScaleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleName);
                }
            }
        }
        /// <summary>
        /// decimal.Equals compares numeric value, so 1.0 and 1.00 are equal and do not mark the
        /// record dirty even though their scale differs.
        /// </summary>
        public decimal Amount
        {
            // Reads as zero with no Entity, so a missing record looks the same as a zero amount.
            get => Entity == null ? decimal.Zero : Entity.Amount;
            set
            {
                if (Entity != null)
                {
                    // A plain decimal is never null, so its own Equals can be called without the
                    // null handling that object.Equals gives the string fields.
                    if (!Entity.Amount.Equals(value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    // The event is raised even when the amount is unchanged, for example when 5.00
                    // is assigned over 5.0.
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        public string PayScaleMonthYearText
        {
            get => Entity == null ? null : Entity.PayScaleMonthYearText;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleMonthYearText, value))
                    {
                        Entity.PayScaleMonthYearText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleMonthYearText);
                }
            }
        }
        public string PayReferenceText
        {
            get => Entity == null ? null : Entity.PayReferenceText;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayReferenceText, value))
                    {
                        Entity.PayReferenceText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayReferenceText);
                }
            }
        }
        public DateTime? PeriodEndDate
        {
            // With no Entity this returns null, which looks the same as a record that has no
            // period end date.
            get => Entity == null ? null : Entity.PeriodEndDate;
            set
            {
                if (Entity != null)
                {
                    // Nullable<DateTime>.Equals compares Ticks only, not Kind, so the same instant
                    // stored as local and as UTC counts as unchanged.
                    if (!Entity.PeriodEndDate.Equals(value))
                    {
                        Entity.PeriodEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PeriodEndDate);
                }
            }
        }
        public string ChartDetailId
        {
            get => Entity == null ? null : Entity.ChartDetailId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartDetailId, value))
                    {
                        Entity.ChartDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDetailId);
                }
            }
        }
        /// <summary>
        /// Reads as 0 with no Entity, which a caller cannot tell apart from a record numbered 0.
        /// </summary>
        public int IndRecordNumber
        {
            // The literal 0 here plays the same role as default(int) in the other wrappers.
            get => Entity == null ? 0 : Entity.IndRecordNumber;
            set
            {
                if (Entity != null)
                {
                    // int.Equals is an exact value compare, so assigning 7 over 7 leaves the dirty
                    // state alone.
                    if (!Entity.IndRecordNumber.Equals(value))
                    {
                        Entity.IndRecordNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndRecordNumber);
                }
            }
        }


        /// <summary>
        /// Builds a new empty record with a null navigation context and isNew set to true, so a
        /// caller can create a row without supplying an entity.
        /// </summary>
        public SummaryOfAccountsResponseViewModel()
            : base(new SummaryOfAccountsResponse(), null, true)
        {
        }

        /// <summary>
        /// This constructor leaves isNew to the base class's two-argument constructor.
        /// </summary>
        public SummaryOfAccountsResponseViewModel(SummaryOfAccountsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// The caller decides isNew here, so the same record can be wrapped either as new or as
        /// loaded.
        /// </summary>
        public SummaryOfAccountsResponseViewModel(SummaryOfAccountsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
