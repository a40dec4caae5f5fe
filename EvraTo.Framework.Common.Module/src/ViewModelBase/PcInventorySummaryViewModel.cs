/*
 * Wraps a PcInventorySummary entity as a bindable view model. It passes the stored fields through
 * to the entity and adds display values computed from them. Each entity-backed setter writes to
 * the entity, calls AddConditionalIsDirty only when the value changed, and raises PropertyChanged.
 * The entity constructors run OnInitialised once, which derives the status fields, an age text and
 * the due and overdue flags from IsDeleted, InstalledDate and PciAuditDate, and turns MinValue
 * dates into null. The limit properties are plain notifying fields, so the flags reflect newly set
 * MaxLimit, MinLimit or MaxAuidtDateLimit values only after SetDueFlags is called.
 */
using System;


using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PcInventory;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PcInventorySummaryViewModel : BaseEntityWrapper<PcInventorySummary>
    {
        /// <summary>
        /// The parameterless constructor skips OnInitialised, so Status, Age and the flags keep
        /// their defaults until SetDueFlags runs or the properties are set directly.
        /// </summary>
        public PcInventorySummaryViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PcInventorySummaryViewModel(PcInventorySummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public PcInventorySummaryViewModel(PcInventorySummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor, so Entity is already in place when
            // the derived values are read. An existing entity passes false as the third base
            // argument, while the new-entity constructor passes true.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PcInventorySummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public PcInventorySummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PcInventorySummary(), context, true, isStartMarkingDirty, true)
        {
            // Runs the same derivation for the fresh PcInventorySummary created in the base call.
            OnInitialised();
        }

        /// <summary>
        /// SelectedVessel lives only on the view model: its setter never touches Entity or calls
        /// AddConditionalIsDirty, and it raises PropertyChanged on every assignment, even an
        /// unchanged one.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private bool _isAgeOverdue;
        /// <summary>
        /// Age thresholds in whole years, compared with the elapsed whole years; a null limit
        /// disables its part of the check.
        /// </summary>
        private int? _maxLimit;
        private int? _minLimit;
        private bool _isAgeDue;
        private InventoryStatus? _status;
        private KPI _statusColor;
        private string _statusDescription;
        private string _statusCode;
        private string _age;
        private bool _isAuditDateOverdue;
        /// <summary>
        /// Audit threshold in months, compared against the total elapsed months rather than years.
        /// </summary>
        private int? _maxAuidtDateLimit;
        private bool _isDeviceTypeDesktop;

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        /// <summary>
        /// Repeats the age and audit checks from OnInitialised without rebuilding Age or the status
        /// fields, so the flags can be refreshed after the limits are set.
        /// </summary>
        public void SetDueFlags()
        {
            // Both age flags are cleared first because the branches below only ever set them to
            // true; without this, a flag from an earlier call would survive a limit change.
            IsAgeOverdue = IsAgeDue = false;

            // A DateTime.MinValue install date is treated like a missing one, so neither age flag
            // is set for it.
            if (InstalledDate != null && InstalledDate != null && InstalledDate != DateTime.MinValue)
            {
                int years = DateTime.Now.Year - InstalledDate.Value.Year;
                int dateMonthDiff = (DateTime.Now.Month - InstalledDate.Value.Month);
                // Counts whole elapsed months: the year and month differences, less one when
                // today's day of month has not reached the install day. Example: installed 15 Mar
                // 2020, now 20 Jul 2024 gives 4*12+4+0 = 52.
                int months = years * 12 + dateMonthDiff + (DateTime.Now.Day < InstalledDate.Value.Day ? -1 : 0);

                // Drops a year only when the current month is earlier than the install month; the
                // day is not considered. For the example above this gives 4, and for installed 10
                // Nov 2023, now 5 Feb 2024 it gives 1-1 = 0.
                int yearsOnly = DateTime.Now.Year - InstalledDate.Value.Year
                                  - (DateTime.Now.Month < InstalledDate.Value.Month ? 1 : 0);

                // The months left after the whole years: 52-48 = 4 in the first example, and in
                // the second, months is 12-9-1 = 2, so 2-0 = 2.
                int monthsOnly = months - yearsOnly * 12;

                //For Age Over Due
                if ((MaxLimit != null && (yearsOnly > MaxLimit || (yearsOnly == MaxLimit && monthsOnly > 0))))
                {
                    IsAgeOverdue = true;
                }
                else if (((MinLimit != null && yearsOnly >= MinLimit) || (MaxLimit != null && (yearsOnly == MaxLimit && monthsOnly == 0))))
                {
                    IsAgeDue = true;
                }
            }

            // A MinValue audit date is treated as missing, just as for the install date.
            if (PciAuditDate != null && PciAuditDate != null && PciAuditDate != DateTime.MinValue)
            {
                int auditYears = DateTime.Now.Year - PciAuditDate.Value.Year;
                int auditMonthDiff = (DateTime.Now.Month - PciAuditDate.Value.Month);
                // Same whole-month count as for the install date. Example: audited 20 Jan 2023,
                // now 10 Feb 2024 gives 12+1-1 = 12.
                int auidtMonths = auditYears * 12 + auditMonthDiff + (DateTime.Now.Day < PciAuditDate.Value.Day ? -1 : 0);

                int auditYearsOnly = DateTime.Now.Year - PciAuditDate.Value.Year
                                  - (DateTime.Now.Month < PciAuditDate.Value.Month ? 1 : 0);

                int auditMonthsOnly = auidtMonths - auditYearsOnly * 12;

                //For Audit Date Over Due
                if ((MaxAuidtDateLimit != null && (auidtMonths > MaxAuidtDateLimit)))
                {
                    IsAuditDateOverdue = true;
                }
                else
                {
                    IsAuditDateOverdue = false;
                }
            }
            else
            {
                // Assigning through the property writes null to the entity; when it held MinValue,
                // this counts as a change and calls AddConditionalIsDirty.
                PciAuditDate = null;
            }
        }

        #region Properties

        

        public string PciId
        {
            get { return Entity?.PciId; }
            // Every entity-backed setter follows this pattern. With no Entity, the assignment is
            // ignored and nothing is raised. An equal value skips AddConditionalIsDirty but still
            // raises PropertyChanged.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PciId, value))
                    {
                        Entity.PciId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PciId);
                }
            }
        }


        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }


        public string Name
        {
            get { return Entity?.Name; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }


        public string Location
        {
            get { return Entity?.Location; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }


        /// <summary>
        /// Setting this does not recompute IsAuditDateOverdue; that happens only in OnInitialised
        /// and SetDueFlags.
        /// </summary>
        public DateTime? PciAuditDate
        {
            get { return Entity?.PciAuditDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PciAuditDate, value))
                    {
                        Entity.PciAuditDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PciAuditDate);
                }
            }
        }

        /// <summary>
        /// Setting this does not rebuild Age or the age flags; Age is built only in OnInitialised.
        /// </summary>
        public DateTime? InstalledDate
        {
            get { return Entity?.InstalledDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InstalledDate, value))
                    {
                        Entity.InstalledDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InstalledDate);
                }
            }
        }

        public string Ram
        {
            get { return Entity?.Ram; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Ram, value))
                    {
                        Entity.Ram = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ram);
                }
            }
        }
        public bool IsDeleted
        {
            // Reads false when there is no Entity. A later change does not update Status,
            // StatusCode or StatusColor, which are set only in OnInitialised.
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string VlkIdDeviceType
        {
            get { return Entity?.VlkIdDeviceType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdDeviceType, value))
                    {
                        Entity.VlkIdDeviceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdDeviceType);
                }
            }
        }

        /// <summary>
        /// IsDeviceTypeDesktop is derived from this only at initialisation, not when it is set
        /// later.
        /// </summary>
        public string DeviceType
        {
            get { return Entity?.DeviceType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeviceType, value))
                    {
                        Entity.DeviceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeviceType);
                }
            }
        }

        #endregion

        private void OnInitialised()
        {
            // Status, description, code and colour are chosen together from IsDeleted. Deleted
            // gives Deleted, "DL" and Red; otherwise the result is Active, "A" and Green. The
            // description comes from EnumsHelper.GetDescription for the same enum value.
            Status = IsDeleted ? InventoryStatus.Deleted : InventoryStatus.Active;
            StatusDescription = IsDeleted ? EnumsHelper.GetDescription(InventoryStatus.Deleted) : EnumsHelper.GetDescription(InventoryStatus.Active);
            StatusCode = IsDeleted ? "DL" : "A";
            StatusColor = IsDeleted ? KPI.Red : KPI.Green;


            // Uses the same month arithmetic as SetDueFlags, then also builds the Age text from
            // it.
            if (InstalledDate != null && InstalledDate != null && InstalledDate != DateTime.MinValue)
            {
                int years = DateTime.Now.Year - InstalledDate.Value.Year;
                int dateMonthDiff = (DateTime.Now.Month - InstalledDate.Value.Month);
                int months = years * 12 + dateMonthDiff + (DateTime.Now.Day < InstalledDate.Value.Day ? -1 : 0);

                int yearsOnly = DateTime.Now.Year - InstalledDate.Value.Year
                                  - (DateTime.Now.Month < InstalledDate.Value.Month ? 1 : 0);

                int monthsOnly = months - yearsOnly * 12;
                // Zero parts are left out: 4 years 4 months gives "4 Yr. 4 M", 0 years 2 months
                // gives "2 M", and 3 years 0 months gives "3 Yr. ".
                Age = (yearsOnly > 0 ? (yearsOnly.ToString() + " Yr. ") : "") + (monthsOnly > 0 ? (monthsOnly.ToString() + " M") : "");

                // Under one whole month, both parts are zero and Age is still empty, so the age is
                // shown in days instead.
                if (string.IsNullOrWhiteSpace(Age) && yearsOnly == 0 && monthsOnly == 0)
                {
                    // Counts the install day itself: an install dated at midnight today gives 0+1
                    // = 1 Day(s). The ?? 0 covers the lifted subtraction's null result, though
                    // InstalledDate is non-null in this branch.
                    var days = (DateTime.Now.Date - InstalledDate)?.Days + 1 ?? 0;
                    Age = days + " Day(s)";
                }

                //For Age Over Due
                if ((MaxLimit != null && (yearsOnly > MaxLimit || (yearsOnly == MaxLimit && monthsOnly > 0))))
                {
                    IsAgeOverdue = true;
                }
                else if (((MinLimit != null && yearsOnly >= MinLimit) || (MaxLimit != null && (yearsOnly == MaxLimit && monthsOnly == 0))))
                {
                    IsAgeDue = true;
                }
            }
            else
            {
                // Replaces a MinValue install date with null through the setter, so the wrapper
                // and the entity both report no date.
                InstalledDate = null;
            }

            if (PciAuditDate != null && PciAuditDate != null && PciAuditDate != DateTime.MinValue)
            {
                int auditYears = DateTime.Now.Year - PciAuditDate.Value.Year;
                int auditMonthDiff = (DateTime.Now.Month - PciAuditDate.Value.Month);
                int auidtMonths = auditYears * 12 + auditMonthDiff + (DateTime.Now.Day < PciAuditDate.Value.Day ? -1 : 0);

                int auditYearsOnly = DateTime.Now.Year - PciAuditDate.Value.Year
                                  - (DateTime.Now.Month < PciAuditDate.Value.Month ? 1 : 0);

                int auditMonthsOnly = auidtMonths - auditYearsOnly * 12;

                //For Audit Date Over Due
                if ((MaxAuidtDateLimit != null && (auidtMonths > MaxAuidtDateLimit)))
                {
                    IsAuditDateOverdue = true;
                }
                else
                {
                    IsAuditDateOverdue = false;
                }
            }
            else
            {
                PciAuditDate = null;
            }

            // The comparison with "Desktop" is exact and case-sensitive. A null, empty or
            // whitespace DeviceType also counts as desktop, so only a non-blank, different value
            // clears the flag.
            IsDeviceTypeDesktop = DeviceType == "Desktop" || string.IsNullOrWhiteSpace(DeviceType) ? true : false;
        }

        /// <summary>
        /// The computed properties from here on store their values on the view model only. Their
        /// setters always raise PropertyChanged and never call AddConditionalIsDirty, so changing
        /// them leaves the entity and its dirty state untouched.
        /// </summary>
        public bool IsAgeOverdue
        {
            get { return _isAgeOverdue; }
            set
            {
                _isAgeOverdue = value;
                RaisePropertyChanged(() => IsAgeOverdue);
            }
        }

        public int? MaxLimit
        {
            get { return _maxLimit; }
            set
            {
                _maxLimit = value;
                RaisePropertyChanged(() => MaxLimit);
            }
        }

        public int? MinLimit
        {
            get { return _minLimit; }
            set
            {
                _minLimit = value;
                RaisePropertyChanged(() => MinLimit);
            }
        }

        public bool IsAgeDue
        {
            get { return _isAgeDue; }
            set
            {
                _isAgeDue = value;
                RaisePropertyChanged(() => IsAgeDue);
            }
        }

        public InventoryStatus? Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        public string StatusCode
        {
            get { return _statusCode; }
            set
            {
                _statusCode = value;
                RaisePropertyChanged(() => StatusCode);
            }
        }

        public string Age
        {
            get { return _age; }
            set
            {
                _age = value;
                RaisePropertyChanged(() => Age);
            }
        }

        public bool IsAuditDateOverdue
        {
            get { return _isAuditDateOverdue; }
            set
            {
                _isAuditDateOverdue = value;
                RaisePropertyChanged(() => IsAuditDateOverdue);
            }
        }

        public int? MaxAuidtDateLimit
        {
            get { return _maxAuidtDateLimit; }
            set
            {
                _maxAuidtDateLimit = value;
                RaisePropertyChanged(() => MaxAuidtDateLimit);
            }
        }

        public bool IsDeviceTypeDesktop
        {
            get { return _isDeviceTypeDesktop; }
            set
            {
                _isDeviceTypeDesktop = value;
                RaisePropertyChanged(() => IsDeviceTypeDesktop);
            }
        }
    }
}
