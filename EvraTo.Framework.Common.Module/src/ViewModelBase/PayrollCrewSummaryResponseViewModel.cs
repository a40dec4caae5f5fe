/*
 * Wraps one crew payroll summary record so it can be bound to a screen. Dozens of properties pass
 * straight through to the wrapped entity and mark it dirty only when a value actually changes.
 * Other properties hold screen-only state such as status colours, icons, adjustment inputs and
 * child lists. The constructors decide which callbacks from the owning screen are kept; only the
 * (context, flag) constructor derives the display name, employment icon and group header, and it
 * does so once. Commands lazily create RelayCommands that call the gross payroll service with the
 * busy counter held around each call, then fill child lists or audit fields from the result.
 * SetStatus, SetCrewVCAStatus, SetOverDue and SetShowLeaverIcon are not run by the entity setters,
 * so derived display state changes only when they are invoked, and Cleanup releases lists,
 * callbacks and cached commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollCrewSummaryResponseViewModel : BaseEntityWrapper<PayrollCrewSummaryResponse>
    {
        #region ** Access Member Declarations

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the getter
        /// yields null (or false or 0 for non-nullable types) and the setter does nothing, not even
        /// raise a notification. With an Entity, a differing value is written and
        /// AddConditionalIsDirty is called, while PropertyChanged is raised even when the value is
        /// unchanged. object.Equals compares the boxed values, so assigning null over null counts
        /// as no change.
        /// </summary>
        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string PpcId
        {
            get { return Entity?.PpcId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }


        public string SetId
        {
            get { return Entity?.SetId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <summary>
        /// SetOverDue compares only the month and year of this date with the pay period start;
        /// there a null value is read as DateTime.MinValue.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// SetOverDue reads this with GetValueOrDefault, so a null end date becomes
        /// DateTime.MinValue, always falls before the period start and makes IsOverDue true.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// CrewFullName is built from LastName and FirstName only in OnInitialised; setting either
        /// one here later does not rebuild it.
        /// </summary>
        public string FirstName
        {
            get { return Entity?.FirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string MiddleName
        {
            get { return Entity?.MiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string LastName
        {
            get { return Entity?.LastName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity?.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity?.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public int? RankSequenceNumber
        {
            get { return Entity?.RankSequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public string DepId
        {
            get { return Entity?.DepId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity?.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity?.DepartmentShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// SetShowLeaverIcon compares this against the literal 2; editing it here does not rerun
        /// that method.
        /// </summary>
        public int? SasId
        {
            get { return Entity?.SasId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        public int? CountDays
        {
            get { return Entity?.CountDays; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountDays, value))
                    {
                        Entity.CountDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountDays);
                }
            }
        }

        /// <summary>
        /// IsValidationError and SetStatus are both computed from this key. This setter raises only
        /// PaymentStatusId, so a bound IsValidationError refreshes when OnInitialised or the
        /// WarningList setter raises it. Colour and short code change only when SetStatus is
        /// called.
        /// </summary>
        public string PaymentStatusId
        {
            get { return Entity?.PaymentStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaymentStatusId, value))
                    {
                        Entity.PaymentStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaymentStatusId);
                }
            }
        }

        /// <summary>
        /// For the decimal properties, object.Equals uses decimal value equality, so replacing 1.5
        /// with 1.50 counts as unchanged and does not mark the entity dirty, even though the scale
        /// differs.
        /// </summary>
        public decimal? OvertimeHours
        {
            get { return Entity?.OvertimeHours; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OvertimeHours, value))
                    {
                        Entity.OvertimeHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OvertimeHours);
                }
            }
        }

        public decimal? Earnings
        {
            get { return Entity?.Earnings; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Earnings, value))
                    {
                        Entity.Earnings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Earnings);
                }
            }
        }

        public decimal? Deduction
        {
            get { return Entity?.Deduction; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Deduction, value))
                    {
                        Entity.Deduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deduction);
                }
            }
        }

        public decimal? Expenses
        {
            get { return Entity?.Expenses; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Expenses, value))
                    {
                        Entity.Expenses = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Expenses);
                }
            }
        }

        public decimal? Contribution
        {
            get { return Entity?.Contribution; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Contribution, value))
                    {
                        Entity.Contribution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Contribution);
                }
            }
        }

        public decimal? PreviousBalance
        {
            get { return Entity?.PreviousBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousBalance, value))
                    {
                        Entity.PreviousBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousBalance);
                }
            }
        }

        public decimal? FinalBalance
        {
            get { return Entity?.FinalBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FinalBalance, value))
                    {
                        Entity.FinalBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinalBalance);
                }
            }
        }

        public decimal? Balance
        {
            get { return Entity?.Balance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Balance, value))
                    {
                        Entity.Balance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Balance);
                }
            }
        }

        /// <summary>
        /// The middle branch of SetShowLeaverIcon needs this to equal "OB" exactly; string == is
        /// ordinal and case-sensitive, so "ob" does not match.
        /// </summary>
        public string StsId
        {
            get { return Entity?.StsId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        public string ContractId
        {
            get { return Entity?.ContractId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        public DateTime? DOB
        {
            get { return Entity?.DOB; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DOB, value))
                    {
                        Entity.DOB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DOB);
                }
            }
        }

        public decimal? OnboardDays
        {
            get { return Entity?.OnboardDays; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardDays, value))
                    {
                        Entity.OnboardDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardDays);
                }
            }
        }

        public decimal? TravelDays
        {
            get { return Entity?.TravelDays; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelDays, value))
                    {
                        Entity.TravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDays);
                }
            }
        }

        /// <summary>
        /// For the non-nullable bools, the getter returns false when there is no Entity, so a
        /// missing record reads the same as an explicit false.
        /// </summary>
        public bool IsOfficer
        {
            get { return Entity != null && Entity.IsOfficer; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficer, value))
                    {
                        Entity.IsOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficer);
                }
            }
        }

        public decimal? RollOverBalance
        {
            get { return Entity?.RollOverBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RollOverBalance, value))
                    {
                        Entity.RollOverBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RollOverBalance);
                }
            }
        }

        public decimal? EstContractualEarning
        {
            get { return Entity?.EstContractualEarning; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstContractualEarning, value))
                    {
                        Entity.EstContractualEarning = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstContractualEarning);
                }
            }
        }

        /// <summary>
        /// Concatenated into GroupByCrewNatBalance once, in OnInitialised; a null id shows there as
        /// nothing after "Nat: " because string concatenation treats null as empty.
        /// </summary>
        public string NatId
        {
            get { return Entity?.NatId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        public string NatDescription
        {
            get { return Entity?.NatDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NatDescription, value))
                    {
                        Entity.NatDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatDescription);
                }
            }
        }

        /// <summary>
        /// Nullable flag; SetShowLeaverIcon reads it as IsLeaver ?? false, so null behaves like
        /// false.
        /// </summary>
        public bool? IsLeaver
        {
            get { return Entity?.IsLeaver; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLeaver, value))
                    {
                        Entity.IsLeaver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLeaver);
                }
            }
        }

        public string CrewEttId
        {
            get { return Entity?.CrewEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewEttId, value))
                    {
                        Entity.CrewEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewEttId);
                }
            }
        }

        public string PayEttId
        {
            get { return Entity?.PayEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayEttId, value))
                    {
                        Entity.PayEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayEttId);
                }
            }
        }

        /// <summary>
        /// Non-nullable decimal; the getter returns 0 without an Entity, which cannot be told apart
        /// from a stored zero.
        /// </summary>
        public decimal AccumulatedAmount
        {
            get { return Entity != null ? Entity.AccumulatedAmount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccumulatedAmount, value))
                    {
                        Entity.AccumulatedAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccumulatedAmount);
                }
            }
        }

        public bool IsExcluded
        {
            get { return Entity != null && Entity.IsExcluded; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExcluded, value))
                    {
                        Entity.IsExcluded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExcluded);
                }
            }
        }

        public string PayCenterName
        {
            get { return Entity?.PayCenterName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayCenterName, value))
                    {
                        Entity.PayCenterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayCenterName);
                }
            }
        }

        public string PayCenterShortCode
        {
            get { return Entity?.PayCenterShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayCenterShortCode, value))
                    {
                        Entity.PayCenterShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayCenterShortCode);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this with the key values of three CrewEmploymentType items to
        /// pick the employment icon; any other value, including null, leaves the icon fields unset.
        /// </summary>
        public string EmploymentType
        {
            get { return Entity?.EmploymentType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EmploymentType, value))
                    {
                        Entity.EmploymentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmploymentType);
                }
            }
        }

        public string RankCategory
        {
            get { return Entity?.RankCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankCategory, value))
                    {
                        Entity.RankCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategory);
                }
            }
        }

        public string CrewPCN
        {
            get { return Entity?.CrewPCN; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        public string PortId
        {
            get { return Entity?.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string CrewStatusDescription
        {
            get { return Entity?.CrewStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewStatusDescription, value))
                    {
                        Entity.CrewStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatusDescription);
                }
            }
        }

        public string CrewStatus
        {
            get { return Entity?.CrewStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }

        public DateTime? FDS
        {
            get { return Entity?.FDS; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FDS, value))
                    {
                        Entity.FDS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FDS);
                }
            }
        }

        public DateTime? LDS
        {
            get { return Entity?.LDS; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LDS, value))
                    {
                        Entity.LDS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LDS);
                }
            }
        }

        public string PPHId
        {
            get { return Entity?.PPHId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PPHId, value))
                    {
                        Entity.PPHId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PPHId);
                }
            }
        }

        public string ADNOCID
        {
            get { return Entity?.ADNOCID; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ADNOCID, value))
                    {
                        Entity.ADNOCID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ADNOCID);
                }
            }
        }

        /// <summary>
        /// One of the three flags that IsApproved combines; IsApproved raises no notification of
        /// its own when any of them changes.
        /// </summary>
        public bool IsTimesheetApproved
        {
            get { return Entity != null && Entity.IsTimesheetApproved; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTimesheetApproved, value))
                    {
                        Entity.IsTimesheetApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTimesheetApproved);
                }
            }
        }

        public bool IsAllowanceApproved
        {
            get { return Entity != null && Entity.IsAllowanceApproved; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAllowanceApproved, value))
                    {
                        Entity.IsAllowanceApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllowanceApproved);
                }
            }
        }

        public bool IsFinalValidationApproved
        {
            get { return Entity != null && Entity.IsFinalValidationApproved; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFinalValidationApproved, value))
                    {
                        Entity.IsFinalValidationApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFinalValidationApproved);
                }
            }
        }

        public bool IsContractTypePermanent
        {
            get { return Entity != null && Entity.IsContractTypePermanent; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContractTypePermanent, value))
                    {
                        Entity.IsContractTypePermanent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContractTypePermanent);
                }
            }
        }

        /// <summary>
        /// Formatted with "{0:0.00}" into GroupByCrewNatBalance; a null value formats as an empty
        /// string, and 1234.5 becomes "1234.50".
        /// </summary>
        public decimal? GroupRolloverBalance
        {
            get { return Entity?.GroupRolloverBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupRolloverBalance, value))
                    {
                        Entity.GroupRolloverBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupRolloverBalance);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so GroupByCrewNatBalance shows "0.00" both when there is no Entity and
        /// when the stored amount is zero.
        /// </summary>
        public decimal GroupAccumulatedAmount
        {
            get { return Entity != null ? Entity.GroupAccumulatedAmount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupAccumulatedAmount, value))
                    {
                        Entity.GroupAccumulatedAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupAccumulatedAmount);
                }            }
        }

        public decimal? GroupFinalBalance
        {
            get { return Entity?.GroupFinalBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupFinalBalance, value))
                    {
                        Entity.GroupFinalBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupFinalBalance);
                }
            }
        }

        public bool IsCrewContractExpired
        {
            get { return Entity != null && Entity.IsCrewContractExpired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewContractExpired, value))
                    {
                        Entity.IsCrewContractExpired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewContractExpired);
                }
            }
        }

        /// <summary>
        /// SetCrewVCAStatus maps three values of this enum to colours; setting it here does not
        /// call that method.
        /// </summary>
        public TransactionPayrollStatus? CrewVCAStatus
        {
            get { return Entity?.CrewVCAStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewVCAStatus, value))
                    {
                        Entity.CrewVCAStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewVCAStatus);
                }
            }
        }

        public string CrewVCAStatusDescription
        {
            get { return Entity?.CrewVCAStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewVCAStatusDescription, value))
                    {
                        Entity.CrewVCAStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewVCAStatusDescription);
                }
            }
        }

        /// <summary>
        /// The AdjustmentCost setter reads this to decide whether to copy the cost into
        /// AdjustmentAmount, and then forces it to 100. That assignment goes through this setter,
        /// so it marks the entity dirty whenever the ratio was anything other than 100.
        /// </summary>
        public decimal PayRatio
        {
            get { return Entity != null ? Entity.PayRatio : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayRatio, value))
                    {
                        Entity.PayRatio = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRatio);
                }
            }
        }

        public decimal LeaveRatio
        {
            get { return Entity != null ? Entity.LeaveRatio : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeaveRatio, value))
                    {
                        Entity.LeaveRatio = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeaveRatio);
                }
            }
        }

        public decimal LeaveDaysEarned
        {
            get { return Entity != null ? Entity.LeaveDaysEarned : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeaveDaysEarned, value))
                    {
                        Entity.LeaveDaysEarned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeaveDaysEarned);
                }
            }
        }

        public decimal LeaveDaysConsumed
        {
            get { return Entity != null ? Entity.LeaveDaysConsumed : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeaveDaysConsumed, value))
                    {
                        Entity.LeaveDaysConsumed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeaveDaysConsumed);
                }
            }
        }


        public bool IsObTxnSubmited
        {
            get { return Entity != null && Entity.IsObTxnSubmited; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsObTxnSubmited, value))
                    {
                        Entity.IsObTxnSubmited = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsObTxnSubmited);
                }
            }
        }

        public bool IsExtraCrew
        {
            get { return Entity != null && Entity.IsExtraCrew; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExtraCrew, value))
                    {
                        Entity.IsExtraCrew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExtraCrew);
                }
            }
        }
        #endregion

        #region ** Non-Access Member Declarations
        /// <summary>
        /// Wraps a freshly created PayrollCrewSummaryResponse and is the only constructor that runs
        /// OnInitialised, so the derived name, icon and group header reflect whatever values the
        /// new entity starts with.
        /// </summary>
        public PayrollCrewSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PayrollCrewSummaryResponse(), context, true, isStartMarkingDirty, true) => OnInitialised();
        

        /// <summary>
        /// Computes display-only values once from the current entity. None of them is refreshed
        /// when the underlying properties change later, so a caller that edits names, employment
        /// type, nationality or group balances must set the derived properties itself.
        /// </summary>
        private void OnInitialised()
        {
            
            // LastName "Doe" and FirstName "Ann" give "Doe, Ann". A blank LastName gives just
            // "Ann", a blank FirstName gives "Doe, " with the separator kept, and both blank give
            // an empty string.
            CrewFullName = (!string.IsNullOrWhiteSpace(LastName) ? LastName + ", " : "") + (!string.IsNullOrWhiteSpace(FirstName) ? FirstName : "");
            // IsValidationError is computed on each read, so it is raised here to make bindings
            // pick up the value read from the wrapped entity.
            RaisePropertyChanged(() => IsValidationError);
            // Nothing earlier in this constructor sets IsSigningOff, so the middle branch of
            // SetShowLeaverIcon applies only if it was already true; call SetShowLeaverIcon again
            // after SetOverDue to take that branch into account.
            SetShowLeaverIcon();

            // Compares string key values. The three branches pick different icons and
            // descriptions, but all of them set the colour to KPI.Red; when none matches, the
            // icon, its description and its colour keep their previous values.
            if (EmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Agency))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
                EmploymentIconColor = KPI.Red;
            }
            else if (EmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.OwnersPool))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.Owner);
                EmploymentIconColor = KPI.Red; 
            }
            else if (EmploymentType == EnumsHelper.GetKeyValue(CrewEmploymentType.Direct ))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
                EmploymentIconColor = KPI.Red;
            }
            // Builds the group header with fixed runs of spaces between the parts. With
            // GroupRolloverBalance 10 and GroupAccumulatedAmount 2.5, the two amounts render as
            // "10.00" and "2.50" after the name and nationality.
            GroupByCrewNatBalance = CrewFullName + "         Nat: " + NatId +
                "         Opening Bal: " + string.Format("{0:0.00}", GroupRolloverBalance) +
                "         Accu Bal: " + string.Format("{0:0.00}", GroupAccumulatedAmount);

        }
        #region Public Properties
        /// <summary>
        /// Recomputed on every read with ordinal, case-sensitive string equality against the
        /// ValidationError key.
        /// </summary>
        public bool IsValidationError => PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.ValidationError);

        /// <summary>
        /// Computed on each read from three entity flags; each flag reads false without an Entity,
        /// so IsApproved is then false too.
        /// </summary>
        public bool IsApproved => IsTimesheetApproved && IsAllowanceApproved && IsFinalValidationApproved;

      
        /// <summary>
        /// Each command is created on first access and cached in its field. Cleanup nulls four of
        /// these fields, so the next access to one of those properties builds a fresh command.
        /// </summary>
        public RelayCommand CrewLogsCommand => _crewLogsCommand ?? (_crewLogsCommand = new RelayCommand(GetCrewLogs));
        public RelayCommand AccumulativeInfoCommand => _accumulativeInfoCommand ?? (_accumulativeInfoCommand = new RelayCommand(GetAccumulativeInfo));
        /// <summary>
        /// GetContractualEarnings is async void, so executing this command returns as soon as the
        /// service call starts.
        /// </summary>
        public RelayCommand ContractualEarningDetailsCommand => _contractualEarningDetailsCommand ?? (_contractualEarningDetailsCommand = new RelayCommand(GetContractualEarnings));
        public RelayCommand OpenCrewListCommand => _openCrewListCommand ?? (_openCrewListCommand = new RelayCommand(OpenCrewList));
        /// <summary>
        /// GetEventType is async void as well; the command returns before LogDate and UpdatedBy are
        /// filled.
        /// </summary>
        public RelayCommand GetEventTypeCommand => _getEventTypeCommand ?? (_getEventTypeCommand = new RelayCommand(GetEventType));

        #endregion

        #region private fields

        /// <summary>
        /// Callbacks supplied by the owning screen through the constructors. Each one is invoked
        /// with ?., so an overload that does not pass it leaves it null and the call is skipped.
        /// </summary>
        private Action _raiseCommandChanges;
        private Action _updateAdjustmentAmount;
        private Action _callAlertForMissingAdjustment;

        private bool _hasCrewListAccess;
        private KPI _employmentIconColor;
        private string _employementIconDescription;
        private string _employementIcon;
        private RelayCommand _crewLogsCommand;
        private RelayCommand _accumulativeInfoCommand;
        private string _vesselCurrency;
        private SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> _accumulatorList;
        private bool _isSigningOff;
        private bool _isOverDue;
        private bool? _showLeaverIcon;
        private string _crewFullName;
        private decimal? _adjustmentCost;
        private decimal? _adjustmentAmount;
        private decimal? _tempAdjustmentAmount;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;
        private KPI _crewVCAStatusColor;
        /// <summary>
        /// Plain public field, so assigning it raises no notification by itself. The validation
        /// messages read it each time they run, and the AdjustmentAmount setter raises a change
        /// under its name.
        /// </summary>
        public bool IsPayscaleAlreadyAdded;
        private List<PayrollAuditLogResponseViewModel> _warningList;
        private string _clientId;
        private DateTime? _payPeriodStartDate;
        private SpecialisedObservableCollection<CrewContractualEarningDetailsViewModel> _contractualEarningList;
        private string _adjustmentReason;
        private int _serialNumber;
        private string _groupByCrewNatBalance;
        private RelayCommand _contractualEarningDetailsCommand;
        /// <summary>
        /// Set to 1 by the two callback constructors; the other constructors do not set it.
        /// </summary>
        private decimal _exchangeRate;
        private RelayCommand _openCrewListCommand;
        /// <summary>
        /// Gates the PayRatio branch of the AdjustmentCost setter; only the three-argument callback
        /// constructor turns it on.
        /// </summary>
        private bool _validationCheck;
        private bool _isValidationAdjustmentAmount;
        /// <summary>
        /// First-change latches. Each goes true on the first assignment to its property and stays
        /// true until it is reset through the matching public property. AdjustmentCost and
        /// AdjustmentAmount use theirs to fire callbacks only on the first assignment.
        /// </summary>
        private bool _isAdjustmentCostChanged;
        private bool _isAdjustmentAmountChanged;
        private bool _isTempAdjustmentAmountChanged;
        private bool _isAdjustmentReasonChanged;
        private string _seniorityApplicableReason;
        private string _joinerLeaver;
        private string _joinerLeaverDescription;
        private DateTime? _logDate;
        private string _updatedBy;
        private RelayCommand _getEventTypeCommand;

        #endregion
        /// <summary>
        /// Passes a null navigation context. This overload sets up no callbacks and no validation
        /// rules, and it does not run OnInitialised.
        /// </summary>
        public PayrollCrewSummaryResponseViewModel()
            : base(new PayrollCrewSummaryResponse(), null, true)
        {
        }

        /// <summary>
        /// Plain wrapper over an existing entity; it sets up no callbacks, no validation rules and
        /// no derived display values.
        /// </summary>
        public PayrollCrewSummaryResponseViewModel(PayrollCrewSummaryResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Same as the two-argument overload, but passes isNew through to the base class.
        /// </summary>
        public PayrollCrewSummaryResponseViewModel(PayrollCrewSummaryResponse entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }

        /// <summary>
        /// Constructor for Gross pay
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="raiseCommandChanges"></param>
        public PayrollCrewSummaryResponseViewModel(PayrollCrewSummaryResponse entity, INavigationContext context, Action raiseCommandChanges) : this(entity, context)
        {
            // Keeps the owner's callback, fixes the exchange rate at 1 and turns on
            // ValidationCheck before the rules are added, so AdjustmentCost can copy its value
            // into AdjustmentAmount when PayRatio is 100.
            _raiseCommandChanges = raiseCommandChanges;
            _exchangeRate = 1;
            ValidationCheck = true;
            // Nothing in this constructor sets IsValidationAdjustmentAmount, so at this point only
            // the AdjustmentCost rule is registered.
            AddValidationRules();
        }

        /// <summary>
        /// Like the three-argument overload, plus the two adjustment callbacks. It does not set
        /// ValidationCheck, so the PayRatio-based copy in AdjustmentCost runs only if
        /// ValidationCheck is set to true afterwards.
        /// </summary>
        public PayrollCrewSummaryResponseViewModel(PayrollCrewSummaryResponse entity, INavigationContext context, Action raiseCommandChanges, Action updateAdjustmentAmount, Action callAlertForMissingAdjustment) : this(entity, context)
        {
            _raiseCommandChanges = raiseCommandChanges;
            _exchangeRate = 1;
            _updateAdjustmentAmount = updateAdjustmentAmount;
            _callAlertForMissingAdjustment = callAlertForMissingAdjustment;
            AddValidationRules();
        }

        /// <summary>
        /// Produces a three-state result: true for a leaver; false when SasId is 2, IsSigningOff is
        /// true and StsId is "OB"; null otherwise. The checks run in order, so IsLeaver true wins.
        /// IsSigningOff comes from SetOverDue, which therefore has to run first.
        /// </summary>
        public void SetShowLeaverIcon()
        {
            // With IsLeaver null, SasId 2, IsSigningOff true and StsId "OB", the result is false;
            // change SasId to 3 and it becomes null.
            if (IsLeaver ?? false)
                ShowLeaverIcon = true;
            else if(SasId == 2 && IsSigningOff && StsId == "OB" )
                ShowLeaverIcon = false;
            else
                ShowLeaverIcon = null;
        }

        /// <summary>
        /// Does nothing at all, with no message, when either the vessel id or the vessel name is
        /// null or empty. HasCrewListAccess starts false, so the owner must set it, or the user
        /// sees the no-access alert instead of the crew list.
        /// </summary>
        private void OpenCrewList()
        {
            if (!string.IsNullOrEmpty(VesselId) && !string.IsNullOrEmpty(VesselName))
            {
                if (HasCrewListAccess)
                {
                    VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "You do not have access to crew list.");
                }
            }
        }

        /// <summary>
        /// Requests the accumulator rows for this crew in the pay period and rebuilds
        /// AccumulatorList from them. ClientId and PayPeriodStartDate are not entity values, so the
        /// owner must set them before this runs.
        /// </summary>
        private async Task GetAccumulativeInfoAsync()
        {
            List<CrewAccumulatorDetail> result = null;
            var request = new PayrollCrewDetailRequest()
            {
                ClientId = ClientId,
                PayPeriodStartDate = PayPeriodStartDate.GetValueOrDefault(),
                PpcId = PpcId,
                SetId = SetId,
                CrewId = CrewId
            };
            // Swaps in a new current token before the call; the other loaders reuse whatever
            // GetCurrentCancellationToken returns without replacing it.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy indicator is cleared
            // even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAccumulatorDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The list is created on first use and reused after that, so bindings keep the same
            // instance across loads.
            if (AccumulatorList == null)
            {
                AccumulatorList = new SpecialisedObservableCollection<CrewAccumulatorDetailViewModel>();
            }
            // Cleanup runs on every load, including cancelled ones where result is still null, so
            // old rows are not mixed with new ones. Each new row is wrapped with this view model's
            // NavigationContext.
            AccumulatorList.Cleanup();
            if (result != null && result.Any())
            {
                AccumulatorList.AddRange(result.Select(x => new CrewAccumulatorDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Loads the crew event audit log entries for this PpcId, filtered by the current payroll
        /// status, into WarningList. A blank PpcId skips the request.
        /// </summary>
        private async Task GetCrewLogsAsync()
        {
            List<PayrollAuditLogResponse> warningList = null;
            AddIsBusy();
            try
            {  
                if (!string.IsNullOrWhiteSpace(PpcId))
                {
                    // Status is filled only when the key lookup returns an item name, which
                    // Enum.Parse turns into the PayrollStatus value; when the lookup returns null,
                    // the request carries a null status.
                    warningList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(new PayrollAuditLogByIdRequest()
                    {
                        SourceId = PpcId,
                        TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PayrollCrewEvent),
                        Status =  EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PaymentStatusId) == null ? null : (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PaymentStatusId))
                    }
                    , GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // WarningList is replaced only by a non-empty result. An empty, null or cancelled
            // result keeps the previous list and skips the setter's notifications and its
            // _raiseCommandChanges call.
            if (warningList != null && warningList.Any())
            {
                WarningList = new List<PayrollAuditLogResponseViewModel>(warningList.Select(x => new PayrollAuditLogResponseViewModel(x,NavigationContext)));
            }
        }

        /// <summary>
        /// Maps PaymentStatusId to a description, a KPI colour and a two-letter code. A blank id
        /// changes nothing. An id with no matching branch below still gets its description but
        /// keeps the previous colour and code. The id must map to a PayrollStatus item, because the
        /// lookup result goes straight to Enum.Parse, which throws on null.
        /// </summary>
        public void SetStatus()
        {
            if (!string.IsNullOrWhiteSpace(PaymentStatusId))
            {
                StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PaymentStatusId)));

                // Each test calls string Equals on a key value, so matching is ordinal and
                // case-sensitive. ValidationInProgress and ApprovalSentToOffice share KPI.Orange
                // and differ only in their code.
                if (EnumsHelper.GetKeyValue(PayrollStatus.ValidationInProgress).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Orange;
                    StatusShortCode = "IP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Open).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Green;
                    StatusShortCode = "OP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Payment_Calculation).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Amber;
                    StatusShortCode = "PC";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.ApprovalInProgress).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Yellow;
                    StatusShortCode = "AA";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PreValidationInProgress).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Blue;
                    StatusShortCode = "PP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.ProcessingGrossArtifacts).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Purple;
                    StatusShortCode = "PG";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.FinalValidationInProgress).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Red;
                    StatusShortCode = "PS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Sent_Back_To_Vsm).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Light_Orange;
                    StatusShortCode = "OS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.ValidationError).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Gray;
                    StatusShortCode = "VE";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.ApprovalSentToOffice).Equals(PaymentStatusId))
                {
                    StatusColour = KPI.Orange;
                    StatusShortCode = "AS";
                }
            }
        }

        /// <summary>
        /// Only Settled, Transferred and Cashed set a colour; a null status or any other value
        /// leaves CrewVCAStatusColor as it was.
        /// </summary>
        public void SetCrewVCAStatus()
        {
            if (CrewVCAStatus != null)
            {
                switch (CrewVCAStatus)
                {
                    case (TransactionPayrollStatus.Settled):
                        {
                            CrewVCAStatusColor = KPI.Light_Orange;
                            break;
                        }
                    case (TransactionPayrollStatus.Transferred):
                        {
                            CrewVCAStatusColor = KPI.Blue;
                            break;
                        }
                    case (TransactionPayrollStatus.Cashed):
                        {
                            CrewVCAStatusColor = KPI.Red;
                            break;
                        }
                }
            }
           
        }

        /// <summary>
        /// Derives two flags from the crew dates and the pay period, comparing calendar dates only.
        /// IsOverDue is true when the end date falls before the period start. IsSigningOff is true
        /// when the end date shares month and year with the period end, or when the start date
        /// shares month and year with the period start; the day of the month is ignored.
        /// </summary>
        public void SetOverDue(DateTime payrollStartDate, DateTime payrollEndDate)
        {
            IsOverDue = EndDate.GetValueOrDefault().Date < payrollStartDate.Date;
            // && binds tighter than ||, so this reads as (end month and year match) or (start
            // month and year match). For a period running from the 1st to the 30th of one month,
            // an end date on the 15th of that month gives IsSigningOff true and IsOverDue false.
            // Null dates become year 1 and match no real period.
            IsSigningOff = ((EndDate.GetValueOrDefault().Date.Month == payrollEndDate.Date.Month) && (EndDate.GetValueOrDefault().Date.Year == payrollEndDate.Date.Year))
                                || (StartDate.GetValueOrDefault().Date.Month == payrollStartDate.Date.Month) && (StartDate.GetValueOrDefault().Date.Year == payrollStartDate.Date.Year);
        }

        /// <summary>
        /// Registers message delegates that are evaluated later. Each delegate reads current
        /// values, so its message follows later changes to the amounts and to
        /// IsPayscaleAlreadyAdded.
        /// </summary>
        private void AddValidationRules()
        {
            
            // Zero is tested first, so a zero cost on a crew that already has an adjustment
            // reports the zero message. A null cost is not treated as zero, because null == 0 is
            // false, so it falls through to the already-added test.
            AddPropertyValidation(() => AdjustmentCost, () => (AdjustmentCost == 0) ? "Value should be greater or less than zero." :
                    (IsPayscaleAlreadyAdded == true) ? "Adjustment already added for this crew." : null);

            // Checked once, at registration; setting IsValidationAdjustmentAmount later neither
            // adds nor removes the AdjustmentAmount rule.
            if (IsValidationAdjustmentAmount == true)
            {
                AddPropertyValidation(() => AdjustmentAmount, () => (AdjustmentAmount == 0) ? "Value should be greater or less than zero." :
               (IsPayscaleAlreadyAdded == true) ? "Adjustment already added for this crew." : null);
            }
        }

        /// <summary>
        /// Loads the contractual earnings of this crew member.
        /// </summary>
        private async void GetContractualEarnings()
        {
            // async void lets a RelayCommand, which takes an Action, start the load; the busy
            // handling lives in GetContractualEarningDetails.
            await GetContractualEarningDetails();
        }

        /// <summary>
        /// Fetches contractual earning rows by PpcId and rebuilds ContractualEarningList, using the
        /// shared current cancellation token. A blank PpcId skips the request but still cleans the
        /// list.
        /// </summary>
        private async Task GetContractualEarningDetails()
        {
            List<CrewContractualEarningDetails> result = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(PpcId))
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetContractualDetailsById(PpcId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Created on first use and then reused; Cleanup runs before the new rows are added, so
            // an empty or cancelled load leaves no new rows.
            if (ContractualEarningList == null)
            {
                ContractualEarningList = new SpecialisedObservableCollection<CrewContractualEarningDetailsViewModel>();
            }
            ContractualEarningList.Cleanup();
            if (result != null && result.Any())
            {
                ContractualEarningList.AddRange(result.Select(x => new CrewContractualEarningDetailsViewModel(x, NavigationContext)));
            }

        }

        /// <summary>
        /// Looks up Event_Was_Added audit entries for this PpcId's crew event records, with no
        /// status filter, and copies LogDate and UpdatedBy from the first entry returned. Which
        /// entry comes first depends on the order the service returns.
        /// </summary>
        private async void GetEventType()
        {
            List<PayrollAuditLogResponse> result = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(PpcId))
                {
                    result =  await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(new PayrollAuditLogByIdRequest()
                    {
                        SourceId = PpcId,
                        TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PayrollCrewEvent),
                        Status = null,
                        EventType = PRLAuditEventType.Event_Was_Added
                   
                    }
                    , GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-empty result updates the two fields; a blank PpcId, an empty result or a
            // cancellation leaves their previous values.
            if (result != null && result.Any())
            {
                LogDate = result.FirstOrDefault().LogDate;
                UpdatedBy = result.FirstOrDefault().UpdatedBy;
            }
        }

        #endregion


        #region IDisposable Support
        /// <summary>
        /// Releases what this wrapper holds before the base class cleans up. Child collections are
        /// cleaned and dropped, owner callbacks are nulled so this object no longer calls back into
        /// the screen, and four cached commands are dropped so later access builds new ones.
        /// </summary>
        public override void Cleanup()
        {
            if (AccumulatorList != null)
            {
                AccumulatorList.Cleanup();
                AccumulatorList = null;
            }
            if (ContractualEarningList != null)
            {
                ContractualEarningList.Cleanup();
                ContractualEarningList = null;
            }

            _raiseCommandChanges = null;
            _updateAdjustmentAmount = null;
            _callAlertForMissingAdjustment = null;
            _contractualEarningDetailsCommand = null;
            _crewLogsCommand = null;
            _accumulativeInfoCommand = null;
            _openCrewListCommand = null;
            // Base cleanup runs last, after this class's own references have been released.
            base.Cleanup();
        }
        #endregion

        #region Access Member Declarations

        /// <summary>
        /// This and the properties below store values in this view model only, not in Entity, so
        /// they never call AddConditionalIsDirty, and each setter raises PropertyChanged even for
        /// an unchanged value. OpenCrewList shows an alert instead of navigating while this is
        /// false.
        /// </summary>
        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set { _hasCrewListAccess = value; RaisePropertyChanged(() => HasCrewListAccess); }
        }

        /// <summary>
        /// Employment Icon Color
        /// </summary>
        public KPI EmploymentIconColor
        {
            get { return _employmentIconColor; }
            set { _employmentIconColor = value; RaisePropertyChanged(() => EmploymentIconColor); }
        }

        /// <summary>
        /// Employment Icon Description
        /// </summary>
        public string EmployementIconDescription
        {
            get { return _employementIconDescription; }
            set { _employementIconDescription = value; RaisePropertyChanged(() => EmployementIconDescription); }
        }

        /// <summary>
        /// Employment Icon
        /// </summary>
        public string EmployementIcon
        {
            get { return _employementIcon; }
            set { _employementIcon = value; RaisePropertyChanged(() => EmployementIcon); }
        }

        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { _vesselCurrency = value; RaisePropertyChanged(() => VesselCurrency); }
        }

        /// <summary>
        /// Filled by GetAccumulativeInfoAsync and set to null by Cleanup; the property itself
        /// notifies only when the instance is replaced.
        /// </summary>
        public SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> AccumulatorList
        {
            get => _accumulatorList;
            set
            {
                _accumulatorList = value;
                RaisePropertyChanged(() => AccumulatorList);
            }
        }

        /// <summary>
        /// Written by SetOverDue and read by SetShowLeaverIcon, which does not rerun when this
        /// changes.
        /// </summary>
        public bool IsSigningOff
        {
            get => _isSigningOff;
            set { _isSigningOff = value; RaisePropertyChanged(() => IsSigningOff); }
        }

        public bool IsOverDue
        {
            get => _isOverDue;
            set { _isOverDue = value; RaisePropertyChanged(() => IsOverDue);  }
        }

        /// <summary>
        /// Holds the three states that SetShowLeaverIcon produces: true, false, or null when
        /// neither case applies.
        /// </summary>
        public bool? ShowLeaverIcon
        {
            get => _showLeaverIcon;
            set { _showLeaverIcon = value; RaisePropertyChanged(() => ShowLeaverIcon); }
        }

        /// <summary>
        /// Set in OnInitialised in "Last, First" form, where it also feeds GroupByCrewNatBalance.
        /// </summary>
        public string CrewFullName
        {
            get => _crewFullName;
            set { _crewFullName = value; RaisePropertyChanged(() => CrewFullName); }
        }

        /// <summary>
        /// Each assignment drives the adjustment workflow. On the first set, with ValidationCheck
        /// on and PayRatio at 100, the cost is copied into AdjustmentAmount and the
        /// amount-validation flag goes on. Any later set, or a PayRatio other than 100, turns that
        /// flag off. The update callback fires only on the first set, and PayRatio is then forced
        /// to 100.
        /// </summary>
        public decimal? AdjustmentCost
        {
            get { return _adjustmentCost; }
            set
            {
                // The backing field is assigned first because AdjustmentAmount = AdjustmentCost
                // below reads it through the getter.
                _adjustmentCost = value;
                if (ValidationCheck)
                {
                    // Trace: a first set of 250 with PayRatio 100 turns the flag on and copies
                    // 250. A first set with PayRatio 50 turns the flag off and copies nothing;
                    // PayRatio then becomes 100, but a second set of 250 still takes the else
                    // branch, because _isAdjustmentCostChanged is already true.
                    if ((PayRatio == 100) && _isAdjustmentCostChanged == false)
                    {
                        _isValidationAdjustmentAmount = true;
                        // Goes through the AdjustmentAmount setter, so the missing-adjustment
                        // alert fires here if the amount has not been assigned before.
                        AdjustmentAmount = AdjustmentCost;
                        RaisePropertyChanged(() => IsValidationAdjustmentAmount);
                    }
                    else
                    {
                        _isValidationAdjustmentAmount = false;
                        RaisePropertyChanged(() => IsValidationAdjustmentAmount);
                    }
                }

                // Tested before the latch below is set, so the owner's update callback runs only
                // for the first cost assignment, after any copy into AdjustmentAmount.
                if (!_isAdjustmentCostChanged)
                {
                    _updateAdjustmentAmount?.Invoke();
                }
                // Runs on every set. Through the entity-backed PayRatio setter, it marks the
                // entity dirty if the ratio was not already 100, and it does nothing when there is
                // no Entity.
                PayRatio = 100;
                _isAdjustmentCostChanged = true;
                RaisePropertyChanged(() => AdjustmentCost);
            }
        }

        /// <summary>
        /// Stores the amount and, on its first assignment only, calls the owner's
        /// missing-adjustment alert; it also raises a change under the IsPayscaleAlreadyAdded name.
        /// </summary>
        public decimal? AdjustmentAmount
        {
            get { return _adjustmentAmount; }
            set
            {
                _adjustmentAmount = value;

                // The latch stays true until it is reset through IsAdjustmentAmountChanged, so the
                // alert fires once even when the copy from AdjustmentCost and a later edit both
                // set the amount.
                if (_isAdjustmentAmountChanged == false)
                {
                    _callAlertForMissingAdjustment?.Invoke();
                }

                _isAdjustmentAmountChanged = true;
                RaisePropertyChanged(() => AdjustmentAmount);
                RaisePropertyChanged(() => IsPayscaleAlreadyAdded);
            }
        }

        /// <summary>
        /// Only stores the value and latches IsTempAdjustmentAmountChanged; no callback or
        /// validation rule is tied to it.
        /// </summary>
        public decimal? TempAdjustmentAmount
        {
            get { return _tempAdjustmentAmount; }
            set
            {
                _tempAdjustmentAmount = value;
                _isTempAdjustmentAmountChanged = true;
                RaisePropertyChanged(() => TempAdjustmentAmount);
            }
        }

        public string StatusDescription
        {
            get => _statusDescription;
            set { _statusDescription = value; RaisePropertyChanged(() => StatusDescription); }
        }

        public KPI StatusColour
        {
            get => _statusColour;
            set { _statusColour = value; RaisePropertyChanged(() => StatusColour); }
        }

        public string StatusShortCode
        {
            get => _statusShortCode;
            set { _statusShortCode = value; RaisePropertyChanged(() => StatusShortCode); }
        }

        public KPI CrewVCAStatusColor
        {
            get => _crewVCAStatusColor;
            set { _crewVCAStatusColor = value; RaisePropertyChanged(() => CrewVCAStatusColor); }
        }

        /// <summary>
        /// Replacing the list also re-raises IsValidationError and calls the owner's
        /// command-refresh callback, so command availability can follow new warnings.
        /// </summary>
        public List<PayrollAuditLogResponseViewModel> WarningList
        {
            get => _warningList;
            set
            {
                _warningList = value;
                RaisePropertyChanged(() => WarningList);
                RaisePropertyChanged(() => IsValidationError);
                _raiseCommandChanges?.Invoke();
            }
        }

        /// <summary>
        /// Part of the accumulator request; it is not copied to or from Entity.
        /// </summary>
        public string ClientId
        {
            get => _clientId;
            set
            {
                _clientId = value;
                RaisePropertyChanged(() => ClientId);
            }
        }

        /// <summary>
        /// Sent in the accumulator request through GetValueOrDefault, so leaving it null sends
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? PayPeriodStartDate
        {
            get => _payPeriodStartDate;
            set
            {
                _payPeriodStartDate = value;
                RaisePropertyChanged(() => PayPeriodStartDate);
            }
        }

        public SpecialisedObservableCollection<CrewContractualEarningDetailsViewModel> ContractualEarningList
        {
            get => _contractualEarningList;
            set
            {
                _contractualEarningList = value;
                RaisePropertyChanged(() => ContractualEarningList);
            }
        }

        /// <summary>
        /// Any assignment, even of the same text, latches IsAdjustmentReasonChanged.
        /// </summary>
        public string AdjustmentReason
        {
            get
            {
                return _adjustmentReason;
            }
            set
            {
                _adjustmentReason = value;
                _isAdjustmentReasonChanged = true;
                RaisePropertyChanged(() => AdjustmentReason);
            }
        }

        public int SerialNumber
        {
            get => _serialNumber;
            set
            {
                _serialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }

        public string GroupByCrewNatBalance
        {
            get => _groupByCrewNatBalance;
            set
            {
                _groupByCrewNatBalance = value;
                RaisePropertyChanged(() => GroupByCrewNatBalance);
            }
        }

        public decimal ExchangeRate
        {
            get => _exchangeRate;
            set
            {
                _exchangeRate = value;
                RaisePropertyChanged(() => ExchangeRate);
            }
        }

        /// <summary>
        /// Gates only the PayRatio branch of the AdjustmentCost setter. When it is false, the flag
        /// and the copy are left alone, while the update callback and the PayRatio reset still run.
        /// </summary>
        public bool ValidationCheck
        {
            get => _validationCheck;
            set
            {
                _validationCheck = value;
                RaisePropertyChanged(() => ValidationCheck);
            }
        }

        /// <summary>
        /// Written by the AdjustmentCost setter through its backing field; setting it here updates
        /// the flag but does not change which validation rules are registered.
        /// </summary>
        public bool IsValidationAdjustmentAmount
        {
            get => _isValidationAdjustmentAmount;
            set
            {
                _isValidationAdjustmentAmount = value;
                RaisePropertyChanged(() => IsValidationAdjustmentAmount);
            }
        }

        /// <summary>
        /// Resetting this to false re-arms the first-set behaviour of AdjustmentCost: the copy at
        /// PayRatio 100 and the update callback.
        /// </summary>
        public bool IsAdjustmentCostChanged
        {
            get => _isAdjustmentCostChanged;
            set
            {
                _isAdjustmentCostChanged = value;
                RaisePropertyChanged(() => IsAdjustmentCostChanged);
            }
        }

        /// <summary>
        /// Resetting this to false lets the next AdjustmentAmount assignment call the
        /// missing-adjustment alert again.
        /// </summary>
        public bool IsAdjustmentAmountChanged
        {
            get => _isAdjustmentAmountChanged;
            set
            {
                _isAdjustmentAmountChanged = value;
                RaisePropertyChanged(() => IsAdjustmentAmountChanged);
            }
        }

        /// <summary>
        /// Latched by TempAdjustmentAmount and reset only through this property.
        /// </summary>
        public bool IsTempAdjustmentAmountChanged
        {
            get => _isTempAdjustmentAmountChanged;
            set
            {
                _isTempAdjustmentAmountChanged = value;
                RaisePropertyChanged(() => IsTempAdjustmentAmountChanged);
            }
        }

        /// <summary>
        /// Latched by AdjustmentReason and reset only through this property.
        /// </summary>
        public bool IsAdjustmentReasonChanged
        {
            get => _isAdjustmentReasonChanged;
            set
            {
                _isAdjustmentReasonChanged = value;
                RaisePropertyChanged(() => IsAdjustmentReasonChanged);
            }
        }

        public string SeniorityApplicableReason
        {
            get { return _seniorityApplicableReason; }
            set { _seniorityApplicableReason = value; RaisePropertyChanged(() => SeniorityApplicableReason); }
        }

        public string JoinerLeaver
        {
            get { return _joinerLeaver; }
            set { _joinerLeaver = value; RaisePropertyChanged(() => JoinerLeaver); }
        }

        public string JoinerLeaverDescription
        {
            get { return _joinerLeaverDescription; }
            set { _joinerLeaverDescription = value; RaisePropertyChanged(() => JoinerLeaverDescription); }
        }

        /// <summary>
        /// Filled by GetEventType from the first Event_Was_Added entry returned, together with
        /// UpdatedBy.
        /// </summary>
        public DateTime? LogDate
        {
            get { return _logDate; }
            set { _logDate = value; RaisePropertyChanged(() => LogDate); }
        }

        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; RaisePropertyChanged(() => UpdatedBy); }
        }

        #endregion

        /// <summary>
        /// Starts the load and discards the task so the method fits a RelayCommand. It returns
        /// before the request completes, while the busy counter shows progress.
        /// </summary>
        private void GetAccumulativeInfo()
        {
            var task = GetAccumulativeInfoAsync();
        }

        /// <summary>
        /// Same fire-and-forget start for the audit log load; WarningList updates when the task
        /// finishes with a non-empty result.
        /// </summary>
        private void GetCrewLogs()
        {
            var task = GetCrewLogsAsync();
        }
    }
}
