/*
 * Wraps one on-board crew account transaction detail record for data binding. Each column property
 * forwards to the wrapped entity, marks the wrapper dirty only when the value actually changes,
 * and raises a change notification on every set while an entity is present. The two shorter
 * constructors turn any sub details on the entity into child view models and seed a summed Amount.
 * The vessel-aware constructor instead stores a vessel id and account type for later lookups.
 * ExtraInformationCommand takes a selected record and, based on its transaction type description,
 * either fetches earlier opening-balance rows or fetches extra transaction info through the data
 * service. The result is published on this instance as OpeningBalanceList or ShowDetails, and
 * Cleanup releases those, the command and the sub details before handing off to the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Directive

    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.CrewOnBoard;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    #endregion Directive

    public partial class OBCrewAccountTransactionDetailViewModel : BaseEntityWrapper<OBCrewAccountTransactionDetail>
    {  
        #region ReadOnly Management

        /// <summary>
        /// Vessel id sent with the opening-balance request. It is set by the vessel-aware
        /// constructor or through VesselId, and is otherwise null.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Account type sent with the opening-balance request. It holds the enum's default value
        /// until the vessel-aware constructor or AccountType sets it.
        /// </summary>
        private OBAccountType _accountType;
        /// <summary>
        /// Child view models, one per entity sub detail, built by OnInitialised. It stays null when
        /// the entity has no sub details or when the vessel-aware constructor was used.
        /// </summary>
        private List<OBCrewTransactionExtraDetailsViewModel> _subDetails;
        /// <summary>
        /// Becomes true only when OnInitialised finds at least one sub detail; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _hasSubDetails;
        /// <summary>
        /// Rows from the last opening-balance lookup. It is null before the first lookup and after
        /// Cleanup, and it is reset to an empty list at the start of each lookup.
        /// </summary>
        private List<OBCrewAccountTransactionDetailViewModel> _openingBalanceList;
        /// <summary>
        /// Extra-info view model from the last lookup that did not take the opening-balance path.
        /// </summary>
        private TransactionTypeExtraDetailViewModel _showDetails;
        #endregion
        #region Database table column mappings

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string VesId
        {
            // With no entity, the getter returns the type's default value and the setter ignores
            // the assigned value without raising any notification. Every column property in this
            // region follows the same pattern.
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares by value, boxed value types included, so assigning an
                    // equal string or null over null skips dirty marking.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings are refreshed on every
                    // assignment while an entity is present.
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string ObaId
        {
            // Key that GetShowDetails passes to GetTransactionExtraInfo when this row is the
            // selected record.
            get { return Entity == null ? default(string) : Entity.ObaId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ObaId, value))
                    {
                        Entity.ObaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ObaId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string WelnerenId
        {
            get { return Entity == null ? default(string) : Entity.WelnerenId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WelnerenId, value))
                    {
                        Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WelnerenId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string CrwId
        {
            get { return Entity == null ? default(string) : Entity.CrwId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrwId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string SetId
        {
            get { return Entity == null ? default(string) : Entity.SetId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string SasId
        {
            get { return Entity == null ? default(string) : Entity.SasId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SasId);
                }
            }
        }

        /// <summary>
        /// DateTime Property
        /// </summary>
        public DateTime TransactionDate
        {
            // Non-nullable, so without an entity this reads as DateTime.MinValue. The selected
            // record's value becomes the TransactionDate of the opening-balance request.
            get { return Entity == null ? default(DateTime) : Entity.TransactionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransactionDate);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string AccountTypeId
        {
            get { return Entity == null ? default(string) : Entity.AccountTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountTypeId, value))
                    {
                        Entity.AccountTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountTypeId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        public string TransactionTypeId
        {
            get { return Entity == null ? default(string) : Entity.TransactionTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionTypeId, value))
                    {
                        Entity.TransactionTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransactionTypeId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        public string TransactionTypeDescription
        {
            // GetExtraDetails matches the selected record's value exactly against enum description
            // texts to choose which lookup runs. Any other spelling or casing sends the record
            // down the extra-info path.
            get { return Entity == null ? default(string) : Entity.TransactionTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionTypeDescription, value))
                    {
                        Entity.TransactionTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransactionTypeDescription);
                }
            }
        }

        /// <summary>
        /// bool Property
        /// </summary>
        public bool? IsPaidInCash
        {
            // Nullable, so it reads as null with no entity and can also hold null while an entity
            // is present.
            get { return Entity == null ? default(bool?) : Entity.IsPaidInCash; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPaidInCash, value))
                    {
                        Entity.IsPaidInCash = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPaidInCash);
                }
            }
        }

        /// <summary>
        /// decimal Property
        /// </summary>
        /// <remarks>Precision:18, Scale:2</remarks>
        public decimal? DebitAmount
        {
            // The Amount getter gives a non-null, non-zero debit precedence and copies it there
            // with its sign unchanged.
            get { return Entity == null ? default(decimal?) : Entity.DebitAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebitAmount, value))
                    {
                        Entity.DebitAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DebitAmount);
                }
            }
        }

        /// <summary>
        /// decimal Property
        /// </summary>
        /// <remarks>Precision:18, Scale:2</remarks>
        public decimal? CreditAmount
        {
            // Amount uses this only when the debit is null or zero, and then stores it negated, so
            // a credit of 20 shows as an Amount of -20.
            get { return Entity == null ? default(decimal?) : Entity.CreditAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditAmount, value))
                    {
                        Entity.CreditAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreditAmount);
                }
            }
        }

        /// <summary>
        /// decimal Property
        /// </summary>
        /// <remarks>Precision:18, Scale:2</remarks>
        public decimal? AccountAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.AccountAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountAmount, value))
                    {
                        Entity.AccountAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountAmount);
                }
            }
        }

        /// <summary>
        /// decimal Property
        /// </summary>
        /// <remarks>Precision:18, Scale:6</remarks>
        public decimal? ExRateInputToAccount
        {
            get { return Entity == null ? default(decimal?) : Entity.ExRateInputToAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExRateInputToAccount, value))
                    {
                        Entity.ExRateInputToAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExRateInputToAccount);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:2147483647</remarks>
        public string Notes
        {
            get { return Entity == null ? default(string) : Entity.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string AccountCurId
        {
            get { return Entity == null ? default(string) : Entity.AccountCurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCurId, value))
                    {
                        Entity.AccountCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountCurId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string InputCurId
        {
            // Sent as CurrencyId in the opening-balance request built from the selected record.
            get { return Entity == null ? default(string) : Entity.InputCurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InputCurId, value))
                    {
                        Entity.InputCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InputCurId);
                }
            }
        }

        /// <summary>
        /// decimal Property
        /// </summary>
        /// <remarks>Precision:18, Scale:2</remarks>
        public decimal? InputAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.InputAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InputAmount, value))
                    {
                        Entity.InputAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InputAmount);
                }
            }
        }

        /// <summary>
        /// int Property
        /// </summary>
        public int DocumentCount
        {
            // Non-nullable, so it reads as 0 when there is no entity.
            get { return Entity == null ? default(int) : Entity.DocumentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentCount);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        public string TransactionDetails
        {
            get { return Entity == null ? default(string) : Entity.TransactionDetails; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDetails, value))
                    {
                        Entity.TransactionDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransactionDetails);
                }
            }
        }

        /// <summary>
        /// bool Property
        /// </summary>
        public bool IsOnsigner
        {
            get { return Entity == null ? default(bool) : Entity.IsOnsigner; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnsigner, value))
                    {
                        Entity.IsOnsigner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOnsigner);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string PtrId
        {
            get { return Entity == null ? default(string) : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:148</remarks>
        public string PortName
        {
            get { return Entity == null ? default(string) : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// bool Property
        /// </summary>
        public bool HasDetails
        {
            // Entity column. It is separate from HasSubDetails, which this class derives from the
            // sub details list.
            get { return Entity == null ? default(bool) : Entity.HasDetails; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasDetails, value))
                    {
                        Entity.HasDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasDetails);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:255</remarks>
        public string SupplierName
        {
            get { return Entity == null ? default(string) : Entity.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>
        /// bool Property
        /// </summary>
        public bool? IsTransactionInterlinkedWithOtherAccount
        {
            get { return Entity == null ? default(bool?) : Entity.IsTransactionInterlinkedWithOtherAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTransactionInterlinkedWithOtherAccount, value))
                    {
                        Entity.IsTransactionInterlinkedWithOtherAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsTransactionInterlinkedWithOtherAccount);
                }
            }
        }

        /// <summary>
        /// int Property
        /// </summary>
        public int SortOrder
        {
            get { return Entity == null ? default(int) : Entity.SortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string TransactionStatus
        {
            get { return Entity == null ? default(string) : Entity.TransactionStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionStatus, value))
                    {
                        Entity.TransactionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransactionStatus);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string GratuitiesFor
        {
            get { return Entity == null ? default(string) : Entity.GratuitiesFor; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GratuitiesFor, value))
                    {
                        Entity.GratuitiesFor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GratuitiesFor);
                }
            }
        }

        /// <summary>
        /// int Property
        /// </summary>
        public int? NoOfOfficials
        {
            // Nullable count, so null with no entity and possibly null with one.
            get { return Entity == null ? default(int?) : Entity.NoOfOfficials; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfOfficials, value))
                    {
                        Entity.NoOfOfficials = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfOfficials);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:1000</remarks>
        public string GratuitiesReason
        {
            get { return Entity == null ? default(string) : Entity.GratuitiesReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GratuitiesReason, value))
                    {
                        Entity.GratuitiesReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GratuitiesReason);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:500</remarks>
        public string GratuitiesItemDescription
        {
            get { return Entity == null ? default(string) : Entity.GratuitiesItemDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GratuitiesItemDescription, value))
                    {
                        Entity.GratuitiesItemDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GratuitiesItemDescription);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:50</remarks>
        public string GratuitiesType
        {
            get { return Entity == null ? default(string) : Entity.GratuitiesType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GratuitiesType, value))
                    {
                        Entity.GratuitiesType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GratuitiesType);
                }
            }
        }

        /// <summary>
        /// DateTime Property
        /// </summary>
        public DateTime? SignOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.SignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SignOffDate);
                }
            }
        }

        public string AccountHeaderCurrency
        {
            get { return Entity == null ? default(string) : Entity.AccountHeaderCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountHeaderCurrency, value))
                    {
                        Entity.AccountHeaderCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountHeaderCurrency);
                }
            }
        }

        public bool IsDocumentRequired
        {
            get { return Entity == null ? default(bool) : Entity.IsDocumentRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDocumentRequired, value))
                    {
                        Entity.IsDocumentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDocumentRequired);
                }
            }
        }

        public DateTime CrewServiceStartDate
        {
            get { return Entity == null ? default(DateTime) : Entity.CrewServiceStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceStartDate, value))
                    {
                        Entity.CrewServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewServiceStartDate);
                }
            }
        }

        public DateTime CrewServiceEndDate
        {
            get { return Entity == null ? default(DateTime) : Entity.CrewServiceEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceEndDate, value))
                    {
                        Entity.CrewServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewServiceEndDate);
                }
            }
        }

        public string OahId
        {
            get { return Entity == null ? default(string) : Entity.OahId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OahId, value))
                    {
                        Entity.OahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OahId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string OblIdAccountStatus
        {
            get { return Entity == null ? default(string) : Entity.OblIdAccountStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OblIdAccountStatus, value))
                    {
                        Entity.OblIdAccountStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OblIdAccountStatus);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string OblIdApprovalStatus
        {
            get { return Entity == null ? default(string) : Entity.OblIdApprovalStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OblIdApprovalStatus, value))
                    {
                        Entity.OblIdApprovalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OblIdApprovalStatus);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string MappingTransactionTypeId
        {
            get { return Entity == null ? default(string) : Entity.MappingTransactionTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappingTransactionTypeId, value))
                    {
                        Entity.MappingTransactionTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MappingTransactionTypeId);
                }
            }
        }

        /// <summary>
        /// string Property
        /// </summary>
        /// <remarks>MaxLenth:36</remarks>
        public string PsnId
        {
            get { return Entity == null ? default(string) : Entity.PsnId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PsnId);
                }
            }
        }

        public bool? IsMappedToPayrollClient
        {
            // Unlike the other nullable properties, this returns false rather than null when there
            // is no entity, because default(bool) is converted to bool?.
            get { return Entity == null ? default(bool) : Entity.IsMappedToPayrollClient; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMappedToPayrollClient, value))
                    {
                        Entity.IsMappedToPayrollClient = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsMappedToPayrollClient);
                }
            }
        }

        #endregion

        /// <summary>
        /// Wraps an existing entity. OnInitialised then builds the sub-detail view models and the
        /// Amount seed. Rows returned by the opening-balance lookup are wrapped with this
        /// constructor.
        /// </summary>
        public OBCrewAccountTransactionDetailViewModel(OBCrewAccountTransactionDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty entity, so OnInitialised finds no sub details and Amount starts null.
        /// isStartMarkingDirty is passed straight to the base.
        /// </summary>
        public OBCrewAccountTransactionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OBCrewAccountTransactionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Called from the two shorter constructors. It does nothing unless the entity has at least
        /// one sub detail. In that case it wraps each sub detail, sets HasSubDetails, and seeds
        /// Amount with the sum of the sub details' account amounts. For example, sub details of 30
        /// and 12.5 give 42.5.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null && Entity.TransactionSubDetails != null && Entity.TransactionSubDetails.Any())
            {
                SubDetails = Entity.TransactionSubDetails
                    .Select(x => new OBCrewTransactionExtraDetailsViewModel(x, NavigationContext)).ToList();
                HasSubDetails = true;
                // The Amount getter returns this seed only while both the debit and the credit are
                // null or zero. A non-zero debit or credit overrides it on the next read.
                Amount = Entity.TransactionSubDetails.Sum(x => x.AccountAmount);
            }
        }

        /// <summary>
        /// The debit wins when it is non-null and non-zero. Otherwise a non-null, non-zero credit
        /// is used negated. Otherwise the stored value is returned. For example, debit 0 and credit
        /// 15 give -15, and debit 40 and credit 15 give 40.
        /// </summary>
        public decimal? Amount
        {
            get
            {
                if (DebitAmount != default(decimal?) && DebitAmount != 0)
                {
                    // Reading writes back through the setter, so the last value read stays in
                    // _amount. If the debit of 40 is later set to 0 with no credit, the getter
                    // still returns 40.
                    Amount = DebitAmount;
                }
                else if(CreditAmount != default(decimal?) && CreditAmount != 0)
                {
                    // Negating gives debits and credits a single signed value, positive for a
                    // debit and negative for a credit.
                    Amount = CreditAmount == null ? default(decimal?) : -CreditAmount;
                }
                return _amount;
            }
            set { Set(() => Amount, ref _amount, value); }
        }

        /// <summary>
        /// Backing field for Amount. It is null until OnInitialised seeds it or a read finds a
        /// non-zero debit or credit.
        /// </summary>
        private decimal? _amount;

        public RelayCommand<object> ExtraInformationCommand
        {
            // Created on first access and then cached. Cleanup drops the cached command, so a
            // later read builds a new one. The parameter is the row the user picked, which need
            // not be this instance.
            get { return _extraInformationCommand ?? (_extraInformationCommand = new RelayCommand<object>(GetOpeningBalance)); }
        }

        private RelayCommand<object> _extraInformationCommand;

        /// <summary>
        /// For rows that launch lookups: it keeps the vessel id and account type used by the
        /// opening-balance request and passes four arguments to the base. It does not call
        /// OnInitialised, so SubDetails stays null, HasSubDetails stays false, and Amount comes
        /// only from the debit or credit.
        /// </summary>
        public OBCrewAccountTransactionDetailViewModel(OBCrewAccountTransactionDetail entity, INavigationContext navigationcontext
          , string vesselId, OBAccountType accountType) : base(entity, navigationcontext,true,true)
        {
            _vesselId = vesselId;
            _accountType = accountType;
        }

        /// <summary>
        /// Runs the extra information command for the record the user picked.
        /// </summary>
        private async void GetOpeningBalance(object selectedRecord)
        {
            // RelayCommand takes a synchronous action, so this async void method bridges to the
            // task-returning work. Control returns to the command as soon as the first await
            // yields.
            await GetExtraDetails(selectedRecord);
        }

        /// <summary>
        /// Chooses the lookup from the selected record's transaction type description. A parameter
        /// that is not this view model type, or whose description is null or white space, is
        /// ignored.
        /// </summary>
        private async Task GetExtraDetails(object SelectedRecord)
        {
            // The as cast yields null for any other type, and the check below turns that into a
            // no-op.
            OBCrewAccountTransactionDetailViewModel selectedRecord = SelectedRecord as OBCrewAccountTransactionDetailViewModel;
            //Check of Ofiicial Receipt,Cash Receipt,Cash Payment,Official Payment
            if (selectedRecord != null && !String.IsNullOrWhiteSpace(selectedRecord.TransactionTypeDescription))
            {
                // Case-sensitive comparison against the description text of five transaction
                // types. A match on any of them loads earlier opening-balance rows; every other
                // description loads extra transaction info.
                if (selectedRecord.TransactionTypeDescription.Equals(EnumsHelper.GetDescription(OBTransactionType.CashPayment))
                    || selectedRecord.TransactionTypeDescription.Equals(EnumsHelper.GetDescription(OBTransactionType.CashReceipt))
                    || selectedRecord.TransactionTypeDescription.Equals(EnumsHelper.GetDescription(OBTransactionType.OfficialPayment))
                    || selectedRecord.TransactionTypeDescription.Equals(EnumsHelper.GetDescription(OBTransactionType.OfficialReceipt))
                  || selectedRecord.TransactionTypeDescription.Equals(EnumsHelper.GetDescription(OBTransactionType.OpeningBalance)))
                {
                    // The rows land on this instance's OpeningBalanceList, not on the selected
                    // record. The request uses this instance's vessel id and account type together
                    // with the selected record's currency and date.
                    await GetOpeningBalanceData(selectedRecord);
                }
                else
                {
                    // The result lands on this instance's ShowDetails.
                    await GetShowDetails(selectedRecord);
                }
            }
        }

        /// <summary>
        /// Fetches extra info keyed by the selected record's ObaId. It leaves ShowDetails set to a
        /// new view model, whether filled with the data or empty, unless the service throws an
        /// exception other than cancellation.
        /// </summary>
        private async Task GetShowDetails(OBCrewAccountTransactionDetailViewModel SelectedRecord)
        {
            // Stays null if the request is cancelled, which the check after the try block relies
            // on.
            TransactionTypeExtraDetail data = null;
            // The base's current token is released before a new one is created, so each lookup
            // runs with its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Cancellation is caught below and treated as no data; other exceptions leave this
                // method after the finally block runs.
                data = await this.VMService.DataService.VesselOnboardCrewService.GetTransactionExtraInfo(SelectedRecord.ObaId,token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs in finally so the busy marker added before the call is removed whether the
                // call succeeds, is cancelled or throws.
                RemoveIsBusy();
            }
                   
            // Null covers both a service that returned nothing and a cancelled request.
            if (data != null)
            {
                ShowDetails = new TransactionTypeExtraDetailViewModel(data, NavigationContext);              
            }
            else
            {
                // An empty details model replaces whatever an earlier lookup left, so earlier data
                // is no longer bound.
                ShowDetails = new TransactionTypeExtraDetailViewModel(NavigationContext, false);                
            }
        }

        /// <summary>
        /// Loads earlier opening-balance rows for the selected record's currency and date, using
        /// this instance's vessel id and account type. It keeps only rows that carry a non-zero
        /// amount or at least one sub detail.
        /// </summary>
        private async Task GetOpeningBalanceData(OBCrewAccountTransactionDetailViewModel SelectedRecord)
        {
            // Stays null when the request is cancelled.
            List<OBCrewAccountTransactionDetail> openingBalanceData =null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Set before the request so the bound list empties while it is in flight. It stays
            // empty if the request is cancelled or returns nothing.
            OpeningBalanceList = new List<OBCrewAccountTransactionDetailViewModel>();
            // On an instance not built with the vessel-aware constructor, and with VesselId and
            // AccountType never set, the vessel id here is null and the account type is the enum's
            // default value.
            VesselAccountTransactionRequest transactionRequest = new VesselAccountTransactionRequest
            {
                AccountType = _accountType,
                CurrencyId = SelectedRecord.InputCurId,
                TransactionDate = SelectedRecord.TransactionDate,
                VesselId = _vesselId
            };
            AddIsBusy();
            try
            {
                // A cancelled request lands in the empty catch below, leaving openingBalanceData
                // null. RemoveIsBusy runs in every case.
                openingBalanceData = await this.VMService.DataService.VesselOnboardCrewService.GetPrevOpeningBalanceDetail(transactionRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result keeps the empty list set above.
            if (openingBalanceData != null && openingBalanceData.Any())
            {
                // Because && binds tighter than ||, a row is kept when its debit is non-null and
                // non-zero, or its credit is, or it has at least one sub detail. For example,
                // debit 0, credit null and two sub details is kept, while debit 0, credit 0 and no
                // sub details is dropped. Kept rows use the two-argument constructor, so their
                // Amount reflects their own debit, credit or sub-detail sum.
                OpeningBalanceList = new List<OBCrewAccountTransactionDetailViewModel>(openingBalanceData.Where(
                   y => y.DebitAmount != default(decimal?) && y.DebitAmount != 0
                 || y.CreditAmount != default(decimal?) && y.CreditAmount != 0 || (y.TransactionSubDetails!=null && y.TransactionSubDetails.Count!=0))
                    .Select(x => new OBCrewAccountTransactionDetailViewModel(x,NavigationContext)));
            }
           
        }

        /// <summary>
        /// Releases the state this class holds before the base cleanup runs. Fields are cleared
        /// directly, so no property-change notifications are raised. Anything still holding the old
        /// lists sees them emptied by Clear.
        /// </summary>
        public override void Cleanup()
        {
            if (_subDetails != null)
            {
                _subDetails.Clear();
                _subDetails = null;
            }
            if (_extraInformationCommand != null)
            {
                // Dropping the cached command makes the next read of ExtraInformationCommand build
                // a new one.
                _extraInformationCommand = null;
            }
            if (_openingBalanceList != null)
            {
                _openingBalanceList.Clear();
                _openingBalanceList = null;
            }
            if (_showDetails != null)
            {
                // ShowDetails gets its own Cleanup call before the reference is dropped.
                _showDetails.Cleanup();
                _showDetails = null;
            }
            // The base cleanup runs last, after this class has released its own fields.
            base.Cleanup();
        }

        /// <summary>
        /// Setting this changes the vessel id that later opening-balance lookups send. The
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Setting this changes the account type that later opening-balance lookups send, with the
        /// same unconditional notification as VesselId.
        /// </summary>
        public OBAccountType AccountType
        {
            get { return _accountType; }
            set
            {
                _accountType = value;
                RaisePropertyChanged(() => AccountType);
            }
        }

        /// <summary>
        /// Normally set once by OnInitialised. The setter stores the given list reference as is.
        /// </summary>
        public List<OBCrewTransactionExtraDetailsViewModel> SubDetails
        {
            get { return _subDetails; }
            set
            {
                _subDetails = value;
                RaisePropertyChanged(() => SubDetails);
            }
        }

        /// <summary>
        /// Set by OnInitialised alongside SubDetails; it does not track later changes to that list.
        /// </summary>
        public bool HasSubDetails
        {
            get { return _hasSubDetails; }
            set
            {
                _hasSubDetails = value;
                RaisePropertyChanged(() => HasSubDetails);
            }
        }

        /// <summary>
        /// GetOpeningBalanceData replaces this list rather than appending to it, first with an
        /// empty list and then with the filtered rows. Cleanup empties it and sets it to null.
        /// </summary>
        public List<OBCrewAccountTransactionDetailViewModel> OpeningBalanceList
        {
            get { return _openingBalanceList; }
            set
            {
                _openingBalanceList = value;
                RaisePropertyChanged(() => OpeningBalanceList);
            }
        }

        /// <summary>
        /// GetShowDetails sets this to a new instance on each lookup that it completes, and Cleanup
        /// releases it.
        /// </summary>
        public TransactionTypeExtraDetailViewModel ShowDetails
        {
            get { return _showDetails; }
            set
            {
                _showDetails = value;
                RaisePropertyChanged(() => ShowDetails);
            }
        }
    }
}
