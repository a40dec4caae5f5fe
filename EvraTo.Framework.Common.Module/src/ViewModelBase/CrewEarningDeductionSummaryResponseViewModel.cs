/*
 * Wraps a crew earning and deduction summary entity so that it can be bound. Most properties pass
 * reads and writes straight through to the entity and mark it dirty on a real change, while a
 * second group keeps view-only state in private fields. The constructors that take a navigation
 * context run OnInitialised, which builds a display name, rescales the pension value, registers
 * range checks on pension and travel days, and composes a group header string. Two commands,
 * created on first read, call the gross payroll service: one fills a child list with accumulator
 * details and the other copies the first crew payroll calculation audit entry into LogDate and
 * UpdatedBy. SetOverDue sets two date flags from a payroll window the caller supplies, and Cleanup
 * tears down the child list and one command before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewEarningDeductionSummaryResponseViewModel : BaseEntityWrapper<CrewEarningDeductionSummaryResponse>
    {
        #region Private Variables

        /// <summary>
        /// Read only by the pension rule in CreateValidations. While it is false the pension limit
        /// is not checked at all, whatever MaxPensionFund holds.
        /// </summary>
        private bool _isPensionFundApplicable;

        /// <summary>
        /// Backs MaxTravelDays, the upper limit that the TravelDays rule compares against. It lives
        /// on the view model and not on the entity, so changing it never marks the entity dirty.
        /// </summary>
        private decimal? _maxTravelDays;

        /// <summary>
        /// Backs MaxPensionFund. It is compared with PensionFundD after scaling, so it must be in
        /// the same form: an entity that stored 0.15 shows 15 after OnInitialised, and a limit of
        /// 15 then just passes.
        /// </summary>
        private decimal? _maxPensionFund;

        /// <summary>
        /// Backs AccumulatorList. It stays null until the first accumulator load, and again after
        /// Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> _accumulatorList;

        /// <summary>
        /// Written through IsSigningOff by SetOverDue from EndDate at the time of the call.
        /// </summary>
        private bool _isSigningOff;

        /// <summary>
        /// Written through IsOverDue by SetOverDue. The EndDate setter never touches it, so both
        /// flags keep their old values until SetOverDue runs again.
        /// </summary>
        private bool _isOverDue;

        /// <summary>
        /// Holds the display name built in OnInitialised. The group header copies it at that
        /// moment, so setting CrewFullName later leaves GroupByCrewNatBalance as it was.
        /// </summary>
        private string _crewFullName;

        private decimal? _finalBalance;

        private decimal? _balance;

        /// <summary>
        /// Sent as ClientId in the accumulator request. It is not part of the entity, so whatever
        /// it holds when the command runs is sent, null included.
        /// </summary>
        private string _clientId;

        /// <summary>
        /// Sent as PayPeriodStartDate in the accumulator request. When it is null,
        /// GetValueOrDefault sends DateTime.MinValue instead of leaving the field out.
        /// </summary>
        private DateTime? _payPeriodStartDate;

        private DateTime? _payPeriodEndDate;

        /// <summary>
        /// Holds the header text composed once in OnInitialised from the name, NatId and the two
        /// group balances.
        /// </summary>
        private string _groupByCrewNatBalance;

        private string _joinerLeaver;

        private string _joinerLeaverDescription;

        /// <summary>
        /// Filled from the first audit entry that GetEventType receives. It stays null until a load
        /// returns at least one entry.
        /// </summary>
        private DateTime? _logDate;

        /// <summary>
        /// Set together with _logDate from the same first audit entry, so the two always describe
        /// one entry.
        /// </summary>
        private string _updatedBy;

        /// <summary>
        /// Created on the first read of AccumulativeInfoCommand and set back to null in Cleanup, so
        /// a read after Cleanup builds a new command bound to GetAccumulativeInfo.
        /// </summary>
        private RelayCommand _accumulativeInfoCommand;

        /// <summary>
        /// Created on the first read of GetEventTypeCommand. From then on every read returns that
        /// same instance, so a binding that reads it twice gets one object.
        /// </summary>
        private RelayCommand _getEventTypeCommand;

        #endregion

        #region Property

        /// <summary>
        /// Every entity-backed property below follows the same pattern. When there is no entity,
        /// reading gives the type default and writing does nothing, and no change notice is raised.
        /// Dirty marking happens only on a real change, but the change notice is raised on every
        /// set while an entity exists.
        /// </summary>
        public string CrewId
        {
            // Also sent as CrewId in the accumulator request built by GetAccumulativeInfoAsync,
            // using whatever is stored when the command runs.
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals is ordinal and case-sensitive, so changing "ab"
                    // to "AB" counts as a change, and null and "" are different values that each
                    // mark the entity dirty when swapped.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    // The lambda form takes the name from the property itself, so a rename of the
                    // property keeps the notice in step without a string literal.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised to build CrewFullName. Later edits here change neither
        /// CrewFullName nor the group header.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        /// <summary>
        /// OnInitialised tests this with IsNullOrWhiteSpace, so a last name made only of spaces is
        /// treated as missing and gives no comma.
        /// </summary>
        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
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
            get { return Entity != null ? Entity.RankDescription : null; }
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
            get { return Entity != null ? Entity.RankShortCode : null; }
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
        /// <summary>
        /// With no entity this reads null and not 0, unlike PsnAttribute, whose plain int type
        /// falls back to 0.
        /// </summary>
        public int? RankSequenceNumber
        {
            get { return Entity != null ? Entity.RankSequenceNumber : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Both int? values are boxed before comparison, and two nulls compare equal,
                    // so setting null over null changes nothing and marks nothing dirty.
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
            get { return Entity != null ? Entity.DepId : null; }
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
            get { return Entity != null ? Entity.DepartmentName : null; }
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
            get { return Entity != null ? Entity.DepartmentShortCode : null; }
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
        public int? SasId
        {
            get { return Entity != null ? Entity.SasId : default(int?); }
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
        public string CrewDepartment
        {
            get { return Entity != null ? Entity.CrewDepartment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDepartment, value))
                    {
                        Entity.CrewDepartment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewDepartment);
                }
            }
        }
        public DateTime? StartDate
        {
            get { return Entity != null ? Entity.StartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs only in its
                    // Kind counts as no change, and the entity keeps its old Kind.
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
        /// SetOverDue reads this value. Changing it here recomputes neither IsOverDue nor
        /// IsSigningOff.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity != null ? Entity.EndDate : default(DateTime?); }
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
        public string CrewStatus
        {
            get { return Entity != null ? Entity.CrewStatus : null; }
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
        public string ContractId
        {
            get { return Entity != null ? Entity.ContractId : null; }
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
        public string PsnId
        {
            get { return Entity != null ? Entity.PsnId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsnId);
                }
            }
        }
        public string PsnName
        {
            get { return Entity != null ? Entity.PsnName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsnName, value))
                    {
                        Entity.PsnName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsnName);
                }
            }
        }
        /// <summary>
        /// Sent as SetId in the accumulator request, together with CrewId and PPCId.
        /// </summary>
        public string SetId
        {
            get { return Entity != null ? Entity.SetId : null; }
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
        public string StsId
        {
            get { return Entity != null ? Entity.StsId : null; }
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
        public decimal? PPOValue
        {
            get { return Entity != null ? Entity.PPOValue : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores trailing zeros. With 2.5 stored, setting 2.50 is no
                    // change, so the entity keeps 2.5 with its original scale and nothing is
                    // marked dirty.
                    if (!object.Equals(Entity.PPOValue, value))
                    {
                        Entity.PPOValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PPOValue);
                }
            }
        }
        /// <summary>
        /// A plain int, so with no entity it reads 0. A reader cannot tell a missing entity from a
        /// stored 0.
        /// </summary>
        public int PsnAttribute
        {
            get { return Entity != null ? Entity.PsnAttribute : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsnAttribute, value))
                    {
                        Entity.PsnAttribute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsnAttribute);
                }
            }
        }
        /// <summary>
        /// The lower-case name is bound as it stands and must match the entity member.
        /// </summary>
        public decimal? total
        {
            get { return Entity != null ? Entity.total : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.total, value))
                    {
                        Entity.total = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => total);
                }
            }
        }
        /// <summary>
        /// Copied into GroupByCrewNatBalance once, during OnInitialised. A null value leaves an
        /// empty gap after the label.
        /// </summary>
        public string NatId
        {
            get { return Entity != null ? Entity.NatId : null; }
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
            get { return Entity != null ? Entity.NatDescription : null; }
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
        /// Earnings, Deduction and TotalValue are stored separately. No setter here recomputes one
        /// from the others.
        /// </summary>
        public decimal? Earnings
        {
            get { return Entity != null ? Entity.Earnings : default(decimal?); }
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
            get { return Entity != null ? Entity.Deduction : default(decimal?); }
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
        public decimal? TotalValue
        {
            get { return Entity != null ? Entity.TotalValue : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalValue, value))
                    {
                        Entity.TotalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalValue);
                }
            }
        }
        /// <summary>
        /// A plain bool, so with no entity it reads false, the same as a stored false.
        /// </summary>
        public bool IsOfficer
        {
            get { return Entity != null ? Entity.IsOfficer : false; }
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
        public decimal? EstContractualEarnings
        {
            get { return Entity != null ? Entity.EstContractualEarnings : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstContractualEarnings, value))
                    {
                        Entity.EstContractualEarnings = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstContractualEarnings);
                }
            }
        }
        /// <summary>
        /// Kept apart from GroupRolloverBalance. The group header uses only the group value, never
        /// this one.
        /// </summary>
        public decimal? RolloverBalance
        {
            get { return Entity != null ? Entity.RolloverBalance : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RolloverBalance, value))
                    {
                        Entity.RolloverBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RolloverBalance);
                }
            }
        }
        /// <summary>
        /// The key for both loads. It is sent as PpcId in the accumulator request and as SourceId
        /// in the audit request, and when it is blank GetEventType sends no request.
        /// </summary>
        public string PPCId
        {
            get { return Entity != null ? Entity.PPCId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PPCId, value))
                    {
                        Entity.PPCId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PPCId);
                }
            }
        }
        /// <summary>
        /// A nullable bool has three states. Setting false over null counts as a change and marks
        /// the entity dirty.
        /// </summary>
        public bool? IsLeaver
        {
            get { return Entity != null ? Entity.IsLeaver : default(bool?); }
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
        public decimal? ObDays
        {
            get { return Entity != null ? Entity.ObDays : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObDays, value))
                    {
                        Entity.ObDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ObDays);
                }
            }
        }
        /// <summary>
        /// The TravelDays rule checks this value. For example, with MaxTravelDays of 10, a value of
        /// 12 gives "Travel days cannot be greater than 10." and 10 passes, because the test is
        /// strictly greater than.
        /// </summary>
        public decimal? TravelDays
        {
            get { return Entity != null ? Entity.TravelDays : default(decimal?); }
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
        /// A plain decimal, so with no entity it reads 0 and cannot be told apart from a stored
        /// zero.
        /// </summary>
        public decimal OTHours
        {
            get { return Entity != null ? Entity.OTHours : 0M; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OTHours, value))
                    {
                        Entity.OTHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OTHours);
                }
            }
        }
        /// <summary>
        /// Kept apart from GroupAccumulatedAmount, which is the value shown in the group header.
        /// </summary>
        public decimal AccumulatedAmount
        {
            get { return Entity != null ? Entity.AccumulatedAmount : 0M; }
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
        /// <summary>
        /// OnInitialised scales only the value present at construction. Values written through this
        /// setter afterwards are stored as given, so later writes must already be in the scaled
        /// form that the pension rule compares against MaxPensionFund.
        /// </summary>
        public decimal? PensionFundD
        {
            get { return Entity != null ? Entity.PensionFundD : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PensionFundD, value))
                    {
                        Entity.PensionFundD = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PensionFundD);
                }
            }
        }
        /// <summary>
        /// A plain bool, so with no entity it reads false.
        /// </summary>
        public bool IsExcluded
        {
            get { return Entity != null ? Entity.IsExcluded : false; }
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
            get { return Entity != null ? Entity.PayCenterName : null; }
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
            get { return Entity != null ? Entity.PayCenterShortCode : null; }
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
        public string EmploymentType
        {
            get { return Entity != null ? Entity.EmploymentType : null; }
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
        public string Comments
        {
            get { return Entity != null ? Entity.Comments : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        public string RankCategory
        {
            get { return Entity != null ? Entity.RankCategory : null; }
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
            get { return Entity != null ? Entity.CrewPCN : null; }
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
        public bool HasMultipleContract
        {
            get { return Entity != null ? Entity.HasMultipleContract : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasMultipleContract, value))
                    {
                        Entity.HasMultipleContract = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasMultipleContract);
                }
            }
        }
        public string CrewEttId
        {
            get { return Entity != null ? Entity.CrewEttId : null; }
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
        public decimal? PreviousClosingBalance
        {
            get { return Entity != null ? Entity.PreviousClosingBalance : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PreviousClosingBalance, value))
                    {
                        Entity.PreviousClosingBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PreviousClosingBalance);
                }
            }
        }
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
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
            get { return Entity != null ? Entity.CrewStatusDescription : null; }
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
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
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
        public bool IsTimesheetApproved
        {
            get { return Entity != null ? Entity.IsTimesheetApproved : false; }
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
            get { return Entity != null ? Entity.IsAllowanceApproved : false; }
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
            get { return Entity != null ? Entity.IsFinalValidationApproved : false; }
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
        public string PayId
        {
            get { return Entity != null ? Entity.PayId : null; }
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
        public string PPHId
        {
            get { return Entity != null ? Entity.PPHId : null; }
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
        /// <summary>
        /// FDS and LDS are used as they stand; nothing in this class reads them.
        /// </summary>
        public DateTime? FDS
        {
            get { return Entity != null ? Entity.FDS : default(DateTime?); }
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
            get { return Entity != null ? Entity.LDS : default(DateTime?); }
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
        public bool IsContractTypePermanent
        {
            get { return Entity != null ? Entity.IsContractTypePermanent : false; }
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
        /// Read once into the group header with the "0.00" pattern, which uses the current
        /// culture's decimal separator. A value of 1234.5 shows as 1234.50 with no thousands
        /// separator, and null shows as empty text.
        /// </summary>
        public decimal? GroupRolloverBalance
        {
            get { return Entity != null ? Entity.GroupRolloverBalance : default(decimal?); }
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
        /// Being a plain decimal it is never missing, so the header shows 0.00 at the least, even
        /// with no entity.
        /// </summary>
        public decimal GroupAccumulatedAmount
        {
            get { return Entity != null ? Entity.GroupAccumulatedAmount : 0M; }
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
                }
            }
        }
        public bool IsCrewContractExpired
        {
            get { return Entity != null ? Entity.IsCrewContractExpired : false; }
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
        public TransactionPayrollStatus? CrewVCAStatus
        {
            get { return Entity != null ? Entity.CrewVCAStatus : default(TransactionPayrollStatus?); }
            set
            {
                if (Entity != null)
                {
                    // Boxed enum values compare by type and value, so null against any member, or
                    // one member against another, counts as a change.
                    if (!object.Equals(Entity.CrewVCAStatus, value))
                    {
                        Entity.CrewVCAStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewVCAStatus);
                }
            }
        }
        /// <summary>
        /// Stored separately from CrewVCAStatus. Setting the status does not update this
        /// description, and setting this does not update the status.
        /// </summary>
        public string CrewVCAStatusDescription
        {
            get { return Entity != null ? Entity.CrewVCAStatusDescription : null; }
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
        /// PayRatio, LeaveRatio, LeaveDaysEarned and LeaveDaysConsumed are stored exactly as given.
        /// No setter here derives one from another.
        /// </summary>
        public decimal PayRatio
        {
            get { return Entity != null ? Entity.PayRatio : 0M; }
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
            get { return Entity != null ? Entity.LeaveRatio : 0M; }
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
            get { return Entity != null ? Entity.LeaveDaysEarned : 0M; }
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
            get { return Entity != null ? Entity.LeaveDaysConsumed : 0M; }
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
            get { return Entity != null ? Entity.IsObTxnSubmited : false; }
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
            get { return Entity != null ? Entity.IsExtraCrew : false; }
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
        public string Remark
        {
            get { return Entity != null ? Entity.Remark : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Does not call OnInitialised, so CrewFullName and GroupByCrewNatBalance stay null,
        /// PensionFundD is not scaled and no validation rules are registered.
        /// </summary>
        public CrewEarningDeductionSummaryResponseViewModel()
            : base(new CrewEarningDeductionSummaryResponse(), null, true)
        {
        }

        /// <summary>
        /// OnInitialised runs right after the base constructor, so the name, header, rules and
        /// pension scaling all reflect the entity's values at this moment. The scaled pension value
        /// is written back through Entity.
        /// </summary>
        public CrewEarningDeductionSummaryResponseViewModel(CrewEarningDeductionSummaryResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// This starts from a new, empty response entity, so every property read in OnInitialised
        /// sees the defaults of that new entity and not any loaded data.
        /// </summary>
        public CrewEarningDeductionSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewEarningDeductionSummaryResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Private Method

        /// <summary>
        /// The order matters: the name is built first because the header reuses it. A null
        /// PensionFundD becomes 0 through GetValueOrDefault, and because 0 differs from null the
        /// setter writes it and calls AddConditionalIsDirty. The same happens for any value that
        /// changes under scaling, for example 0.05 becoming 5. A stored 0 stays 0 and is not
        /// rewritten. The header is built last, from CrewFullName, NatId and the two group balances
        /// as they stand after these steps.
        /// </summary>
        private void OnInitialised()
        {
            // Gives "Last, First" when both names are present. A missing last name drops the comma
            // and leaves just the first name. With both missing the result is an empty string. The
            // middle name is never used.
            CrewFullName = $"{(!string.IsNullOrWhiteSpace(CrewLastName) ? $"{CrewLastName}, " : "")}{(!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName : "")}";

            // The stored value is made positive and scaled by 100, so a value of -0.05 shows as 5.
            // This runs once, when the object is built. Because the setter writes back into
            // Entity, the entity then holds the scaled value, and running this step a second time
            // would scale it again. The validation below compares MaxPensionFund against this
            // scaled figure.
            PensionFundD = (Math.Abs(PensionFundD.GetValueOrDefault()) * 100);

            // Validations are registered after the pension value is scaled, so they only ever see
            // the percentage form.
            CreateValidations();

            // This is the group header text. Missing balances are formatted as empty text. Because
            // it is built once, when the object is created, later changes to the name or the
            // balances do not update it.
            GroupByCrewNatBalance = CrewFullName + "         Nat: " + NatId + "         Opening Bal: " + String.Format("{0:0.00}", GroupRolloverBalance) + "         Accu Bal: " + String.Format("{0:0.00}", GroupAccumulatedAmount);
        }

        /// <summary>
        /// No can-execute delegate is passed, so the command is always enabled. Each run starts a
        /// fresh accumulator load.
        /// </summary>
        public RelayCommand AccumulativeInfoCommand
        {
            // The command is created once, on first read, and is then reused.
            get { return _accumulativeInfoCommand = _accumulativeInfoCommand ?? new RelayCommand(GetAccumulativeInfo); }
        }

        /// <summary>
        /// Always enabled for the same reason. Each run calls GetEventType, which does nothing
        /// beyond toggling busy when PPCId is blank.
        /// </summary>
        public RelayCommand GetEventTypeCommand
        {
            get { return _getEventTypeCommand = _getEventTypeCommand ?? new RelayCommand(GetEventType); }
        }
        /// <summary>
        /// Each call adds both rules. The lambdas read the limits and flags when they run, so
        /// setting IsPensionFundApplicable, MaxPensionFund or MaxTravelDays later changes the limit
        /// applied without registering again. A null result means the rule passes. For example,
        /// with the pension fund applicable, MaxPensionFund of 15.00 and PensionFundD of 20, the
        /// message reads "PF percentage cannot be greater than 15.00.", because a decimal keeps its
        /// scale when formatted.
        /// </summary>
        private void CreateValidations()
        {
            // The pension check fires only when pension fund applies and a maximum other than zero
            // is set. A missing maximum or a maximum of zero switches the limit off. A missing
            // PensionFundD counts as 0, so it never breaks the limit.
            AddPropertyValidation(() => PensionFundD, () => IsPensionFundApplicable && MaxPensionFund.GetValueOrDefault() != 0 && PensionFundD.GetValueOrDefault() > MaxPensionFund.GetValueOrDefault() ? $"PF percentage cannot be greater than {MaxPensionFund.GetValueOrDefault()}." : null);
            // MaxTravelDays != 0 is true when the maximum is missing, but a missing maximum also
            // makes the lifted comparison TravelDays > MaxTravelDays false, so a missing maximum
            // switches the check off, and so does a maximum of zero. Missing TravelDays never
            // breaks the limit either.
            AddPropertyValidation(() => TravelDays, () => MaxTravelDays != 0 && TravelDays > MaxTravelDays ? $"Travel days cannot be greater than {MaxTravelDays.GetValueOrDefault()}." : null);
        }

        /// <summary>
        /// Adapts the synchronous action that RelayCommand takes to the async load. The returned
        /// task is held in a local that is not read again, so the handler returns as soon as the
        /// load reaches its first await.
        /// </summary>
        private void GetAccumulativeInfo()
        {
            var task = GetAccumulativeInfoAsync();
        }

        /// <summary>
        /// Builds the request from ClientId, PayPeriodStartDate, PPCId, SetId and CrewId as they
        /// are when the command runs, then rebuilds AccumulatorList from the reply.
        /// </summary>
        private async Task GetAccumulativeInfoAsync()
        {
            // Starts as null, so a cancelled call falls through to the list handling with nothing
            // to add.
            List<CrewAccumulatorDetail> result = null;
            PayrollCrewDetailRequest request = new PayrollCrewDetailRequest
            {
                ClientId = ClientId,
                PayPeriodStartDate = PayPeriodStartDate.GetValueOrDefault(),
                PpcId = PPCId,
                SetId = SetId,
                CrewId = CrewId
            };

            // Any earlier accumulator request is released before a new token is made, so that only
            // the newest request goes with the busy state. A cancelled call leaves result null,
            // and the list is then only cleared.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Each AddIsBusy is paired with the RemoveIsBusy in finally, so the busy count is
            // restored even when the call throws. Exceptions other than cancellation still pass up
            // to the caller.
            AddIsBusy();

            try
            {
                // No ConfigureAwait is used, so after the await the method resumes on the captured
                // context, and the list changes below run there.
                result =await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAccumulatorDetails(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The list is created on first use and cleared on later loads. It is built before the
            // result is checked, so that an empty or failed load still leaves the list empty
            // instead of null.
            if (AccumulatorList == null)
            {
                // Assigning through the property raises the AccumulatorList notice once. Later
                // loads reuse the same instance, so no new AccumulatorList notice is raised for
                // them.
                AccumulatorList = new SpecialisedObservableCollection<CrewAccumulatorDetailViewModel>(); ;
            }

            AccumulatorList.Cleanup();

            if (result != null && result.Any())
            {
                // Each detail gets its own view model that shares this navigation context. The
                // false matches the isStartMarkingDirty flag of this class's own constructor, so
                // loaded rows start without being marked dirty.
                AccumulatorList.AddRange(result.Select(x => new CrewAccumulatorDetailViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// Both flags go through their setters and raise change notices on every call, even when
        /// unchanged. If payrollEndDate is on or before payrollStartDate, no end date can be both
        /// at or after the start and before the end, so IsSigningOff is then always false.
        /// </summary>
        public void SetOverDue(DateTime payrollStartDate, DateTime payrollEndDate)
        {
            // Only the date part is compared, so the time of day of EndDate or of the payroll
            // dates never changes the result. With no EndDate, GetValueOrDefault gives
            // DateTime.MinValue, so the crew member counts as overdue for any real payroll start
            // date.
            IsOverDue = (EndDate.GetValueOrDefault().Date < payrollStartDate.Date);
            // Signing off means the end date falls in the half-open range from the payroll start
            // up to, but not including, the payroll end. An end date equal to the payroll end date
            // is neither overdue nor signing off. IsOverDue and IsSigningOff can never both be
            // true. For example, with a payroll from 1 to 31 of a month, an end date of the 15th
            // is signing off, the 31st sets neither flag, and the last day of the month before is
            // overdue.
            IsSigningOff = (EndDate.GetValueOrDefault().Date >= payrollStartDate.Date && EndDate.GetValueOrDefault().Date < payrollEndDate.Date);
        }

        /// <summary>
        /// Because this is async void, any exception other than cancellation is raised on the
        /// caller's synchronisation context rather than returned in a task. With no PPCId, no
        /// request is made and LogDate and UpdatedBy keep their values.
        /// </summary>
        private async void GetEventType()
        {
            // Stays null when PPCId is blank or the call is cancelled, and the copy step below is
            // then skipped.
            List<PayrollAuditLogResponse> result = null;
            // Busy is added before the PPCId check, so even a blank PPCId turns busy on and then
            // off once.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(PPCId))
                {
                    var request = new PayrollAuditLogByIdRequest();
                    request.SourceId = PPCId;
                    // The table name is the key that EnumsHelper.GetKeyValue returns for the crew
                    // payroll detail member of AuditLogTableName.
                    request.TableName = EnumsHelper.GetKeyValue(AuditLogTableName.EVRATO_PRL_CREW_PAYROLL_DETAIL);
                    // The status is left null, and the event type limits the log to crew payroll
                    // calculation entries.
                    request.Status = null;
                    request.EventType = PRLAuditEventType.CalculateCrewPayrollEvent;
                    // Unlike the accumulator load, this reuses the current token and does not
                    // release the earlier one.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first entry returned is used, so which entry counts as the latest depends
            // on the order the service returns. An empty result leaves the earlier values in
            // place.
            if (result != null && result.Any())
            {
                // FirstOrDefault is called twice, each time from the start of the same list, so
                // LogDate and UpdatedBy both come from one entry.
                LogDate = result.FirstOrDefault().LogDate;
                UpdatedBy = result.FirstOrDefault().UpdatedBy;
            }
        }

        /// <summary>
        /// The child view models are cleaned up before the list is dropped and before the base
        /// cleanup runs. _getEventTypeCommand is not reset here.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the field means a later read of AccumulativeInfoCommand builds a new
            // command instead of returning this one.
            _accumulativeInfoCommand = null;

            if (AccumulatorList != null)
            {
                AccumulatorList.Cleanup();
                // Setting the property to null raises its change notice, so bindings see that
                // there is no list.
                AccumulatorList = null;
            }

            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// These view-only properties have no equality check. They raise a notice on every set and
        /// never mark the entity dirty, unlike the entity-backed ones above.
        /// </summary>
        public bool IsPensionFundApplicable
        {
            get { return _isPensionFundApplicable; }
            set
            {
                _isPensionFundApplicable = value;
                RaisePropertyChanged(() => IsPensionFundApplicable);
            }
        }

        /// <summary>
        /// The travel rule reads this each time it runs. Null and 0 both turn the limit off.
        /// </summary>
        public decimal? MaxTravelDays
        {
            get { return _maxTravelDays; }
            set
            {
                _maxTravelDays = value;
                RaisePropertyChanged(() => MaxTravelDays);
            }
        }

        /// <summary>
        /// The pension rule reads this each time it runs. It is shown in the message formatted with
        /// its own scale.
        /// </summary>
        public decimal? MaxPensionFund
        {
            get { return _maxPensionFund; }
            set
            {
                _maxPensionFund = value;
                RaisePropertyChanged(() => MaxPensionFund);
            }
        }

        /// <summary>
        /// The setter only swaps the reference. Child cleanup happens in Cleanup and in
        /// GetAccumulativeInfoAsync.
        /// </summary>
        public SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> AccumulatorList
        {
            get { return _accumulatorList; }
            set
            {
                _accumulatorList = value;
                RaisePropertyChanged(() => AccumulatorList);
            }
        }

        /// <summary>
        /// SetOverDue sets this to true when EndDate falls inside the payroll window.
        /// </summary>
        public bool IsSigningOff
        {
            get { return _isSigningOff; }
            set
            {
                _isSigningOff = value;
                RaisePropertyChanged(() => IsSigningOff);
            }
        }

        /// <summary>
        /// SetOverDue sets this to true when EndDate falls before the payroll start, or when
        /// EndDate is null.
        /// </summary>
        public bool IsOverDue
        {
            get { return _isOverDue; }
            set
            {
                _isOverDue = value;
                RaisePropertyChanged(() => IsOverDue);
            }
        }

        /// <summary>
        /// Set in OnInitialised in the form Last, First. It can also be set directly, but the
        /// header keeps the earlier text.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Has no source in the entity. It must be set on this object for the accumulator request
        /// to carry a client.
        /// </summary>
        public string ClientId
        {
            get { return _clientId; }
            set
            {
                _clientId = value;
                RaisePropertyChanged(() => ClientId);
            }
        }

        /// <summary>
        /// Has no source in the entity. When it is null the accumulator request carries
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set
            {
                _payPeriodStartDate = value;
                RaisePropertyChanged(() => PayPeriodStartDate);
            }
        }

        /// <summary>
        /// Composed once in OnInitialised. Setting it directly replaces the text and raises its
        /// notice.
        /// </summary>
        public string GroupByCrewNatBalance
        {
            get { return _groupByCrewNatBalance; }
            set
            {
                _groupByCrewNatBalance = value;
                RaisePropertyChanged(() => GroupByCrewNatBalance);
            }
        }

        /// <summary>
        /// Written by GetEventType from the first audit entry. It stays the same when a load
        /// returns nothing.
        /// </summary>
        public DateTime? LogDate
        {
            get { return _logDate; }
            set
            {
                _logDate = value;
                RaisePropertyChanged(() => LogDate);
            }
        }

        /// <summary>
        /// Written by GetEventType together with LogDate from the same first audit entry.
        /// </summary>
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set
            {
                _updatedBy = value;
                RaisePropertyChanged(() => UpdatedBy);
            }
        }
    }
}
