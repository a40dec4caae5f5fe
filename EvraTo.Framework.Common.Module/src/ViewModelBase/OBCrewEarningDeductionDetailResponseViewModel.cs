/*
 * Wraps one onboard crew earning or deduction record for editing. Each pass-through property reads
 * and writes the wrapped Entity, flags the wrapper dirty only on a real change, and always raises
 * change notification. A positive transaction amount is checked against the crew's VCA and payroll
 * status; a closed status zeroes the amount and shows an alert. Validation rules registered at
 * construction keep the transaction date inside the selected month, require an attachment when a
 * cash advance reaches its currency's threshold limit, and require a currency for zero payments.
 * Attachments are set up by awaiting InitialiseAttachments after construction, and Cleanup
 * releases child view models, handlers and cached lists before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewEarningDeductionDetailResponseViewModel : BaseEntityWrapper<OBCrewEarningDeductionDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Callback the owner assigns to hear of a port pick or an attachment list change. Both the
        /// port lookup callback and RaiseOnselectedItemChanged invoke it only when it is set.
        /// Cleanup clears it so the owner's handler is no longer held.
        /// </summary>
        public Action SelectionChanged;
        private DateTime? _selectedDate;
        /// <summary>
        /// Transaction type given to the second constructor. The InputCurrencyId rule only demands
        /// a currency when this is ZeroPayment. The first constructor leaves it at its default.
        /// </summary>
        private OBTransactionType _transactioType;
        /// <summary>
        /// Vessel identifier passed to the port lookup and the attachment parameters. Only the
        /// second constructor sets it, so with the first it stays null.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Limit picked by the most recent ValidatePaymentLimitAmount call. The TransactionAmount
        /// rule reads its Currency and ThresholdLimit to build its message, so that call must set
        /// it first.
        /// </summary>
        private TransactionThresholdLimit _thresholdLimit;
        /// <summary>
        /// VCA status keys (Submitted, Approved) that block entering a positive amount. They are
        /// filled in OnInitialised and cleared in Cleanup.
        /// </summary>
        private List<string> _transactionStatusIdsToValidate;
        /// <summary>
        /// Payroll status keys (Submitted, Approved, FieldApproved) that block entering a positive
        /// amount. They are filled in OnInitialised and cleared in Cleanup.
        /// </summary>
        private List<string> _payrollStatusIdsToValidate;
        private bool? _isExcluded;
        private string _crewFullName;
        private bool _isSelected;
        /// <summary>
        /// Only the year and month matter here, because StartDate and EndDate derive the allowed
        /// date range from them. If never set it is DateTime.MinValue.
        /// </summary>
        private DateTime _selectedMonth;
        private PortLookupControlViewModel _portLookupControl;
        private PortLookupWrapper _selectedPort;
        private DocumentDetailCollectionViewModel _attachmentList;
        private bool _isCashAdvancePayment;
        /// <summary>
        /// Per-currency threshold limits for cash advance payments, matched on Currency against
        /// InputCurrencyId.
        /// </summary>
        private List<TransactionThresholdLimit> _thresholdLimits;
        private CrewPayrollVCAStatusResponse _crewStatus;
        #endregion

        #region Declarations

        /// <summary>
        /// Identifier of the saved record; blank means a new record. A blank value makes the
        /// blocked-amount alert say "add" instead of "edit" and makes InitialiseAttachments fetch
        /// module details instead of refreshing. Like every pass-through property, it reads null
        /// when there is no Entity and then ignores writes.
        /// </summary>
        public string ObaId
        {
            get { return this.Entity != null ? this.Entity.ObaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares by value, so writing the same value leaves the dirty
                    // flag untouched while the notification below is still raised.
                    if ((!object.Equals(this.Entity.ObaId, value)))
                    {
                        this.Entity.ObaId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ObaId);
                }
            }
        }

        public string OahId
        {
            get { return this.Entity != null ? this.Entity.OahId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.OahId, value)))
                    {
                        this.Entity.OahId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OahId);
                }
            }
        }

        public string InterlinkedObaId
        {
            get { return this.Entity != null ? this.Entity.InterlinkedObaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.InterlinkedObaId, value)))
                    {
                        this.Entity.InterlinkedObaId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InterlinkedObaId);
                }
            }
        }

        /// <summary>
        /// Pass-through to the entity, following the same read, compare, mark-dirty and notify
        /// pattern as ObaId.
        /// </summary>
        public string CrewId
        {
            get { return this.Entity != null ? this.Entity.CrewId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.CrewId, value)))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        /// <summary>
        /// Changing any name part after construction does not recompute CrewFullName, which is
        /// composed once in OnInitialised.
        /// </summary>
        public string FirstName
        {
            get { return this.Entity != null ? this.Entity.FirstName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.FirstName, value)))
                    {
                        this.Entity.FirstName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        public string MiddleName
        {
            get { return this.Entity != null ? this.Entity.MiddleName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.MiddleName, value)))
                    {
                        this.Entity.MiddleName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MiddleName);
                }
            }
        }

        public string SurName
        {
            get { return this.Entity != null ? this.Entity.SurName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.SurName, value)))
                    {
                        this.Entity.SurName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SurName);
                }
            }
        }

        public string RnkId
        {
            get { return this.Entity != null ? this.Entity.RnkId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.RnkId, value)))
                    {
                        this.Entity.RnkId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RnkId);
                }
            }
        }

        public string RankDescription
        {
            get { return this.Entity != null ? this.Entity.RankDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.RankDescription, value)))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get { return this.Entity != null ? this.Entity.RankShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.RankShortCode, value)))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        /// <summary>
        /// Value type, so a missing Entity reads as 0 rather than null.
        /// </summary>
        public int RankSequenceNumber
        {
            get { return this.Entity != null ? this.Entity.RankSequenceNumber : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.RankSequenceNumber, value)))
                    {
                        this.Entity.RankSequenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankSequenceNumber);
                }
            }
        }

        public string DepId
        {
            get { return this.Entity != null ? this.Entity.DepId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.DepId, value)))
                    {
                        this.Entity.DepId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DepId);
                }
            }
        }

        public string DepartmentName
        {
            get { return this.Entity != null ? this.Entity.DepartmentName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.DepartmentName, value)))
                    {
                        this.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return this.Entity != null ? this.Entity.DepartmentShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.DepartmentShortCode, value)))
                    {
                        this.Entity.DepartmentShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        public DateTime? LastUpdated
        {
            get { return this.Entity != null ? this.Entity.LastUpdated : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.LastUpdated, value)))
                    {
                        this.Entity.LastUpdated = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastUpdated);
                }
            }
        }

        public decimal? LastRunning
        {
            get { return this.Entity != null ? this.Entity.LastRunning : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.LastRunning, value)))
                    {
                        this.Entity.LastRunning = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastRunning);
                }
            }
        }

        /// <summary>
        /// The date rule checks this against StartDate and EndDate. A null date is allowed only
        /// while TransactionAmount is also null.
        /// </summary>
        public DateTime? TransactionDate
        {
            get { return this.Entity != null ? this.Entity.TransactionDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.TransactionDate, value)))
                    {
                        this.Entity.TransactionDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TransactionDate);
                }
            }
        }

        /// <summary>
        /// The size of the amount as it was loaded, kept for comparison after edits.
        /// </summary>
        public decimal OldTransctionAmount { get; private set; }

        /// <summary>
        /// Unlike the other pass-through properties, the incoming value is rounded before the
        /// comparison. So 12.341 and a stored 12.34 count as equal and do not mark the record
        /// dirty. The status check runs only after a real change has been stored.
        /// </summary>
        public decimal? TransactionAmount
        {
            get { return this.Entity != null ? this.Entity.TransactionAmount : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Rounds in place through the ref parameter, ahead of the equality check.
                    OnTransactionAmountChanging(ref value);
                    if ((!object.Equals(this.Entity.TransactionAmount, value)))
                    {
                        this.Entity.TransactionAmount = value;
                        this.AddConditionalIsDirty();
                        // Runs after the entity holds the new amount, because the status check
                        // reads TransactionAmount back.
                        OnTransactionAmountChanged();
                    }

                    RaisePropertyChanged(() => this.TransactionAmount);
                }
            }
        }

        /// <summary>
        /// Set by the port lookup callback to the picked port's PortIdentifier.
        /// </summary>
        public string PortId
        {
            get { return this.Entity != null ? this.Entity.PortId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.PortId, value)))
                    {
                        this.Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get { return this.Entity != null ? this.Entity.PortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.PortName, value)))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string AccountCurrencyId
        {
            get { return this.Entity != null ? this.Entity.AccountCurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.AccountCurrencyId, value)))
                    {
                        this.Entity.AccountCurrencyId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountCurrencyId);
                }
            }
        }

        public string Note
        {
            get { return this.Entity != null ? this.Entity.Note : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.Note, value)))
                    {
                        this.Entity.Note = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Note);
                }
            }
        }

        public string TransactionTypeId
        {
            get { return this.Entity != null ? this.Entity.TransactionTypeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.TransactionTypeId, value)))
                    {
                        this.Entity.TransactionTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TransactionTypeId);
                }
            }
        }

        public string TransactionNameCrewPayScaleItem
        {
            get { return this.Entity != null ? this.Entity.TransactionNameCrewPayScaleItem : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.TransactionNameCrewPayScaleItem, value)))
                    {
                        this.Entity.TransactionNameCrewPayScaleItem = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TransactionNameCrewPayScaleItem);
                }
            }
        }

        /// <summary>
        /// Enum, so with no Entity it reads as the enum's default value.
        /// </summary>
        public OBAccountType AccountType
        {
            get { return this.Entity != null ? this.Entity.AccountType : default(OBAccountType); }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.AccountType, value)))
                    {
                        this.Entity.AccountType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountType);
                }
            }
        }

        public string SetId
        {
            get { return this.Entity != null ? this.Entity.SetId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.SetId, value)))
                    {
                        this.Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        /// <summary>
        /// This is the entity's own field. The lookup and attachments use the constructor's
        /// vesselId instead, and the two are not kept in step here.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.VesselId, value)))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Matched against each threshold limit's Currency, and required by the zero-payment rule.
        /// </summary>
        public string InputCurrencyId
        {
            get { return this.Entity != null ? this.Entity.InputCurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.InputCurrencyId, value)))
                    {
                        this.Entity.InputCurrencyId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InputCurrencyId);
                }
            }
        }

        public OBAccountStatus AccountStatus
        {
            get { return this.Entity != null ? this.Entity.AccountStatus : default(OBAccountStatus); }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.AccountStatus, value)))
                    {
                        this.Entity.AccountStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountStatus);
                }
            }
        }

        /// <summary>
        /// Read by IsSignOffDatePass, which is true only when this equals 2 and IsLeaver has no
        /// value.
        /// </summary>
        public int? SasId
        {
            get { return this.Entity != null ? this.Entity.SasId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.SasId, value)))
                    {
                        this.Entity.SasId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SasId);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get { return this.Entity != null ? this.Entity.SignOnDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.SignOnDate, value)))
                    {
                        this.Entity.SignOnDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get { return this.Entity != null ? this.Entity.SignOffDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.SignOffDate, value)))
                    {
                        this.Entity.SignOffDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SignOffDate);
                }
            }
        }

        public string DatId
        {
            get { return this.Entity != null ? this.Entity.DatId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.DatId, value)))
                    {
                        this.Entity.DatId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DatId);
                }
            }
        }

        public string InterlinkDatId
        {
            get { return this.Entity != null ? this.Entity.InterlinkDatId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.InterlinkDatId, value)))
                    {
                        this.Entity.InterlinkDatId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InterlinkDatId);
                }
            }
        }

        public string CRWAssignedStatusId
        {
            get { return this.Entity != null ? this.Entity.CRWAssignedStatusId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.CRWAssignedStatusId, value)))
                    {
                        this.Entity.CRWAssignedStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CRWAssignedStatusId);
                }
            }
        }

        public bool? IsDeleted
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.IsDeleted, value)))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// When true, attachments can be neither added nor deleted and IsOffSigner is true. For the
        /// attachment checks a null value counts as false.
        /// </summary>
        public bool? IsLeaver
        {
            get { return this.Entity != null ? this.Entity.IsLeaver : null; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.IsLeaver, value)))
                    {
                        this.Entity.IsLeaver = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsLeaver);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no Entity.
        /// </summary>
        public bool IsActive
        {
            get { return this.Entity != null ? this.Entity.IsActive : false; }
            set
            {
                if (this.Entity != null)
                {
                    if ((!object.Equals(this.Entity.IsActive, value)))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the wrapper around a new, empty entity. It creates no port lookup and sets
        /// neither the vessel id nor the transaction type, so those stay null or default.
        /// </summary>
        public OBCrewEarningDeductionDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OBCrewEarningDeductionDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shared by both constructors: it fills the two status key lists, composes CrewFullName
        /// from the name parts, then registers the validation rules. The name is "SurName,
        /// FirstName MiddleName", with the first name and its space dropped when blank. For
        /// example, SurName "S", FirstName "F" and MiddleName "M" give "S, F M"; with a blank
        /// surname they give "F M".
        /// </summary>
        private void OnInitialised()
        {
            _payrollStatusIdsToValidate = new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.Submitted), EnumsHelper.GetKeyValue(PayrollStatus.Approved), EnumsHelper.GetKeyValue(PayrollStatus.FieldApproved) };
            _transactionStatusIdsToValidate = new List<string>() { EnumsHelper.GetKeyValue(OBTransactionStatus.Submitted), EnumsHelper.GetKeyValue(OBTransactionStatus.Approved) };
            if (string.IsNullOrWhiteSpace(SurName))
            {
                CrewFullName = !string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName;
            }
            else
            {
                CrewFullName = SurName + ", " + (!string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName);
            }

            CreateValidations();
        }

        /// <summary>
        /// Rounds a non-null amount to two places using decimal.Round's default midpoint-to-even
        /// rule, so 12.345 becomes 12.34 and 12.355 becomes 12.36. A null value passes through
        /// unchanged.
        /// </summary>
        private void OnTransactionAmountChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = decimal.Round(value.GetValueOrDefault(), 2);
            }
        }

        /// <summary>
        /// Checks a positive amount against the crew's current status. Both statuses closed gives
        /// the combined message, then VCA alone, then payroll alone. With no CrewStatus, or an
        /// amount of zero or less, nothing is checked and no message is set.
        /// </summary>
        private void OnTransactionAmountChanged()
        {
            string msg = null;
            if (CrewStatus != null && TransactionAmount.GetValueOrDefault() > 0)
            {
                // A status counts only when it is non-blank and is one of the keys listed in
                // OnInitialised.
                if (!string.IsNullOrWhiteSpace(CrewStatus.VcaStatus) && _transactionStatusIdsToValidate.Contains(CrewStatus.VcaStatus) && !string.IsNullOrWhiteSpace(CrewStatus.PayrollStatus) && _payrollStatusIdsToValidate.Contains(CrewStatus.PayrollStatus))
                {
                    msg = "Cannot {0} this transaction as earnings & deductions for the crew are submitted to office and crew's payroll is closed.";

                }
                else if (!string.IsNullOrWhiteSpace(CrewStatus.VcaStatus) && _transactionStatusIdsToValidate.Contains(CrewStatus.VcaStatus))
                {
                    msg = "Cannot {0} this transaction as earnings & deductions for the crew are submitted to office.";

                }
                else if (!string.IsNullOrWhiteSpace(CrewStatus.PayrollStatus) && _payrollStatusIdsToValidate.Contains(CrewStatus.PayrollStatus))
                {
                    msg = "Cannot {0} this transaction as payroll is closed for the crew.";
                }
                else
                {
                    msg = null;
                }
            }
            if (!string.IsNullOrWhiteSpace(msg))
            {
                // Writing 0 re-enters the setter, which stores the zero, marks the record dirty
                // and calls this method again. That second pass finds the amount not positive and
                // returns, so there is no loop. The {0} slot becomes "add" for a record without
                // ObaId and "edit" otherwise.
                TransactionAmount = 0;
                VMService.DialogService.Alert(string.Format(msg, string.IsNullOrWhiteSpace(ObaId) ? "add" : "edit"));
            }
        }

        /// <summary>
        /// Main constructor for an existing entity. It stores the transaction type and vessel,
        /// builds a port lookup scoped to that vessel, records the absolute loaded amount, then
        /// runs the shared initialisation.
        /// </summary>
        public OBCrewEarningDeductionDetailResponseViewModel(OBCrewEarningDeductionDetailResponse entity, INavigationContext context, string vesselId, bool isStartMarkingDirty, OBTransactionType transactioType) : base(entity, context, false, isStartMarkingDirty, true)
        {
            _transactioType = transactioType;
            _vesselId = vesselId;
            PortLookupControl = new PortLookupControlViewModel(context, null, vesselId, selectedItem =>
              {
                  // SelectedPort and PortId change only for a picked item that has an entity.
                  // SelectionChanged fires on every callback, including one with no item.
                  if (selectedItem != null && selectedItem.Entity != null)
                  {
                      SelectedPort = selectedItem;
                      PortId = selectedItem.Entity.PortIdentifier;
                  }

                  if (SelectionChanged != null)
                  {
                      SelectionChanged();
                  }
              });
            // Absolute value of the loaded amount: a loaded -250.50 is kept as 250.50, and a null
            // amount as 0. Later edits to TransactionAmount do not change it.
            OldTransctionAmount = Math.Abs(entity.TransactionAmount.GetValueOrDefault());
            OnInitialised();
        }

        /// <summary>
        /// First day of SelectedMonth, at midnight.
        /// </summary>
        public DateTime StartDate => new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1);

        /// <summary>
        /// Last allowed transaction date: today for the current month, otherwise the month's last
        /// day. For February of a leap year that is not the current month, the 1st plus one month
        /// minus one day gives the 29th. DateTime.Now is local time, and the result is always a
        /// date at midnight.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                var startDate = StartDate;
                return startDate.Month == DateTime.Now.Month && startDate.Year == DateTime.Now.Year ? DateTime.Now.Date : startDate.AddMonths(1).AddDays(-1);
            }
        }

        /// <summary>
        /// Reads Entity directly instead of through the guarded properties, so it needs Entity to
        /// be non-null.
        /// </summary>
        public bool IsSignOffDatePass => SasId == 2 && !Entity.IsLeaver.HasValue;
        public bool IsOffSigner => Entity.IsLeaver == true;

        /// <summary>
        /// True when at least one attachment is not marked deleted. A null or empty list gives
        /// false.
        /// </summary>
        public bool IsDocumentAdded => AttachmentList != null && AttachmentList.Any() && AttachmentList.Any(x => !x.IsDeleted);

        /// <summary>
        /// Handler for the attachment list's OnDocumentCollectionChanged event; forwards it to
        /// SelectionChanged when one is set.
        /// </summary>
        private void RaiseOnselectedItemChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Delete is offered while some attachment is not deleted and the crew is not a leaver.
        /// </summary>
        private bool CanDeleteAttachmentsFunc(object arg)
        {
            return AttachmentList != null && AttachmentList.Any(x => !x.IsDeleted) && !(IsLeaver ?? false);
        }

        /// <summary>
        /// Add is offered only while AttachmentCount is zero and the crew is not a leaver.
        /// </summary>
        private bool CanAddAttachmentsFunc(object selectedItem)
        {
            return AttachmentList != null && AttachmentList.AttachmentCount == 0 && !(IsLeaver ?? false);
        }

        /// <summary>
        /// Must be awaited after construction before attachments count. Until then AttachmentList
        /// is null, so IsDocumentAdded is false and both Can functions refuse. The list is keyed by
        /// ObaId and the vessel id, within the earning and deduction sub-module and document
        /// category. The EtxId value is passed as given.
        /// </summary>
        public async Task InitialiseAttachments()
        {
            AttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
            {
                SourceId = ObaId,
                VesselId = _vesselId,
                DocumentSubModule = SubModule.OnboardEarningAndDeductions,
                Category = DocumentCategory.EarningDeductionDocuments,
                MaxUploadFileCount = 999,
                CanDeleteFunc = CanDeleteAttachmentsFunc,
                CanAddFunc = CanAddAttachmentsFunc,
                EtxId = "GLAS00000102",
            });
            // Handlers are attached before the load below, so any collection change that load
            // causes reaches them.
            AttachmentList.CollectionChanged += AttachmentList_CollectionChanged;
            AttachmentList.OnDocumentCollectionChanged += RaiseOnselectedItemChanged;
            // A saved record refreshes its existing attachments. A new record has no ObaId to load
            // by, so it awaits module details for uploads instead.
            if (!string.IsNullOrWhiteSpace(ObaId))
            {
                AttachmentList.Refresh();
            }
            else
            {
                await AttachmentList.GetModuleDetailForAttachment();
            }
        }

        /// <summary>
        /// Every change marks the record dirty and re-raises IsDocumentAdded, which the amount and
        /// currency rules read. It then selects the first non-deleted attachment, or null when none
        /// remains.
        /// </summary>
        private void AttachmentList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            AddConditionalIsDirty();
            RaisePropertyChanged(() => IsDocumentAdded);
            AttachmentList.SelectedItem = AttachmentList.FirstOrDefault(x => !x.IsDeleted);
        }

        /// <summary>
        /// Updates selection through the backing field and raises IsSelected.
        /// </summary>
        public void SetIsSelected(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers three rules: date range, cash advance limit, and zero-payment currency. Each
        /// returns an empty string when valid and the message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => TransactionDate, () =>
            {
                // A missing date is an error only when an amount is present; a row with neither
                // passes.
                if (!TransactionDate.HasValue && TransactionAmount.HasValue)
                {
                    return Messages.DateBlankMessage;
                }
                else if (((!TransactionDate.HasValue && TransactionAmount.HasValue) || (TransactionDate.HasValue && (TransactionDate.Value > EndDate || TransactionDate.Value < StartDate))))
                {
                    return Messages.DateOutofrangeMessage;
                }

                return string.Empty;
            });

            AddPropertyValidation(() => TransactionAmount, () =>
            {
                string msg = string.Empty;
                // Order matters here. The short-circuit runs ValidatePaymentLimitAmount only for a
                // positive cash advance, and that call sets _thresholdLimit before string.Format
                // reads it. For example, a USD limit of 1000, InputCurrencyId USD, an amount of
                // 1000 and no attachment fail, and the limit is shown as "USD 1,000.00".
                if (IsCashAdvancePayment && TransactionAmount.GetValueOrDefault() > 0 && !ValidatePaymentLimitAmount())
                {
                    msg = string.Format("Please attach a supporting document as the amount of {0} is the same or\nexceeds the VCA payment limit of {1} {2:#,##0.00}, specified in the vessel crew profile.", "payment", _thresholdLimit.Currency, _thresholdLimit.ThresholdLimit);
                }

                return msg;
            });

            // Passes when the row is neither dirty nor has an attachment, when the type is not
            // ZeroPayment, or when a currency is filled. A dirty ZeroPayment row with a blank
            // currency fails.
            AddPropertyValidation(() => InputCurrencyId, () => !(IsDocumentAdded || IsDirty) || (_transactioType != OBTransactionType.ZeroPayment || !string.IsNullOrWhiteSpace(InputCurrencyId)) ? string.Empty : "Currency is mandatory.");
        }

        /// <summary>
        /// Non-cash-advance payments always pass, as do cash advances when ThresholdLimits is null.
        /// Otherwise the first limit whose Currency equals InputCurrencyId applies: an amount at or
        /// above it passes only with an attachment, and a lower amount passes. For example, with a
        /// limit of 500, an amount of 499.99 passes without a document. A list with no entry for
        /// the currency fails.
        /// </summary>
        private bool ValidatePaymentLimitAmount()
        {
            bool result = false;
            // Reset on every call so a limit found for an earlier currency is never reused. When
            // no entry matches, the message uses this fresh object.
            _thresholdLimit = new TransactionThresholdLimit();
            if (IsCashAdvancePayment)
            {
                if (ThresholdLimits != null && ThresholdLimits.Any(x => object.Equals(x.Currency, InputCurrencyId)))
                {
                    _thresholdLimit = ThresholdLimits.FirstOrDefault(x => object.Equals(x.Currency, InputCurrencyId));
                    result = TransactionAmount.GetValueOrDefault() >= _thresholdLimit.ThresholdLimit ? IsDocumentAdded : true;
                }
                else if (ThresholdLimits != null == false)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the port lookup, selected port and attachment list, drops cached status and
        /// limit data, then runs base cleanup last. Each step checks for null first, so a repeated
        /// call skips what is already gone.
        /// </summary>
        public override void Cleanup()
        {
            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }

            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }

            if (_attachmentList != null)
            {
                // Unhooked before cleanup so the list no longer calls back into this wrapper.
                _attachmentList.CollectionChanged -= AttachmentList_CollectionChanged;
                _attachmentList.Cleanup();
                _attachmentList = null;
            }

            if (_thresholdLimits != null)
            {
                // Clear empties the list instance assigned through ThresholdLimits, not just this
                // reference, so any other holder of that same list sees it emptied.
                _thresholdLimits.Clear();
                _thresholdLimits = null;
            }

            if (_thresholdLimit != null)
            {
                _thresholdLimit = null;
            }

            if (_crewStatus != null)
            {
                _crewStatus = null;
            }
            if (_payrollStatusIdsToValidate != null)
            {
                _payrollStatusIdsToValidate.Clear();
                _payrollStatusIdsToValidate = null;
            }

            if (_transactionStatusIdsToValidate != null)
            {
                _transactionStatusIdsToValidate.Clear();
                _transactionStatusIdsToValidate = null;
            }

            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// Composed once in OnInitialised; later name edits do not update it.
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
        /// Setting it does not raise notifications for StartDate or EndDate, though both derive
        /// from it.
        /// </summary>
        public DateTime SelectedMonth
        {
            get { return _selectedMonth; }
            set
            {
                _selectedMonth = value;
                RaisePropertyChanged(() => SelectedMonth);
            }
        }

        /// <summary>
        /// Only the second constructor assigns it. Cleanup cleans it up and nulls it.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        /// <summary>
        /// Set from the port lookup callback. Cleanup calls its Cleanup and then nulls it.
        /// </summary>
        public PortLookupWrapper SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                _selectedPort = value;
                RaisePropertyChanged(() => SelectedPort);
            }
        }

        /// <summary>
        /// Assigned by InitialiseAttachments, which also attaches the collection handlers.
        /// Assigning through this setter alone attaches none.
        /// </summary>
        public DocumentDetailCollectionViewModel AttachmentList
        {
            get { return _attachmentList; }
            set
            {
                _attachmentList = value;
                RaisePropertyChanged(() => AttachmentList);
            }
        }

        /// <summary>
        /// Turns on the threshold-limit rule for TransactionAmount.
        /// </summary>
        public bool IsCashAdvancePayment
        {
            get { return _isCashAdvancePayment; }
            set
            {
                _isCashAdvancePayment = value;
                RaisePropertyChanged(() => IsCashAdvancePayment);
            }
        }

        /// <summary>
        /// Read by ValidatePaymentLimitAmount; null means no limit applies to cash advances.
        /// </summary>
        public List<TransactionThresholdLimit> ThresholdLimits
        {
            get { return _thresholdLimits; }
            set
            {
                _thresholdLimits = value;
                RaisePropertyChanged(() => ThresholdLimits);
            }
        }

        /// <summary>
        /// Consulted when an amount changes; while it is null, any amount is accepted. Setting it
        /// does not re-check an amount already entered.
        /// </summary>
        public CrewPayrollVCAStatusResponse CrewStatus
        {
            get { return _crewStatus; }
            set
            {
                _crewStatus = value;
                RaisePropertyChanged(() => CrewStatus);
            }
        }
    }
}
