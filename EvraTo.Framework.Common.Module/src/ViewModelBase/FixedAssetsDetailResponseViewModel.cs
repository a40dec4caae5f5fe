/*
 * Wraps a FixedAssetsDetailResponse record for binding and editing. Each entity-backed property
 * reads from Entity, and its setter writes through to Entity. The setter marks the wrapper dirty
 * through AddConditionalIsDirty only when the value really differs, then raises a change
 * notification. Some setters also run follow-up hooks: Status fires StatusChanged, IsImpairment
 * and ImpairmentValue fire ImpairmentChanged, and ImpairmentValue also recomputes
 * CalculatedNetBookValue. The class keeps view-only state that is never written to Entity:
 * disposal and transfer flags, the parsed FixedAssetStatus and the prior impairment amount. The
 * validation rules read that state, and only the two constructors taking a context first and an
 * entity second register them.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FixedAssetsDetailResponseViewModel : BaseEntityWrapper<FixedAssetsDetailResponse>
    {
        /// <summary>
        /// Every entity-backed property follows this shape. With no Entity the getter yields null
        /// and the setter does nothing, not even notify. An equal value skips the write and
        /// AddConditionalIsDirty but still raises PropertyChanged, and Object.Equals treats two
        /// nulls as equal, so assigning null over null leaves the dirty state alone.
        /// </summary>
        public string FixedAssetDetailId
        {
            get { return Entity != null ? Entity.FixedAssetDetailId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FixedAssetDetailId, value))
                    {
                        Entity.FixedAssetDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FixedAssetDetailId);
                }
            }
        }

        public string AssetDescription
        {
            get { return Entity != null ? Entity.AssetDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssetDescription, value))
                    {
                        Entity.AssetDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssetDescription);
                }
            }
        }

        public string Location
        {
            get { return Entity != null ? Entity.Location : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string SerialNo
        {
            get { return Entity != null ? Entity.SerialNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SerialNo, value))
                    {
                        Entity.SerialNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SerialNo);
                }
            }
        }

        public string AssetTag
        {
            get { return Entity != null ? Entity.AssetTag : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssetTag, value))
                    {
                        Entity.AssetTag = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssetTag);
                }
            }
        }

        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        // Fired only after a real change, so StatusChanged subscribers already see
                        // the new value in Entity; the Status notification follows once the
                        // callback returns.
                        OnStatusChanged();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public DateTime? Date
        {
            get { return Entity != null ? Entity.Date : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Date);
                }
            }
        }

        public decimal? PurchaseAmount
        {
            get { return Entity != null ? Entity.PurchaseAmount : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on boxed decimals compares numeric value, so setting 10.00
                    // over 10.0 counts as no change: nothing is marked dirty and the stored scale
                    // is kept.
                    if (!Object.Equals(Entity.PurchaseAmount, value))
                    {
                        Entity.PurchaseAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchaseAmount);
                }
            }
        }

        public decimal? DepreciationAmount
        {
            get { return Entity != null ? Entity.DepreciationAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepreciationAmount, value))
                    {
                        Entity.DepreciationAmount = value;
                        AddConditionalIsDirty();
                        // Unlike the ImpairmentValue setter, this one does not itself recompute
                        // CalculatedNetBookValue; it only calls the partial hook.
                        OnDepreciationAmountChanged();
                    }

                    RaisePropertyChanged(() => DepreciationAmount);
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
                    if (!Object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public int? AssetNumber
        {
            get { return Entity != null ? Entity.AssetNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssetNumber, value))
                    {
                        Entity.AssetNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssetNumber);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public DateTime? PurchasingReceivedDate
        {
            get { return Entity != null ? Entity.PurchasingReceivedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PurchasingReceivedDate, value))
                    {
                        Entity.PurchasingReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchasingReceivedDate);
                }
            }
        }

        public string AssetLineItemId
        {
            get { return Entity != null ? Entity.AssetLineItemId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssetLineItemId, value))
                    {
                        Entity.AssetLineItemId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssetLineItemId);
                }
            }
        }

        public DateTime? DepreciationStartDate
        {
            get { return Entity != null ? Entity.DepreciationStartDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepreciationStartDate, value))
                    {
                        Entity.DepreciationStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepreciationStartDate);
                }
            }
        }

        public decimal? SalesProceedsAmount
        {
            get { return Entity != null ? Entity.SalesProceedsAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SalesProceedsAmount, value))
                    {
                        Entity.SalesProceedsAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SalesProceedsAmount);
                }
            }
        }

        public DateTime? DisposalDate
        {
            get { return Entity != null ? Entity.DisposalDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DisposalDate, value))
                    {
                        Entity.DisposalDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisposalDate);
                }
            }
        }

        public string TransferredToCoy
        {
            get { return Entity != null ? Entity.TransferredToCoy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TransferredToCoy, value))
                    {
                        Entity.TransferredToCoy = value;
                        AddConditionalIsDirty();                        
                        OnTransferredToCoyChanged();
                    }

                    RaisePropertyChanged(() => TransferredToCoy);
                }
            }
        }

        public string TransferredToCoyName
        {
            get { return Entity != null ? Entity.TransferredToCoyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TransferredToCoyName, value))
                    {
                        Entity.TransferredToCoyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransferredToCoyName);
                }
            }
        }

        public decimal? ResidualValue
        {
            get { return Entity != null ? Entity.ResidualValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResidualValue, value))
                    {
                        Entity.ResidualValue = value;
                        AddConditionalIsDirty();
                        OnResidualValueChanged();
                    }

                    RaisePropertyChanged(() => ResidualValue);
                }
            }
        }

        public DateTime? ImpairmentDate
        {
            get { return Entity != null ? Entity.ImpairmentDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ImpairmentDate, value))
                    {
                        Entity.ImpairmentDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImpairmentDate);
                }
            }
        }

        public bool IsImpairment
        {
            // The entity flag is a plain bool, so a missing Entity reads as false rather than
            // null.
            get { return Entity != null ? Entity.IsImpairment : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsImpairment, value))
                    {
                        Entity.IsImpairment = value;
                        AddConditionalIsDirty();
                        // The impairment validation rules apply only while this flag is true, and
                        // ImpairmentChanged subscribers are told each time it flips.
                        OnIsImpairmentChanged();
                    }

                    RaisePropertyChanged(() => IsImpairment);
                }
            }
        }

        public decimal? ImpairmentValue
        {
            get { return Entity != null ? Entity.ImpairmentValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ImpairmentValue, value))
                    {
                        Entity.ImpairmentValue = value;
                        AddConditionalIsDirty();
                        // A new impairment amount notifies ImpairmentChanged first and then
                        // recomputes CalculatedNetBookValue, so listeners run before the
                        // recalculated value is raised.
                        OnImpairmentValueChanged();
                    }

                    RaisePropertyChanged(() => ImpairmentValue);
                }
            }
        }

        public decimal? NetBookValue
        {
            get { return Entity != null ? Entity.NetBookValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NetBookValue, value))
                    {
                        Entity.NetBookValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NetBookValue);
                }
            }
        }

        public string FahId
        {
            get { return Entity != null ? Entity.FahId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FahId, value))
                    {
                        Entity.FahId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FahId);
                }
            }
        }

        public decimal? CreditAmount
        {
            get { return Entity != null ? Entity.CreditAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreditAmount, value))
                    {
                        Entity.CreditAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreditAmount);
                }
            }
        }

        public string InhVoucher
        {
            get { return Entity != null ? Entity.InhVoucher : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InhVoucher, value))
                    {
                        Entity.InhVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhVoucher);
                }
            }
        }

        /// <summary>
        /// These are plain delegate fields, not events: assigning with = replaces any earlier
        /// handler, and a null field means no listener, which the On helpers check before invoking.
        /// </summary>
        public System.Action StatusChanged;
        public System.Action ImpairmentChanged;
        /// <summary>
        /// The state held in these fields lives outside Entity, so changing it neither marks the
        /// wrapper dirty nor reaches the saved record.
        /// </summary>
        private bool _isDiposalDateVisible;
        private FixedAssetStatus? _fixedAssetStatus;
        private bool _isTransfer;
        private decimal _calculatedNetBookValue;
        private decimal? _oldImpairmentAmount;
        private bool _hasLinkedLedger;
        private string _parentInvCoyId;

        /// <summary>
        /// Builds a wrapper around a new, empty FixedAssetsDetailResponse; this constructor
        /// registers no validation rules.
        /// </summary>
        public FixedAssetsDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FixedAssetsDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        void OnStatusChanged()
        {
            if (StatusChanged != null)
            {
                StatusChanged();
            }
        }

        void OnTransferredToCoyChanged()
        {            
            RaisePropertyChanged(() => TransferredToCoy);
        }

        void OnIsImpairmentChanged()
        {
            if (ImpairmentChanged != null)
            {
                ImpairmentChanged();
            }
        }

        void OnImpairmentValueChanged()
        {
            if (ImpairmentChanged != null)
            {
                ImpairmentChanged();
            }

            CalculateNetBookValue();
        }

        /// <summary>
        /// True only for a credit strictly above zero; a null, zero or negative credit or a missing
        /// Entity gives false.
        /// </summary>
        public bool IsCreditAmount { get { return (Entity != null && Entity.CreditAmount.HasValue) ? (Entity.CreditAmount > 0) : false; } }

        /// <summary>
        /// Wraps a loaded record.
        /// </summary>
        public FixedAssetsDetailResponseViewModel(FixedAssetsDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the wrapping constructor with isStartMarkingDirty false, derives
        /// FixedAssetStatus from the record's status key, then registers the validation rules.
        /// </summary>
        public FixedAssetsDetailResponseViewModel(INavigationContext context, FixedAssetsDetailResponse entity) : this(entity, context, false)
        {
            if (entity != null && entity.Status != null)
            {
                // The stored status is a key value: EnumsHelper maps it to a FixedAssetStatus
                // member name, which Enum.Parse turns into the enum value. Enum.Parse throws
                // ArgumentException for a name that is not a member. With a null Status,
                // FixedAssetStatus stays null and its rule reports the status as missing.
                FixedAssetStatus = (FixedAssetStatus)Enum.Parse(typeof(FixedAssetStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(FixedAssetStatus), entity.Status));
            }

            AddValidationRules();
        }

        /// <summary>
        /// Same steps as the constructor above, but it also keeps the parent company id it is
        /// given.
        /// </summary>
        public FixedAssetsDetailResponseViewModel(INavigationContext context, FixedAssetsDetailResponse entity, string parentInvCoyId) : this(entity, context, false)
        {
            _parentInvCoyId = parentInvCoyId;

            if (entity!=null && entity.Status != null)
            {
                FixedAssetStatus = (FixedAssetStatus)Enum.Parse(typeof(FixedAssetStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(FixedAssetStatus), entity.Status));
            }

            AddValidationRules();
        }

        /// <summary>
        /// Each rule returns an error message, or null when valid. The rules read live view state,
        /// so the disposal, impairment and transfer rules only apply once IsDiposalDateVisible,
        /// IsImpairment or IsTransfer is set to true.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => AssetDescription, () => string.IsNullOrEmpty(AssetDescription) ? "Asset description is missing." : null);
            AddPropertyValidation(() => Status, () => string.IsNullOrEmpty(Status) ? "status is missing." : null);            
            // Status text and the parsed FixedAssetStatus are checked separately, because the
            // Status setter does not update FixedAssetStatus.
            AddPropertyValidation(() => FixedAssetStatus, () => !FixedAssetStatus.HasValue ? "status is missing." : null);

            // Sales proceeds and disposal date are required only while IsDiposalDateVisible is
            // true; with it false both rules pass even when the values are empty.
            AddPropertyValidation(() => SalesProceedsAmount, () => IsDiposalDateVisible && !SalesProceedsAmount.HasValue ? "Sales proceed amount is missing." : null);
            AddPropertyValidation(() => DisposalDate, () => IsDiposalDateVisible && !DisposalDate.HasValue ? "Disposal date is missing." : null);

            AddPropertyValidation(() => ImpairmentValue, () =>
            {
                if (IsImpairment)
                {
                    // A prior impairment in OldImpairmentAmount also satisfies this check, so
                    // after SetOldImpairmentAmount clears ImpairmentValue the rule still passes.
                    if (!ImpairmentValue.HasValue && !OldImpairmentAmount.HasValue)
                    {
                        return "Impairment amount is missing.";
                    }

                    // Negative entries are allowed as long as the total stays at or above zero.
                    // Old 100 plus new -150 gives -50 and fails, while old 100 plus new -100 gives
                    // 0 and passes.
                    if (((ImpairmentValue ?? 0) + (OldImpairmentAmount ?? 0)) < 0)
                    {
                        return "Total impairment amount cannot be less than zero.";
                    }
                }

                return null;
            });
            AddPropertyValidation(() => ImpairmentDate, () =>
            {
                if (IsImpairment)
                {
                    if (!ImpairmentDate.HasValue)
                    {
                        return "Impairment date is missing.";
                    }

                    // Only the date parts are compared, so an impairment on the same day as either
                    // bound passes whatever the times. Each bound applies only when its date is
                    // set.
                    if ((DepreciationStartDate.HasValue && ImpairmentDate.Value.Date < DepreciationStartDate.Value.Date) ||
                        (PurchasingReceivedDate.HasValue && ImpairmentDate.Value.Date < PurchasingReceivedDate.Value.Date))
                    {
                        return "Impairment date cannot be earlier than received date or depreciation start date.";
                    }
                }

                return null;
            });

            // IsNullOrWhiteSpace means a company value made only of spaces still counts as missing
            // while IsTransfer is true.
            AddPropertyValidation(() => TransferredToCoy, () => IsTransfer && string.IsNullOrWhiteSpace(TransferredToCoy) ? "Transfer to Company is missing." : null);
        }

        /// <summary>
        /// Net book value is the purchase amount minus old impairment, current impairment,
        /// depreciation and credit, with each missing amount counted as zero. Example: purchase
        /// 1000, old impairment 100, impairment 50, depreciation 200 and no credit give a total of
        /// 350 and a result of 650. Since CreditAmount falls back to zero, totalCredit always has a
        /// value, so netValue is null only when PurchaseAmount is null.
        /// </summary>
        private void CalculateNetBookValue()
        {
            var purchasePrice = PurchaseAmount;
            var totalDepreciation = (OldImpairmentAmount ?? 0) + (ImpairmentValue ?? 0) + (DepreciationAmount ?? 0);
            decimal? creditAmount = (CreditAmount ?? (decimal?)0);

            decimal? totalCredit = !creditAmount.HasValue ? null : (totalDepreciation + creditAmount.GetValueOrDefault());
            decimal? netValue = !purchasePrice.HasValue || !totalCredit.HasValue ? null : (purchasePrice.GetValueOrDefault() - totalCredit.GetValueOrDefault());
            CalculatedNetBookValue = netValue.Value;
        }

        /// <summary>
        /// Moves the current impairment into OldImpairmentAmount and clears ImpairmentValue, so the
        /// total used by validation and net book value stays the same. The order matters:
        /// OldImpairmentAmount must already hold the amount when the ImpairmentValue setter
        /// recomputes, or the moved amount would be left out. If ImpairmentValue is already null,
        /// nothing is recomputed, but any earlier OldImpairmentAmount is overwritten with null.
        /// </summary>
        public void SetOldImpairmentAmount()
        {
            OldImpairmentAmount = ImpairmentValue;
            ImpairmentValue = null;
        }
        /// <summary>
        /// Partial hooks called by the DepreciationAmount and ResidualValue setters after a real
        /// change. Another part of the partial class may give them a body; without one, C# drops
        /// the calls and their arguments.
        /// </summary>
        partial void OnDepreciationAmountChanged();
        partial void OnResidualValueChanged();

        /// <summary>
        /// Set from outside rather than derived from Status, and it decides whether the disposal
        /// rules apply. Like the other view-only setters, it notifies even when the value is
        /// unchanged.
        /// </summary>
        public bool IsDiposalDateVisible
        {
            get { return _isDiposalDateVisible; }
            set
            {
                _isDiposalDateVisible = value;
                RaisePropertyChanged(() => IsDiposalDateVisible);
            }
        }

        /// <summary>
        /// Filled from the entity's status key by the loading constructors; nothing in this class
        /// keeps it in step with later Status edits.
        /// </summary>
        public FixedAssetStatus? FixedAssetStatus
        {
            get { return _fixedAssetStatus; }
            set
            {
                _fixedAssetStatus = value;
                RaisePropertyChanged(() => FixedAssetStatus);
            }
        }

        public bool IsTransfer
        {
            get { return _isTransfer; }
            set
            {
                _isTransfer = value;
                RaisePropertyChanged(() => IsTransfer);
            }
        }

        /// <summary>
        /// Kept apart from the entity's NetBookValue and set only by CalculateNetBookValue, so it
        /// stays at zero until ImpairmentValue first changes.
        /// </summary>
        public decimal CalculatedNetBookValue
        {
            get { return _calculatedNetBookValue; }
            set
            {
                _calculatedNetBookValue = value;
                RaisePropertyChanged(() => CalculatedNetBookValue);
            }
        }

        /// <summary>
        /// Impairment already recorded before the current edit. SetOldImpairmentAmount sets it, and
        /// both the validation rules and the net book value add it to ImpairmentValue.
        /// </summary>
        public decimal? OldImpairmentAmount
        {
            get { return _oldImpairmentAmount; }
            set
            {
                _oldImpairmentAmount = value;
                RaisePropertyChanged(() => OldImpairmentAmount);
            }
        }
    }
}
