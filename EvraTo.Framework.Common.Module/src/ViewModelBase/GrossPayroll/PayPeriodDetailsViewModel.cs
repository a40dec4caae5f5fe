/*
 * Wraps a PayPeriodDetails entity so a view can bind to it. Each entity-backed property reads
 * through to the entity and gives its type's default when none is attached. When set, it writes
 * through and marks the record dirty only on a real change, but always raises a change notice. The
 * status colour, short code and description are held in the wrapper, not on the entity.
 * SetCrewPayrollStatus derives them from the PayPeriodStatusId key through EnumsHelper lookups.
 * The constructor fixes the base wrapper's other flags and lets the caller choose only whether
 * dirty marking starts at once.
 */
using EvraTo.Framework.Common.Services;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class PayPeriodDetailsViewModel : BaseEntityWrapper<PayPeriodDetails>
    {
        /// <summary>
        /// Colour, short code and description are only ever set together by SetCrewPayrollStatus,
        /// from PayPeriodStatusId.
        /// </summary>
        private KPI _statusColour;
        private string _statusShortCode;
        private string _statusDescription;


        /// <summary>
        /// With no entity the getter returns null and the setter does nothing, not even a change
        /// notification. The same holds for the date properties below.
        /// </summary>
        public decimal? DaysPayable
        {
            get
            {
                // Null here can mean either that there is no entity or that the entity's value is
                // null; the getter does not tell the two apart.
                return this.Entity?.DaysPayable;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The entity is only marked dirty when the value really changes. A
                    // property-changed notice is raised on every set, even an equal one, so
                    // bindings refresh either way.
                    if (!object.Equals(this.Entity.DaysPayable, value))
                    {
                        // This line is never reached for an equal decimal of a different scale.
                        // Decimal equality ignores scale, so writing 2.00 over a stored 2.0 leaves
                        // the entity holding 2.0, and the record stays clean.
                        this.Entity.DaysPayable = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property in code rather than in a string, so renaming
                    // DaysPayable keeps this notice in step.
                    RaisePropertyChanged(() => this.DaysPayable);
                }
            }
        }

        public DateTime? PaidUptoDate
        {
            get
            {
                return this.Entity?.PaidUptoDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks alone, ignoring Kind. A UTC and a
                    // local value with the same ticks count as unchanged, and the entity keeps its
                    // old Kind.
                    if (!object.Equals(this.Entity.PaidUptoDate, value))
                    {
                        this.Entity.PaidUptoDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PaidUptoDate);
                }
            }
        }

        public DateTime? EmploymentStartDate
        {
            get
            {
                return this.Entity?.EmploymentStartDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EmploymentStartDate, value))
                    {
                        this.Entity.EmploymentStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmploymentStartDate);
                }
            }
        }

        public DateTime? EmploymentEndDate
        {
            get
            {
                return this.Entity?.EmploymentEndDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EmploymentEndDate, value))
                    {
                        this.Entity.EmploymentEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmploymentEndDate);
                }
            }
        }

        public DateTime? LastClosedPeriod
        {
            get
            {
                return this.Entity?.LastClosedPeriod;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastClosedPeriod, value))
                    {
                        this.Entity.LastClosedPeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastClosedPeriod);
                }
            }
        }

        /// <summary>
        /// Maps the stored status key to its description, a KPI colour and a two-letter code for
        /// the status badge. A null or blank key leaves all three as they were.
        /// </summary>
        private void SetCrewPayrollStatus()
        {
            // PayPeriodStatusId reads null when there is no entity, so this guard also makes the
            // method change nothing until an entity is attached.
            if (!string.IsNullOrWhiteSpace(this.PayPeriodStatusId))
            {
                // Parses the key through the enum item name. A key that matches no PayrollStatus
                // member fails here, before any colour is set.
                this.StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), this.PayPeriodStatusId)));

                // Each branch compares the enum's key value with the stored id. A status with no
                // branch here still gets a description, but keeps the previous colour and code.
                if ((EnumsHelper.GetKeyValue(PayrollStatus.In_Progress)).Equals(this.PayPeriodStatusId))
                {
                    // The description has already been set at this point, so a listener reacting
                    // to StatusDescription still sees the old colour and code. Each of these two
                    // assignments then raises its own notice.
                    this.StatusColour = KPI.KPI_OnTarget;
                    this.StatusShortCode = "IP";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Open)).Equals(this.PayPeriodStatusId))
                {
                    this.StatusColour = KPI.KPI_Missed;
                    this.StatusShortCode = "OP";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Crew_PayPeriod_Closed)).Equals(this.PayPeriodStatusId))
                {
                    this.StatusColour = KPI.KPI_AtRisk;
                    this.StatusShortCode = "PC";
                }


                else if ((EnumsHelper.GetKeyValue(PayrollStatus.PayPeriod_Approved)).Equals(this.PayPeriodStatusId))
                {
                    this.StatusColour = KPI.KPI_Ambient;
                    this.StatusShortCode = "AA";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Payment_Approved)).Equals(this.PayPeriodStatusId))
                {
                    this.StatusColour = KPI.KPI_AtRisk_aggregate;
                    this.StatusShortCode = "PP";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Payment_Generated)).Equals(this.PayPeriodStatusId))
                {
                    this.StatusColour = KPI.KPI_OnTarget_aggregate;
                    this.StatusShortCode = "PG";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Payment_Confirmed)).Equals(this.PayPeriodStatusId))
                {
                    // Branches are tested in order, and the first key that matches wins. A new
                    // status added to this chain takes effect only if no earlier branch matches
                    // its key.
                    this.StatusColour = KPI.KPI_NotApplicable;
                    this.StatusShortCode = "PS";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Open_Submitted)).Equals(this.PayPeriodStatusId))
                {
                    this.StatusColour = KPI.KPI_Missed_aggregate;
                    this.StatusShortCode = "OS";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Verified)).Equals(this.PayPeriodStatusId))
                {
                    this.StatusColour = KPI.KPI_Ambient_aggregate;
                    this.StatusShortCode = "VE";
                }

                else if ((EnumsHelper.GetKeyValue(PayrollStatus.Payment_For_Approval)).Equals(this.PayPeriodStatusId))
                {
                    // Payment_For_Approval uses the same colour as In_Progress, so only the "AS"
                    // code tells the two apart.
                    this.StatusColour = KPI.KPI_OnTarget;
                    this.StatusShortCode = "AS";
                }


            }
        }


        /// <summary>
        /// Not stored on the entity. Changing the colour never marks the record dirty and is not
        /// saved with it.
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                // There is no equality check here, unlike the entity-backed setters. Assigning the
                // same colour still raises a notice.
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                // Like the colour, the code lives only in the wrapper and is replaced wholesale on
                // each call to SetCrewPayrollStatus that hits a branch.
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                // This can be set even when no branch in SetCrewPayrollStatus matches, so it may
                // describe a status whose colour and code are left over from an earlier one.
                _statusDescription = value;
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        /// <summary>
        /// Setting this writes only the stored key; StatusColour, StatusShortCode and
        /// StatusDescription keep their values until SetCrewPayrollStatus runs.
        /// </summary>
        public string PayPeriodStatusId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.PayPeriodStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive string comparison: changing the key's letter case
                    // counts as a change and marks the record dirty.
                    if (!(Object.Equals(Entity.PayPeriodStatusId, value)))
                    {
                        Entity.PayPeriodStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayPeriodStatusId);
                }
            }
        }

        public bool IsPermanentEmployee
        {
            get
            {
                // With no entity this reads false, which a binding cannot tell apart from a stored
                // false.
                return (Entity == null) ? default(bool) : Entity.IsPermanentEmployee;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting the current flag
                    // again leaves the dirty state alone.
                    if (!(Object.Equals(Entity.IsPermanentEmployee, value)))
                    {
                        Entity.IsPermanentEmployee = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPermanentEmployee);
                }
            }
        }

        public string PayId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.PayId;
            }
            set
            {
                if (Entity != null)
                {
                    // An empty string and null count as different here, so writing "" over a null
                    // PayId marks the record dirty.
                    if (!(Object.Equals(Entity.PayId, value)))
                    {
                        Entity.PayId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        /// <summary>
        /// Nothing runs in the body, so the three status fields start as null strings and the KPI
        /// enum's zero value until SetCrewPayrollStatus is called.
        /// </summary>
        public PayPeriodDetailsViewModel(PayPeriodDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
