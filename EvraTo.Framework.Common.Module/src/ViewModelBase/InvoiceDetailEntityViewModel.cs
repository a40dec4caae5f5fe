/*
 * Wraps one InvoiceDetailEntity so a view can bind to its columns, each exposed as a property that
 * reads from Entity and writes back to it. When Entity is null, getters return the type's default
 * and setters do nothing, not even notify. A setter stores the value and calls
 * AddConditionalIsDirty only when Object.Equals reports a difference, but it raises its change
 * notification either way. IndAmountCurr and IndHasRecoveryLines also call partial hooks. A change
 * to IndAmountCurr re-notifies DifferenceAmount, which is computed from IndAmountCurr,
 * IsCreditLine and AdvanceAmount; AdvanceAmount is kept in this view model, not on the entity.
 */
using System;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InvoiceDetailEntityViewModel : BaseEntityWrapper<InvoiceDetailEntity>
	{
        #region Custom Entity code

        /// <summary>
        /// Backing store for AdvanceAmount. It is held in this field rather than on Entity, so it
        /// starts out null for each new instance and assigning it bypasses AddConditionalIsDirty.
        /// </summary>
        decimal? _advanceAmount;


        /// <summary>
        /// Amount left after the advance, recomputed on each read and never stored. A credit line
        /// always yields null, and so does a null AdvanceAmount. Otherwise the lifted decimal
        /// subtraction also yields null when IndAmountCurr is null. Example: IndAmountCurr 150.00
        /// and AdvanceAmount 100.00 on a non-credit line give 50.00; with AdvanceAmount -20 the
        /// same line gives 170.00.
        /// </summary>
        public decimal? DifferenceAmount
        {
            get
            {
                // The credit-line test comes first, so a credit line returns null even when both
                // amounts are set. With IndAmountCurr null and AdvanceAmount 100 the result is
                // null, not -100, because nullable arithmetic propagates null.
                return IsCreditLine ? null : (AdvanceAmount == null ? null : IndAmountCurr - AdvanceAmount);
            }
        }
        /// <summary>
        /// Display label for the line kind, chosen only by IsCreditLine. With no Entity,
        /// IsCreditLine reads false, so the label falls back to the invoice-lines text. Being
        /// computed, it has no setter and no stored state.
        /// </summary>
        public string DrCrValue
        {
            get
            {
                if (IsCreditLine)
                {
                    return "Credit Lines of Advance";
                }
                else return "Invoice Lines";
            }
        }

        /// <summary>
        /// First of the pass-through properties; the ones that follow repeat this shape for their
        /// own column. Reading with no Entity gives null here instead of throwing. Writing with no
        /// Entity is silently dropped, so nothing is stored, marked dirty or announced.
        /// </summary>
        public decimal? RecoveryTotal
        {
            get { return null == Entity ? default(decimal?) : Entity.RecoveryTotal; }
            set
            {
                if( Entity != null)
				{
                    // Object.Equals boxes both nullable decimals and compares them by value, so
                    // two nulls count as equal and 1.0m equals 1.00m. Assigning 1.00 over a stored
                    // 1.0 therefore leaves the entity's value, including its scale, untouched.
                    if (!Object.Equals(Entity.RecoveryTotal, value))
                    {
                        Entity.RecoveryTotal = value;
						// Runs only after a real change, so reassigning the current value never
						// affects dirty tracking.
						AddConditionalIsDirty();
					}
                    // Raised outside the inequality check, so even a no-op assignment refreshes
                    // bindings. The lambda names the property through an expression, so a rename
                    // carries through to the notification.
                    RaisePropertyChanged( () => RecoveryTotal);
				}
			}
		}
        public string AdvanceIndId
        {
            get { return null == Entity ? null : Entity.AdvanceIndId; }
            set
            {
                if( Entity != null)
				{
                    // For strings the comparison is ordinal and case-sensitive: replacing "A1"
                    // with "a1" counts as a change and marks the entity dirty.
                    if (!Object.Equals(Entity.AdvanceIndId, value))
                    {
                        Entity.AdvanceIndId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => AdvanceIndId);
				}
			}
		}
        public string AdvanceVoucherNo
        {
            get { return null == Entity ? null : Entity.AdvanceVoucherNo; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.AdvanceVoucherNo, value))
                    {
                        Entity.AdvanceVoucherNo = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => AdvanceVoucherNo);
				}
			}
		}
        /// <summary>
        /// Switches the line between the two kinds shown by DrCrValue and decides whether
        /// DifferenceAmount is computed at all. It reads false rather than null when there is no
        /// Entity, because the column is a plain bool.
        /// </summary>
        public bool IsCreditLine
        {
            get { return null == Entity ? false : Entity.IsCreditLine; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IsCreditLine, value))
                    {
                        Entity.IsCreditLine = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IsCreditLine);
				}
			}
		}
        /// <summary>
        /// Nullable decimal amounts like this one read as null when there is no Entity, so bindings
        /// see an empty value instead of zero.
        /// </summary>
        public decimal? AdvDetailLineAmountCurr
        {
            get { return null == Entity ? default(decimal?) : Entity.AdvDetailLineAmountCurr; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.AdvDetailLineAmountCurr, value))
                    {
                        Entity.AdvDetailLineAmountCurr = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => AdvDetailLineAmountCurr);
				}
			}
		}
        public string AdvInvoiceNumber
        {
            get { return null == Entity ? null : Entity.AdvInvoiceNumber; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.AdvInvoiceNumber, value))
                    {
                        Entity.AdvInvoiceNumber = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => AdvInvoiceNumber);
				}
			}
		}
        public string GltId
        {
            get { return null == Entity ? null : Entity.GltId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => GltId);
				}
			}
		}
        /// <summary>
        /// TotalGoodsAmtCurr, Base, Usd and Euro are four independent columns. Setting one does not
        /// recompute or notify the others, and each is compared and marked dirty on its own.
        /// </summary>
        public decimal? TotalGoodsAmtCurr
        {
            get { return null == Entity ? default(decimal?) : Entity.TotalGoodsAmtCurr; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.TotalGoodsAmtCurr, value))
                    {
                        Entity.TotalGoodsAmtCurr = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => TotalGoodsAmtCurr);
				}
			}
		}
        public decimal? TotalGoodsAmtBase
        {
            get { return null == Entity ? default(decimal?) : Entity.TotalGoodsAmtBase; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.TotalGoodsAmtBase, value))
                    {
                        Entity.TotalGoodsAmtBase = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => TotalGoodsAmtBase);
				}
			}
		}
        public decimal? TotalGoodsAmtUsd
        {
            get { return null == Entity ? default(decimal?) : Entity.TotalGoodsAmtUsd; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.TotalGoodsAmtUsd, value))
                    {
                        Entity.TotalGoodsAmtUsd = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => TotalGoodsAmtUsd);
				}
			}
		}
        public decimal? TotalGoodsAmtEuro
        {
            get { return null == Entity ? default(decimal?) : Entity.TotalGoodsAmtEuro; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.TotalGoodsAmtEuro, value))
                    {
                        Entity.TotalGoodsAmtEuro = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => TotalGoodsAmtEuro);
				}
			}
		}
        public string AccId
        {
            get { return null == Entity ? null : Entity.AccId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => AccId);
				}
			}
		}
        /// <summary>
        /// Attribute compares boxed int? values, so null and 0 are different and switching between
        /// them counts as a change.
        /// </summary>
        public int? Attribute
        {
            get { return null == Entity ? default(int?) : Entity.Attribute; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => Attribute);
				}
			}
		}
        public string AuoShortCode
        {
            get { return null == Entity ? null : Entity.AuoShortCode; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.AuoShortCode, value))
                    {
                        Entity.AuoShortCode = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => AuoShortCode);
				}
			}
		}
        public string CoyId
        {
            get { return null == Entity ? null : Entity.CoyId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => CoyId);
				}
			}
		}
        public string CurId
        {
            get { return null == Entity ? null : Entity.CurId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => CurId);
				}
			}
		}
        public string FahId
        {
            get { return null == Entity ? null : Entity.FahId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.FahId, value))
                    {
                        Entity.FahId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => FahId);
				}
			}
		}
        public string FarId
        {
            get { return null == Entity ? null : Entity.FarId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.FarId, value))
                    {
                        Entity.FarId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => FarId);
				}
			}
		}
        /// <summary>
        /// The IndAmount columns (Base, Curr, Euro, GrpCurr, Local, Usd) are separate. Only
        /// IndAmountCurr has hooks and feeds DifferenceAmount; the other five follow the plain
        /// pattern.
        /// </summary>
        public decimal? IndAmountBase
        {
            get { return null == Entity ? default(decimal?) : Entity.IndAmountBase; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAmountBase, value))
                    {
                        Entity.IndAmountBase = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAmountBase);
				}
			}
		}
        /// <summary>
        /// Line amount in the line's currency, and the one column here that drives other state. Its
        /// setter adds two steps to the common pattern: a pre-write hook that can replace the
        /// incoming value, and a post-write chain that notifies the derived difference.
        /// </summary>
        public decimal? IndAmountCurr
        {
            get { return null == Entity ? default(decimal?) : Entity.IndAmountCurr; }
            set
            {
                if( Entity != null)
				{
					// Called before the comparison with value passed by ref, so an implementation
					// can change what gets compared and stored. If it changes value to the one
					// already held, nothing is written or marked dirty. Without an implementing
					// declaration the call has no effect. It runs only when Entity exists, and on
					// every assignment, even ones that turn out to be no-ops.
					OnIndAmountCurrChanging(ref value);
                    if (!Object.Equals(Entity.IndAmountCurr, value))
                    {
                        Entity.IndAmountCurr = value;
						AddConditionalIsDirty();
						// Placed after the store and the dirty mark, so anything it triggers reads
						// the new amount. Notifications therefore arrive as DifferenceAmount
						// first, then IndAmountCurr.
						OnIndAmountCurrChanged();
					}
                    // Raised even when the hook made the value equal to the stored one, so
                    // bindings re-read the possibly adjusted value rather than keeping what the
                    // user typed.
                    RaisePropertyChanged( () => IndAmountCurr);
				}
			}
		}
        public decimal? IndAmountEuro
        {
            get { return null == Entity ? default(decimal?) : Entity.IndAmountEuro; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAmountEuro, value))
                    {
                        Entity.IndAmountEuro = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAmountEuro);
				}
			}
		}
        public decimal? IndAmountGrpCurr
        {
            get { return null == Entity ? default(decimal?) : Entity.IndAmountGrpCurr; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAmountGrpCurr, value))
                    {
                        Entity.IndAmountGrpCurr = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAmountGrpCurr);
				}
			}
		}
        public decimal? IndAmountLocal
        {
            get { return null == Entity ? default(decimal?) : Entity.IndAmountLocal; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAmountLocal, value))
                    {
                        Entity.IndAmountLocal = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAmountLocal);
				}
			}
		}
        public decimal? IndAmountUsd
        {
            get { return null == Entity ? default(decimal?) : Entity.IndAmountUsd; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAmountUsd, value))
                    {
                        Entity.IndAmountUsd = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAmountUsd);
				}
			}
		}
        public string IndAuxGen1
        {
            get { return null == Entity ? null : Entity.IndAuxGen1; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAuxGen1, value))
                    {
                        Entity.IndAuxGen1 = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAuxGen1);
				}
			}
		}
        public string IndAuxgen2
        {
            get { return null == Entity ? null : Entity.IndAuxgen2; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAuxgen2, value))
                    {
                        Entity.IndAuxgen2 = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAuxgen2);
				}
			}
		}
        public string IndAuxgen3
        {
            get { return null == Entity ? null : Entity.IndAuxgen3; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAuxgen3, value))
                    {
                        Entity.IndAuxgen3 = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAuxgen3);
				}
			}
		}
        public string IndAuxVessel
        {
            get { return null == Entity ? null : Entity.IndAuxVessel; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndAuxVessel, value))
                    {
                        Entity.IndAuxVessel = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndAuxVessel);
				}
			}
		}
        public string IndClaims
        {
            get { return null == Entity ? null : Entity.IndClaims; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndClaims, value))
                    {
                        Entity.IndClaims = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndClaims);
				}
			}
		}
        /// <summary>
        /// Nullable bool: a three-state column where null, false and true are all distinct, so
        /// going from null to false counts as a change and marks the entity dirty.
        /// </summary>
        public bool? IndExcludeFromFixedasset
        {
            get { return null == Entity ? default(bool?) : Entity.IndExcludeFromFixedasset; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndExcludeFromFixedasset, value))
                    {
                        Entity.IndExcludeFromFixedasset = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndExcludeFromFixedasset);
				}
			}
		}
        public byte? IndGoodsOrServicesIndicator
        {
            get { return null == Entity ? default(byte?) : Entity.IndGoodsOrServicesIndicator; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndGoodsOrServicesIndicator, value))
                    {
                        Entity.IndGoodsOrServicesIndicator = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndGoodsOrServicesIndicator);
				}
			}
		}
        public bool? IndHasRecoveryLines
        {
            get { return null == Entity ? default(bool?) : Entity.IndHasRecoveryLines; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndHasRecoveryLines, value))
                    {
                        Entity.IndHasRecoveryLines = value;
						AddConditionalIsDirty();
						// Partial hook, called only after a real change, after the dirty mark and
						// before the notification. With no implementation it does nothing.
						OnIndHasRecoveryLinesChanged();
					}
                    RaisePropertyChanged( () => IndHasRecoveryLines);
				}
			}
		}
        public string IndHfmc1
        {
            get { return null == Entity ? null : Entity.IndHfmc1; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndHfmc1, value))
                    {
                        Entity.IndHfmc1 = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndHfmc1);
				}
			}
		}
        public string IndHfmc3
        {
            get { return null == Entity ? null : Entity.IndHfmc3; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndHfmc3, value))
                    {
                        Entity.IndHfmc3 = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndHfmc3);
				}
			}
		}
        public string IndId
        {
            get { return null == Entity ? null : Entity.IndId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndId, value))
                    {
                        Entity.IndId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndId);
				}
			}
		}
        public string IndLineCoyId
        {
            get { return null == Entity ? null : Entity.IndLineCoyId; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndLineCoyId, value))
                    {
                        Entity.IndLineCoyId = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndLineCoyId);
				}
			}
		}
        public string IndNationality
        {
            get { return null == Entity ? null : Entity.IndNationality; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndNationality, value))
                    {
                        Entity.IndNationality = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndNationality);
				}
			}
		}
        public string IndPoaccType
        {
            get { return null == Entity ? null : Entity.IndPoaccType; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndPoaccType, value))
                    {
                        Entity.IndPoaccType = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndPoaccType);
				}
			}
		}
        public string IndRank
        {
            get { return null == Entity ? null : Entity.IndRank; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndRank, value))
                    {
                        Entity.IndRank = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndRank);
				}
			}
		}
        public string IndRechargeCode
        {
            get { return null == Entity ? null : Entity.IndRechargeCode; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndRechargeCode, value))
                    {
                        Entity.IndRechargeCode = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndRechargeCode);
				}
			}
		}
        public string IndRechargeType
        {
            get { return null == Entity ? null : Entity.IndRechargeType; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndRechargeType, value))
                    {
                        Entity.IndRechargeType = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndRechargeType);
				}
			}
		}
        /// <summary>
        /// IndRecNo is a non-nullable int, so it reads 0 when there is no Entity, and bindings
        /// cannot tell that apart from a stored 0.
        /// </summary>
        public int IndRecNo
        {
            get { return null == Entity ? default(int) : Entity.IndRecNo; }
            set
            {
                if( Entity != null)
				{
                    // Boxed int comparison: assigning 5 over 5 is skipped, while 5 over 6 writes
                    // and marks dirty.
                    if (!Object.Equals(Entity.IndRecNo, value))
                    {
                        Entity.IndRecNo = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndRecNo);
				}
			}
		}
        public string IndRef
        {
            get { return null == Entity ? null : Entity.IndRef; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndRef, value))
                    {
                        Entity.IndRef = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndRef);
				}
			}
		}
        public string IndSeasonal
        {
            get { return null == Entity ? null : Entity.IndSeasonal; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndSeasonal, value))
                    {
                        Entity.IndSeasonal = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndSeasonal);
				}
			}
		}
        public decimal? IndTaxAmount
        {
            get { return null == Entity ? default(decimal?) : Entity.IndTaxAmount; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndTaxAmount, value))
                    {
                        Entity.IndTaxAmount = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndTaxAmount);
				}
			}
		}
        public string IndTaxCode
        {
            get { return null == Entity ? null : Entity.IndTaxCode; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndTaxCode, value))
                    {
                        Entity.IndTaxCode = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndTaxCode);
				}
			}
		}
        public string IndText1
        {
            get { return null == Entity ? null : Entity.IndText1; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndText1, value))
                    {
                        Entity.IndText1 = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndText1);
				}
			}
		}
        public string IndText2
        {
            get { return null == Entity ? null : Entity.IndText2; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndText2, value))
                    {
                        Entity.IndText2 = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndText2);
				}
			}
		}
        /// <summary>
        /// Setting IndUpdatedBy goes through the same change check and dirty marking as any
        /// business column.
        /// </summary>
        public string IndUpdatedBy
        {
            get { return null == Entity ? null : Entity.IndUpdatedBy; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndUpdatedBy, value))
                    {
                        Entity.IndUpdatedBy = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndUpdatedBy);
				}
			}
		}
        /// <summary>
        /// Reads default(DateTime) when there is no Entity, because the column is not nullable.
        /// </summary>
        public DateTime IndUpdatedOn
        {
            get { return null == Entity ? default(DateTime) : Entity.IndUpdatedOn; }
            set
            {
                if( Entity != null)
				{
                    // DateTime equality compares ticks only and ignores Kind, so assigning the
                    // same instant with a different Kind counts as unchanged and is not written.
                    if (!Object.Equals(Entity.IndUpdatedOn, value))
                    {
                        Entity.IndUpdatedOn = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndUpdatedOn);
				}
			}
		}
        /// <summary>
        /// Like IndGoodsOrServicesIndicator, a nullable byte where null and 0 are distinct, so
        /// clearing a stored 0 to null marks the entity dirty.
        /// </summary>
        public byte? IndVatable
        {
            get { return null == Entity ? default(byte?) : Entity.IndVatable; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndVatable, value))
                    {
                        Entity.IndVatable = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndVatable);
				}
			}
		}
        public string IndVessel
        {
            get { return null == Entity ? null : Entity.IndVessel; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndVessel, value))
                    {
                        Entity.IndVessel = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndVessel);
				}
			}
		}
        public string IndVoyCode
        {
            get { return null == Entity ? null : Entity.IndVoyCode; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.IndVoyCode, value))
                    {
                        Entity.IndVoyCode = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => IndVoyCode);
				}
			}
		}
        public string InhVoucher
        {
            get { return null == Entity ? null : Entity.InhVoucher; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.InhVoucher, value))
                    {
                        Entity.InhVoucher = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => InhVoucher);
				}
			}
		}
        /// <summary>
        /// Row identifier column. It reads default(Guid) when there is no Entity and is written
        /// through the same change check as any other column.
        /// </summary>
        public Guid Rowguid
        {
            get { return null == Entity ? default(Guid) : Entity.Rowguid; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => Rowguid);
				}
			}
		}
        /// <summary>
        /// References to related entities. Object.Equals defers to whatever Equals the entity type
        /// defines, and that decides whether reassigning one counts as a change and marks the
        /// entity dirty.
        /// </summary>
        public AccountMasterEntity AccountMaster
        {
            get { return null == Entity ? null : Entity.AccountMaster; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.AccountMaster, value))
                    {
                        Entity.AccountMaster = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => AccountMaster);
				}
			}
		}
        /// <summary>
        /// Header this line belongs to, exposed for binding. Like the other references, assigning
        /// null over an existing header is a change and marks the entity dirty.
        /// </summary>
        public InvoiceHeaderEntity InvoiceHeader
        {
            get { return null == Entity ? null : Entity.InvoiceHeader; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.InvoiceHeader, value))
                    {
                        Entity.InvoiceHeader = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => InvoiceHeader);
				}
			}
		}
        public TaxCodeEntity TaxCode
        {
            get { return null == Entity ? null : Entity.TaxCode; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.TaxCode, value))
                    {
                        Entity.TaxCode = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => TaxCode);
				}
			}
		}
        public CurrencyEntity Currency
        {
            get { return null == Entity ? null : Entity.Currency; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => Currency);
				}
			}
		}
        /// <summary>
        /// Plain bool like IsCreditLine, reading false with no Entity. Changing it goes through the
        /// same dirty tracking as the business columns.
        /// </summary>
        public bool ByPassAutoAuditing
        {
            get { return null == Entity ? false : Entity.ByPassAutoAuditing; }
            set
            {
                if( Entity != null)
				{
                    if (!Object.Equals(Entity.ByPassAutoAuditing, value))
                    {
                        Entity.ByPassAutoAuditing = value;
						AddConditionalIsDirty();
					}
                    RaisePropertyChanged( () => ByPassAutoAuditing);
				}
			}
		}
       #endregion // Custom Entity code

		
		#region Class Constructor:
        /// <summary>
        /// Always creates a fresh InvoiceDetailEntity for the base wrapper, so a new instance never
        /// starts on existing data. isStartMarkingDirty is forwarded unchanged alongside fixed true
        /// flags whose meaning belongs to the base class.
        /// </summary>
        public InvoiceDetailEntityViewModel( 
			INavigationContext context
			,  bool isStartMarkingDirty) : base(new InvoiceDetailEntity(), context, true, isStartMarkingDirty, true)
		{
            // Runs after the base constructor has set up the wrapper, so anything it touches can
            // already read Entity.
            OnInitialised();
		}
		#endregion
		
		/// <summary>
		/// Chain run by the IndAmountCurr setter after a real change. The partial hook runs first
		/// and the DifferenceAmount notification second, so state the hook adjusts is in place
		/// before listeners re-read the difference.
		/// </summary>
		private void OnIndAmountCurrChanged()
		{
			AfterIndAmountCurrChanged();
			// DifferenceAmount has no setter of its own, so this notification is what prompts
			// bindings to recompute it when the amount moves.
			RaisePropertyChanged(() => DifferenceAmount);
		}	

		/// <summary>
		/// Partial hooks with no body here. A C# partial method without an implementing declaration
		/// turns each call into a no-op, and it must stay void-returning for that to be allowed.
		/// </summary>
		partial void OnIndAmountCurrChanging(ref decimal? value);
		partial void OnIndHasRecoveryLinesChanged();

        /// <summary>
        /// Advance offset against IndAmountCurr in DifferenceAmount. Unlike the entity columns, it
        /// works with or without Entity, skips the equality check and dirty tracking, and raises
        /// its own notification on every assignment, including repeated values.
        /// </summary>
        public decimal? AdvanceAmount
        {
            get { return _advanceAmount; }
            set
            {
                _advanceAmount = value;
                RaisePropertyChanged(() => AdvanceAmount);
            }
        }

		/// <summary>
		/// Extension point called from OnIndAmountCurrChanged once the new amount is stored and
		/// marked dirty. It does nothing unless implemented.
		/// </summary>
		partial void AfterIndAmountCurrChanged();
	}
}
