/*
 * Exposes an InvoiceDetailEditEntityResponse as bindable properties, each reading from and writing
 * to the wrapped entity. Each entity-backed setter does nothing without an entity. When static
 * Equals reports a change, it writes the value and calls AddConditionalIsDirty, then raises its
 * own change notification either way. IndAmountCurr adds hooks around that write and drives the
 * derived DifferenceAmount, which subtracts AdvanceAmount, a value held by the view model rather
 * than the entity. Constructors either create a fresh entity or wrap a supplied one, then call
 * OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using System.Text;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InvoiceDetailEditEntityResponseViewModel : BaseEntityWrapper<InvoiceDetailEditEntityResponse>
    {
        #region Properties

        /// <summary>
        /// Backing value for AdvanceAmount. It lives only in the view model, so it is never written
        /// to the entity and setting it never calls AddConditionalIsDirty.
        /// </summary>
        private decimal? _advanceAmount;
        /// <summary>
        /// Public mutable field rather than a property, so assigning it raises no change
        /// notification; no constructor in this class creates a builder for it.
        /// </summary>
        public StringBuilder Errors;

        /// <summary>
        /// Get or Sets Coy Id
        /// </summary>
        public string CoyId
        {
            // With no entity the getter returns null instead of dereferencing a null Entity.
            get => Entity != null ? Entity.CoyId : null;
            set
            {
                // Without an entity the write is dropped and no notification is raised, so the
                // caller gets no signal that the value was discarded.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and otherwise compares strings by
                    // value, so setting "X" over "X" neither rewrites the entity nor calls
                    // AddConditionalIsDirty.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so listeners must tolerate
                    // notifications that carry no new value.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Get or Sets Inh Voucher
        /// </summary>
        public string InhVoucher
        {
            // Same pass-through pattern as CoyId; a null entity reads as null here too.
            get => Entity != null ? Entity.InhVoucher : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InhVoucher, value))
                    {
                        Entity.InhVoucher = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InhVoucher);
                }
            }
        }

        /// <summary>
        /// Get or Sets Acc Id
        /// </summary>
        public string AccId
        {
            get => Entity != null ? Entity.AccId : null;
            set
            {
                if (Entity != null)
                {
                    // The dirty call sits inside the change check, so it runs once per actual
                    // change and not once per assignment.
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccId);
                }
            }
        }
        /// <summary>
        /// Get or Sets Cur Id
        /// </summary>
        public string CurId
        {
            get => Entity != null ? Entity.CurId : null;
            set
            {
                if (Entity != null)
                {
                    // The write happens before AddConditionalIsDirty, so anything that call
                    // inspects already sees the new CurId on the entity.
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Ref
        /// </summary>
        public string IndRef
        {
            get => Entity != null ? Entity.IndRef : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndRef, value))
                    {
                        Entity.IndRef = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndRef);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Poacc Type
        /// </summary>
        public string IndPoaccType
        {
            // Plain pass-through with no hooks; nothing here validates the value against other
            // fields.
            get => Entity != null ? Entity.IndPoaccType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndPoaccType, value))
                    {
                        Entity.IndPoaccType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndPoaccType);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Amount Curr
        /// </summary>
        public decimal? IndAmountCurr
        {
            // Returns null both when there is no entity and when the entity holds no amount, so
            // the value alone cannot tell these two cases apart.
            get => Entity != null ? Entity.IndAmountCurr : null;
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check and receives the value by ref, so an
                    // implementation can rewrite the incoming amount; the comparison, the stored
                    // value and the notification then all use the rewritten amount.
                    OnIndAmountCurrChanging(ref value);
                    // Boxed decimals compare by value, so 10.0 and 10.00 count as equal; writing
                    // 10.00 over a stored 10.0 is skipped and the entity keeps the first scale.
                    if (!Equals(Entity.IndAmountCurr, value))
                    {
                        Entity.IndAmountCurr = value;
                        AddConditionalIsDirty();

                        // Called only after the entity holds the new amount and
                        // AddConditionalIsDirty has run, so AfterIndAmountCurrChanged and the
                        // DifferenceAmount notification both see the updated value; an unchanged
                        // amount triggers neither.
                        OnIndAmountCurrChanged();
                    }

                    // When the amount changed, this notification follows the DifferenceAmount one
                    // raised inside OnIndAmountCurrChanged.
                    RaisePropertyChanged(() => IndAmountCurr);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Amount Base
        /// </summary>
        public decimal? IndAmountBase
        {
            // Unlike IndAmountCurr, this amount has no hooks and feeds no derived property, so
            // changing it leaves DifferenceAmount alone.
            get => Entity != null ? Entity.IndAmountBase : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAmountBase, value))
                    {
                        Entity.IndAmountBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAmountBase);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Amount Usd
        /// </summary>
        public decimal? IndAmountUsd
        {
            // Stored independently of the other amount properties; nothing here converts between
            // them or keeps them consistent.
            get => Entity != null ? Entity.IndAmountUsd : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAmountUsd, value))
                    {
                        Entity.IndAmountUsd = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAmountUsd);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Amount Euro
        /// </summary>
        public decimal? IndAmountEuro
        {
            // Same plain pattern as IndAmountBase and IndAmountUsd.
            get => Entity != null ? Entity.IndAmountEuro : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAmountEuro, value))
                    {
                        Entity.IndAmountEuro = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAmountEuro);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Text 1
        /// </summary>
        public string IndText1
        {
            // Strings compare ordinally, so a change in case only, such as "abc" to "ABC", counts
            // as a change and marks the wrapper dirty.
            get => Entity != null ? Entity.IndText1 : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndText1, value))
                    {
                        Entity.IndText1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndText1);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Text 2
        /// </summary>
        public string IndText2
        {
            // Values are not trimmed, so "A " and "A" are different and the write goes through.
            get => Entity != null ? Entity.IndText2 : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndText2, value))
                    {
                        Entity.IndText2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndText2);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Vatable
        /// </summary>
        public byte? IndVatable
        {
            // Nullable byte passed through unchanged; null stands both for a missing entity and
            // for an unset value.
            get => Entity != null ? Entity.IndVatable : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndVatable, value))
                    {
                        Entity.IndVatable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndVatable);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Rec No
        /// </summary>
        public int IndRecNo
        {
            // Non-nullable int, so a missing entity reads as 0, which looks the same as a stored
            // record number of 0.
            get => Entity != null ? Entity.IndRecNo : 0;
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value, so writing 0 to an entity that
                    // already holds 0 marks nothing dirty.
                    if (!Equals(Entity.IndRecNo, value))
                    {
                        Entity.IndRecNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndRecNo);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Voy Code
        /// </summary>
        public string IndVoyCode
        {
            // Pass-through string with the standard guard, compare, write and notify sequence.
            get => Entity != null ? Entity.IndVoyCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndVoyCode, value))
                    {
                        Entity.IndVoyCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndVoyCode);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Vessel
        /// </summary>
        public string IndVessel
        {
            get => Entity != null ? Entity.IndVessel : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndVessel, value))
                    {
                        Entity.IndVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndVessel);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Id
        /// </summary>
        public string IndId
        {
            // No uniqueness or format check is applied to this identifier here.
            get => Entity != null ? Entity.IndId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndId, value))
                    {
                        Entity.IndId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndId);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Tax Code
        /// </summary>
        public string IndTaxCode
        {
            get => Entity != null ? Entity.IndTaxCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndTaxCode, value))
                    {
                        Entity.IndTaxCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndTaxCode);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Amount Local
        /// </summary>
        public decimal? IndAmountLocal
        {
            // Independent of IndAmountCurr; setting it does not recompute DifferenceAmount.
            get => Entity != null ? Entity.IndAmountLocal : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAmountLocal, value))
                    {
                        Entity.IndAmountLocal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAmountLocal);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Recharge Code
        /// </summary>
        public string IndRechargeCode
        {
            // Same pattern as the other strings; no hook runs on change.
            get => Entity != null ? Entity.IndRechargeCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndRechargeCode, value))
                    {
                        Entity.IndRechargeCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndRechargeCode);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Recharge Type
        /// </summary>
        public string IndRechargeType
        {
            get => Entity != null ? Entity.IndRechargeType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndRechargeType, value))
                    {
                        Entity.IndRechargeType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndRechargeType);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Has Recovery Lines
        /// </summary>
        public bool? IndHasRecoveryLines
        {
            // Can be null, true or false, and null is also returned when no entity is wrapped.
            get => Entity != null ? Entity.IndHasRecoveryLines : null;
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable bools compare by value, so going from null to false counts as
                    // a change and marks dirty, while false to false does not.
                    if (!Equals(Entity.IndHasRecoveryLines, value))
                    {
                        Entity.IndHasRecoveryLines = value;
                        AddConditionalIsDirty();

                        // Reached only on an actual change and after the dirty call; unlike the
                        // IndAmountCurr path, there is no ref hook before the write.
                        OnIndHasRecoveryLinesChanged();
                    }

                    RaisePropertyChanged(() => IndHasRecoveryLines);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Aux Vessel
        /// </summary>
        public string IndAuxVessel
        {
            // Plain pass-through string.
            get => Entity != null ? Entity.IndAuxVessel : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAuxVessel, value))
                    {
                        Entity.IndAuxVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAuxVessel);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Aux Gen1
        /// </summary>
        public string IndAuxGen1
        {
            get => Entity != null ? Entity.IndAuxGen1 : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAuxGen1, value))
                    {
                        Entity.IndAuxGen1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAuxGen1);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Auxgen2
        /// </summary>
        public string IndAuxgen2
        {
            // Same pattern as IndAuxGen1, under its own property name.
            get => Entity != null ? Entity.IndAuxgen2 : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAuxgen2, value))
                    {
                        Entity.IndAuxgen2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAuxgen2);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Auxgen3
        /// </summary>
        public string IndAuxgen3
        {
            get => Entity != null ? Entity.IndAuxgen3 : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndAuxgen3, value))
                    {
                        Entity.IndAuxgen3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndAuxgen3);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Seasonal
        /// </summary>
        public string IndSeasonal
        {
            get => Entity != null ? Entity.IndSeasonal : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndSeasonal, value))
                    {
                        Entity.IndSeasonal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndSeasonal);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Nationality
        /// </summary>
        public string IndNationality
        {
            // Pass-through string; no list of allowed values is checked here.
            get => Entity != null ? Entity.IndNationality : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndNationality, value))
                    {
                        Entity.IndNationality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndNationality);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Rank
        /// </summary>
        public string IndRank
        {
            get => Entity != null ? Entity.IndRank : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndRank, value))
                    {
                        Entity.IndRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndRank);
                }
            }
        }

        /// <summary>
        /// Get or Sets Auo Short Code
        /// </summary>
        public string AuoShortCode
        {
            get => Entity != null ? Entity.AuoShortCode : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuoShortCode, value))
                    {
                        Entity.AuoShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuoShortCode);
                }
            }
        }

        /// <summary>
        /// Get or Sets Recovery Total
        /// </summary>
        public decimal? RecoveryTotal
        {
            // Stored as given; nothing here recomputes it from the recovery lines or the amounts.
            get => Entity != null ? Entity.RecoveryTotal : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecoveryTotal, value))
                    {
                        Entity.RecoveryTotal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecoveryTotal);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Tax Amount
        /// </summary>
        public decimal? IndTaxAmount
        {
            // Independent of IndTaxCode; changing the code does not update this amount.
            get => Entity != null ? Entity.IndTaxAmount : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndTaxAmount, value))
                    {
                        Entity.IndTaxAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndTaxAmount);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Goods Or Services Indicator
        /// </summary>
        public int IndGoodsOrServicesIndicator
        {
            // Non-nullable int that reads 0 without an entity; no range check is applied to the
            // value written.
            get => Entity != null ? Entity.IndGoodsOrServicesIndicator : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndGoodsOrServicesIndicator, value))
                    {
                        Entity.IndGoodsOrServicesIndicator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndGoodsOrServicesIndicator);
                }
            }
        }

        /// <summary>
        /// Get or Sets Chart Details
        /// </summary>
        public ChartDetailEditEntityResponse ChartDetails
        {
            get => Entity != null ? Entity.ChartDetails : null;
            set
            {
                if (Entity != null)
                {
                    // Static Equals defers to this type's own Equals; without an override, only
                    // assigning a different instance counts as a change.
                    if (!Equals(Entity.ChartDetails, value))
                    {
                        Entity.ChartDetails = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDetails);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Hfmc1
        /// </summary>
        public string IndHfmc1
        {
            get => Entity != null ? Entity.IndHfmc1 : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndHfmc1, value))
                    {
                        Entity.IndHfmc1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndHfmc1);
                }
            }
        }

        /// <summary>
        /// Get or Sets Ind Hfmc3
        /// </summary>
        public string IndHfmc3
        {
            get => Entity != null ? Entity.IndHfmc3 : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndHfmc3, value))
                    {
                        Entity.IndHfmc3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndHfmc3);
                }
            }
        }

        /// <summary>
        /// Get or Sets Account Description
        /// </summary>
        public string AccountDescription
        {
            // Settable like the stored fields, so a written description marks the wrapper dirty
            // the same way.
            get => Entity != null ? Entity.AccountDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }

        /// <summary>
        /// Get or Sets CrewType
        /// </summary>
        public string CrewType
        {
            get => Entity != null ? Entity.CrewType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewType, value))
                    {
                        Entity.CrewType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewType);
                }
            }
        }

        /// <summary>
        /// Get or Sets IsIntercompanyFlag
        /// </summary>
        public bool? IsIntercompanyFlag
        {
            // Nullable flag: null covers both a missing entity and an unset flag.
            get => Entity != null ? Entity.IsIntercompanyFlag : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsIntercompanyFlag, value))
                    {
                        Entity.IsIntercompanyFlag = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsIntercompanyFlag);
                }
            }
        }

        /// <summary>
        /// Get or Sets CrewServiceTypeId
        /// </summary>
        public string CrewServiceTypeId
        {
            // Changing the id does not update CrewServiceTypeDesc; each is stored separately.
            get => Entity != null ? Entity.CrewServiceTypeId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewServiceTypeId, value))
                    {
                        Entity.CrewServiceTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceTypeId);
                }
            }
        }

        /// <summary>
        /// Get or Sets CrewServiceTypeDesc
        /// </summary>
        public string CrewServiceTypeDesc
        {
            get => Entity != null ? Entity.CrewServiceTypeDesc : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewServiceTypeDesc, value))
                    {
                        Entity.CrewServiceTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceTypeDesc);
                }
            }
        }

        /// <summary>
        /// Get or Sets IsSeafarerRecoveryAvailable
        /// </summary>
        public bool IsSeafarerRecoveryAvailable
        {
            // Plain bool, so no entity reads as false, the same as an explicit false.
            get => Entity != null ? Entity.IsSeafarerRecoveryAvailable : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSeafarerRecoveryAvailable, value))
                    {
                        Entity.IsSeafarerRecoveryAvailable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSeafarerRecoveryAvailable);
                }
            }
        }

        /// <summary>
        /// Get or Sets IsSeafarerRecoveryConsumed
        /// </summary>
        public bool IsSeafarerRecoveryConsumed
        {
            // Independent of IsSeafarerRecoveryAvailable; setting one never changes the other.
            get => Entity != null ? Entity.IsSeafarerRecoveryConsumed : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSeafarerRecoveryConsumed, value))
                    {
                        Entity.IsSeafarerRecoveryConsumed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSeafarerRecoveryConsumed);
                }
            }
        }

        /// <summary>
        /// Same bool pattern as the two seafarer recovery flags above, defaulting to false without
        /// an entity.
        /// </summary>
        public bool IsSeafarerExpenseLine
        {
            get => Entity != null ? Entity.IsSeafarerExpenseLine : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSeafarerExpenseLine, value))
                    {
                        Entity.IsSeafarerExpenseLine = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSeafarerExpenseLine);
                }
            }
        }

        /// <summary>
        /// Nullable int; null both for no entity and for no stored value.
        /// </summary>
        public int? Attribute
        {
            get => Entity != null ? Entity.Attribute : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Attribute);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new empty entity to wrap and passes true as the base's third flag, where the
        /// entity-taking overload passes false; isStartMarkingDirty is forwarded as the fourth
        /// flag.
        /// </summary>
        public InvoiceDetailEditEntityResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceDetailEditEntityResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, so any base state is already set up
            // when OnInitialised runs.
            OnInitialised();
        }

        /// <summary>
        /// Passes the supplied entity straight to the base, with false where the other constructor
        /// passes true.
        /// </summary>
        public InvoiceDetailEditEntityResponseViewModel(InvoiceDetailEditEntityResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the first constructor with isStartMarkingDirty set to true, so it also creates
        /// a new entity and calls OnInitialised once.
        /// </summary>
        public InvoiceDetailEditEntityResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Calls no OnInitialised and passes no entity, relying on the base's parameterless
        /// constructor.
        /// </summary>
        public InvoiceDetailEditEntityResponseViewModel()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the overridable hook first and only then announces DifferenceAmount, so state a
        /// subclass adjusts in AfterIndAmountCurrChanged is in place before listeners re-read the
        /// difference.
        /// </summary>
        private void OnIndAmountCurrChanged()
        {
            AfterIndAmountCurrChanged();
            RaisePropertyChanged(() => DifferenceAmount);
        }

        #endregion

        public decimal? DifferenceAmount
        {
            // Subtracts AdvanceAmount from IndAmountCurr using nullable arithmetic: 150.00 and
            // 100.00 give 50.00, and a null IndAmountCurr gives null. A null AdvanceAmount returns
            // null before any subtraction. A larger advance gives a negative result, such as 80.00
            // minus 100.00 giving -20.00.
            get => AdvanceAmount != null ? IndAmountCurr - AdvanceAmount : null;
        }
        /// <summary>
        /// Declared with a ref parameter, so an implementation can replace the amount before the
        /// setter compares and stores it.
        /// </summary>
        partial void OnIndAmountCurrChanging(ref decimal? value);
        /// <summary>
        /// Takes no arguments, so an implementation reads the new value back from
        /// IndHasRecoveryLines, which is already stored when this runs.
        /// </summary>
        partial void OnIndHasRecoveryLinesChanged();

        public decimal? AdvanceAmount
        {
            get { return _advanceAmount; }
            // Unlike the entity-backed setters, this one has no entity guard and no equality
            // check: it stores the value and raises its notification every time, even for a
            // repeated value.
            set
            {
                _advanceAmount = value;
                // Only AdvanceAmount is announced here; the DifferenceAmount notification is
                // raised from OnIndAmountCurrChanged.
                RaisePropertyChanged(() => AdvanceAmount);
            }
        }

        /// <summary>
        /// Empty by default; a derived view model can override it to react to a new IndAmountCurr.
        /// It runs only when an entity exists and the amount actually changed.
        /// </summary>
        protected virtual void AfterIndAmountCurrChanged()
        {
        }
    }
}
