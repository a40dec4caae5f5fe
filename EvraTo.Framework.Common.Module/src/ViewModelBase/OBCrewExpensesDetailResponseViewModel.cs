/*
 * Wraps an OBCrewExpensesDetailResponse entity as a bindable row for onboard crew expenses. Each
 * entity property forwards to the entity, reports real changes through AddConditionalIsDirty and
 * raises PropertyChanged. OnInitialised builds CrewFullName from the name parts, creates the three
 * merged-cell view models for rows that are not new, and registers validation rules that depend on
 * IsDocumentAdded, IsDirty and IsPaidInCash. InitialiseAttachments creates a single-file invoice
 * attachment collection for the row and hooks its change events, which then update
 * IsDocumentAdded, the dirty state and the SelectionChanged callback. Switching IsPaidInCash to
 * false clears the cash currency and raises IsPaidInCashChanged, and Cleanup unhooks handlers and
 * releases the owned view models before calling the base Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewExpensesDetailResponseViewModel : BaseEntityWrapper<OBCrewExpensesDetailResponse>
    {
        /// <summary>
        /// This is a plain delegate field rather than an event, so any holder can replace or invoke
        /// it directly. RaiseOnselectedItemChanged calls it when the attachment documents change,
        /// and Cleanup sets it to null.
        /// </summary>
        public Action SelectionChanged;

        #region MEMBERS

        /// <summary>
        /// Written only by SetDate, which stores null instead of the given date when the row is a
        /// leaver.
        /// </summary>
        private DateTime? _selectedDate;
        private OBTransactionType _transactioType;
        private string _vesselId;
        private bool? _isExcluded;
        private string _crewFullName;
        /// <summary>
        /// Backing value for IsSelected; in this class it is written only through SetIsSelected,
        /// which also raises the IsSelected notification.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Only the year and month of this value are used, by StartDate and EndDate; its day and
        /// time part have no effect on either.
        /// </summary>
        private DateTime _selectedMonth;
        private string _category;
        private List<Lookup> _statusList;
        private bool _hasMultipleEntries;
        /// <summary>
        /// The three merged-cell view models are created in OnInitialised only for rows that are
        /// not new, so on new rows they stay null. Cleanup calls Cleanup on each and sets it to
        /// null.
        /// </summary>
        private MergedCellValueViewModel _crewNameMergedCellValue;
        private MergedCellValueViewModel _crewRankMergedCellValue;
        private MergedCellValueViewModel _crewDeptMergedCellValue;

        #endregion MEMBERS

        #region ENTITY PROPERTIES

        /// <summary>
        /// Each entity property below follows this pattern, with extra steps only in
        /// TransactionAmount and IsPaidInCash. The getter returns the type's default when Entity is
        /// null, and the setter then does nothing at all, not even a notification. Otherwise the
        /// value is written and AddConditionalIsDirty is called only when object.Equals reports a
        /// difference, while PropertyChanged is raised on every set, including when the value is
        /// unchanged.
        /// </summary>
        public string ObaId
        {
            get
            {
                return Entity != null ? Entity.ObaId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObaId, value))
                    {
                        Entity.ObaId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObaId);
                }
            }
        }

        public string InterlinkedObaId
        {
            get
            {
                return Entity != null ? Entity.InterlinkedObaId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterlinkedObaId, value))
                    {
                        Entity.InterlinkedObaId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterlinkedObaId);
                }
            }
        }

        /// <summary>
        /// CrewId is also the key passed to all three merged-cell view models built in
        /// OnInitialised; setting it later does not rebuild them.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default;
            }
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

        /// <summary>
        /// FirstName, MiddleName and SurName are combined into CrewFullName only once, in
        /// OnInitialised. Setting any of them afterwards leaves CrewFullName unchanged, because
        /// none of these setters touches it.
        /// </summary>
        public string FirstName
        {
            get
            {
                return Entity != null ? Entity.FirstName : default;
            }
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
            get
            {
                return Entity != null ? Entity.MiddleName : default;
            }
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

        public string SurName
        {
            get
            {
                return Entity != null ? Entity.SurName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SurName, value))
                    {
                        Entity.SurName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SurName);
                }
            }
        }

        public string RnkId
        {
            get
            {
                return Entity != null ? Entity.RnkId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        /// <summary>
        /// RankDescription is handed to the CrewRankMergedCellValue constructor during
        /// initialisation of a non-new row; later changes here do not update that view model.
        /// </summary>
        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default;
            }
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
            get
            {
                return Entity != null ? Entity.RankShortCode : default;
            }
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

        public int RankSequenceNumber
        {
            get
            {
                return Entity != null ? Entity.RankSequenceNumber : default;
            }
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
            get
            {
                return Entity != null ? Entity.DepId : default;
            }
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
            get
            {
                return Entity != null ? Entity.DepartmentName : default;
            }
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

        /// <summary>
        /// DepartmentShortCode is handed to the CrewDeptMergedCellValue constructor during
        /// initialisation of a non-new row, with the read-only style type.
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return Entity != null ? Entity.DepartmentShortCode : default;
            }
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

        public DateTime? LastUpdated
        {
            get
            {
                return Entity != null ? Entity.LastUpdated : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastUpdated, value))
                    {
                        Entity.LastUpdated = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdated);
                }
            }
        }

        public decimal? LastRunning
        {
            get
            {
                return Entity != null ? Entity.LastRunning : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastRunning, value))
                    {
                        Entity.LastRunning = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastRunning);
                }
            }
        }

        /// <summary>
        /// TransactionDate has an unconditional blank check in CreateValidations. The other
        /// required fields there are checked only once a document is attached or the row is dirty.
        /// </summary>
        public DateTime? TransactionDate
        {
            get
            {
                return Entity != null ? Entity.TransactionDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }

        /// <summary>
        /// The only entity property whose incoming value is altered before the equality check; see
        /// OnTransactionAmountChanging.
        /// </summary>
        public decimal? TransactionAmount
        {
            get
            {
                return Entity != null ? Entity.TransactionAmount : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Rounding runs before the comparison. A value that rounds to the stored
                    // amount therefore neither changes the entity nor calls AddConditionalIsDirty:
                    // setting 12.341 over a stored 12.34 only raises PropertyChanged.
                    OnTransactionAmountChanging(ref value);
                    if (!object.Equals(Entity.TransactionAmount, value))
                    {
                        Entity.TransactionAmount = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionAmount);
                }
            }
        }

        public string PortId
        {
            get
            {
                return Entity != null ? Entity.PortId : default;
            }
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
            get
            {
                return Entity != null ? Entity.PortName : default;
            }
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

        public string ExpenseAccountCurrencyId
        {
            get
            {
                return Entity != null ? Entity.ExpenseAccountCurrencyId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseAccountCurrencyId, value))
                    {
                        Entity.ExpenseAccountCurrencyId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseAccountCurrencyId);
                }
            }
        }

        public string Note
        {
            get
            {
                return Entity != null ? Entity.Note : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Note, value))
                    {
                        Entity.Note = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Note);
                }
            }
        }

        public string TransactionTypeId
        {
            get
            {
                return Entity != null ? Entity.TransactionTypeId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionTypeId, value))
                    {
                        Entity.TransactionTypeId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionTypeId);
                }
            }
        }

        public string TransactionNameCrewPayScaleItem
        {
            get
            {
                return Entity != null ? Entity.TransactionNameCrewPayScaleItem : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionNameCrewPayScaleItem, value))
                    {
                        Entity.TransactionNameCrewPayScaleItem = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionNameCrewPayScaleItem);
                }
            }
        }

        public OBAccountType AccountType
        {
            get
            {
                return Entity != null ? Entity.AccountType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountType, value))
                    {
                        Entity.AccountType = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountType);
                }
            }
        }

        public string SetId
        {
            get
            {
                return Entity != null ? Entity.SetId : default;
            }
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
        /// InitialiseAttachments passes the _vesselId field to the attachment parameters, not this
        /// property.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default;
            }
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

        /// <summary>
        /// In CreateValidations this currency is required, with the message "Currency is
        /// mandatory.", once a document is attached or the row is dirty.
        /// </summary>
        public string ExpenseInputCurrencyId
        {
            get
            {
                return Entity != null ? Entity.ExpenseInputCurrencyId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseInputCurrencyId, value))
                    {
                        Entity.ExpenseInputCurrencyId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseInputCurrencyId);
                }
            }
        }

        public OBAccountStatus AccountStatus
        {
            get
            {
                return Entity != null ? Entity.AccountStatus : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountStatus, value))
                    {
                        Entity.AccountStatus = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountStatus);
                }
            }
        }

        /// <summary>
        /// Read by IsSignOffDatePass, which compares it with 2; a null SasId makes that comparison
        /// false.
        /// </summary>
        public int? SasId
        {
            get
            {
                return Entity != null ? Entity.SasId : default;
            }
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

        public DateTime? SignOnDate
        {
            get
            {
                return Entity != null ? Entity.SignOnDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get
            {
                return Entity != null ? Entity.SignOffDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        public string DatId
        {
            get
            {
                return Entity != null ? Entity.DatId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        public string InterlinkDatId
        {
            get
            {
                return Entity != null ? Entity.InterlinkDatId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterlinkDatId, value))
                    {
                        Entity.InterlinkDatId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterlinkDatId);
                }
            }
        }

        public string CRWAssignedStatusId
        {
            get
            {
                return Entity != null ? Entity.CRWAssignedStatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CRWAssignedStatusId, value))
                    {
                        Entity.CRWAssignedStatusId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CRWAssignedStatusId);
                }
            }
        }

        public bool? IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public bool IsSubmittedBySeaferer
        {
            get
            {
                return Entity != null ? Entity.IsSubmittedBySeaferer : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSubmittedBySeaferer, value))
                    {
                        Entity.IsSubmittedBySeaferer = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSubmittedBySeaferer);
                }
            }
        }

        /// <summary>
        /// Apart from the shared pattern, a real change also runs OnIsPaidInCashChanged. The flag
        /// also decides which of the cash-currency and status rules applies during validation.
        /// </summary>
        public bool IsPaidInCash
        {
            get
            {
                return Entity != null ? Entity.IsPaidInCash : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPaidInCash, value))
                    {
                        Entity.IsPaidInCash = value;

                        AddConditionalIsDirty();
                        // This runs only on a real change and after the entity already holds the
                        // new value, so OnIsPaidInCashChanged reads the updated flag. The
                        // IsPaidInCash notification itself is raised only after that handler and
                        // all IsPaidInCashChanged subscribers have run.
                        OnIsPaidInCashChanged();
                    }
                    RaisePropertyChanged(() => IsPaidInCash);
                }
            }
        }

        /// <summary>
        /// Cleared to null by OnIsPaidInCashChanged when IsPaidInCash becomes false. Validation
        /// requires it only while IsPaidInCash is true.
        /// </summary>
        public string CashAccountAccountCurrencyId
        {
            get
            {
                return Entity != null ? Entity.CashAccountAccountCurrencyId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CashAccountAccountCurrencyId, value))
                    {
                        Entity.CashAccountAccountCurrencyId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CashAccountAccountCurrencyId);
                }
            }
        }

        /// <summary>
        /// Validated with the message "Category is mandatory." once a document is attached or the
        /// row is dirty; the Category property of this class has no validation rule here.
        /// </summary>
        public string PsnId
        {
            get
            {
                return Entity != null ? Entity.PsnId : default;
            }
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

        public string TransactionStatus
        {
            get
            {
                return Entity != null ? Entity.TransactionStatus : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionStatus, value))
                    {
                        Entity.TransactionStatus = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionStatus);
                }
            }
        }

        public string ExpenseType
        {
            get
            {
                return Entity != null ? Entity.ExpenseType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseType, value))
                    {
                        Entity.ExpenseType = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseType);
                }
            }
        }

        public string HeaderId
        {
            get
            {
                return Entity != null ? Entity.HeaderId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderId, value))
                    {
                        Entity.HeaderId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }

        /// <summary>
        /// Validated only by the rules added in ResetAndAddValidationsForCrewExpensesRequest, and
        /// there only for dirty rows that are not paid in cash.
        /// </summary>
        public string TransactionStatusId
        {
            get
            {
                return Entity != null ? Entity.TransactionStatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionStatusId, value))
                    {
                        Entity.TransactionStatusId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionStatusId);
                }
            }
        }

        /// <summary>
        /// All three states matter. Attachment permissions and SetDate use GetValueOrDefault, so
        /// null behaves like false there. IsSignOffDatePass needs exactly null, and IsOffSigner
        /// needs exactly true.
        /// </summary>
        public bool? IsLeaver
        {
            get
            {
                return Entity != null ? Entity.IsLeaver : default;
            }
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

        #endregion ENTITY PROPERTIES

        #region INITIALIZERS

        /// <summary>
        /// Derives CrewFullName, builds the merged-cell view models for existing rows and registers
        /// the default validation rules. It reads the name, rank and department values once, so
        /// they should already be present on the entity when it runs.
        /// </summary>
        private void OnInitialised()
        {
            // Example traces. SurName "Smith", FirstName "John", MiddleName "Paul" gives "Smith,
            // John Paul". A blank SurName with "John" and "Paul" gives "John Paul". A blank
            // SurName and FirstName gives just the MiddleName, for example "Paul". With a null
            // MiddleName, concatenation treats it as empty, so "John" becomes "John " with a
            // trailing space.
            if (string.IsNullOrWhiteSpace(SurName))
            {
                CrewFullName = !string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName;
            }
            else
            {
                CrewFullName = SurName + ", " + (!string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName);
            }

            // New rows get no merged-cell view models, so bindings to them see null until the row
            // is initialised as an existing one.
            if (!IsNew)
            {
                // All three share CrewId as the key and differ in the displayed value and the
                // MergeCellValueStyleType: name column, supplier column and read-only.
                CrewNameMergedCellValue = new MergedCellValueViewModel(CrewId, CrewFullName, MergeCellValueStyleType.NameDeptColumn);
                CrewRankMergedCellValue = new MergedCellValueViewModel(CrewId, RankDescription, MergeCellValueStyleType.SupplierColumn);
                CrewDeptMergedCellValue = new MergedCellValueViewModel(CrewId, DepartmentShortCode, MergeCellValueStyleType.ReadOnly);
            }

            CreateValidations();
        }

        #endregion INITIALIZERS

        #region VALUE CHANGING

        /// <summary>
        /// A null amount passes through unchanged. Otherwise decimal.Round with its default
        /// midpoint rule, which rounds halves to the even digit, keeps two places: 2.345 becomes
        /// 2.34 and 2.355 becomes 2.36. The value is changed by reference, so the setter compares
        /// and stores the rounded amount.
        /// </summary>
        private void OnTransactionAmountChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                value = decimal.Round((decimal)value, 2);
            }
        }

        #endregion VALUE CHANGING

        #region EVENTS

        /// <summary>
        /// Raised on every real change of IsPaidInCash, in both directions, after a switch to false
        /// has already cleared the cash currency. Cleanup detaches every subscriber.
        /// </summary>
        public event EventHandler IsPaidInCashChanged;

        private void OnIsPaidInCashChanged()
        {
            // Clearing goes through the CashAccountAccountCurrencyId setter. That setter calls
            // AddConditionalIsDirty if a currency was set and raises its own notification before
            // IsPaidInCashChanged fires.
            if (!IsPaidInCash)
            {
                CashAccountAccountCurrencyId = null;
            }

            IsPaidInCashChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion EVENTS

        #region PROPERTIES

        /// <summary>
        /// First day of SelectedMonth at midnight; the day and time of SelectedMonth are ignored.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return new DateTime(SelectedMonth.Year, SelectedMonth.Month, 1);
            }
        }

        /// <summary>
        /// Last day of the selected month, except for the current month, where the range stops at
        /// today.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                var startDate = StartDate;
                // For a past month of 30 days, AddMonths(1) gives day 1 of the next month and
                // AddDays(-1) gives day 30 at midnight. If SelectedMonth is the current local
                // month, the result is today's date with no time part instead.
                return startDate.Month == DateTime.Now.Month && startDate.Year == DateTime.Now.Year ? DateTime.Now.Date : startDate.AddMonths(1).AddDays(-1);
            }
        }

        /// <summary>
        /// True only when SasId equals 2 and IsLeaver is null. Unlike the wrapped properties, it
        /// reads Entity directly, so it expects Entity to be set.
        /// </summary>
        public bool IsSignOffDatePass
        {
            get
            {
                return SasId == 2 && Entity.IsLeaver == null;
            }
        }

        /// <summary>
        /// True only when IsLeaver is exactly true; both null and false give false. It reads Entity
        /// directly, so it expects Entity to be set.
        /// </summary>
        public bool IsOffSigner
        {
            get
            {
                return Entity.IsLeaver == true;
            }
        }

        /// <summary>
        /// True only when the attachment list exists and holds at least one item not marked
        /// deleted. A null list, an empty list or one holding only deleted items gives false.
        /// Because the value is computed, its notification must be raised explicitly, as the
        /// attachment handlers and RaiseIsDocumentAdded do.
        /// </summary>
        public bool IsDocumentAdded
        {
            get
            {
                return AttachmentList != null && AttachmentList.Any() && AttachmentList.Any(x => !x.IsDeleted);
            }
        }

        /// <summary>
        /// Lets code outside this class raise the notification for the computed IsDocumentAdded
        /// when the attachments change without going through the handlers hooked here.
        /// </summary>
        public void RaiseIsDocumentAdded()
        {
            RaisePropertyChanged(() => IsDocumentAdded);
        }

        #endregion PROPERTIES

        #region ATTACHMENTS
        /// <summary>
        /// Hooked to the attachment list's OnDocumentCollectionChanged. It forwards to the
        /// SelectionChanged delegate and does nothing when none is assigned.
        /// </summary>
        private void RaiseOnselectedItemChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }


        /// <summary>
        /// Cleanup uses this backing field directly rather than the AttachmentList property.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachmentList;

        /// <summary>
        /// Deleting is allowed only when at least one attachment is not marked deleted and the row
        /// is not a leaver, with a null IsLeaver counting as not a leaver.
        /// </summary>
        private bool CanDeleteAttachmentsFunc(object arg)
        {
            return AttachmentList != null && AttachmentList.Any(x => !x.IsDeleted) && !IsLeaver.GetValueOrDefault();
        }

        /// <summary>
        /// Adding is allowed only while AttachmentCount is zero and the row is not a leaver.
        /// Together with MaxUploadFileCount of 1, this limits each expense row to a single invoice
        /// file.
        /// </summary>
        private bool CanAddAttachmentsFunc(object selectedItem)
        {
            return AttachmentList != null && AttachmentList.AttachmentCount == 0 && !IsLeaver.GetValueOrDefault();
        }

        /// <summary>
        /// Builds the invoice attachment collection for this row, keyed by ObaId. An existing row
        /// refreshes its stored documents and hooks the change handlers once the refresh reports
        /// completion. A row without an ObaId loads the module detail and hooks the handlers
        /// straight away.
        /// </summary>
        public async Task InitialiseAttachments()
        {
            // The collection is created with SourceId from ObaId, at most one uploaded file, and
            // the add and delete checks defined above. Because CanAddFunc and CanDeleteFunc read
            // IsLeaver and AttachmentList each time they run, later changes to those values affect
            // the permissions.
            AttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
            {
                SourceId = ObaId,
                VesselId = _vesselId,
                DocumentSubModule = SubModule.OnBoardExpense,
                Category = DocumentCategory.OBCrewExpenseInvoice,
                MaxUploadFileCount = 1,
                CanDeleteFunc = CanDeleteAttachmentsFunc,
                CanAddFunc = CanAddAttachmentsFunc,
                EtxId = "GLAS00000102"
            });

            // A non-blank ObaId is the condition for refreshing the stored documents. In this
            // branch the collection handlers are attached in AttachmentRefreshComplete rather than
            // here, so the dirty-marking handler is connected only once the refresh is reported
            // done.
            if (!string.IsNullOrWhiteSpace(ObaId))
            {
                AttachmentList.OnRefreshComplete += AttachmentRefreshComplete;
                AttachmentList.Refresh();
            }
            else
            {
                // With no ObaId there is nothing to refresh. The module detail is awaited first,
                // and the handlers are attached only after it returns.
                await AttachmentList.GetModuleDetailForAttachment();
                AttachmentList.CollectionChanged += AttachmentList_CollectionChanged;
                AttachmentList.OnDocumentCollectionChanged += RaiseOnselectedItemChanged;
            }
        }

        /// <summary>
        /// Runs when the refresh of an existing row's documents finishes. It connects the
        /// collection handlers, updates IsDocumentAdded and selects the first attachment not marked
        /// deleted, or null when there is none.
        /// </summary>
        private void AttachmentRefreshComplete()
        {
            AttachmentList.CollectionChanged += AttachmentList_CollectionChanged;
            AttachmentList.OnDocumentCollectionChanged += RaiseOnselectedItemChanged;
            RaisePropertyChanged(() => IsDocumentAdded);
            AttachmentList.SelectedItem = AttachmentList.FirstOrDefault(x => !x.IsDeleted);
        }

        /// <summary>
        /// Every add or removal in the attachment list calls AddConditionalIsDirty. This is why the
        /// blank-field rules gated on IsDirty or IsDocumentAdded can start reporting after a file
        /// is attached. It then re-raises IsDocumentAdded and moves the selection to the first
        /// attachment that is not deleted.
        /// </summary>
        private void AttachmentList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            AddConditionalIsDirty();
            RaisePropertyChanged(() => IsDocumentAdded);
            AttachmentList.SelectedItem = AttachmentList.FirstOrDefault(x => !x.IsDeleted);
        }

        #endregion ATTACHMENTS


        #region PUBLIC METHODS

        /// <summary>
        /// For a leaver the stored date is always null, whatever date is passed in.
        /// </summary>
        public void SetDate(DateTime? selectedDate)
        {
            _selectedDate = IsLeaver.GetValueOrDefault() ? default : selectedDate;
        }

        /// <summary>
        /// Sets the selection flag without touching the entity or calling AddConditionalIsDirty,
        /// and always raises the IsSelected notification.
        /// </summary>
        public void SetIsSelected(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        #endregion PUBLIC METHODS

        #region FORMATTING

        /// <summary>
        /// Registers the default rules for the row. Each rule returns an empty string when there is
        /// no error. Except for the date, the blank checks apply only once IsDocumentAdded or
        /// IsDirty is true, so an untouched row with no attachment shows no missing-field errors.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => TransactionDate, () =>
            {
                if (!TransactionDate.HasValue)
                    return Messages.DateBlankMessage;
                return string.Empty;
            });
            // Example traces. With a null amount, no document and a clean row, the rule returns no
            // message. With a null amount on a dirty row, it reports the blank message. An amount
            // of 0 always reports the zero message. A null amount never reaches the zero message,
            // because a lifted comparison of null with 0 is false.
            AddPropertyValidation(() => TransactionAmount, () =>
            {
                if ((IsDocumentAdded || IsDirty) && !TransactionAmount.HasValue)
                    return "Amount cannot be blank.";
                return TransactionAmount == 0 ? "Amount cannot be zero." : string.Empty;
            });
            // Currency is required only after a document is attached or the row is dirty; a
            // whitespace-only id counts as missing.
            AddPropertyValidation(() => ExpenseInputCurrencyId, () => (IsDocumentAdded || IsDirty) && string.IsNullOrWhiteSpace((ExpenseInputCurrencyId)) ? "Currency is mandatory." : string.Empty);
            AddPropertyValidation(() => PsnId, () => (IsDocumentAdded || IsDirty) && string.IsNullOrWhiteSpace(PsnId) ? "Category is mandatory." : string.Empty);
            // The cash-account currency is required only when the row is paid in cash, in addition
            // to the usual gating on an attached document or a dirty row.
            AddPropertyValidation(() => CashAccountAccountCurrencyId, () => (IsDocumentAdded || IsDirty) && IsPaidInCash && string.IsNullOrWhiteSpace(CashAccountAccountCurrencyId) ? "Currency is mandatory." : string.Empty);
        }

        /// <summary>
        /// Calls ResetValidation first, then registers two rules gated on IsDirty alone, so
        /// attaching a document without other changes does not bring them into effect.
        /// </summary>
        public void ResetAndAddValidationsForCrewExpensesRequest()
        {
            ResetValidation();

            // These rules return default, which is null, rather than an empty string when there is
            // no error.
            AddPropertyValidation(() => CashAccountAccountCurrencyId, () => IsDirty && IsPaidInCash && string.IsNullOrWhiteSpace(CashAccountAccountCurrencyId) ? "Currency is mandatory." : default);
            // Together with the rule above, a dirty row needs exactly one of the two fields. Paid
            // in cash requires the cash currency; otherwise a status is required.
            AddPropertyValidation(() => TransactionStatusId, () => IsDirty && !IsPaidInCash && string.IsNullOrWhiteSpace(TransactionStatusId) ? "Status cannot be blank." : default);
        }

        #endregion FORMATTING

        #region CLEANUP

        /// <summary>
        /// Detaches handlers and releases owned view models before base.Cleanup runs, so the base
        /// class finishes its cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            SelectionChanged = null;

            // The backing field is cleared directly, so no AttachmentList change notification is
            // raised here.
            if (_attachmentList != null)
            {
                _attachmentList.CollectionChanged -= AttachmentList_CollectionChanged;
                _attachmentList.OnRefreshComplete -= AttachmentRefreshComplete;
                _attachmentList.Cleanup();
                _attachmentList = null;
            }

            // Each subscriber is removed individually, and then the event field is set to null.
            if (IsPaidInCashChanged != null)
            {
                foreach (var del in IsPaidInCashChanged.GetInvocationList())
                {
                    IsPaidInCashChanged -= (EventHandler)del;
                }
                IsPaidInCashChanged = null;
            }

            // Each merged-cell view model is cleaned up through its property, and setting it to
            // null raises that property's notification.
            if (CrewNameMergedCellValue != null)
            {
                CrewNameMergedCellValue.Cleanup();
                CrewNameMergedCellValue = null;
            }

            if (CrewRankMergedCellValue != null)
            {
                CrewRankMergedCellValue.Cleanup();
                CrewRankMergedCellValue = null;
            }

            if (CrewDeptMergedCellValue != null)
            {
                CrewDeptMergedCellValue.Cleanup();
                CrewDeptMergedCellValue = null;
            }

            base.Cleanup();
        }

        #endregion CLEANUP

        /// <summary>
        /// Plain view state that is not stored on the entity. It is written in OnInitialised and
        /// does not call AddConditionalIsDirty.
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
        /// Setting this raises only its own notification, not the notifications for StartDate and
        /// EndDate, which are derived from it.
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
        /// Plain view state kept outside the entity; setting it does not call
        /// AddConditionalIsDirty.
        /// </summary>
        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                RaisePropertyChanged(() => Category);
            }
        }

        public MergedCellValueViewModel CrewNameMergedCellValue
        {
            get { return _crewNameMergedCellValue; }
            set
            {
                _crewNameMergedCellValue = value;
                RaisePropertyChanged(() => CrewNameMergedCellValue);
            }
        }

        public MergedCellValueViewModel CrewRankMergedCellValue
        {
            get { return _crewRankMergedCellValue; }
            set
            {
                _crewRankMergedCellValue = value;
                RaisePropertyChanged(() => CrewRankMergedCellValue);
            }
        }

        public MergedCellValueViewModel CrewDeptMergedCellValue
        {
            get { return _crewDeptMergedCellValue; }
            set
            {
                _crewDeptMergedCellValue = value;
                RaisePropertyChanged(() => CrewDeptMergedCellValue);
            }
        }

        /// <summary>
        /// The setter only stores and notifies. The collection and dirty handlers are hooked by
        /// InitialiseAttachments and AttachmentRefreshComplete, not here.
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
    }
}
