/*
 * Exposes an open payroll request entity to data binding. Each property reads and writes the
 * wrapped entity's field, returns null, 0 or false when no entity is wrapped, and ignores writes
 * in that case. A write that changes the value calls AddConditionalIsDirty, and every write made
 * while an entity is wrapped raises PropertyChanged. Setting the period start date recomputes the
 * period end date and the pay name through their own setters, so those fields are also dirtied and
 * announced. Both constructors register validation rules after the base constructor has attached
 * the entity, so the rules can read its values.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OpenPayrollRequestViewModel : BaseEntityWrapper<OpenPayrollRequest>
    {
        #region Public Properties

        /// <summary>
        /// Writes are dropped silently when no entity is wrapped. Otherwise PropertyChanged is
        /// raised even when the value is unchanged, while the dirty call happens only on a real
        /// change.
        /// </summary>
        public string OpenPayrollBatchId
        {
            get { return Entity?.OpenPayrollBatchId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning the same batch id
                    // again does not mark the wrapper dirty.
                    if (!object.Equals(Entity.OpenPayrollBatchId, value))
                    {
                        Entity.OpenPayrollBatchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenPayrollBatchId);
                }
            }
        }

        public string PayId
        {
            get { return Entity?.PayId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        public string ClientId
        {
            get { return Entity?.ClientId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public string PayName
        {
            get { return Entity?.PayName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayName, value))
                    {
                        Entity.PayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayName);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, a change here also rewrites PeriodEndDate and PayName.
        /// Assigning the same start date again leaves both untouched.
        /// </summary>
        public DateTime? PeriodStartDate
        {
            get { return Entity?.PeriodStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PeriodStartDate, value))
                    {
                        Entity.PeriodStartDate = value;
                        AddConditionalIsDirty();
                        // Runs after the new start date is stored, so OnPeriodStartDateChanged
                        // reads the updated value. It is skipped for unchanged assignments.
                        OnPeriodStartDateChanged();
                    }
                    RaisePropertyChanged(() => PeriodStartDate);
                }
            }
        }
        /// <summary>
        /// Also written by OnPeriodStartDateChanged whenever the start date changes, so a value set
        /// here by hand is overwritten by the next start-date change.
        /// </summary>
        public DateTime? PeriodEndDate
        {
            get { return Entity?.PeriodEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PeriodEndDate, value))
                    {
                        Entity.PeriodEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PeriodEndDate);
                }
            }
        }

        public string PayFrequency
        {
            get { return Entity?.PayFrequency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayFrequency, value))
                    {
                        Entity.PayFrequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayFrequency);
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
        public string ErrorMessage
        {
            get { return Entity?.ErrorMessage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ErrorMessage, value))
                    {
                        Entity.ErrorMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }
        public DateTime? ClientStartDate
        {
            get { return Entity?.ClientStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientStartDate, value))
                    {
                        Entity.ClientStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientStartDate);
                }
            }
        }
        public DateTime? ClientEndDate
        {
            get { return Entity?.ClientEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientEndDate, value))
                    {
                        Entity.ClientEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientEndDate);
                }
            }
        }

        /// <summary>
        /// Returns 0 when no entity is wrapped. A value of exactly 30 switches on the
        /// first-of-month rule in AddValidations.
        /// </summary>
        public decimal FrequencyDays
        {
            get { return Entity != null ? Entity.FrequencyDays : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyDays, value))
                    {
                        Entity.FrequencyDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyDays);
                }
            }
        }

        
        public bool IsDirectEmploymentClient
        {
            get { return Entity != null ? Entity.IsDirectEmploymentClient : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDirectEmploymentClient, value))
                    {
                        Entity.IsDirectEmploymentClient = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDirectEmploymentClient);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity. Validations are added after the base constructor, so the
        /// start-date check sees the entity's own start date.
        /// </summary>
        public OpenPayrollRequestViewModel(OpenPayrollRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh OpenPayrollRequest and passes the caller's isStartMarkingDirty flag to
        /// the base constructor together with fixed true values.
        /// </summary>
        public OpenPayrollRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new OpenPayrollRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// Derives the end of a one-month period from the start date and names the pay after the
        /// resulting range.
        /// </summary>
        private void OnPeriodStartDateChanged()
        {
            // AddDays(-1) and AddHours(24) cancel out, so the end is the start plus one calendar
            // month minus one second. For example, a start at midnight on the 15th ends at
            // 23:59:59 on the 14th of the next month. AddMonths clamps to the last day of a
            // shorter month, so a start on the 31st before a 30-day month ends at 23:59:59 on the
            // 29th. A null start clears the end date.
            PeriodEndDate = PeriodStartDate.HasValue ? PeriodStartDate.Value.AddMonths(1).AddDays(-1).AddHours(24).AddSeconds(-1) : PeriodStartDate;
            // Reads PeriodEndDate after the setter call above, so it is null only when the start
            // date is null, and the pay name then becomes null. Otherwise the name is "start -
            // end" in the current culture's short date format, with times dropped.
            PayName = PeriodEndDate == null ? PeriodStartDate?.Date.ToShortDateString() : Convert.ToString(PeriodStartDate?.Date.ToShortDateString()) + " - " + Convert.ToString(PeriodEndDate?.Date.ToShortDateString());
        }

        /// <summary>
        /// Shared setup step that both constructors run after the base constructor.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();
        }

        private void AddValidations()
        {
            // Registered for every instance. A null, empty or whitespace pay name fails, which
            // includes the null name written when the start date is cleared.
            AddPropertyValidation(() => PayName, () =>
             {
                 return string.IsNullOrWhiteSpace(PayName) ? "Pay name cannot be blank." : null;
             }
            );

            // Checked once, at construction. The start-date rule is registered only if the entity
            // has no start date at that moment, so an entity wrapped with a start date already set
            // gets no start-date validation at all.
            if (!this.PeriodStartDate.HasValue)
            {
                AddPropertyValidation(() => PeriodStartDate, () =>
                {
                    if (!PeriodStartDate.HasValue)
                    {
                        return "Pay start date cannot be blank.";
                    }
                    else
                    {
                        if (PeriodStartDate.HasValue)
                        {
                            // GetValueOrDefault turns a missing client start date into
                            // DateTime.MinValue, which no start date can be below. This branch,
                            // and its use of ClientStartDate.Value, is therefore reached only when
                            // a client start date exists.
                            if (PeriodStartDate.Value < ClientStartDate.GetValueOrDefault())
                            {
                                return $"Period start date {PeriodStartDate.Value.ToShortDateString()} is less than start date set {ClientStartDate.Value.ToShortDateString()} for this client.";
                            }
                            else if (FrequencyDays == Convert.ToDecimal(30))
                            {
                                // Applies only when FrequencyDays is exactly 30 and the start date
                                // is not before the client start date. A start on any day other
                                // than the 1st then fails, while other frequencies accept any day.
                                if (PeriodStartDate.Value.Day != 1)
                                    return $"Date should always be the first day of month.";
                            }
                        }
                        // Null means the start date passed every check.
                        return null;
                    }
                }
                );
            }
        }
    }
}
