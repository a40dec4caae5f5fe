/*
 * Wraps an ExchangeRevaluationResponse for binding and forwards three strings and three nullable
 * dates to the wrapped Entity. While Entity is null, every read returns null and every write is
 * silently dropped, without notification. With an Entity, a write that differs from the stored
 * value updates it and calls AddConditionalIsDirty. RaisePropertyChanged is raised on each write,
 * changed or not.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ExchangeRevaluationResponseViewModel : BaseEntityWrapper<ExchangeRevaluationResponse>
    {
        public string AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.AccountingCompanyId != value)
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string CompanyName
        {
            get
            {
                return Entity != null ? Entity.CompanyName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Company name is compared ordinally, so a change only in letter case is
                    // stored and counted as an edit.
                    if (Entity.CompanyName != value)
                    {
                        Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.VesselName != value)
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public DateTime? FinancialYearStart
        {
            get
            {
                // With no Entity this gives null, the same value as an entity whose start date is
                // unset, so the two cases can't be told apart from here.
                return Entity == null ? default(DateTime?) : Entity.FinancialYearStart;
            }
            set
            {
                if (Entity != null)
                {
                    // This is a lifted nullable comparison: null to null is unchanged, null to a
                    // date or back is a change, and two dates compare by ticks only, ignoring
                    // Kind.
                    if (Entity.FinancialYearStart != value)
                    {
                        Entity.FinancialYearStart = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinancialYearStart);
                }
            }
        }
        /// <summary>
        /// No check ties FinancialYearEnd to FinancialYearStart, so an end before the start is
        /// stored as given.
        /// </summary>
        public DateTime? FinancialYearEnd
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.FinancialYearEnd;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.FinancialYearEnd != value)
                    {
                        Entity.FinancialYearEnd = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinancialYearEnd);
                }
            }
        }
        public DateTime? LastRevaluationDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.LastRevaluationDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting null clears the stored date and, if a date was present, still marks
                    // a change through AddConditionalIsDirty.
                    if (Entity.LastRevaluationDate != value)
                    {
                        Entity.LastRevaluationDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastRevaluationDate);
                }
            }
        }
    }
}
