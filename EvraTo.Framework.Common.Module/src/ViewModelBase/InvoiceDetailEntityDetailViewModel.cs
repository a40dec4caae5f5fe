/*
 * Wraps one invoice detail record for data binding. Each wrapper property reads from and writes to
 * the held entity, marks the record dirty when the value really changes, and raises a property
 * notification on every set while an entity is present. The amount in invoice currency is the one
 * property with a before-and-after pair of hooks: a changing hook may rewrite the incoming value,
 * and after a real change a virtual method runs and DifferenceAmount is announced again.
 * DifferenceAmount combines that amount with AdvanceAmount, which is kept only on the view model,
 * and IsCreditLine decides both that result and the DrCrValue label.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InvoiceDetailEntityDetailViewModel : BaseEntityWrapper<InvoiceDetailEntityDetail>
    {
        /// <summary>
        /// Kept on the view model, not on the entity, so no wrapper or dirty mark involves it. It
        /// starts null, which keeps DifferenceAmount null until AdvanceAmount is set.
        /// </summary>
        private decimal? _advanceAmount;

        #region Wrapper Properties

        /// <summary>
        /// Every wrapper below has this same read-through and write-through shape. IndAmountCurr
        /// and IndHasRecoveryLines are the only ones that also call hooks.
        /// </summary>
        public string AccId
        {
            get
            { 
                // With no entity, every wrapper getter returns the type's default (null here), and
                // every setter drops the value silently.
                return (Entity != null) ? Entity.AccId : null;
            }
            set
            {
                if (Entity != null)
                {
			        // object.Equals first checks for null and then compares values. The dirty flag
			        // is set only on a real change, so writing back the same value leaves the
			        // record clean.
			        if (!object.Equals(Entity.AccId, value))
                    {
				        Entity.AccId = value;
				        this.AddConditionalIsDirty();
			        }
			        // Notification is raised on every set with a live entity, changed or not.
			        // Without an entity, nothing is stored and no notification is raised.
			        RaisePropertyChanged(() => AccId);
                }
             }
         }

        public int? Attribute
        {
            get
            { 
                // Nullable, so an absent entity and an entity holding null read the same; this
                // getter alone cannot tell the two apart.
                return (Entity != null) ? Entity.Attribute : default(int?);
            }
            set
            {
                if (Entity != null)
                {
			        // Both sides are boxed before comparing, so 0 against null counts as a change:
			        // it marks the record dirty, even though a display might show the two alike.
			        if (!object.Equals(Entity.Attribute, value))
                    {
				        Entity.Attribute = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => Attribute);
                }
             }
         }

        public string AuoShortCode
        {
            get
            { 
                return (Entity != null) ? Entity.AuoShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.AuoShortCode, value))
                    {
				        Entity.AuoShortCode = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => AuoShortCode);
                }
             }
         }

        /// <summary>
        /// CoyId and IndLineCoyId are stored separately. Setting either one leaves the other
        /// unchanged.
        /// </summary>
        public string CoyId
        {
            get
            { 
                return (Entity != null) ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.CoyId, value))
                    {
				        Entity.CoyId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => CoyId);
                }
             }
         }

        /// <summary>
        /// CurId and the Currency object are independent wrappers. Setting one does not update or
        /// check the other.
        /// </summary>
        public string CurId
        {
            get
            { 
                return (Entity != null) ? Entity.CurId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.CurId, value))
                    {
				        Entity.CurId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => CurId);
                }
             }
         }

        public string FahId
        {
            get
            { 
                return (Entity != null) ? Entity.FahId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.FahId, value))
                    {
				        Entity.FahId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => FahId);
                }
             }
         }

        public string FarId
        {
            get
            { 
                return (Entity != null) ? Entity.FarId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.FarId, value))
                    {
				        Entity.FarId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => FarId);
                }
             }
         }

        /// <summary>
        /// Each currency amount is stored on its own. Setting this one leaves IndAmountCurr,
        /// IndAmountUsd and the rest untouched and raises no DifferenceAmount notification, because
        /// DifferenceAmount reads only IndAmountCurr.
        /// </summary>
        public decimal? IndAmountBase
        {
            get
            { 
                return (Entity != null) ? Entity.IndAmountBase : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAmountBase, value))
                    {
				        Entity.IndAmountBase = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAmountBase);
                }
             }
         }

        /// <summary>
        /// Example: the entity holds 100.00 and 150.00 is set. The changing hook receives 150.00,
        /// the entity takes it, the record is marked dirty, and the after-change path runs.
        /// DifferenceAmount then reads 50.00 on a non-credit line whose AdvanceAmount is 100.00.
        /// </summary>
        public decimal? IndAmountCurr
        {
            get
            { 
                return (Entity != null) ? Entity.IndAmountCurr : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        // The hook takes the value by ref, so it can replace the incoming value. The
			        // equality check and the stored value both use whatever the hook leaves, not
			        // what the binding sent.
			        OnIndAmountCurrChanging(ref value);// allow to update the value before setting
			        // Equality runs on boxed decimal?, so null equals null, and 5.0 equals 5.00
			        // because decimal equality ignores scale. In that case the entity keeps its
			        // old scale and the record is not marked dirty.
			        if (!object.Equals(Entity.IndAmountCurr, value))
                    {
				        Entity.IndAmountCurr = value;
				        this.AddConditionalIsDirty();
				        // Fires only on a real change, after the entity holds the new value and
				        // the dirty flag is set, so the hook reads the updated state.
				        OnIndAmountCurrChanged();
			        }
			        // Raised even when nothing changed, so a binding shows the value the hook may
			        // have altered instead of the raw input.
			        RaisePropertyChanged(() => IndAmountCurr);
                }
             }
         }

        public decimal? IndAmountEuro
        {
            get
            { 
                return (Entity != null) ? Entity.IndAmountEuro : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAmountEuro, value))
                    {
				        Entity.IndAmountEuro = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAmountEuro);
                }
             }
         }

        public decimal? IndAmountGrpCurr
        {
            get
            { 
                return (Entity != null) ? Entity.IndAmountGrpCurr : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAmountGrpCurr, value))
                    {
				        Entity.IndAmountGrpCurr = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAmountGrpCurr);
                }
             }
         }

        public decimal? IndAmountLocal
        {
            get
            { 
                return (Entity != null) ? Entity.IndAmountLocal : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAmountLocal, value))
                    {
				        Entity.IndAmountLocal = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAmountLocal);
                }
             }
         }

        public decimal? IndAmountUsd
        {
            get
            { 
                return (Entity != null) ? Entity.IndAmountUsd : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAmountUsd, value))
                    {
				        Entity.IndAmountUsd = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAmountUsd);
                }
             }
         }

        /// <summary>
        /// IndAuxGen1 and IndAuxgen2 differ in letter case. C# member names are case sensitive, so
        /// code that uses them must match each spelling as written.
        /// </summary>
        public string IndAuxGen1
        {
            get
            { 
                return (Entity != null) ? Entity.IndAuxGen1 : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAuxGen1, value))
                    {
				        Entity.IndAuxGen1 = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAuxGen1);
                }
             }
         }

        public string IndAuxgen2
        {
            get
            { 
                return (Entity != null) ? Entity.IndAuxgen2 : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAuxgen2, value))
                    {
				        Entity.IndAuxgen2 = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAuxgen2);
                }
             }
         }

        public string IndAuxgen3
        {
            get
            { 
                return (Entity != null) ? Entity.IndAuxgen3 : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAuxgen3, value))
                    {
				        Entity.IndAuxgen3 = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAuxgen3);
                }
             }
         }

        public string IndAuxVessel
        {
            get
            { 
                return (Entity != null) ? Entity.IndAuxVessel : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndAuxVessel, value))
                    {
				        Entity.IndAuxVessel = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndAuxVessel);
                }
             }
         }

        public string IndClaims
        {
            get
            { 
                return (Entity != null) ? Entity.IndClaims : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndClaims, value))
                    {
				        Entity.IndClaims = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndClaims);
                }
             }
         }

        /// <summary>
        /// Three states: true, false and null. A move from null to false counts as a change, marks
        /// the record dirty and is announced.
        /// </summary>
        public bool? IndExcludeFromFixedasset
        {
            get
            { 
                return (Entity != null) ? Entity.IndExcludeFromFixedasset : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndExcludeFromFixedasset, value))
                    {
				        Entity.IndExcludeFromFixedasset = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndExcludeFromFixedasset);
                }
             }
         }

        /// <summary>
        /// Holds 0 to 255 or null. The setter adds no range rule beyond what the type itself
        /// allows.
        /// </summary>
        public byte? IndGoodsOrServicesIndicator
        {
            get
            { 
                return (Entity != null) ? Entity.IndGoodsOrServicesIndicator : default(byte?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndGoodsOrServicesIndicator, value))
                    {
				        Entity.IndGoodsOrServicesIndicator = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndGoodsOrServicesIndicator);
                }
             }
         }

        /// <summary>
        /// Unlike IndAmountCurr, this property has no changing hook, so the incoming value is
        /// stored exactly as sent.
        /// </summary>
        public bool? IndHasRecoveryLines
        {
            get
            { 
                return (Entity != null) ? Entity.IndHasRecoveryLines : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndHasRecoveryLines, value))
                    {
				        Entity.IndHasRecoveryLines = value;
				        this.AddConditionalIsDirty();
				        // The recovery-lines hook runs only when the flag really flips, including
				        // to or from null, and after the dirty mark.
				        OnIndHasRecoveryLinesChanged();
			        }
			        // If the recovery-lines hook raises notifications of its own, they reach
			        // listeners before this one.
			        RaisePropertyChanged(() => IndHasRecoveryLines);
                }
             }
         }

        public string IndHfmc1
        {
            get
            { 
                return (Entity != null) ? Entity.IndHfmc1 : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndHfmc1, value))
                    {
				        Entity.IndHfmc1 = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndHfmc1);
                }
             }
         }

        public string IndHfmc3
        {
            get
            { 
                return (Entity != null) ? Entity.IndHfmc3 : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndHfmc3, value))
                    {
				        Entity.IndHfmc3 = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndHfmc3);
                }
             }
         }

        /// <summary>
        /// Goes through the same path as every other wrapper, with no extra rule, so a new value is
        /// stored and marks the record dirty like any data edit.
        /// </summary>
        public string IndId
        {
            get
            { 
                return (Entity != null) ? Entity.IndId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndId, value))
                    {
				        Entity.IndId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndId);
                }
             }
         }

        public string IndLineCoyId
        {
            get
            { 
                return (Entity != null) ? Entity.IndLineCoyId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndLineCoyId, value))
                    {
				        Entity.IndLineCoyId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndLineCoyId);
                }
             }
         }

        public string IndNationality
        {
            get
            { 
                return (Entity != null) ? Entity.IndNationality : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndNationality, value))
                    {
				        Entity.IndNationality = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndNationality);
                }
             }
         }

        public string IndPoaccType
        {
            get
            { 
                return (Entity != null) ? Entity.IndPoaccType : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndPoaccType, value))
                    {
				        Entity.IndPoaccType = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndPoaccType);
                }
             }
         }

        public string IndRank
        {
            get
            { 
                return (Entity != null) ? Entity.IndRank : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndRank, value))
                    {
				        Entity.IndRank = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndRank);
                }
             }
         }

        public string IndRechargeCode
        {
            get
            { 
                return (Entity != null) ? Entity.IndRechargeCode : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndRechargeCode, value))
                    {
				        Entity.IndRechargeCode = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndRechargeCode);
                }
             }
         }

        public string IndRechargeType
        {
            get
            { 
                return (Entity != null) ? Entity.IndRechargeType : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndRechargeType, value))
                    {
				        Entity.IndRechargeType = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndRechargeType);
                }
             }
         }

        /// <summary>
        /// Non-nullable, so with no entity the getter reports 0 rather than null.
        /// </summary>
        public int IndRecNo
        {
            get
            { 
                return (Entity != null) ? Entity.IndRecNo : default(int);
            }
            set
            {
                if (Entity != null)
                {
			        // Both ints are boxed and compared by value, so writing the stored number
			        // again leaves the record clean but is still announced.
			        if (!object.Equals(Entity.IndRecNo, value))
                    {
				        Entity.IndRecNo = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndRecNo);
                }
             }
         }

        public string IndRef
        {
            get
            { 
                return (Entity != null) ? Entity.IndRef : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndRef, value))
                    {
				        Entity.IndRef = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndRef);
                }
             }
         }

        public string IndSeasonal
        {
            get
            { 
                return (Entity != null) ? Entity.IndSeasonal : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndSeasonal, value))
                    {
				        Entity.IndSeasonal = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndSeasonal);
                }
             }
         }

        /// <summary>
        /// Stored as given. Nothing in this class derives it from IndTaxCode or from any amount.
        /// </summary>
        public decimal? IndTaxAmount
        {
            get
            { 
                return (Entity != null) ? Entity.IndTaxAmount : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndTaxAmount, value))
                    {
				        Entity.IndTaxAmount = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndTaxAmount);
                }
             }
         }

        public string IndTaxCode
        {
            get
            { 
                return (Entity != null) ? Entity.IndTaxCode : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndTaxCode, value))
                    {
				        Entity.IndTaxCode = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndTaxCode);
                }
             }
         }

        public string IndText1
        {
            get
            { 
                return (Entity != null) ? Entity.IndText1 : null;
            }
            set
            {
                if (Entity != null)
                {
			        // Strings compare ordinally and case-sensitively here. Changing only the
			        // letter case counts as a change, and an empty string set over null also marks
			        // the record dirty.
			        if (!object.Equals(Entity.IndText1, value))
                    {
				        Entity.IndText1 = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndText1);
                }
             }
         }

        public string IndText2
        {
            get
            { 
                return (Entity != null) ? Entity.IndText2 : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndText2, value))
                    {
				        Entity.IndText2 = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndText2);
                }
             }
         }

        /// <summary>
        /// Set like any other field. No code in this class fills it in or links it with
        /// IndUpdatedOn.
        /// </summary>
        public string IndUpdatedBy
        {
            get
            { 
                return (Entity != null) ? Entity.IndUpdatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndUpdatedBy, value))
                    {
				        Entity.IndUpdatedBy = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndUpdatedBy);
                }
             }
         }

        /// <summary>
        /// With no entity the getter reports DateTime.MinValue, the default, not an unset value.
        /// </summary>
        public DateTime IndUpdatedOn
        {
            get
            { 
                return (Entity != null) ? Entity.IndUpdatedOn : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
			        // DateTime equality compares ticks only. A value that differs from the stored
			        // one only in Kind, such as Utc against Local with the same ticks, is not a
			        // change: the entity keeps its old Kind and the record stays clean.
			        if (!object.Equals(Entity.IndUpdatedOn, value))
                    {
				        Entity.IndUpdatedOn = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndUpdatedOn);
                }
             }
         }

        /// <summary>
        /// Same byte range as IndGoodsOrServicesIndicator, with null allowed. The setter checks for
        /// equality only.
        /// </summary>
        public byte? IndVatable
        {
            get
            { 
                return (Entity != null) ? Entity.IndVatable : default(byte?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndVatable, value))
                    {
				        Entity.IndVatable = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndVatable);
                }
             }
         }

        public string IndVessel
        {
            get
            { 
                return (Entity != null) ? Entity.IndVessel : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndVessel, value))
                    {
				        Entity.IndVessel = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndVessel);
                }
             }
         }

        public string IndVoyCode
        {
            get
            { 
                return (Entity != null) ? Entity.IndVoyCode : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IndVoyCode, value))
                    {
				        Entity.IndVoyCode = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IndVoyCode);
                }
             }
         }

        public string InhVoucher
        {
            get
            { 
                return (Entity != null) ? Entity.InhVoucher : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.InhVoucher, value))
                    {
				        Entity.InhVoucher = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => InhVoucher);
                }
             }
         }

        /// <summary>
        /// Setting the account object leaves AccId as it is, and setting AccId does not replace
        /// this object. The two are kept apart here.
        /// </summary>
        public AccountMasterEntityDetail AccountMaster
        {
            get
            { 
                return (Entity != null) ? Entity.AccountMaster : default(AccountMasterEntityDetail);
            }
            set
            {
                if (Entity != null)
                {
			        // For this reference type, object.Equals uses the type's own Equals if it
			        // overrides it, and reference identity otherwise. Assigning an
			        // equal-but-different instance may therefore count as a change or not,
			        // depending on the type.
			        if (!object.Equals(Entity.AccountMaster, value))
                    {
				        Entity.AccountMaster = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => AccountMaster);
                }
             }
         }

        /// <summary>
        /// A value held on the entity and set like any other field. This getter does no summing of
        /// recovery lines.
        /// </summary>
        public decimal? RecoveryTotal
        {
            get
            { 
                return (Entity != null) ? Entity.RecoveryTotal : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.RecoveryTotal, value))
                    {
				        Entity.RecoveryTotal = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => RecoveryTotal);
                }
             }
         }

        /// <summary>
        /// AdvanceIndId and AdvanceVoucherNo are stored on the entity, while the AdvanceAmount that
        /// DifferenceAmount uses lives on the view model. Setting these two does not change
        /// AdvanceAmount.
        /// </summary>
        public string AdvanceIndId
        {
            get
            { 
                return (Entity != null) ? Entity.AdvanceIndId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.AdvanceIndId, value))
                    {
				        Entity.AdvanceIndId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => AdvanceIndId);
                }
             }
         }

        public string AdvanceVoucherNo
        {
            get
            { 
                return (Entity != null) ? Entity.AdvanceVoucherNo : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.AdvanceVoucherNo, value))
                    {
				        Entity.AdvanceVoucherNo = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => AdvanceVoucherNo);
                }
             }
         }

        /// <summary>
        /// The Equals check boxes both booleans, so only a real true/false flip marks the record
        /// dirty. DifferenceAmount and DrCrValue both branch on this flag.
        /// </summary>
        public bool IsCreditLine
        {
            get
            { 
                return (Entity != null) ? Entity.IsCreditLine : default(bool);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IsCreditLine, value))
                    {
				        Entity.IsCreditLine = value;
				        this.AddConditionalIsDirty();
			        }
			        // This setter announces only IsCreditLine. A binding on DifferenceAmount or
			        // DrCrValue picks up the new flag only when it next reads those properties.
			        RaisePropertyChanged(() => IsCreditLine);
                }
             }
         }

        /// <summary>
        /// Separate from AdvanceAmount. DifferenceAmount does not read this value.
        /// </summary>
        public decimal? AdvDetailLineAmountCurr
        {
            get
            { 
                return (Entity != null) ? Entity.AdvDetailLineAmountCurr : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.AdvDetailLineAmountCurr, value))
                    {
				        Entity.AdvDetailLineAmountCurr = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => AdvDetailLineAmountCurr);
                }
             }
         }

        public string AdvInvoiceNumber
        {
            get
            { 
                return (Entity != null) ? Entity.AdvInvoiceNumber : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.AdvInvoiceNumber, value))
                    {
				        Entity.AdvInvoiceNumber = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => AdvInvoiceNumber);
                }
             }
         }

        public string GltId
        {
            get
            { 
                return (Entity != null) ? Entity.GltId : null;
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.GltId, value))
                    {
				        Entity.GltId = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => GltId);
                }
             }
         }

        /// <summary>
        /// The goods totals in each currency are stored values. No total is computed from line
        /// amounts here, and setting one total does not update the others.
        /// </summary>
        public decimal? TotalGoodsAmtCurr
        {
            get
            { 
                return (Entity != null) ? Entity.TotalGoodsAmtCurr : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.TotalGoodsAmtCurr, value))
                    {
				        Entity.TotalGoodsAmtCurr = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => TotalGoodsAmtCurr);
                }
             }
         }

        public decimal? TotalGoodsAmtBase
        {
            get
            { 
                return (Entity != null) ? Entity.TotalGoodsAmtBase : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.TotalGoodsAmtBase, value))
                    {
				        Entity.TotalGoodsAmtBase = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => TotalGoodsAmtBase);
                }
             }
         }

        public decimal? TotalGoodsAmtUsd
        {
            get
            { 
                return (Entity != null) ? Entity.TotalGoodsAmtUsd : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.TotalGoodsAmtUsd, value))
                    {
				        Entity.TotalGoodsAmtUsd = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => TotalGoodsAmtUsd);
                }
             }
         }

        public decimal? TotalGoodsAmtEuro
        {
            get
            { 
                return (Entity != null) ? Entity.TotalGoodsAmtEuro : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.TotalGoodsAmtEuro, value))
                    {
				        Entity.TotalGoodsAmtEuro = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => TotalGoodsAmtEuro);
                }
             }
         }

        /// <summary>
        /// A plain bool, so an absent entity reads false. Setting it follows the same dirty path as
        /// a data field.
        /// </summary>
        public bool ByPassAutoAuditing
        {
            get
            { 
                return (Entity != null) ? Entity.ByPassAutoAuditing : default(bool);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.ByPassAutoAuditing, value))
                    {
				        Entity.ByPassAutoAuditing = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => ByPassAutoAuditing);
                }
             }
         }

        /// <summary>
        /// Replacing this object does not touch CurId.
        /// </summary>
        public CurrencyEntityDetail Currency
        {
            get
            { 
                return (Entity != null) ? Entity.Currency : default(CurrencyEntityDetail);
            }
            set
            {
                if (Entity != null)
                {
			        // Same equality rule as AccountMaster: whether a new instance marks the record
			        // dirty depends on how CurrencyEntityDetail defines Equals.
			        if (!object.Equals(Entity.Currency, value))
                    {
				        Entity.Currency = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => Currency);
                }
             }
         }

        /// <summary>
        /// Follows the same dirty path as the data fields, so toggling it counts as an edit to the
        /// record.
        /// </summary>
        public bool IsAccountCodeEditable
        {
            get
            { 
                return (Entity != null) ? Entity.IsAccountCodeEditable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
			        if (!object.Equals(Entity.IsAccountCodeEditable, value))
                    {
				        Entity.IsAccountCodeEditable = value;
				        this.AddConditionalIsDirty();
			        }
			        RaisePropertyChanged(() => IsAccountCodeEditable);
                }
             }
         }
       

        #endregion

        #region Customizable Area... Keep any code and make sure they are not over-written by code regeneration.

        #region Constructors
        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true in the
        /// constructor for a new entity; the last argument is true in both.
        /// </summary>
        public InvoiceDetailEntityDetailViewModel(InvoiceDetailEntityDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has taken the entity, so it works on a
            // wrapper whose entity is already set.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the three-argument constructor with true, so OnInitialised runs exactly once,
        /// from that constructor's body.
        /// </summary>
        public InvoiceDetailEntityDetailViewModel(InvoiceDetailEntityDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Starts from a fresh, empty InvoiceDetailEntityDetail, so every wrapper property begins
        /// at its entity default.
        /// </summary>
        public InvoiceDetailEntityDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InvoiceDetailEntityDetail(), context, true, isStartMarkingDirty, true)
        {
            // Same order as the wrapping constructor: the base is set up first, then OnInitialised
            // runs.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised and supplies no entity, so getters return defaults and setters
        /// ignore input until an entity is present.
        /// </summary>
        public InvoiceDetailEntityDetailViewModel()
        {
        }

        #endregion

        #region Event Raising
        /// <summary>
        /// Runs only after IndAmountCurr has really changed. The custom hook runs first, then
        /// DifferenceAmount is re-announced, because it is derived from IndAmountCurr and would
        /// otherwise show a stale value.
        /// </summary>
        private void OnIndAmountCurrChanged()
        {
            // Runs before DifferenceAmount is announced. An override that changes AdvanceAmount or
            // IsCreditLine therefore does so before listeners read the difference again.
            AfterIndAmountCurrChanged();
            RaisePropertyChanged(() => DifferenceAmount);
        }

        #endregion

        #region Calculate Properties
        /// <summary>
        /// How far this line's amount in invoice currency differs from the linked advance amount.
        /// Example: IndAmountCurr 120.00 and AdvanceAmount 100.00 give 20.00; an amount below the
        /// advance gives a negative result.
        /// </summary>
        public decimal? DifferenceAmount
        {
            // Example: a credit line with IndAmountCurr 120.00 and AdvanceAmount 100.00 gives
            // null, not 20.00. A non-credit line with AdvanceAmount 0 gives IndAmountCurr itself,
            // because zero is not null.
            get {
                // Credit lines and lines with no advance amount always yield null, so no
                // difference is shown for them.
                if (!IsCreditLine && AdvanceAmount!=null)
                {
                    // Lifted decimal? subtraction: a null IndAmountCurr makes the result null
                    // rather than throwing.
                    return IndAmountCurr - AdvanceAmount;
	            }
                // Reached for a credit line or a null AdvanceAmount. With no entity but
                // AdvanceAmount set, the first branch still runs and yields null, because
                // IndAmountCurr reads null.
                return null;
            }
        }


        #endregion

        #region Other Properties

        /// <summary>
        /// Label text chosen by DrCrValue for credit lines. These are public mutable fields, so
        /// changing one alters the label for this instance only.
        /// </summary>
        public string CreditLinesAdvance = "Credit Lines of Advance";
        /// <summary>
        /// Label for every non-credit line. Like CreditLinesAdvance, it is an instance field set
        /// when the object is built, and no notification is raised if either is changed.
        /// </summary>
        public string InvoiceLines = "Invoice Lines";
        /// <summary>
        /// Credit lines show CreditLinesAdvance; every other line, including one with no entity
        /// (IsCreditLine then reads false), shows InvoiceLines.
        /// </summary>
        public string DrCrValue
        {
            // Computed on each read. No setter in this class announces it, so a bound label
            // refreshes only when something else makes the binding read it again.
            get
            {
                if (IsCreditLine)
                return CreditLinesAdvance;
                else
                return InvoiceLines;
            }
        }

        #endregion

        #endregion
        /// <summary>
        /// Partial method. If no other part of the class implements it, the call in IndAmountCurr
        /// is removed along with its argument evaluation, and value reaches the equality check as
        /// sent.
        /// </summary>
        partial void OnIndAmountCurrChanging(ref decimal? value);
        /// <summary>
        /// Same rule: with no implementation, a change to IndHasRecoveryLines only stores the
        /// value, marks the record dirty and raises the notification.
        /// </summary>
        partial void OnIndHasRecoveryLinesChanged();

        /// <summary>
        /// Read from the backing field rather than the entity, so it works even when no entity is
        /// present and is lost when this view model is dropped.
        /// </summary>
        public decimal? AdvanceAmount
        {
            get { return _advanceAmount; }
            set
            {
                // No equality check and no dirty mark. Assigning the same value again still raises
                // a notification, and no value set here ever makes the record dirty.
                _advanceAmount = value;
                // Only AdvanceAmount is announced. DifferenceAmount, which reads it, is not
                // announced from here, so a listener on the difference sees the new advance only
                // on its next read.
                RaisePropertyChanged(() => AdvanceAmount);
            }
        }

        /// <summary>
        /// Empty in this class, so an override needs no base call. It is called from
        /// OnIndAmountCurrChanged, only when IndAmountCurr has really changed.
        /// </summary>
        protected virtual void AfterIndAmountCurrChanged()
        {
        }
    }
}
