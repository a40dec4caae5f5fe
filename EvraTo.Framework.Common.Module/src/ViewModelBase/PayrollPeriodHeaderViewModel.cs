/*
 * Wraps a PayrollPeriodHeader entity so its fields can be bound in a view, and adds display values
 * computed from it. Each entity-backed property reads from Entity and falls back to null, zero,
 * false or a default DateTime when there is none. Setters write through only when an entity
 * exists, and mark dirty only on a real change. Every constructor ends by calling OnInitialised,
 * which builds the date-range text and the status description, colour and short code. The start
 * date, end date and status setters call it again after a change, so the display values follow the
 * entity.
 */
using System;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.CommandWpf;

using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using Action = System.Action;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollPeriodHeaderViewModel : BaseEntityWrapper<PayrollPeriodHeader>
    {
        /// <summary>
        /// Backing fields for display values derived from the entity in OnInitialised; they
        /// are recomputed when PayPeriodStartDate, PayPeriodEndDate or PalIdStatus change
        /// later.
        /// </summary>
        private string _payPeriodStartAndEndDate;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;

        #region Public

        #region Properties

        public string PayId
        {
            get => Entity?.PayId;
            set
            {
                // With no entity the value is dropped and no PropertyChanged is raised, unlike the
                // path below.
                if (Entity == null) return;

                // Equals compares values here, so assigning the same string marks nothing dirty,
                // but the notification after the block still fires on every set.
                if (!Equals(Entity.PayId, value))
                {
                    Entity.PayId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayId);
            }
        }

        public string PayName
        {
            get => Entity?.PayName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PayName, value))
                {
                    Entity.PayName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayName);
            }
        }

        public int PayCurrentYear
        {
            // Equals boxes both ints and compares their values, so only a different year marks the
            // wrapper dirty.
            get => Entity?.PayCurrentYear ?? 0;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PayCurrentYear, value))
                {
                    Entity.PayCurrentYear = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayCurrentYear);
            }
        }

        public DateTime PayPeriodStartDate
        {
            // Without an entity this is DateTime's default, which OnInitialised formats as 01 Jan
            // 0001.
            get => Entity?.PayPeriodStartDate ?? new DateTime();
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PayPeriodStartDate, value))
                {
                    Entity.PayPeriodStartDate = value;
                    AddConditionalIsDirty();
                    // This recomputes after the entity holds the new date, so
                    // PayPeriodStartAndEndDate shows the new start. An unchanged value skips the
                    // recompute.
                    OnInitialised();
                }

                RaisePropertyChanged(() => PayPeriodStartDate);
            }
        }

        public DateTime PayPeriodEndDate
        {
            get => Entity?.PayPeriodEndDate ?? new DateTime();
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PayPeriodEndDate, value))
                {
                    Entity.PayPeriodEndDate = value;
                    AddConditionalIsDirty();
                    // Same recompute as the start date, so the range text picks up the new end
                    // date.
                    OnInitialised();
                }

                RaisePropertyChanged(() => PayPeriodEndDate);
            }
        }

        public string PalIdStatus
        {
            get => Entity?.PalIdStatus;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PalIdStatus, value))
                {
                    Entity.PalIdStatus = value;
                    AddConditionalIsDirty();
                    // Recomputing refreshes the description, colour and short code. If the new
                    // status is blank or whitespace, OnInitialised skips the status block, so
                    // those three keep their previous values.
                    OnInitialised();
                }

                RaisePropertyChanged(() => PalIdStatus);
            }
        }

        public int PayDays
        {
            get => Entity?.PayDays ?? 0;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PayDays, value))
                {
                    Entity.PayDays = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayDays);
            }
        }

        public bool IsEditInitialBalance
        {
            get => Entity?.IsEditInitialBalance ?? false;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsEditInitialBalance, value))
                {
                    Entity.IsEditInitialBalance = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsEditInitialBalance);
            }
        }

        public string Avp_Id
        {
            get => Entity?.Avp_Id;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.Avp_Id, value))
                {
                    Entity.Avp_Id = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Avp_Id);
            }
        }

        public string APSPeriodEttId
        {
            get => Entity?.APSPeriodEttId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.APSPeriodEttId, value))
                {
                    Entity.APSPeriodEttId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => APSPeriodEttId);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// This builds a fresh, empty header with no navigation context and marks it as new.
        /// OnInitialised then gets default dates and a null status.
        /// </summary>
        public PayrollPeriodHeaderViewModel()
            : base(new PayrollPeriodHeader(), null, true)
        {
            OnInitialised();
        }

        public PayrollPeriodHeaderViewModel(PayrollPeriodHeader entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public PayrollPeriodHeaderViewModel(PayrollPeriodHeader entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes isStartMarkingDirty through to the base along with a new entity flagged as new.
        /// Any effect on dirty tracking comes from the base class.
        /// </summary>
        public PayrollPeriodHeaderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new PayrollPeriodHeader(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        #endregion

        #region Private

        /// <summary>
        /// This is called from every constructor and from three setters. It assigns only through
        /// the display properties, so each run raises their change notifications.
        /// </summary>
        private void OnInitialised()
        {
            // Each date is formatted as a two-digit day, the current culture's abbreviated month
            // name and a four-digit year, joined by " - ". The time of day is dropped.
            PayPeriodStartAndEndDate = $"{PayPeriodStartDate:dd MMM yyyy}" + " - " + $"{PayPeriodEndDate:dd MMM yyyy}";
            if (!string.IsNullOrWhiteSpace(PalIdStatus))
            {
                // PalIdStatus holds a key value. EnumsHelper maps it to a member name, and
                // Enum.Parse turns that name into PayrollStatus. If the name is not a member,
                // Enum.Parse throws, and the exception leaves the constructor or setter that
                // called this.
                var status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PalIdStatus));

                // The description comes from the same parsed member, read through
                // EnumsHelper.GetDescription.
                StatusDescription =
                    EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PalIdStatus)));

                // A status with no case below leaves StatusColour and StatusShortCode unchanged.
                // On the first run that means KPI's default value and a null short code.
                switch (status)
                {
                    case PayrollStatus.DRAFT:
                        {
                            StatusColour = KPI.NORMAL;
                            StatusShortCode = "OP";
                            break;
                        }

                    case PayrollStatus.SMLOCK:
                        {
                            StatusColour = KPI.LOW;
                            StatusShortCode = "SM";
                            break;
                        }

                    // These two statuses share one colour and the same "PP" code, so the short
                    // code alone can't tell them apart.
                    case PayrollStatus.PRCCAN:
                    case PayrollStatus.PRCREV:
                        {
                            StatusColour = KPI.Caution;
                            StatusShortCode = "PP";
                            break;
                        }

                    case PayrollStatus.PRCSTA:
                        {
                            StatusColour = KPI.Critical;
                            StatusShortCode = "PS";
                            break;
                        }

                    case PayrollStatus.PRCCMP:
                        {
                            StatusColour = KPI.HIGH;
                            StatusShortCode = "PC";
                            break;
                        }

                    case PayrollStatus.POST:
                        {
                            StatusColour = KPI.URGENT;
                            StatusShortCode = "PG";
                            break;
                        }

                    case PayrollStatus.ARCHIVED:
                        {
                            StatusColour = KPI.MEDIUM;
                            StatusShortCode = "PA";
                            break;
                        }
                }
            }
        }

        #endregion

        /// <summary>
        /// The setter only stores and notifies; nothing is written to the entity. The next
        /// OnInitialised run overwrites any value assigned here.
        /// </summary>
        public string PayPeriodStartAndEndDate
        {
            get { return _payPeriodStartAndEndDate; }
            set
            {
                _payPeriodStartAndEndDate = value;
                RaisePropertyChanged(() => PayPeriodStartAndEndDate);
            }
        }

        /// <summary>
        /// Holds the enum description for the current status. It is not cleared when the status
        /// becomes blank.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        /// <summary>
        /// Holds a KPI level, not an actual colour. The view decides how each level is shown.
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }

        /// <summary>
        /// Holds the two-letter code chosen by the switch in OnInitialised. Like the other display
        /// properties, it raises a notification even when the value is unchanged.
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }
    }
}
