/*
 * Presents one ChartDetail record to bound views, turning its raw byte, nullable and code fields
 * into editable values and flags. Each mapped property reads through Entity. On a real change it
 * writes back, calls AddConditionalIsDirty and notifies. The flag properties sit on top of those
 * setters, with byte-backed flags storing 0 or 1. The enum-typed properties translate between
 * stored key codes and ChartDetailAccountType, ChartDetailCurrencyType and AccountType. Changing
 * ChdType runs OnChdTypeChanged, which resets the asset and expense flags and, through
 * IsFixedAsset, can null several depreciation fields in one step. IsVessel and OldIsBudget are
 * in-memory values the caller sets before IsBudget is edited, since IsBudget uses them to decide
 * whether to show an alert.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class ChartDetailViewModel : BaseEntityWrapper<ChartDetail>
    {
        /// <summary>
        /// Baseline budget flag used by IsBudget to decide when to warn about vessel budgets.
        /// </summary>
        private bool _oldIsBudget;
        /// <summary>
        /// Backing field for IsVessel, which IsBudget checks before warning.
        /// </summary>
        private bool _isVessel;

        /// <summary>
        /// Every mapped property follows one pattern: a null Entity means reads give the type
        /// default and writes are dropped silently. Only a real change marks the wrapper dirty. The
        /// property-changed event fires on every assignment, even an unchanged one.
        /// </summary>
        public string AccId
        {
            // Equals(ChartDetailViewModel) compares rows by this value, so two wrappers with no
            // Entity both read null here and compare equal.
            get { return Entity == null ? null : Entity.AccId; }
            set
            {
                if (Entity == null)
                {
                    // Returning here skips RaisePropertyChanged as well, so with no Entity a write
                    // raises no notification at all.
                    return;
                }
                else if (!Equals(Entity.AccId, value))
                {
                    // Equals is used in place of == so nullable and boxed values compare by value.
                    // Null equals null, so assigning null over null is not a change.
                    Entity.AccId = value;
                    // Called only after the entity already holds the new value, so anything the
                    // base wrapper does in response sees the updated record.
                    AddConditionalIsDirty();
                }
                // The property name is taken from the lambda, so renaming the property keeps this
                // notification in step with it.
                RaisePropertyChanged(() => AccId);
            }
        }

        /// <summary>
        /// Plain pass-through. Nothing else in this class reads or writes it.
        /// </summary>
        public string BdpId
        {
            get { return Entity == null ? null : Entity.BdpId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.BdpId, value))
                {
                    Entity.BdpId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => BdpId);
            }
        }

        /// <summary>
        /// For int? the boxed comparison works by value, so 5 over 5 is no change, while null over
        /// 0, or 0 over null, is one.
        /// </summary>
        public int? ChdAccOrder
        {
            get { return Entity == null ? null : Entity.ChdAccOrder; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAccOrder, value))
                {
                    Entity.ChdAccOrder = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAccOrder);
            }
        }

        /// <summary>
        /// Plain nullable pass-through. No derived property in this class reads it.
        /// </summary>
        public int? ChdAccReportLevel
        {
            get { return Entity == null ? null : Entity.ChdAccReportLevel; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAccReportLevel, value))
                {
                    Entity.ChdAccReportLevel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAccReportLevel);
            }
        }

        public int? ChdAccReportSeq
        {
            get { return Entity == null ? null : Entity.ChdAccReportSeq; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAccReportSeq, value))
                {
                    Entity.ChdAccReportSeq = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAccReportSeq);
            }
        }

        /// <summary>
        /// Raw nullable tax flag. AccountTaxOutput reads null as false and writes a non-null bool
        /// back through this setter.
        /// </summary>
        public bool? ChdAccTaxOut
        {
            get { return Entity == null ? null : Entity.ChdAccTaxOut; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAccTaxOut, value))
                {
                    Entity.ChdAccTaxOut = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAccTaxOut);
            }
        }

        /// <summary>
        /// Strings compare ordinally and case-sensitively here, so "abc" over "ABC" counts as a
        /// change and marks the record dirty.
        /// </summary>
        public string ChdAltRevalAccount
        {
            get { return Entity == null ? null : Entity.ChdAltRevalAccount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAltRevalAccount, value))
                {
                    Entity.ChdAltRevalAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAltRevalAccount);
            }
        }

        /// <summary>
        /// Read and written by IsAux. Any non-zero value reads as true there, while null and 0 both
        /// read false.
        /// </summary>
        public byte? ChdAux
        {
            get { return Entity == null ? null : Entity.ChdAux; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAux, value))
                {
                    Entity.ChdAux = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAux);
            }
        }

        /// <summary>
        /// Backs IsClaimsCodeAux. That flag writes 0 or 1 through this setter, so the dirty check
        /// runs here.
        /// </summary>
        public byte? ChdAuxClaims
        {
            get { return Entity == null ? null : Entity.ChdAuxClaims; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxClaims, value))
                {
                    Entity.ChdAuxClaims = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxClaims);
            }
        }

        /// <summary>
        /// Backs IsGen1Aux, which treats null and 0 alike as false.
        /// </summary>
        public byte? ChdAuxGen1
        {
            get { return Entity == null ? null : Entity.ChdAuxGen1; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxGen1, value))
                {
                    Entity.ChdAuxGen1 = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxGen1);
            }
        }

        /// <summary>
        /// Backs IsGen2Aux. Note the lower-case "gen" in the name, which bindings must match
        /// exactly.
        /// </summary>
        public byte? ChdAuxgen2
        {
            get { return Entity == null ? null : Entity.ChdAuxgen2; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxgen2, value))
                {
                    Entity.ChdAuxgen2 = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxgen2);
            }
        }

        /// <summary>
        /// Backs IsGen3Aux, which uses the same null-or-zero rule as the other aux flags.
        /// </summary>
        public byte? ChdAuxgen3
        {
            get { return Entity == null ? null : Entity.ChdAuxgen3; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxgen3, value))
                {
                    Entity.ChdAuxgen3 = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxgen3);
            }
        }

        /// <summary>
        /// Backs IsNationalityAux. Writing false through that flag turns a stored null into 0.
        /// </summary>
        public byte? ChdAuxNationality
        {
            get { return Entity == null ? null : Entity.ChdAuxNationality; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxNationality, value))
                {
                    Entity.ChdAuxNationality = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxNationality);
            }
        }

        /// <summary>
        /// Backs IsRankAux. The stored byte may hold any value, but the flag only ever writes 0 or
        /// 1.
        /// </summary>
        public byte? ChdAuxRank
        {
            get { return Entity == null ? null : Entity.ChdAuxRank; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxRank, value))
                {
                    Entity.ChdAuxRank = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxRank);
            }
        }

        /// <summary>
        /// Backs IsSeasonalAux, which applies the same null-or-zero rule.
        /// </summary>
        public byte? ChdAuxSeasonal
        {
            get { return Entity == null ? null : Entity.ChdAuxSeasonal; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxSeasonal, value))
                {
                    Entity.ChdAuxSeasonal = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxSeasonal);
            }
        }

        /// <summary>
        /// Backs IsVesselAux. It is stored on the record and is separate from IsVessel, which lives
        /// only in memory.
        /// </summary>
        public byte? ChdAuxVessel
        {
            get { return Entity == null ? null : Entity.ChdAuxVessel; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdAuxVessel, value))
                {
                    Entity.ChdAuxVessel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdAuxVessel);
            }
        }

        /// <summary>
        /// Backs IsBankAccount. Assigning this byte is the only source of a notification when that
        /// flag changes.
        /// </summary>
        public byte ChdBank
        {
            // A null Entity reads as 0, which every boolean wrapper over this byte reports as
            // false.
            get { return Entity == null ? new byte() : Entity.ChdBank; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdBank, value))
                {
                    Entity.ChdBank = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdBank);
            }
        }

        /// <summary>
        /// Backs IsBudget. Writing this byte directly never shows the vessel budget alert. Only the
        /// IsBudget setter checks for that.
        /// </summary>
        public byte ChdBudget
        {
            get { return Entity == null ? new byte() : Entity.ChdBudget; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdBudget, value))
                {
                    Entity.ChdBudget = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdBudget);
            }
        }

        /// <summary>
        /// Backs IsSuffix, which reads null and 0 as false.
        /// </summary>
        public byte? ChdBudgetSuff
        {
            get { return Entity == null ? null : Entity.ChdBudgetSuff; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdBudgetSuff, value))
                {
                    Entity.ChdBudgetSuff = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdBudgetSuff);
            }
        }

        /// <summary>
        /// Plain nullable pass-through with no flag wrapper in this class.
        /// </summary>
        public byte? ChdBudNode
        {
            get { return Entity == null ? null : Entity.ChdBudNode; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdBudNode, value))
                {
                    Entity.ChdBudNode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdBudNode);
            }
        }

        /// <summary>
        /// Plain string pass-through. Nothing here parses or validates the code.
        /// </summary>
        public string ChdCalcType
        {
            get { return Entity == null ? null : Entity.ChdCalcType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdCalcType, value))
                {
                    Entity.ChdCalcType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdCalcType);
            }
        }

        /// <summary>
        /// Backs IsCrewAccount, which writes 0 or 1 and raises no notification of its own.
        /// </summary>
        public byte ChdCrewAcc
        {
            get { return Entity == null ? new byte() : Entity.ChdCrewAcc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdCrewAcc, value))
                {
                    Entity.ChdCrewAcc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdCrewAcc);
            }
        }

        public string ChdCrewSpecificAccountType
        {
            get { return Entity == null ? null : Entity.ChdCrewSpecificAccountType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdCrewSpecificAccountType, value))
                {
                    Entity.ChdCrewSpecificAccountType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdCrewSpecificAccountType);
            }
        }

        /// <summary>
        /// Raw currency code. Assigning it here notifies only ChdCurrType. CurrencyType and
        /// CurrencyTypeDescription are re-raised only when the value goes through the CurrencyType
        /// setter.
        /// </summary>
        public string ChdCurrType
        {
            get { return Entity == null ? null : Entity.ChdCurrType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdCurrType, value))
                {
                    Entity.ChdCurrType = value;
                    AddConditionalIsDirty();
                    // Runs only when the stored code actually changes. Assigning the same code
                    // does not re-run the handler.
                    OnChdCurrTypeChanged();
                }
                RaisePropertyChanged(() => ChdCurrType);
            }
        }

        /// <summary>
        /// Backs IsDebtorsAcc, which reads null as false.
        /// </summary>
        public byte? ChdDebtorsAcc
        {
            get { return Entity == null ? null : Entity.ChdDebtorsAcc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdDebtorsAcc, value))
                {
                    Entity.ChdDebtorsAcc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdDebtorsAcc);
            }
        }

        /// <summary>
        /// One of the fields nulled when IsFixedAsset is set to false.
        /// </summary>
        public string ChdDeprecAccumAcc
        {
            get { return Entity == null ? null : Entity.ChdDeprecAccumAcc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdDeprecAccumAcc, value))
                {
                    Entity.ChdDeprecAccumAcc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdDeprecAccumAcc);
            }
        }

        /// <summary>
        /// Also nulled when IsFixedAsset is set to false. Turning the flag back on leaves it null.
        /// </summary>
        public string ChdDeprecChgAcc
        {
            get { return Entity == null ? null : Entity.ChdDeprecChgAcc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdDeprecChgAcc, value))
                {
                    Entity.ChdDeprecChgAcc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdDeprecChgAcc);
            }
        }

        /// <summary>
        /// Not among the fields IsFixedAsset clears, so a rate survives when the fixed-asset flag
        /// is turned off. float.Equals treats NaN as equal to NaN, so NaN over NaN is no change.
        /// </summary>
        public float? ChdDeprecRate
        {
            get { return Entity == null ? null : Entity.ChdDeprecRate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdDeprecRate, value))
                {
                    Entity.ChdDeprecRate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdDeprecRate);
            }
        }

        /// <summary>
        /// Cleared to null together with the other depreciation fields when IsFixedAsset becomes
        /// false.
        /// </summary>
        public string ChdDeprecType
        {
            get { return Entity == null ? null : Entity.ChdDeprecType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdDeprecType, value))
                {
                    Entity.ChdDeprecType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdDeprecType);
            }
        }

        /// <summary>
        /// Plain string pass-through. Case-only edits still count as changes.
        /// </summary>
        public string ChdDesc
        {
            get { return Entity == null ? null : Entity.ChdDesc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdDesc, value))
                {
                    Entity.ChdDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdDesc);
            }
        }

        /// <summary>
        /// Plain string pass-through, independent of ChdDesc.
        /// </summary>
        public string ChdDescRep
        {
            get { return Entity == null ? null : Entity.ChdDescRep; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdDescRep, value))
                {
                    Entity.ChdDescRep = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdDescRep);
            }
        }

        /// <summary>
        /// Backs IsExcptCost, which reads null as false.
        /// </summary>
        public byte? ChdExcptCost
        {
            get { return Entity == null ? null : Entity.ChdExcptCost; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdExcptCost, value))
                {
                    Entity.ChdExcptCost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdExcptCost);
            }
        }

        /// <summary>
        /// The only mapped property with a changing hook that can rewrite the incoming value.
        /// IsFixedAsset writes through here and then reads the result back.
        /// </summary>
        public byte ChdFixedAsset
        {
            get { return Entity == null ? new byte() : Entity.ChdFixedAsset; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else
                {
                    // The partial hook may rewrite value before the comparison. A coerced value
                    // that equals the stored one causes no dirty mark and no changed callback.
                    OnChdFixedAssetChanging(ref value);
                    // Compares the possibly rewritten value. For example, if the hook turned 1
                    // into 0 while the stored value is 0, nothing is written.
                    if (!Equals(Entity.ChdFixedAsset, value))
                    {
                        Entity.ChdFixedAsset = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity holds the new value, so the
                        // handler sees the final state.
                        OnChdFixedAssetChanged();
                    }
                }
                // Raised even when nothing changed, so a binding that was coerced back gets
                // refreshed.
                RaisePropertyChanged(() => ChdFixedAsset);
            }
        }

        /// <summary>
        /// Nulled together with the depreciation fields when IsFixedAsset becomes false.
        /// </summary>
        public string ChdFixedAssetRollClearOpeningBalanceAccount
        {
            get { return Entity == null ? null : Entity.ChdFixedAssetRollClearOpeningBalanceAccount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdFixedAssetRollClearOpeningBalanceAccount, value))
                {
                    Entity.ChdFixedAssetRollClearOpeningBalanceAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdFixedAssetRollClearOpeningBalanceAccount);
            }
        }

        /// <summary>
        /// Backs IsHFMC1Aux, which uses the null-or-zero rule.
        /// </summary>
        public byte? ChdHfmc1
        {
            get { return Entity == null ? null : Entity.ChdHfmc1; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdHfmc1, value))
                {
                    Entity.ChdHfmc1 = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdHfmc1);
            }
        }

        /// <summary>
        /// Backs IsHFMC3Aux, which uses the null-or-zero rule.
        /// </summary>
        public byte? ChdHfmc3
        {
            get { return Entity == null ? null : Entity.ChdHfmc3; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdHfmc3, value))
                {
                    Entity.ChdHfmc3 = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdHfmc3);
            }
        }

        /// <summary>
        /// Plain string pass-through. It is not the value Equals(ChartDetailViewModel) compares.
        /// That comparison uses AccId.
        /// </summary>
        public string ChdId
        {
            get { return Entity == null ? null : Entity.ChdId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdId, value))
                {
                    Entity.ChdId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdId);
            }
        }

        /// <summary>
        /// No flag wrapper in this class reads this byte, and setting it does not consult
        /// CanMarkAccInactive.
        /// </summary>
        public byte ChdInactive
        {
            get { return Entity == null ? new byte() : Entity.ChdInactive; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdInactive, value))
                {
                    Entity.ChdInactive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdInactive);
            }
        }

        /// <summary>
        /// Backs IsChdInterCompany. IsChdInterCompany writes a non-null bool here, so false over a
        /// stored null counts as a change.
        /// </summary>
        public bool? ChdIntercompany
        {
            get { return Entity == null ? null : Entity.ChdIntercompany; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdIntercompany, value))
                {
                    Entity.ChdIntercompany = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdIntercompany);
            }
        }

        /// <summary>
        /// Plain nullable pass-through. Nothing here checks its range.
        /// </summary>
        public int? ChdLevel
        {
            get { return Entity == null ? null : Entity.ChdLevel; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdLevel, value))
                {
                    Entity.ChdLevel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdLevel);
            }
        }

        /// <summary>
        /// Backs IsChdMgaOpeningClosingAcc, which treats null as false.
        /// </summary>
        public bool? ChdMgaOpeningClosingAcc
        {
            get { return Entity == null ? null : Entity.ChdMgaOpeningClosingAcc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdMgaOpeningClosingAcc, value))
                {
                    Entity.ChdMgaOpeningClosingAcc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdMgaOpeningClosingAcc);
            }
        }

        /// <summary>
        /// Plain string pass-through. It is not cleared when the related flag is turned off.
        /// </summary>
        public string ChdMgaOpeningClosingId
        {
            get { return Entity == null ? null : Entity.ChdMgaOpeningClosingId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdMgaOpeningClosingId, value))
                {
                    Entity.ChdMgaOpeningClosingId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdMgaOpeningClosingId);
            }
        }

        /// <summary>
        /// Neither OnChdTypeChanged nor IsFixedAsset touches this field, so it keeps its value
        /// through type changes.
        /// </summary>
        public bool? ChdNotSubjectToDepreciation
        {
            get { return Entity == null ? null : Entity.ChdNotSubjectToDepreciation; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdNotSubjectToDepreciation, value))
                {
                    Entity.ChdNotSubjectToDepreciation = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdNotSubjectToDepreciation);
            }
        }

        /// <summary>
        /// Plain nullable pass-through.
        /// </summary>
        public byte? ChdOtherBudNode
        {
            get { return Entity == null ? null : Entity.ChdOtherBudNode; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdOtherBudNode, value))
                {
                    Entity.ChdOtherBudNode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdOtherBudNode);
            }
        }

        /// <summary>
        /// Plain string pass-through. No check ties it to any other row's ChdId here.
        /// </summary>
        public string ChdParent
        {
            get { return Entity == null ? null : Entity.ChdParent; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdParent, value))
                {
                    Entity.ChdParent = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdParent);
            }
        }

        /// <summary>
        /// Backs IsValidForPO. That flag raises its own notification after this one.
        /// </summary>
        public byte ChdPo
        {
            get { return Entity == null ? new byte() : Entity.ChdPo; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdPo, value))
                {
                    Entity.ChdPo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdPo);
            }
        }

        /// <summary>
        /// Raw posting code. Assigning it here notifies only ChdPosting. ChartAccountType and its
        /// description are re-raised only through the ChartAccountType setter.
        /// </summary>
        public string ChdPosting
        {
            get { return Entity == null ? null : Entity.ChdPosting; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdPosting, value))
                {
                    Entity.ChdPosting = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdPosting);
            }
        }

        /// <summary>
        /// Plain nullable pass-through with no flag wrapper here.
        /// </summary>
        public byte? ChdPrepayment
        {
            get { return Entity == null ? null : Entity.ChdPrepayment; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdPrepayment, value))
                {
                    Entity.ChdPrepayment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdPrepayment);
            }
        }

        /// <summary>
        /// Backs IsRechargable, which writes 0 or 1.
        /// </summary>
        public byte ChdRechargeable
        {
            get { return Entity == null ? new byte() : Entity.ChdRechargeable; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdRechargeable, value))
                {
                    Entity.ChdRechargeable = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdRechargeable);
            }
        }

        /// <summary>
        /// Backs IsExcludeFromReval. Any non-zero byte reads as excluded.
        /// </summary>
        public byte ChdRevalEx
        {
            get { return Entity == null ? new byte() : Entity.ChdRevalEx; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdRevalEx, value))
                {
                    Entity.ChdRevalEx = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdRevalEx);
            }
        }

        /// <summary>
        /// Plain nullable pass-through.
        /// </summary>
        public byte? ChdSalesInvAcc
        {
            get { return Entity == null ? null : Entity.ChdSalesInvAcc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdSalesInvAcc, value))
                {
                    Entity.ChdSalesInvAcc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdSalesInvAcc);
            }
        }

        /// <summary>
        /// Plain nullable pass-through.
        /// </summary>
        public int? ChdSeq
        {
            get { return Entity == null ? null : Entity.ChdSeq; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdSeq, value))
                {
                    Entity.ChdSeq = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdSeq);
            }
        }

        /// <summary>
        /// Plain string pass-through.
        /// </summary>
        public string ChdSname
        {
            get { return Entity == null ? null : Entity.ChdSname; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdSname, value))
                {
                    Entity.ChdSname = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdSname);
            }
        }

        /// <summary>
        /// Backs IsReceivingAccount.
        /// </summary>
        public byte ChdSpare3
        {
            get { return Entity == null ? new byte() : Entity.ChdSpare3; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdSpare3, value))
                {
                    Entity.ChdSpare3 = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdSpare3);
            }
        }

        /// <summary>
        /// Plain string pass-through.
        /// </summary>
        public string ChdSpare4
        {
            get { return Entity == null ? null : Entity.ChdSpare4; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdSpare4, value))
                {
                    Entity.ChdSpare4 = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdSpare4);
            }
        }

        /// <summary>
        /// Backs IsTimeCharter, which writes 0 or 1.
        /// </summary>
        public byte ChdTcharter
        {
            get { return Entity == null ? new byte() : Entity.ChdTcharter; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdTcharter, value))
                {
                    Entity.ChdTcharter = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdTcharter);
            }
        }

        /// <summary>
        /// Raw account-type key. DetailAccountType maps it back to ChartDetailAccountType.
        /// </summary>
        public string ChdType
        {
            get { return Entity == null ? null : Entity.ChdType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdType, value))
                {
                    Entity.ChdType = value;
                    AddConditionalIsDirty();
                    // Triggers the flag clean-up in OnChdTypeChanged whenever the raw type code
                    // changes, including from binding or load code that bypasses
                    // DetailAccountType.
                    OnChdTypeChanged();
                }
                // Raised after OnChdTypeChanged has run, so listeners receive the flag
                // notifications first and ChdType's own notification last.
                RaisePropertyChanged(() => ChdType);
            }
        }

        /// <summary>
        /// Only set when a caller assigns it. Nothing in this class stamps it on edit.
        /// </summary>
        public string ChdUpdatedBy
        {
            get { return Entity == null ? null : Entity.ChdUpdatedBy; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdUpdatedBy, value))
                {
                    Entity.ChdUpdatedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdUpdatedBy);
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so the same instant stored as UTC or
        /// local with equal ticks is no change.
        /// </summary>
        public DateTime ChdUpdatedOn
        {
            // With no Entity this yields DateTime.MinValue, not null.
            get { return Entity == null ? new DateTime() : Entity.ChdUpdatedOn; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdUpdatedOn, value))
                {
                    Entity.ChdUpdatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdUpdatedOn);
            }
        }

        /// <summary>
        /// Plain nullable pass-through.
        /// </summary>
        public byte? ChdValidForStock
        {
            get { return Entity == null ? null : Entity.ChdValidForStock; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdValidForStock, value))
                {
                    Entity.ChdValidForStock = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdValidForStock);
            }
        }

        /// <summary>
        /// Backs IsVesselSubAccount.
        /// </summary>
        public byte ChdVesSubAcc
        {
            get { return Entity == null ? new byte() : Entity.ChdVesSubAcc; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdVesSubAcc, value))
                {
                    Entity.ChdVesSubAcc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdVesSubAcc);
            }
        }

        /// <summary>
        /// Set to null by IsVoyage when that flag is turned off. Boxed enum values compare by
        /// value, so the same member over itself is no change.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Accounts.VoyageGroupTypeEnum? ChdVoyAccGroup
        {
            get { return Entity == null ? null : Entity.ChdVoyAccGroup; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChdVoyAccGroup, value))
                {
                    Entity.ChdVoyAccGroup = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChdVoyAccGroup);
            }
        }

        /// <summary>
        /// Backs IsVoyage. Clearing that flag also clears ChdVoyAccGroup.
        /// </summary>
        public byte ChtalteFen
        {
            get { return Entity == null ? new byte() : Entity.ChtalteFen; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChtalteFen, value))
                {
                    Entity.ChtalteFen = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChtalteFen);
            }
        }

        /// <summary>
        /// Plain string pass-through.
        /// </summary>
        public string ChhId
        {
            get { return Entity == null ? null : Entity.ChhId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.ChhId, value))
                {
                    Entity.ChhId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChhId);
            }
        }

        /// <summary>
        /// Plain string pass-through.
        /// </summary>
        public string CurId
        {
            get { return Entity == null ? null : Entity.CurId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.CurId, value))
                {
                    Entity.CurId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurId);
            }
        }

        /// <summary>
        /// Backs IsAccumDepreciationAccount, which writes true or false but never null.
        /// </summary>
        public bool? IsFixedAssetAccumulatedDepreciation
        {
            get { return Entity == null ? null : Entity.IsFixedAssetAccumulatedDepreciation; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.IsFixedAssetAccumulatedDepreciation, value))
                {
                    Entity.IsFixedAssetAccumulatedDepreciation = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsFixedAssetAccumulatedDepreciation);
            }
        }

        /// <summary>
        /// Backs IsDepreciationChargeAccount. OnChdTypeChanged writes false here for the asset type
        /// and for unrecognised types.
        /// </summary>
        public bool? IsFixedAssetDepreciationCharge
        {
            get { return Entity == null ? null : Entity.IsFixedAssetDepreciationCharge; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.IsFixedAssetDepreciationCharge, value))
                {
                    Entity.IsFixedAssetDepreciationCharge = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsFixedAssetDepreciationCharge);
            }
        }

        /// <summary>
        /// Backs IsRollClearAccount. Both the expense branch and the fallback branch of
        /// OnChdTypeChanged write false here.
        /// </summary>
        public bool? IsFixedAssetRollAndClearTransfer
        {
            get { return Entity == null ? null : Entity.IsFixedAssetRollAndClearTransfer; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.IsFixedAssetRollAndClearTransfer, value))
                {
                    Entity.IsFixedAssetRollAndClearTransfer = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsFixedAssetRollAndClearTransfer);
            }
        }

        /// <summary>
        /// Plain nullable pass-through.
        /// </summary>
        public bool? MgashipAccount
        {
            get { return Entity == null ? null : Entity.MgashipAccount; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.MgashipAccount, value))
                {
                    Entity.MgashipAccount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MgashipAccount);
            }
        }

        /// <summary>
        /// A stored entity value like the others. Setting it marks the record dirty on change.
        /// </summary>
        public bool CanMarkAccInactive
        {
            // A null Entity reads as false, so the inactive option stays off until a record is
            // loaded.
            get { return Entity == null ? false : Entity.CanMarkAccInactive; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                else if (!Equals(Entity.CanMarkAccInactive, value))
                {
                    Entity.CanMarkAccInactive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CanMarkAccInactive);
            }
        }

        /// <summary>
        /// Starts from a new empty ChartDetail. Callers replace Entity before editing. Until then,
        /// every setter returns early and getters give defaults.
        /// </summary>
        public ChartDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ChartDetail(), context, true, isStartMarkingDirty, true)
        {
            // The partial hook runs after the base wrapper is set up, so it can rely on Entity and
            // services.
            OnInitialised();
        }

        /// <summary>
        /// Keeps the account-type flags consistent with ChdType. An asset account can't be a
        /// depreciation-charge account, and an expense account can't carry
        /// accumulated-depreciation, roll-and-clear or fixed-asset settings. Any other type clears
        /// all of them. Clearing IsFixedAsset also nulls the depreciation fields through its
        /// setter, so changing the type can wipe several stored fields at once.
        /// </summary>
        private void OnChdTypeChanged()
        {
            // ChdType holds the enum's key value, not its name, so comparisons go through
            // GetKeyValue().
            if (this.ChdType == ChartDetailAccountType.Asset.GetKeyValue())
            {
                // Asset branch. Accumulated-depreciation, roll-clear and fixed-asset settings are
                // left as they are. Only the charge flag is written, as false.
                this.IsAccountTypeAsset = true;
                this.IsAccountTypeExpense = false;
                this.IsDepreciationChargeAccount = false;
            }
            else if (this.ChdType == ChartDetailAccountType.Expense.GetKeyValue())
            {
                // Expense branch. The depreciation-charge flag is left untouched, so an expense
                // account may keep it.
                this.IsAccountTypeExpense = true;
                this.IsAccountTypeAsset = false;
                this.IsAccumDepreciationAccount = false;
                this.IsRollClearAccount = false;
                // For example, an Asset line with ChdFixedAsset 1 changed to Expense:
                // ChdFixedAsset becomes 0, then ChdDeprecType, ChdDeprecChgAcc, ChdDeprecAccumAcc
                // and the roll-clear opening balance account all become null.
                this.IsFixedAsset = false;                
            }
            else
            {
                // Any other code, including a blank one, clears both type flags and every
                // fixed-asset flag. That goes through IsFixedAsset and so also nulls its account
                // fields.
                this.IsAccountTypeAsset = false;
                this.IsAccountTypeExpense = false;
                this.IsDepreciationChargeAccount = false;
                this.IsAccumDepreciationAccount = false;
                this.IsRollClearAccount = false;
                this.IsFixedAsset = false;
            }
        }

        //return equal based on AccId
        public bool Equals(ChartDetailViewModel vm)
        {
            // Uses object.Equals, so a null AccId on both sides counts as equal and string case
            // matters.
            return Equals(vm.AccId, AccId);
        }

        public string DetailAccountTypeDescription
        {
            get
            {
                // Null when there is no type code, so bindings show an empty description instead
                // of failing.
                return (DetailAccountType == null ? null : DetailAccountType.Value.GetDescription());
            }
        }

        public ChartDetailAccountType? DetailAccountType
        {
            get
            {
                // Blank or whitespace-only ChdType reads as no type, so the description is null
                // too.
                if (!string.IsNullOrWhiteSpace(ChdType))
                {
                    // ChdType stores a key value, as written by the setter. It is first mapped back
                    // to the enum item name, then parsed, because the key need not match the member
                    // name.
                    return (ChartDetailAccountType)Enum.Parse(typeof(ChartDetailAccountType), EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailAccountType), ChdType));
                }
                return null;
            }
            set
            {
                // Assigning null throws here because value.Value is read without a check. The
                // ChdType setter already calls OnChdTypeChanged when the code changes, so the call
                // below runs it a second time. Both runs leave the same flags, but the second one
                // also runs when the type is unchanged.
                ChdType = value.Value.GetKeyValue();
                // Both notifications run after ChdType is written, so a listener reading them sees
                // the new code.
                RaisePropertyChanged(() => DetailAccountTypeDescription);
                RaisePropertyChanged(() => DetailAccountType);

                OnChdTypeChanged();
            }
        }

        public string CurrencyTypeDescription
        {
            get
            {
                // Never null, because CurrencyType falls back to Local.
                return CurrencyType.GetDescription();
            }
        }

        public ChartDetailCurrencyType CurrencyType
        {
            get
            {
                // Enum.Parse with this overload is case-sensitive, so a stored code that differs
                // only in case from a member name throws.
                if (!string.IsNullOrWhiteSpace(ChdCurrType))
                {
                    // Parses the stored code as an enum name or number. An unparseable stored code
                    // throws.
                    return (ChartDetailCurrencyType)Enum.Parse(typeof(ChartDetailCurrencyType), ChdCurrType);
                }
                // A blank currency code is reported as Local, but nothing is written back. The
                // record stays blank until CurrencyType is set.
                return ChartDetailCurrencyType.Local;
            }
            set
            {
                // Goes through ChdCurrType's setter, so OnChdCurrTypeChanged and the dirty mark
                // happen only when the code differs. Both notifications below are raised
                // regardless.
                ChdCurrType = value.GetKeyValue();
                RaisePropertyChanged(() => CurrencyTypeDescription);
                RaisePropertyChanged(() => CurrencyType);
            }
        }

        public string ChartAccountTypeDescription
        {
            get
            {
                // Falls back to Normal's description when no posting code is stored.
                return ChartAccountType.GetDescription();
            }
        }

        public AccountType ChartAccountType
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ChdPosting))
                {
                    // ChdPosting stores a key value. It is first mapped back to the enum item
                    // name, then parsed, because the key need not match the member name.
                    return (AccountType)Enum.Parse(typeof(AccountType), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountType), ChdPosting));
                }
                // A blank posting code reads as Normal without writing to the record.
                return AccountType.Normal;
            }
            set
            {
                // Writes the key value. Like the currency setter, the description and enum
                // notifications fire even when the code is unchanged.
                ChdPosting = value.GetKeyValue();
                RaisePropertyChanged(() => ChartAccountTypeDescription);
                RaisePropertyChanged(() => ChartAccountType);
            }
        }


        /// <summary>
        /// True for any non-zero stored byte. Setting it writes only 0 or 1.
        /// </summary>
        public bool IsFixedAsset
        {
            // For example, a stored 2 reads as true. Setting true then writes 1, which differs
            // from 2 and so marks the record dirty.
            get { return ChdFixedAsset != 0; }
            set
            {
                // Goes through ChdFixedAsset's setter, so the changing hook may coerce this value
                // before it is stored.
                ChdFixedAsset = value ? (byte)1 : (byte)0;

                // Reads the value back instead of using value, so it follows any coercion done by
                // OnChdFixedAssetChanging. Turning the flag off nulls all depreciation and
                // roll-clear account fields. Setting it back to true does not restore them.
                if(IsFixedAsset == false)
                {
                    this.ChdDeprecType = null;
                    this.ChdDeprecChgAcc = null;
                    this.ChdDeprecAccumAcc = null;
                    this.ChdFixedAssetRollClearOpeningBalanceAccount = null;
                }

                // Raised last, after any clearing, so listeners see the cleared fields when they
                // react.
                RaisePropertyChanged(() => IsFixedAsset);
            }
        }

        public bool IsValidForPO
        {
            // Any non-zero stored byte reads as valid for purchase orders.
            get { return ChdPo != 0; }
            set
            {
                // Writes through ChdPo, which notifies ChdPo first. This flag's own notification
                // follows.
                ChdPo = value ? (byte)1 : (byte)0;
                RaisePropertyChanged(() => IsValidForPO);
            }
        }

        /// <summary>
        /// Any non-zero byte counts as a bank account. This setter raises no change event of its
        /// own. Only ChdBank's notification is raised.
        /// </summary>
        public bool IsBankAccount
        {
            get { return ChdBank != 0; }
            set
            {
                // No write happens with a null Entity, because ChdBank's setter returns early.
                ChdBank = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// A null stored value reads as false. Assigning writes a non-null bool, so a null value is
        /// never restored through this property.
        /// </summary>
        public bool IsChdInterCompany
        {
            // The comparison with true already excludes null. False and null both read as false.
            get { return ChdIntercompany != null && ChdIntercompany == true; }
            set
            {
                ChdIntercompany = value;
            }
        }

        /// <summary>
        /// Null and zero both read as false. Setting this property always writes a non-null 0 or 1,
        /// so a record that was null becomes 0 and is marked dirty once it is saved back.
        /// </summary>
        public bool IsSuffix
        {
            get { return ChdBudgetSuff != null && ChdBudgetSuff != 0; }
            set
            {
                ChdBudgetSuff = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsVesselSubAccount
        {
            // Any non-zero byte reads as a vessel sub-account. Writing raises only ChdVesSubAcc's
            // notification.
            get { return ChdVesSubAcc != 0; }
            set
            {
                // No notification of its own. Bindings on IsVesselSubAccount are refreshed only if
                // they also watch ChdVesSubAcc.
                ChdVesSubAcc = value ? (byte)1 : (byte)0;  
            }
        }

        public bool IsRechargable
        {
            // Any non-zero byte reads true. Like IsVesselSubAccount, it raises no notification of
            // its own.
            get { return ChdRechargeable != 0; }
            set
            {
                ChdRechargeable = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// Setting this writes 0 or 1. The alert fires only when the line belongs to a vessel
        /// chart, was budgeted when loaded, and is now being unflagged. OldIsBudget must be set by
        /// the caller beforehand, or no warning is shown.
        /// </summary>
        public bool IsBudget
        {
            // Any non-zero byte reads as budgeted.
            get { return ChdBudget != 0; }
            set
            {
                // Written before the check, so the alert reports a change that has already
                // happened. It does not ask to confirm it.
                ChdBudget = value ? (byte)1 : (byte)0;

                // IsBudget is read back after the write, so a null Entity (write ignored) reads
                // false and could still trigger the alert if OldIsBudget is set.
                if (IsVessel && OldIsBudget && !IsBudget)
                {
                    // For example, IsVessel true and OldIsBudget true: setting false writes 0 and
                    // shows this alert, while setting true shows nothing. The setter raises no
                    // IsBudget notification of its own.
                    base.VMService.DialogService.Alert("Removal of the flag will affect the Budgets created for all vessel associated with this chart.");
                }
            }
        }

        public bool IsClaimsCodeAux
        {
            // Same null-or-zero rule as the other nullable aux flags. Writing false turns null
            // into 0, which the dirty check counts as a change.
            get { return ChdAuxClaims != null && ChdAuxClaims != 0; }
            set
            {
                ChdAuxClaims = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// Holds the budget flag as it was before editing. Nothing in this class assigns it.
        /// </summary>
        public bool OldIsBudget { get => _oldIsBudget; set => _oldIsBudget = value; }

        public bool IsSeasonalAux
        {
            // Null and 0 read false. Writing false over a stored null stores 0 and marks the
            // record dirty.
            get { return ChdAuxSeasonal != null && ChdAuxSeasonal != 0; }
            set
            {
                ChdAuxSeasonal = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsNationalityAux
        {
            // Same null-or-zero rule. Writing goes through ChdAuxNationality's setter.
            get { return ChdAuxNationality != null && ChdAuxNationality != 0; }
            set
            {
                ChdAuxNationality = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsRankAux
        {
            // Same null-or-zero rule, written as 0 or 1.
            get { return ChdAuxRank != null && ChdAuxRank != 0; }
            set
            {
                ChdAuxRank = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsVesselAux
        {
            // Stored aux flag, unrelated to the in-memory IsVessel used by IsBudget.
            get { return ChdAuxVessel != null && ChdAuxVessel != 0; }
            set
            {
                ChdAuxVessel = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsGen1Aux
        {
            // Same null-or-zero rule, written as 0 or 1.
            get { return ChdAuxGen1 != null && ChdAuxGen1 != 0; }
            set
            {
                ChdAuxGen1 = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsGen3Aux
        {
            // Same null-or-zero rule, written as 0 or 1.
            get { return ChdAuxgen3 != null && ChdAuxgen3 != 0; }
            set
            {
                ChdAuxgen3 = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsExcludeFromReval
        {
            // Any non-zero byte reads as excluded from revaluation. Writing stores 0 or 1.
            get { return ChdRevalEx != 0; }
            set
            {
                ChdRevalEx = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsTimeCharter
        {
            // Any non-zero byte reads true. Writing stores 0 or 1 with no notification of its own.
            get { return ChdTcharter != 0; }
            set
            {
                ChdTcharter = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsCrewAccount
        {
            // Any non-zero byte reads true. Writing stores 0 or 1 with no notification of its own.
            get { return ChdCrewAcc != 0; }
            set
            {
                ChdCrewAcc = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// Receiving-account status is stored in the spare byte ChdSpare3. Renaming or reusing that
        /// column changes this flag.
        /// </summary>
        public bool IsReceivingAccount
        {
            get { return ChdSpare3 != 0; }
            set
            {
                // Only ChdSpare3's notification is raised, not IsReceivingAccount's.
                ChdSpare3 = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// Turning off the voyage flag also clears the voyage account group, so a group can't
        /// remain on a non-voyage line.
        /// </summary>
        public bool IsVoyage
        {
            // Any non-zero ChtalteFen reads as voyage.
            get { return ChtalteFen != 0; }
            set
            {
                ChtalteFen = value ? (byte)1 : (byte)0;
                // Uses the value read back, so with no Entity the group clear is attempted but
                // ignored.
                if (IsVoyage == false)
                {
                    // Goes through ChdVoyAccGroup's setter, so the record is marked dirty only
                    // when a group was actually set.
                    this.ChdVoyAccGroup = null;
                }

                // Raised after the group has been cleared, so listeners see the group already
                // null.
                RaisePropertyChanged(() => IsVoyage);
            }
        }

        public bool IsExcptCost
        {
            // Null counts as not excepted. Writing stores 0 or 1.
            get { return ChdExcptCost != null && ChdExcptCost.Value != 0; }
            set
            {
                ChdExcptCost = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsDebtorsAcc
        {
            // Null and 0 read false. Writing stores 0 or 1.
            get { return ChdDebtorsAcc != null && ChdDebtorsAcc.Value != 0; }
            set
            {
                ChdDebtorsAcc = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// Null reads as false. Setting false on a null record stores false and marks it dirty.
        /// </summary>
        public bool AccountTaxOutput
        {
            get { return ChdAccTaxOut != null && ChdAccTaxOut.Value; }
            set
            {
                // Writes through ChdAccTaxOut's setter, which does the dirty check and
                // notification.
                ChdAccTaxOut = value;
            }
        }

        public bool IsGen2Aux
        {
            // Null and 0 read false. Writing stores 0 or 1.
            get { return ChdAuxgen2 != null && ChdAuxgen2.Value != 0; }
            set
            {
                ChdAuxgen2 = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsAux
        {
            // Null and 0 read false. Writing stores 0 or 1.
            get { return ChdAux != null && ChdAux.Value != 0; }
            set
            {
                ChdAux = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsHFMC1Aux
        {
            // Null and 0 read false. Writing stores 0 or 1.
            get { return ChdHfmc1 != null && ChdHfmc1 != 0; }
            set
            {
                ChdHfmc1 = value ? (byte)1 : (byte)0;
            }
        }

        public bool IsHFMC3Aux
        {
            // Null and 0 read false. Writing stores 0 or 1.
            get { return ChdHfmc3 != null && ChdHfmc3 != 0; }
            set
            {
                ChdHfmc3 = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// Starts false. The first read replaces it with the entity's value.
        /// </summary>
        private bool _isDepreciationChargeAccount;
        /// <summary>
        /// The getter recomputes the backing field from the entity every time, so the field is only
        /// a cache for Set's change check. It is not a separate source of truth.
        /// </summary>
        public bool IsDepreciationChargeAccount
        {
            get
            {
                // For example, a stored null reads as false, and so does false. Only a stored true
                // yields true.
                _isDepreciationChargeAccount = IsFixedAssetDepreciationCharge != null && IsFixedAssetDepreciationCharge.Value;
                return _isDepreciationChargeAccount;
            }
            set
            {
                // The entity is written first and then Set compares against the cache. Because the
                // getter already refreshed the cache, Set may see no change and skip its own
                // notification. The entity setter raises its own property change, though.
                IsFixedAssetDepreciationCharge = value ? true : false;
                // Set raises IsDepreciationChargeAccount only when the cached value differs from
                // value, in which case it also updates the cache.
                Set(() => IsDepreciationChargeAccount, ref _isDepreciationChargeAccount, value);
            }
        }

        /// <summary>
        /// Cache for IsAccumDepreciationAccount, refreshed on every read like the
        /// depreciation-charge cache.
        /// </summary>
        private bool _isAccumDepreciationAccount;
        public bool IsAccumDepreciationAccount
        {
            get
            {
                // Null and false both read false.
                _isAccumDepreciationAccount = IsFixedAssetAccumulatedDepreciation != null && IsFixedAssetAccumulatedDepreciation.Value;
                return _isAccumDepreciationAccount;
            }
            set
            {
                // Same write order as the depreciation-charge flag. The entity field is updated
                // first, and any null becomes false.
                IsFixedAssetAccumulatedDepreciation = value ? true : false;
                // Notifies only when the cached value differs, as with the depreciation-charge
                // flag.
                Set(() => IsAccumDepreciationAccount, ref _isAccumDepreciationAccount, value);
            }
        }

        /// <summary>
        /// Cache for IsRollClearAccount, refreshed from the entity on every read.
        /// </summary>
        private bool _isRollClearAccount;
        public bool IsRollClearAccount
        {
            get
            {
                // Null and false both read false.
                _isRollClearAccount = IsFixedAssetRollAndClearTransfer != null && IsFixedAssetRollAndClearTransfer.Value;
                return _isRollClearAccount;
            }
            set
            {
                // Clearing this also writes false rather than null to the entity, which the dirty
                // check sees as a change from null.
                IsFixedAssetRollAndClearTransfer = value ? true : false;
                // Notifies only when the cached value differs. The entity field itself has already
                // been written above.
                Set(() => IsRollClearAccount, ref _isRollClearAccount, value);
            }
        }

        /// <summary>
        /// Backing fields for IsAccountTypeAsset and IsAccountTypeExpense, which are declared in
        /// the other part of this class and set by OnChdTypeChanged.
        /// </summary>
        private bool _isAccountTypeAsset;
        /// <summary>
        /// Starts false, so both type flags read false until OnChdTypeChanged runs.
        /// </summary>
        private bool _isAccountTypeExpense;

        /// <summary>
        /// Null reads as false. Writing always stores a non-null bool.
        /// </summary>
        public bool IsChdMgaOpeningClosingAcc
        {
            // Null and false both read false.
            get { return ChdMgaOpeningClosingAcc != null && ChdMgaOpeningClosingAcc.Value; }
            set
            {
                // Writes a non-null bool through ChdMgaOpeningClosingAcc's setter, so false over a
                // stored null marks the record dirty.
                ChdMgaOpeningClosingAcc = value ? true : false;
            }
        }
        /// <summary>
        /// A partial void method with no implementation is removed together with its calls, and in
        /// that case ChdCurrType's setter does nothing extra.
        /// </summary>
        partial void OnChdCurrTypeChanged();
        /// <summary>
        /// Because value is passed by ref, an implementation can replace the incoming byte before
        /// ChdFixedAsset compares and stores it.
        /// </summary>
        partial void OnChdFixedAssetChanging(ref byte value);
        /// <summary>
        /// Called only after a real change has been stored and marked dirty.
        /// </summary>
        partial void OnChdFixedAssetChanged();

        /// <summary>
        /// Held only in this wrapper, not on the entity. Changing it never marks the record dirty
        /// or affects saving.
        /// </summary>
        public bool IsVessel
        {
            get { return _isVessel; }
            set
            {
                _isVessel = value;
                // Raised on every assignment, even the same value.
                RaisePropertyChanged(() => IsVessel);
            }
        }

        /// <summary>
        /// Not recomputed from ChdType on read. These flags keep their values until
        /// OnChdTypeChanged runs again, for example after Entity is replaced.
        /// </summary>
        public bool IsAccountTypeAsset
        {
            get { return _isAccountTypeAsset; }
            set
            {
                _isAccountTypeAsset = value;
                // Notifies on every assignment, so each OnChdTypeChanged run raises this even when
                // the value is unchanged.
                RaisePropertyChanged(() => IsAccountTypeAsset);
            }
        }

        public bool IsAccountTypeExpense
        {
            get { return _isAccountTypeExpense; }
            set
            {
                _isAccountTypeExpense = value;
                // Notifies on every assignment, matching IsAccountTypeAsset.
                RaisePropertyChanged(() => IsAccountTypeExpense);
            }
        }
    }
}
