/*
 * Wraps a RecoveryEditEntityResponse for binding. Almost every property passes straight through to
 * the entity. A setter marks the wrapper dirty only when the value really changes, but it raises
 * PropertyChanged on every write. The constructors that take a context call OnInitialised once the
 * base class holds the entity. OnInitialised derives RecoveryType by matching IdrRechargeType
 * against metadata on three company types, and counts the filled-in auxiliary fields into
 * ReadOnlyAuxCount. Two commands load auxiliary lookup rows into AuxiliaryList asynchronously,
 * each under a fresh cancellation token and the busy counter. Cleanup empties the lists and drops
 * the commands before the base cleanup runs.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RecoveryEditEntityResponseViewModel : BaseEntityWrapper<RecoveryEditEntityResponse>
    {
        /// <summary>
        /// Wraps an existing entity and hands the base class two fixed flags, false and true,
        /// around isDataFromEntity. Use this constructor for records that already exist, so the
        /// derived RecoveryType and aux count reflect the loaded values.
        /// </summary>
        public RecoveryEditEntityResponseViewModel(RecoveryEditEntityResponse entity, INavigationContext context, bool isDataFromEntity = true)
            : base(entity, context, false, isDataFromEntity, true)

        {
            // Must run after the base constructor, because OnInitialised reads IdrRechargeType and
            // the auxiliary fields through Entity, which the base call supplies.
            OnInitialised();
        }

        /// <summary>
        ///     RecoveryEditEntityResponseViewModel
        /// </summary>
        public RecoveryEditEntityResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new RecoveryEditEntityResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // The entity here is freshly created. If its fields are blank, OnInitialised finds no
            // recharge type, leaves RecoveryType null and sets ReadOnlyAuxCount to 0.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised entirely. _companyTypeList stays null, RecoveryType stays null and
        /// ReadOnlyAuxCount stays 0 until something sets them. The entity getters below are
        /// null-safe, so binding to an instance with no entity returns null or a default.
        /// </summary>
        public RecoveryEditEntityResponseViewModel()
        {
        }

        #region LLBLGen Properties

        /// <summary>
        ///     ACCId
        /// </summary>
        public string AccId
        {
            // Every pass-through property follows this pattern. The getter returns null when no
            // entity is attached. The setter ignores the write when there is no entity, marks
            // dirty only on a real change, and always notifies.
            get => Entity?.AccId;
            set
            {
                // With no entity the write is dropped and no PropertyChanged is raised, so a bound
                // control keeps showing null.
                if (Entity == null) return;
                // The static object.Equals copes with null on either side; two nulls count as
                // equal, so assigning null over null does not mark the wrapper dirty.
                if (!Equals(Entity.AccId, value))
                {
                    Entity.AccId = value; AddConditionalIsDirty();
                }
                // Raised even when the value did not change, so bindings refresh on every write
                // while the dirty state moves only on real edits.
                RaisePropertyChanged(() => AccId);
            }
        }

        /// <summary>
        ///     AUO_ShortCode
        /// </summary>
        public string AuoShortCode
        {
            get => Entity?.AuoShortCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AuoShortCode, value))
                {
                    Entity.AuoShortCode = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AuoShortCode);
            }
        }

        /// <summary>
        ///     CurId
        /// </summary>
        public string CurId
        {
            get => Entity?.CurId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CurId, value))
                {
                    Entity.CurId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurId);
            }
        }

        /// <summary>
        ///     DateEntered
        /// </summary>
        public DateTime? DateEntered
        {
            // The nullable DateTime values are compared by value through Equals. The same instant
            // assigned again leaves the wrapper clean, and null to a date, or a date to null,
            // marks it dirty.
            get => Entity?.DateEntered;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DateEntered, value))
                {
                    Entity.DateEntered = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DateEntered);
            }
        }

        /// <summary>
        ///     IDRId
        /// </summary>
        public string IdrId
        {
            get => Entity?.IdrId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IdrId, value))
                {
                    Entity.IdrId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IdrId);
            }
        }

        /// <summary>
        ///     IDR_RechargeCode
        /// </summary>
        public string IdrRechargeCode
        {
            get => Entity?.IdrRechargeCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IdrRechargeCode, value))
                {
                    Entity.IdrRechargeCode = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IdrRechargeCode);
            }
        }

        /// <summary>
        ///     CompanyName
        /// </summary>
        public string CompanyName
        {
            get => Entity?.CompanyName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CompanyName, value))
                {
                    Entity.CompanyName = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CompanyName);
            }
        }

        /// <summary>
        ///     IDR_RechargeType
        /// </summary>
        public string IdrRechargeType
        {
            get => Entity?.IdrRechargeType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IdrRechargeType, value))
                {
                    Entity.IdrRechargeType = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IdrRechargeType);
            }
        }

        /// <summary>
        ///     IDR_RecoverFromCmpID
        /// </summary>
        public string IdrRecoverFromCmpId
        {
            get => Entity?.IdrRecoverFromCmpId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IdrRecoverFromCmpId, value))
                {
                    Entity.IdrRecoverFromCmpId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IdrRecoverFromCmpId);
            }
        }

        /// <summary>
        ///     IndAmountBase
        /// </summary>
        public decimal IndAmountBase
        {
            // Non-nullable, so with no entity the getter falls back to 0. Equals on decimals
            // compares the numeric value and ignores scale: assigning 1.00 over a stored 1.0
            // counts as unchanged and does not mark dirty.
            get => Entity?.IndAmountBase ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndAmountBase, value))
                {
                    Entity.IndAmountBase = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndAmountBase);
            }
        }

        /// <summary>
        ///     IndAmountCurr
        /// </summary>
        public decimal IndAmountCurr
        {
            // Same rule as IndAmountBase: 0 with no entity, and equal numeric values of different
            // scale, such as 5.0 and 5.00, do not mark dirty.
            get => Entity?.IndAmountCurr ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndAmountCurr, value))
                {
                    Entity.IndAmountCurr = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndAmountCurr);
            }
        }

        /// <summary>
        ///     IndAuxGen1
        /// </summary>
        public string IndAuxGen1
        {
            get => Entity?.IndAuxGen1;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndAuxGen1, value))
                {
                    Entity.IndAuxGen1 = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndAuxGen1);
            }
        }

        /// <summary>
        ///     IndAuxgen2
        /// </summary>
        public string IndAuxgen2
        {
            get => Entity?.IndAuxgen2;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndAuxgen2, value))
                {
                    Entity.IndAuxgen2 = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndAuxgen2);
            }
        }

        /// <summary>
        ///     IndAuxgen3
        /// </summary>
        public string IndAuxgen3
        {
            get => Entity?.IndAuxgen3;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndAuxgen3, value))
                {
                    Entity.IndAuxgen3 = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndAuxgen3);
            }
        }

        /// <summary>
        ///     IndAuxVessel
        /// </summary>
        public string IndAuxVessel
        {
            get => Entity?.IndAuxVessel;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndAuxVessel, value))
                {
                    Entity.IndAuxVessel = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndAuxVessel);
            }
        }

        /// <summary>
        ///     IndClaims
        /// </summary>
        public string IndClaims
        {
            get => Entity?.IndClaims;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndClaims, value))
                {
                    Entity.IndClaims = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndClaims);
            }
        }

        /// <summary>
        ///     IndID
        /// </summary>
        public string IndId
        {
            get => Entity?.IndId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndId, value))
                {
                    Entity.IndId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndId);
            }
        }

        /// <summary>
        ///     IndNationality
        /// </summary>
        public string IndNationality
        {
            get => Entity?.IndNationality;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndNationality, value))
                {
                    Entity.IndNationality = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndNationality);
            }
        }

        /// <summary>
        ///     IndPOAccType
        /// </summary>
        public string IndPoaccType
        {
            get => Entity?.IndPoaccType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndPoaccType, value))
                {
                    Entity.IndPoaccType = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndPoaccType);
            }
        }

        /// <summary>
        ///     IndRank
        /// </summary>
        public string IndRank
        {
            get => Entity?.IndRank;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndRank, value))
                {
                    Entity.IndRank = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndRank);
            }
        }

        /// <summary>
        ///     IndSeasonal
        /// </summary>
        public string IndSeasonal
        {
            get => Entity?.IndSeasonal;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndSeasonal, value))
                {
                    Entity.IndSeasonal = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndSeasonal);
            }
        }

        /// <summary>
        ///     IndText2
        /// </summary>
        public string IndText2
        {
            get => Entity?.IndText2;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndText2, value))
                {
                    Entity.IndText2 = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndText2);
            }
        }

        /// <summary>
        ///     IndVatable
        /// </summary>
        public byte? IndVatable
        {
            // A nullable byte compared through Equals: null and 0 are different values, so
            // changing null to 0 marks dirty.
            get => Entity?.IndVatable;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndVatable, value))
                {
                    Entity.IndVatable = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndVatable);
            }
        }

        /// <summary>
        ///     IndVessel
        /// </summary>
        public string IndVessel
        {
            get => Entity?.IndVessel;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndVessel, value))
                {
                    Entity.IndVessel = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndVessel);
            }
        }

        /// <summary>
        ///     Line_ItemQty
        /// </summary>
        public double? LineItemQty
        {
            // Double equality through Equals treats NaN as equal to NaN and 0.0 as equal to -0.0.
            // Assigning either of those pairs over the other leaves the wrapper clean.
            get => Entity?.LineItemQty;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LineItemQty, value))
                {
                    Entity.LineItemQty = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineItemQty);
            }
        }

        /// <summary>
        ///     Line_ItemRate
        /// </summary>
        public decimal? LineItemRate
        {
            // A nullable decimal compared by numeric value, so 2.5 over 2.50 is not a change,
            // while null over 0 is.
            get => Entity?.LineItemRate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LineItemRate, value))
                {
                    Entity.LineItemRate = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineItemRate);
            }
        }

        /// <summary>
        ///     Line_ItemUOM
        /// </summary>
        public string LineItemUom
        {
            get => Entity?.LineItemUom;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LineItemUom, value))
                {
                    Entity.LineItemUom = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineItemUom);
            }
        }

        /// <summary>
        ///     LineNumber
        /// </summary>
        public int LineNumber
        {
            // Reads 0 when no entity is attached, which cannot be told apart from a real line
            // number of 0.
            get => Entity?.LineNumber ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LineNumber, value))
                {
                    Entity.LineNumber = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineNumber);
            }
        }

        /// <summary>
        ///     IndHFMC1
        /// </summary>
        public string IndHfmc1
        {
            get => Entity?.IndHfmc1;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndHfmc1, value))
                {
                    Entity.IndHfmc1 = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndHfmc1);
            }
        }

        /// <summary>
        ///     IndHFMC3
        /// </summary>
        public string IndHfmc3
        {
            get => Entity?.IndHfmc3;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndHfmc3, value))
                {
                    Entity.IndHfmc3 = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IndHfmc3);
            }
        }

        /// <summary>
        ///     ERDId
        /// </summary>
        public string ErdId
        {
            get => Entity?.ErdId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ErdId, value))
                {
                    Entity.ErdId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ErdId);
            }
        }

        /// <summary>
        ///     LineDetailID
        /// </summary>
        public string LineDetailId
        {
            get => Entity?.LineDetailId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LineDetailId, value))
                {
                    Entity.LineDetailId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LineDetailId);
            }
        }

        /// <summary>
        ///     IsDeleted
        /// </summary>
        public bool IsDeleted
        {
            // Reads false when there is no entity. Flipping the flag marks dirty like any other
            // field; nothing in this class filters rows on it.
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        #endregion



        #region UI Helper Properties

        /// <summary>
        /// The UI helper properties use the same pass-through and dirty rule. Editing a
        /// display-only value such as this description therefore also makes the wrapper dirty.
        /// </summary>
        public string AccountDescription
        {
            get => Entity?.AccountDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccountDescription, value))
                {
                    Entity.AccountDescription = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountDescription);
            }
        }

        /// <summary>
        /// Same pattern; a change counts toward the dirty state even though the property sits in
        /// the helper region.
        /// </summary>
        public string CrewType
        {
            get => Entity?.CrewType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewType, value))
                {
                    Entity.CrewType = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewType);
            }
        }

        /// <summary>
        /// Three-state flag. Null and false differ under Equals, so moving from null to false marks
        /// dirty.
        /// </summary>
        public bool? IsIntercompanyFlag
        {
            get => Entity?.IsIntercompanyFlag;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsIntercompanyFlag, value))
                {
                    Entity.IsIntercompanyFlag = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsIntercompanyFlag);
            }
        }

        /// <summary>
        /// Pass-through with the shared dirty and notify rule.
        /// </summary>
        public string CrewServiceTypeId
        {
            get => Entity?.CrewServiceTypeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewServiceTypeId, value))
                {
                    Entity.CrewServiceTypeId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewServiceTypeId);
            }
        }

        /// <summary>
        /// Pass-through; a description edit marks dirty like any data field.
        /// </summary>
        public string CrewServiceTypeDescription
        {
            get => Entity?.CrewServiceTypeDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewServiceTypeDescription, value))
                {
                    Entity.CrewServiceTypeDescription = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewServiceTypeDescription);
            }
        }

        /// <summary>
        /// Pass-through to the entity's FcrId.
        /// </summary>
        public string FcrId
        {
            get => Entity?.FcrId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrId, value))
                {
                    Entity.FcrId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrId);
            }
        }

        /// <summary>
        /// Pass-through; stored as a plain string with no parsing here.
        /// </summary>
        public string FcrOriginalVesselData
        {
            get => Entity?.FcrOriginalVesselData;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrOriginalVesselData, value))
                {
                    Entity.FcrOriginalVesselData = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrOriginalVesselData);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string SetId
        {
            get => Entity?.SetId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SetId, value))
                {
                    Entity.SetId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SetId);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RnkId, value))
                {
                    Entity.RnkId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RnkId);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string StsId
        {
            get => Entity?.StsId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.StsId, value))
                {
                    Entity.StsId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => StsId);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyId);
            }
        }

        /// <summary>
        /// Nullable flag; null versus false is a change, as with IsIntercompanyFlag.
        /// </summary>
        public bool? IsUsedInAutoConsume
        {
            get => Entity?.IsUsedInAutoConsume;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsUsedInAutoConsume, value))
                {
                    Entity.IsUsedInAutoConsume = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsUsedInAutoConsume);
            }
        }

        /// <summary>
        /// Nullable flag with the same null-versus-false rule.
        /// </summary>
        public bool? FcrIsConsumed
        {
            get => Entity?.FcrIsConsumed;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrIsConsumed, value))
                {
                    Entity.FcrIsConsumed = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrIsConsumed);
            }
        }

        /// <summary>
        /// Pass-through string with the shared rule.
        /// </summary>
        public string FcrAction
        {
            get => Entity?.FcrAction;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrAction, value))
                {
                    Entity.FcrAction = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrAction);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule. It is not one of the fields CalculateAuxCount counts.
        /// </summary>
        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// Pass-through; this field is also not part of the aux count.
        /// </summary>
        public string FcrVesselAux
        {
            get => Entity?.FcrVesselAux;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrVesselAux, value))
                {
                    Entity.FcrVesselAux = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrVesselAux);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string InhId
        {
            get => Entity?.InhId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.InhId, value))
                {
                    Entity.InhId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhId);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string CrwPid
        {
            get => Entity?.CrwPid;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrwPid, value))
                {
                    Entity.CrwPid = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrwPid);
            }
        }

        /// <summary>
        /// Nullable date compared by value, like DateEntered.
        /// </summary>
        public DateTime? FcrDateEnteredRpa
        {
            get => Entity?.FcrDateEnteredRpa;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrDateEnteredRpa, value))
                {
                    Entity.FcrDateEnteredRpa = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrDateEnteredRpa);
            }
        }

        /// <summary>
        /// Nullable decimal; equal amounts of different scale do not mark dirty.
        /// </summary>
        public decimal? FcrRecoveryValue
        {
            get => Entity?.FcrRecoveryValue;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrRecoveryValue, value))
                {
                    Entity.FcrRecoveryValue = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrRecoveryValue);
            }
        }

        /// <summary>
        /// Pass-through string. It is separate from RecoveryType, which is derived from
        /// IdrRechargeType and stored locally.
        /// </summary>
        public string FcrRecoveryType
        {
            get => Entity?.FcrRecoveryType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.FcrRecoveryType, value))
                {
                    Entity.FcrRecoveryType = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FcrRecoveryType);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string CrwId
        {
            get => Entity?.CrwId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrwId, value))
                {
                    Entity.CrwId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrwId);
            }
        }

        /// <summary>
        /// Pass-through with the shared rule.
        /// </summary>
        public string CmpId
        {
            get => Entity?.CmpId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CmpId, value))
                {
                    Entity.CmpId = value; AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CmpId);
            }
        }

        /// <summary>
        /// A public field that nothing in this class assigns or reads, so it stays null unless
        /// outside code sets it.
        /// </summary>
        public StringBuilder Errors;

        /// <summary>
        /// Filled by OnInitialised and emptied by Cleanup. Its order sets the priority when
        /// matching a recharge code.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;

        /// <summary>
        /// Backing field for RecoveryType. It lives outside the entity, so it is never saved and
        /// never marks dirty.
        /// </summary>
        private string _recoveryType;
        /// <summary>
        /// Backing field for ReadOnlyAuxCount, range 0 to 11 as computed by CalculateAuxCount.
        /// </summary>
        private int _readOnlyAuxCount;
        /// <summary>
        /// Backing field for AuxiliaryList. Null means nothing has been loaded yet, and
        /// ShowAuxDetailsByErdId relies on exactly that.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        /// <summary>
        /// Created lazily by ShowAuxDetailCommand and set back to null by Cleanup.
        /// </summary>
        private RelayCommand<string> _showAuxDetailCommand;
        /// <summary>
        /// Created lazily by ShowAuxDetailByErdIdCommand and set back to null by Cleanup.
        /// </summary>
        private RelayCommand<string> _showAuxDetailByErdIdCommand;

        /// <summary>
        /// Derives the state that is not stored on the entity. RecoveryType comes from
        /// IdrRechargeType, and ReadOnlyAuxCount comes from the auxiliary fields. Both are computed
        /// once, so later edits to those entity properties do not update them.
        /// </summary>
        private void OnInitialised()
        {
            // The first entry whose metadata code matches wins, so reordering this list can change
            // RecoveryType when two types share a code.
            _companyTypeList = new List<CompanyTypeEnum>
            {
                CompanyTypeEnum.SupplyingCompany,
                CompanyTypeEnum.VesselOwner,
                CompanyTypeEnum.DirectRecovery
            };
            // A null, empty or whitespace recharge type skips the search, and RecoveryType keeps
            // its current value.
            if (!string.IsNullOrWhiteSpace(IdrRechargeType))
            {
                foreach (var compType in _companyTypeList)
                {
                    // Reads the RechargeRecoveryType metadata attached to the enum member. A
                    // member without such metadata yields null and is skipped on the next line.
                    var result = compType.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>();
                    // string.Equals here is ordinal and case-sensitive. A stored code of "ab" does
                    // not match metadata "AB", and with no match RecoveryType stays unset.
                    if (result == null || !string.Equals(result.TypeCode, IdrRechargeType)) continue;
                    // Stores the enum member's description text rather than the code itself, then
                    // stops at the first match.
                    RecoveryType = compType.GetDescription<CompanyTypeEnum>();
                    break;
                }
            }

            // Runs even when no recharge type was found, so the count always reflects the entity's
            // fields at construction.
            CalculateAuxCount();

        }

        /// <summary>
        /// Created on first read and reused afterwards. After Cleanup nulls the field, the next
        /// read builds a new command. The command parameter is passed on as the IdrId to load.
        /// </summary>
        public RelayCommand<string> ShowAuxDetailCommand => _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<string>(ShowAuxDetails));

        /// <summary>
        /// Same lazy creation. The parameter is the ErdId, and the command can load only while
        /// AuxiliaryList is still unset.
        /// </summary>
        public RelayCommand<string> ShowAuxDetailByErdIdCommand => _showAuxDetailByErdIdCommand ?? (_showAuxDetailByErdIdCommand = new RelayCommand<string>(ShowAuxDetailsByErdId));

        #endregion

        #region Private Methods

        /// <summary>
        /// Counts how many of eleven auxiliary fields hold non-blank text: IndVessel, AuoShortCode,
        /// IndAuxVessel, the three IndAuxGen fields, IndHfmc1, IndHfmc3, IndRank, IndNationality
        /// and IndSeasonal. For example, IndVessel "A" and IndRank " " give 1, because
        /// whitespace-only values are ignored.
        /// </summary>
        private void CalculateAuxCount()
        {
            // Reset first so a repeated call does not add onto an old total. Each increment goes
            // through the property setter, so listeners see every intermediate value.
            ReadOnlyAuxCount = 0;

            if (!string.IsNullOrWhiteSpace(IndVessel))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(AuoShortCode))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndAuxVessel))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndAuxGen1))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndAuxgen2))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndAuxgen3))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndHfmc1))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndHfmc3))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndRank))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndNationality))
            {
                ReadOnlyAuxCount++;
            }
            if (!string.IsNullOrWhiteSpace(IndSeasonal))
            {
                ReadOnlyAuxCount++;
            }


        }

        /// <summary>
        /// Loads aux lookup rows by IdrId and replaces AuxiliaryList each time it runs, even when
        /// the list is already filled. The by-ErdId loader, by contrast, loads only once.
        /// </summary>
        private async void ShowAuxDetails(string idrId)
        {
            // The current token is released before a new one is created, so this call works under
            // its own token rather than a previous request's.
            ReleaseCurrentCancelationToken();

            // This token goes to the service call, so cancelling it ends this request through
            // OperationCanceledException.
            var token = CreateCurrentCancelationToken();
            // Raises the busy count; the matching RemoveIsBusy sits in the finally below.
            AddIsBusy();
            // Cancellation is caught and ignored, so a cancelled load leaves AuxiliaryList at its
            // previous value.
            try
            {
                 // Assigning through the property raises PropertyChanged, so bindings pick up the
                 // new list as soon as the await completes.
                 AuxiliaryList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxDetailByIdrId(idrId, token);
                 
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Matches the AddIsBusy above. It sits in a finally, so it runs even when the call
                // throws any other exception.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads aux rows by ErdId only when the backing field is null. Once either loader has
        /// filled AuxiliaryList, later calls do nothing, even with a different erdId, until Cleanup
        /// resets it.
        /// </summary>
        private async void ShowAuxDetailsByErdId(string erdId)
        {
            // Checks the field rather than the property. An empty list returned by an earlier load
            // still counts as loaded and blocks a reload.
            if (_auxiliaryList == null)
            {
                // Releases the previous token before creating a new one, as ShowAuxDetails does,
                // so the two loaders share one current-token slot.
                ReleaseCurrentCancelationToken();
                // Passed to the request below, so cancelling it ends this load through the caught
                // OperationCanceledException.
                var token = CreateCurrentCancelationToken();
                // Paired with the RemoveIsBusy in the finally, so the busy count goes back down
                // whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    // The ErdId is wrapped in a request object for the purchasing service. The
                    // result replaces AuxiliaryList and raises change notification.
                    AuxiliaryList = await VMService.DataService.PurchasingDataserviceAPI.GetEntCompRecoveryAuxDetailByErdId(new GetEntCompRecoveryAuxDetailByErdIdRequest { ErdId = erdId }, token);

                }
                catch (OperationCanceledException)
                {


                }
                finally
                {
                    // Runs on every exit path, so the busy count added above is always taken back.
                    RemoveIsBusy();
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the lists and commands this class owns, then defers to the base cleanup. After
        /// this the command getters would build new commands if read again.
        /// </summary>
        public override void Cleanup()
        {
            // Cleared before being nulled, so any other holder of the same list instance also sees
            // it empty.
            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }

            // This list instance was handed out through AuxiliaryList. Clear empties it for every
            // binding that still holds it, without raising change notification, and nulling the
            // field lets the by-ErdId loader fetch again.
            if (_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }

            // Nulled so the lazy getters do not hand out the old command objects.
            _showAuxDetailCommand = null;
            _showAuxDetailByErdIdCommand = null;

            // Just clean up the object model using the base class
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Held only in this view model. Setting it never touches the entity or the dirty state,
        /// and OnInitialised is its only writer here.
        /// </summary>
        public string RecoveryType
        {
            get { return _recoveryType; }
            set
            {
                // No equality check, so every assignment raises PropertyChanged, even with the
                // same text.
                _recoveryType = value;
                RaisePropertyChanged(() => RecoveryType);
            }
        }

        /// <summary>
        /// Derived count of non-blank auxiliary fields, recomputed only by CalculateAuxCount.
        /// </summary>
        public int ReadOnlyAuxCount
        {
            get { return _readOnlyAuxCount; }
            set
            {
                // Raises change notification on each write, including each increment in
                // CalculateAuxCount.
                _readOnlyAuxCount = value;
                RaisePropertyChanged(() => ReadOnlyAuxCount);
            }
        }

        /// <summary>
        /// Null until one of the two loaders completes. A completed load replaces the whole list
        /// rather than merging into it.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                // Stored without comparison; every assignment, including null from Cleanup's field
                // reset path, notifies bindings only when it goes through this setter.
                _auxiliaryList = value;
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }
    }
}
