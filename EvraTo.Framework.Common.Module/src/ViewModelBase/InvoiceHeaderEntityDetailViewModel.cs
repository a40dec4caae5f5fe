/*
 * Exposes an invoice header record, held in the wrapped Entity, as bindable view-model properties:
 * one per field of InvoiceHeaderEntityDetail, plus four linked detail objects. Every getter reads
 * straight from Entity and returns null or the type's default when no entity is attached, and
 * every setter does nothing in that case. When an entity is attached, a setter stores the value
 * and calls AddConditionalIsDirty only if Object.Equals reports a difference, but it calls
 * RaisePropertyChanged on every assignment. CmpId, CoyId, CurId, InhDateSupInv, InhDateSupPay,
 * InhTotalCurr and Acccompany pass the incoming value through a Changing hook, which may rewrite
 * it before the comparison, and call a Changed step after the store. The two supplier-date Changed
 * steps cut the stored value to whole seconds with Kind Unspecified and call virtual After methods
 * that subclasses can override.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InvoiceHeaderEntityDetailViewModel : BaseEntityWrapper<InvoiceHeaderEntityDetail>
    {
		/// <summary>
		/// This is the pattern for the plain properties below. With no Entity, the getter returns
		/// null and the setter drops the value without notifying. Strings are compared ordinally
		/// and case-sensitively, so changing "ab" to "AB" counts as a change and calls
		/// AddConditionalIsDirty. Assigning an equal string only raises the notification again.
		/// </summary>
		public string AstId
		{
			get
			{
				// The getter reads from Entity on every access and caches nothing, so edits made
				// to the entity elsewhere show on the next read.
				return (Entity != null) ? Entity.AstId : null;
			}
			set
			{
				// With no entity attached, the write is dropped silently and no notification is
				// raised, so a bound control keeps showing the default.
				if (Entity != null)
				{
					// Object.Equals treats two nulls as equal, so clearing a field that is already
					// null stores nothing and skips AddConditionalIsDirty.
					if( !Object.Equals(Entity.AstId, value) ){
						Entity.AstId = value;
						AddConditionalIsDirty();
					}
					// This runs for equal values too, so bindings refresh on every assignment,
					// while the dirty state moves only on a real change.
					RaisePropertyChanged(() =>  AstId);
				}
			}
		}
		/// <summary>
		/// For nullable value types both sides are boxed before the comparison. Null and 0 differ,
		/// while 0 over 0 is equal and leaves the dirty state alone.
		/// </summary>
		public int? Attribute
		{
			get
			{
				return (Entity != null) ? Entity.Attribute : default(int?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Attribute, value) ){
						Entity.Attribute = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  Attribute);
				}
			}
		}
		public int? AuthLevel
		{
			get
			{
				return (Entity != null) ? Entity.AuthLevel : default(int?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.AuthLevel, value) ){
						Entity.AuthLevel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  AuthLevel);
				}
			}
		}
		public string CebId
		{
			get
			{
				return (Entity != null) ? Entity.CebId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.CebId, value) ){
						Entity.CebId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  CebId);
				}
			}
		}
		/// <summary>
		/// This is the first hooked property. OnCmpIdChanging receives the incoming value by
		/// reference and may replace it, and the replacement is what gets compared and stored.
		/// OnCmpIdChanged runs only after a real change, once the entity holds the new value and
		/// AddConditionalIsDirty has run. If neither hook has an implementing declaration, the
		/// setter behaves like the plain ones.
		/// </summary>
		public string CmpId
		{
			get
			{
				return (Entity != null) ? Entity.CmpId : null;
			}
			set
			{
				if (Entity != null)
				{
					// The hook must run before the Object.Equals test. If it rewrites the value to
					// what the entity already holds, the assignment stores nothing and only the
					// notification follows.
					OnCmpIdChanging(ref value);
					if( !Object.Equals(Entity.CmpId, value) ){
						Entity.CmpId = value;
						AddConditionalIsDirty();
						// This runs before RaisePropertyChanged, so listeners notified next see
						// any follow-on changes the hook has made.
						OnCmpIdChanged();
                   }
					RaisePropertyChanged(() =>  CmpId);
				}
			}
		}
		/// <summary>
		/// CoyId is also reached indirectly. Assigning Acccompany passes that company's CoyId
		/// through OnCoyIdChanging, but that path does not write CoyId, does not call
		/// OnCoyIdChanged and raises no CoyId notification.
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
					OnCoyIdChanging(ref value);
					if( !Object.Equals(Entity.CoyId, value) ){
						Entity.CoyId = value;
						AddConditionalIsDirty();
						OnCoyIdChanged();
                   }
					RaisePropertyChanged(() =>  CoyId);
				}
			}
		}
		/// <summary>
		/// CurId has the same hook pair as CmpId. The hooks see only this key; Cmpcurr is a
		/// separate setter without hooks, and this code does not keep the two in step.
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
					OnCurIdChanging(ref value);
					if( !Object.Equals(Entity.CurId, value) ){
						Entity.CurId = value;
						AddConditionalIsDirty();
						OnCurIdChanged();
                   }
					RaisePropertyChanged(() =>  CurId);
				}
			}
		}
		/// <summary>
		/// DepId is stored independently of Department. Setting one leaves the other as it is.
		/// </summary>
		public string DepId
		{
			get
			{
				return (Entity != null) ? Entity.DepId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.DepId, value) ){
						Entity.DepId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  DepId);
				}
			}
		}
		public string InhAgentaccount
		{
			get
			{
				return (Entity != null) ? Entity.InhAgentaccount : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhAgentaccount, value) ){
						Entity.InhAgentaccount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhAgentaccount);
				}
			}
		}
		public string InhApcoy
		{
			get
			{
				return (Entity != null) ? Entity.InhApcoy : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhApcoy, value) ){
						Entity.InhApcoy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhApcoy);
				}
			}
		}
		public string InhAptype
		{
			get
			{
				return (Entity != null) ? Entity.InhAptype : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhAptype, value) ){
						Entity.InhAptype = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhAptype);
				}
			}
		}
		public string InhApvoucher
		{
			get
			{
				return (Entity != null) ? Entity.InhApvoucher : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhApvoucher, value) ){
						Entity.InhApvoucher = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhApvoucher);
				}
			}
		}
		public string InhAuxgen1
		{
			get
			{
				return (Entity != null) ? Entity.InhAuxgen1 : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhAuxgen1, value) ){
						Entity.InhAuxgen1 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhAuxgen1);
				}
			}
		}
		public string InhCostCenter
		{
			get
			{
				return (Entity != null) ? Entity.InhCostCenter : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhCostCenter, value) ){
						Entity.InhCostCenter = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhCostCenter);
				}
			}
		}
		public string InhCreatedBy
		{
			get
			{
				return (Entity != null) ? Entity.InhCreatedBy : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhCreatedBy, value) ){
						Entity.InhCreatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhCreatedBy);
				}
			}
		}
		/// <summary>
		/// DateTime equality compares ticks only. A value that differs from the stored one only in
		/// Kind is treated as unchanged and is not stored. Unlike InhDateSupInv, this property gets
		/// no precision or Kind normalisation.
		/// </summary>
		public DateTime? InhCreatedOn
		{
			get
			{
				return (Entity != null) ? Entity.InhCreatedOn : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhCreatedOn, value) ){
						Entity.InhCreatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhCreatedOn);
				}
			}
		}
		public DateTime? InhDatePaid
		{
			get
			{
				return (Entity != null) ? Entity.InhDatePaid : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDatePaid, value) ){
						Entity.InhDatePaid = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDatePaid);
				}
			}
		}
		public DateTime? InhDatePaidAct
		{
			get
			{
				return (Entity != null) ? Entity.InhDatePaidAct : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDatePaidAct, value) ){
						Entity.InhDatePaidAct = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDatePaidAct);
				}
			}
		}
		public DateTime? InhDatePaymentSelected
		{
			get
			{
				return (Entity != null) ? Entity.InhDatePaymentSelected : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDatePaymentSelected, value) ){
						Entity.InhDatePaymentSelected = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDatePaymentSelected);
				}
			}
		}
		public DateTime? InhDatePost
		{
			get
			{
				return (Entity != null) ? Entity.InhDatePost : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDatePost, value) ){
						Entity.InhDatePost = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDatePost);
				}
			}
		}
		public DateTime? InhDatePostAct
		{
			get
			{
				return (Entity != null) ? Entity.InhDatePostAct : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDatePostAct, value) ){
						Entity.InhDatePostAct = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDatePostAct);
				}
			}
		}
		public DateTime? InhDateRec
		{
			get
			{
				return (Entity != null) ? Entity.InhDateRec : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDateRec, value) ){
						Entity.InhDateRec = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDateRec);
				}
			}
		}
		public DateTime? InhDateRecAct
		{
			get
			{
				return (Entity != null) ? Entity.InhDateRecAct : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDateRecAct, value) ){
						Entity.InhDateRecAct = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDateRecAct);
				}
			}
		}
		public DateTime? InhDateSettled
		{
			get
			{
				return (Entity != null) ? Entity.InhDateSettled : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDateSettled, value) ){
						Entity.InhDateSettled = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDateSettled);
				}
			}
		}
		public DateTime? InhDateSettledAct
		{
			get
			{
				return (Entity != null) ? Entity.InhDateSettledAct : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDateSettledAct, value) ){
						Entity.InhDateSettledAct = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDateSettledAct);
				}
			}
		}
		public DateTime? InhDateStatChg
		{
			get
			{
				return (Entity != null) ? Entity.InhDateStatChg : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDateStatChg, value) ){
						Entity.InhDateStatChg = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDateStatChg);
				}
			}
		}
		public DateTime? InhDateStatChgAct
		{
			get
			{
				return (Entity != null) ? Entity.InhDateStatChgAct : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDateStatChgAct, value) ){
						Entity.InhDateStatChgAct = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDateStatChgAct);
				}
			}
		}
		/// <summary>
		/// OnInhDateSupInvChanging is partial and may rewrite the value first.
		/// OnInhDateSupInvChanged is the private method further down. It cuts the stored value to
		/// whole seconds with Kind Unspecified, then calls AfterInhDateSupInvChanged.
		/// </summary>
		public DateTime? InhDateSupInv
		{
			get
			{
				return (Entity != null) ? Entity.InhDateSupInv : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					OnInhDateSupInvChanging(ref value);
					if( !Object.Equals(Entity.InhDateSupInv, value) ){
						Entity.InhDateSupInv = value;
						AddConditionalIsDirty();
						// This method writes Entity.InhDateSupInv directly, not through this
						// setter. The cut therefore does not repeat the comparison or call
						// AddConditionalIsDirty again, and the notification that follows carries
						// the cut value.
						OnInhDateSupInvChanged();
                   }
					RaisePropertyChanged(() =>  InhDateSupInv);
				}
			}
		}
		/// <summary>
		/// This has the same shape as InhDateSupInv, but its Changed method calls
		/// AfterInhDateSupPayChanged before cutting the value. An override of that hook therefore
		/// sees the value as assigned.
		/// </summary>
		public DateTime? InhDateSupPay
		{
			get
			{
				return (Entity != null) ? Entity.InhDateSupPay : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					OnInhDateSupPayChanging(ref value);
					if( !Object.Equals(Entity.InhDateSupPay, value) ){
						Entity.InhDateSupPay = value;
						AddConditionalIsDirty();
						OnInhDateSupPayChanged();
                   }
					RaisePropertyChanged(() =>  InhDateSupPay);
				}
			}
		}
		public string InhDebtorCode
		{
			get
			{
				return (Entity != null) ? Entity.InhDebtorCode : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDebtorCode, value) ){
						Entity.InhDebtorCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDebtorCode);
				}
			}
		}
		/// <summary>
		/// Decimal equality ignores scale. Replacing a stored 10.5 with 10.50 counts as equal, so
		/// the entity keeps 10.5 and only the notification is raised.
		/// </summary>
		public decimal? InhDiscountAmount
		{
			get
			{
				return (Entity != null) ? Entity.InhDiscountAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDiscountAmount, value) ){
						Entity.InhDiscountAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDiscountAmount);
				}
			}
		}
		public string InhDloyVoucher
		{
			get
			{
				return (Entity != null) ? Entity.InhDloyVoucher : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDloyVoucher, value) ){
						Entity.InhDloyVoucher = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDloyVoucher);
				}
			}
		}
		public string InhDocCode
		{
			get
			{
				return (Entity != null) ? Entity.InhDocCode : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhDocCode, value) ){
						Entity.InhDocCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhDocCode);
				}
			}
		}
		public int? InhExported
		{
			get
			{
				return (Entity != null) ? Entity.InhExported : default(int?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhExported, value) ){
						Entity.InhExported = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhExported);
				}
			}
		}
		public string InhId
		{
			get
			{
				return (Entity != null) ? Entity.InhId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhId, value) ){
						Entity.InhId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhId);
				}
			}
		}
		public string InhIndid
		{
			get
			{
				return (Entity != null) ? Entity.InhIndid : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhIndid, value) ){
						Entity.InhIndid = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhIndid);
				}
			}
		}
		/// <summary>
		/// This is a three-state flag. Null, true and false are all distinct, so moving from null
		/// to false is a change and calls AddConditionalIsDirty.
		/// </summary>
		public bool? InhIsProformaInv
		{
			get
			{
				return (Entity != null) ? Entity.InhIsProformaInv : default(bool?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhIsProformaInv, value) ){
						Entity.InhIsProformaInv = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhIsProformaInv);
				}
			}
		}
		public string InhJournalType
		{
			get
			{
				return (Entity != null) ? Entity.InhJournalType : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhJournalType, value) ){
						Entity.InhJournalType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhJournalType);
				}
			}
		}
		public string InhKidnumber
		{
			get
			{
				return (Entity != null) ? Entity.InhKidnumber : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhKidnumber, value) ){
						Entity.InhKidnumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhKidnumber);
				}
			}
		}
		public decimal? InhOrdBal
		{
			get
			{
				return (Entity != null) ? Entity.InhOrdBal : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhOrdBal, value) ){
						Entity.InhOrdBal = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhOrdBal);
				}
			}
		}
		public string InhOrder
		{
			get
			{
				return (Entity != null) ? Entity.InhOrder : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhOrder, value) ){
						Entity.InhOrder = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhOrder);
				}
			}
		}
		public string InhOrderNo
		{
			get
			{
				return (Entity != null) ? Entity.InhOrderNo : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhOrderNo, value) ){
						Entity.InhOrderNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhOrderNo);
				}
			}
		}
		public string InhOrigin
		{
			get
			{
				return (Entity != null) ? Entity.InhOrigin : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhOrigin, value) ){
						Entity.InhOrigin = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhOrigin);
				}
			}
		}
		/// <summary>
		/// The value is stored exactly as given. This setter does not derive it from the totals,
		/// the discount or the balances.
		/// </summary>
		public decimal? InhOutstandingAmt
		{
			get
			{
				return (Entity != null) ? Entity.InhOutstandingAmt : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhOutstandingAmt, value) ){
						Entity.InhOutstandingAmt = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhOutstandingAmt);
				}
			}
		}
		public decimal? InhOutstandingBase
		{
			get
			{
				return (Entity != null) ? Entity.InhOutstandingBase : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhOutstandingBase, value) ){
						Entity.InhOutstandingBase = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhOutstandingBase);
				}
			}
		}
		public string InhPayAccnt
		{
			get
			{
				return (Entity != null) ? Entity.InhPayAccnt : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhPayAccnt, value) ){
						Entity.InhPayAccnt = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhPayAccnt);
				}
			}
		}
		public string InhPayMethod
		{
			get
			{
				return (Entity != null) ? Entity.InhPayMethod : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhPayMethod, value) ){
						Entity.InhPayMethod = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhPayMethod);
				}
			}
		}
		public string InhPayNoteNum
		{
			get
			{
				return (Entity != null) ? Entity.InhPayNoteNum : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhPayNoteNum, value) ){
						Entity.InhPayNoteNum = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhPayNoteNum);
				}
			}
		}
		/// <summary>
		/// This int is separate from the string InhPayrunno. Setting one leaves the other
		/// untouched.
		/// </summary>
		public int? InhPayRun
		{
			get
			{
				return (Entity != null) ? Entity.InhPayRun : default(int?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhPayRun, value) ){
						Entity.InhPayRun = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhPayRun);
				}
			}
		}
		public string InhPayrunno
		{
			get
			{
				return (Entity != null) ? Entity.InhPayrunno : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhPayrunno, value) ){
						Entity.InhPayrunno = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhPayrunno);
				}
			}
		}
		public string InhPayType
		{
			get
			{
				return (Entity != null) ? Entity.InhPayType : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhPayType, value) ){
						Entity.InhPayType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhPayType);
				}
			}
		}
		public decimal? InhPobalance
		{
			get
			{
				return (Entity != null) ? Entity.InhPobalance : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhPobalance, value) ){
						Entity.InhPobalance = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhPobalance);
				}
			}
		}
		public string InhProjectId
		{
			get
			{
				return (Entity != null) ? Entity.InhProjectId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhProjectId, value) ){
						Entity.InhProjectId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhProjectId);
				}
			}
		}
		public string InhRechargeClient
		{
			get
			{
				return (Entity != null) ? Entity.InhRechargeClient : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhRechargeClient, value) ){
						Entity.InhRechargeClient = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhRechargeClient);
				}
			}
		}
		public string InhRechargeCoy
		{
			get
			{
				return (Entity != null) ? Entity.InhRechargeCoy : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhRechargeCoy, value) ){
						Entity.InhRechargeCoy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhRechargeCoy);
				}
			}
		}
		/// <summary>
		/// This is a nullable byte, so a stored value lies between 0 and 255. Without an entity the
		/// getter returns null, which looks the same as an unset field.
		/// </summary>
		public byte? InhRechargeRead
		{
			get
			{
				return (Entity != null) ? Entity.InhRechargeRead : default(byte?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhRechargeRead, value) ){
						Entity.InhRechargeRead = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhRechargeRead);
				}
			}
		}
		public string InhRechargeType
		{
			get
			{
				return (Entity != null) ? Entity.InhRechargeType : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhRechargeType, value) ){
						Entity.InhRechargeType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhRechargeType);
				}
			}
		}
		public string InhReference1
		{
			get
			{
				return (Entity != null) ? Entity.InhReference1 : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhReference1, value) ){
						Entity.InhReference1 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhReference1);
				}
			}
		}
		public string InhReference2
		{
			get
			{
				return (Entity != null) ? Entity.InhReference2 : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhReference2, value) ){
						Entity.InhReference2 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhReference2);
				}
			}
		}
		public string InhReference3
		{
			get
			{
				return (Entity != null) ? Entity.InhReference3 : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhReference3, value) ){
						Entity.InhReference3 = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhReference3);
				}
			}
		}
		public string InhSalesOrderNo
		{
			get
			{
				return (Entity != null) ? Entity.InhSalesOrderNo : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhSalesOrderNo, value) ){
						Entity.InhSalesOrderNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhSalesOrderNo);
				}
			}
		}
		public string InhSourceType
		{
			get
			{
				return (Entity != null) ? Entity.InhSourceType : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhSourceType, value) ){
						Entity.InhSourceType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhSourceType);
				}
			}
		}
		public bool? InhStartedAsCommitment
		{
			get
			{
				return (Entity != null) ? Entity.InhStartedAsCommitment : default(bool?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhStartedAsCommitment, value) ){
						Entity.InhStartedAsCommitment = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhStartedAsCommitment);
				}
			}
		}
		/// <summary>
		/// InhStatus is not nullable. Without an entity the getter returns 0, which cannot be told
		/// apart from a stored status of 0.
		/// </summary>
		public short InhStatus
		{
			get
			{
				return (Entity != null) ? Entity.InhStatus : default(short);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhStatus, value) ){
						Entity.InhStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhStatus);
				}
			}
		}
		public string InhSubType
		{
			get
			{
				return (Entity != null) ? Entity.InhSubType : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhSubType, value) ){
						Entity.InhSubType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhSubType);
				}
			}
		}
		public string InhSupInv
		{
			get
			{
				return (Entity != null) ? Entity.InhSupInv : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhSupInv, value) ){
						Entity.InhSupInv = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhSupInv);
				}
			}
		}
		public string InhText
		{
			get
			{
				return (Entity != null) ? Entity.InhText : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhText, value) ){
						Entity.InhText = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhText);
				}
			}
		}
		public decimal? InhTotalBase
		{
			get
			{
				return (Entity != null) ? Entity.InhTotalBase : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTotalBase, value) ){
						Entity.InhTotalBase = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTotalBase);
				}
			}
		}
		/// <summary>
		/// This is the only hooked amount. OnInhTotalCurrChanging may adjust the incoming figure,
		/// and the scale-blind decimal comparison then applies to the adjusted value: 100 rewritten
		/// to 100.00 is still no change when 100 is stored. This setter writes none of the other
		/// totals itself; any link between them depends on OnInhTotalCurrChanged.
		/// </summary>
		public decimal? InhTotalCurr
		{
			get
			{
				return (Entity != null) ? Entity.InhTotalCurr : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					OnInhTotalCurrChanging(ref value);
					if( !Object.Equals(Entity.InhTotalCurr, value) ){
						Entity.InhTotalCurr = value;
						AddConditionalIsDirty();
						OnInhTotalCurrChanged();
                   }
					RaisePropertyChanged(() =>  InhTotalCurr);
				}
			}
		}
		public decimal? InhTotalEuro
		{
			get
			{
				return (Entity != null) ? Entity.InhTotalEuro : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTotalEuro, value) ){
						Entity.InhTotalEuro = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTotalEuro);
				}
			}
		}
		public decimal? InhTotalGrpCurr
		{
			get
			{
				return (Entity != null) ? Entity.InhTotalGrpCurr : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTotalGrpCurr, value) ){
						Entity.InhTotalGrpCurr = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTotalGrpCurr);
				}
			}
		}
		public decimal? InhTotalLocal
		{
			get
			{
				return (Entity != null) ? Entity.InhTotalLocal : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTotalLocal, value) ){
						Entity.InhTotalLocal = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTotalLocal);
				}
			}
		}
		public decimal? InhTotalUsd
		{
			get
			{
				return (Entity != null) ? Entity.InhTotalUsd : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTotalUsd, value) ){
						Entity.InhTotalUsd = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTotalUsd);
				}
			}
		}
		public string InhTravelCode
		{
			get
			{
				return (Entity != null) ? Entity.InhTravelCode : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTravelCode, value) ){
						Entity.InhTravelCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTravelCode);
				}
			}
		}
		public DateTime? InhTravelDate
		{
			get
			{
				return (Entity != null) ? Entity.InhTravelDate : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTravelDate, value) ){
						Entity.InhTravelDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTravelDate);
				}
			}
		}
		public string InhTravelRef
		{
			get
			{
				return (Entity != null) ? Entity.InhTravelRef : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTravelRef, value) ){
						Entity.InhTravelRef = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTravelRef);
				}
			}
		}
		public string InhTravelVouch
		{
			get
			{
				return (Entity != null) ? Entity.InhTravelVouch : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhTravelVouch, value) ){
						Entity.InhTravelVouch = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhTravelVouch);
				}
			}
		}
		public string InhUpdatedBy
		{
			get
			{
				return (Entity != null) ? Entity.InhUpdatedBy : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhUpdatedBy, value) ){
						Entity.InhUpdatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhUpdatedBy);
				}
			}
		}
		/// <summary>
		/// InhUpdatedOn is not nullable, so without an entity the getter returns DateTime.MinValue.
		/// The ticks-only comparison applies here as it does for the nullable dates.
		/// </summary>
		public DateTime InhUpdatedOn
		{
			get
			{
				return (Entity != null) ? Entity.InhUpdatedOn : default(DateTime);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhUpdatedOn, value) ){
						Entity.InhUpdatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhUpdatedOn);
				}
			}
		}
		public string InhVessel
		{
			get
			{
				return (Entity != null) ? Entity.InhVessel : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhVessel, value) ){
						Entity.InhVessel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhVessel);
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
					if( !Object.Equals(Entity.InhVoucher, value) ){
						Entity.InhVoucher = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhVoucher);
				}
			}
		}
		public string InhVoycode
		{
			get
			{
				return (Entity != null) ? Entity.InhVoycode : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.InhVoycode, value) ){
						Entity.InhVoycode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  InhVoycode);
				}
			}
		}
		public bool? IsPartPayment
		{
			get
			{
				return (Entity != null) ? Entity.IsPartPayment : default(bool?);
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.IsPartPayment, value) ){
						Entity.IsPartPayment = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  IsPartPayment);
				}
			}
		}
		public string MorId
		{
			get
			{
				return (Entity != null) ? Entity.MorId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.MorId, value) ){
						Entity.MorId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  MorId);
				}
			}
		}
		public string PrtId
		{
			get
			{
				return (Entity != null) ? Entity.PrtId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.PrtId, value) ){
						Entity.PrtId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  PrtId);
				}
			}
		}
		public string PtaId
		{
			get
			{
				return (Entity != null) ? Entity.PtaId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.PtaId, value) ){
						Entity.PtaId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  PtaId);
				}
			}
		}
		public string VoyId
		{
			get
			{
				return (Entity != null) ? Entity.VoyId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.VoyId, value) ){
						Entity.VoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  VoyId);
				}
			}
		}
		public string VoyageNumber
		{
			get
			{
				return (Entity != null) ? Entity.VoyageNumber : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.VoyageNumber, value) ){
						Entity.VoyageNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  VoyageNumber);
				}
			}
		}
		public string PortName
		{
			get
			{
				return (Entity != null) ? Entity.PortName : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.PortName, value) ){
						Entity.PortName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  PortName);
				}
			}
		}
		public string CountryId
		{
			get
			{
				return (Entity != null) ? Entity.CountryId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.CountryId, value) ){
						Entity.CountryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  CountryId);
				}
			}
		}
		/// <summary>
		/// This is the last scalar field. The four properties that follow hold linked detail
		/// objects rather than keys.
		/// </summary>
		public string CloudInvDocId
		{
			get
			{
				return (Entity != null) ? Entity.CloudInvDocId : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.CloudInvDocId, value) ){
						Entity.CloudInvDocId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  CloudInvDocId);
				}
			}
		}
		/// <summary>
		/// Acccompany is the only object-typed property with hooks. OnAcccompanyChanging, below,
		/// lets OnCoyIdChanging see the company's CoyId before the comparison. The company objects
		/// are compared with the type's own Equals, which is reference identity unless the type
		/// overrides it. OnAcccompanyChanged runs only on a real change.
		/// </summary>
		public AccCompanyDetail Acccompany
		{
			get
			{
				return (Entity != null) ? Entity.Acccompany : null;
			}
			set
			{
				if (Entity != null)
				{
					OnAcccompanyChanging(ref value);
					if( !Object.Equals(Entity.Acccompany, value) ){
						Entity.Acccompany = value;
						AddConditionalIsDirty();
						OnAcccompanyChanged();
                   }
					RaisePropertyChanged(() =>  Acccompany);
				}
			}
		}
		/// <summary>
		/// Company is a different type from Acccompany and is set independently. Neither setter
		/// updates the other, CoyId or CmpId.
		/// </summary>
		public AccountCompanyDetail Company
		{
			get
			{
				return (Entity != null) ? Entity.Company : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Company, value) ){
						Entity.Company = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  Company);
				}
			}
		}
		public DepartmentEntityDetail Department
		{
			get
			{
				return (Entity != null) ? Entity.Department : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Department, value) ){
						Entity.Department = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  Department);
				}
			}
		}
		/// <summary>
		/// This setter does not synchronise Cmpcurr with CurId.
		/// </summary>
		public CmpCurrDetail Cmpcurr
		{
			get
			{
				return (Entity != null) ? Entity.Cmpcurr : null;
			}
			set
			{
				if (Entity != null)
				{
					if( !Object.Equals(Entity.Cmpcurr, value) ){
						Entity.Cmpcurr = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() =>  Cmpcurr);
				}
			}
		}
		/// <summary>
		/// Creates a fresh, empty InvoiceHeaderEntityDetail and flags it as new. OnCreated runs
		/// first and then OnInitialised. Only this constructor calls OnCreated. Both constructors
		/// pass validateOnPropertyChanged as true.
		/// </summary>
		public InvoiceHeaderEntityDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base( new InvoiceHeaderEntityDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Wraps an entity supplied by the caller as an existing record (isNew false) and skips
		/// OnCreated. Nothing here checks entity for null; if Entity is null, the properties return
		/// defaults and ignore writes.
		/// </summary>
		public InvoiceHeaderEntityDetailViewModel(InvoiceHeaderEntityDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		/// <summary>
		/// Cuts the value to whole seconds and sets Kind to Unspecified without converting the
		/// clock reading. For example, 14:30:15.750 with Kind Utc becomes 14:30:15.000 with Kind
		/// Unspecified. This is reached only after the setter has stored a real change. A null date
		/// skips the rebuild but still calls the After hook.
		/// </summary>
		private void OnInhDateSupInvChanged()
		{
			if(Entity != null && Entity.InhDateSupInv.HasValue)
			{
				// Only Year through Second are copied, so milliseconds and finer ticks are
				// dropped.
				Entity.InhDateSupInv = new DateTime(Entity.InhDateSupInv.Value.Year,Entity.InhDateSupInv.Value.Month,Entity.InhDateSupInv.Value.Day,Entity.InhDateSupInv.Value.Hour,Entity.InhDateSupInv.Value.Minute,Entity.InhDateSupInv.Value.Second,DateTimeKind.Unspecified);
			}
			// This is called after the cut, so an override reads the normalised value.
			AfterInhDateSupInvChanged();
		}
		/// <summary>
		/// This follows OnInhDateSupInvChanged in reverse order: the After hook runs first and the
		/// cut second.
		/// </summary>
		private void OnInhDateSupPayChanged()
		{
			// An override here still sees sub-second ticks and the original Kind. Any value it
			// writes to Entity.InhDateSupPay is cut by the lines that follow.
			AfterInhDateSupPayChanged();
			if(Entity != null && Entity.InhDateSupPay.HasValue)
			{
				Entity.InhDateSupPay = new DateTime(Entity.InhDateSupPay.Value.Year,Entity.InhDateSupPay.Value.Month,Entity.InhDateSupPay.Value.Day,Entity.InhDateSupPay.Value.Hour,Entity.InhDateSupPay.Value.Minute,Entity.InhDateSupPay.Value.Second,DateTimeKind.Unspecified);
			}
		}
		/// <summary>
		/// Runs before the Acccompany value is compared and stored. A null company returns at once
		/// and skips the CoyId hook. Otherwise the new company's CoyId is handed to
		/// OnCoyIdChanging through a local copy.
		/// </summary>
		private void OnAcccompanyChanging(ref AccCompanyDetail value)
		{
			if(value == null)	return;
			string _value = value.CoyId;
			// OnCoyIdChanging can only change the local copy, and that copy is then discarded.
			// Neither the company's CoyId nor the company being assigned is altered.
			this.OnCoyIdChanging(ref _value);
		}
		/// <summary>
		/// Another part of this partial class may implement these hooks; a partial method with no
		/// implementing declaration does nothing when called. The Changing forms take the value by
		/// reference, so an implementation can replace it before the equality check.
		/// </summary>
		partial void OnCmpIdChanging(ref string value);
		partial void OnCmpIdChanged();
		partial void OnCoyIdChanging(ref string value);
		partial void OnCoyIdChanged();
		partial void OnCurIdChanging(ref string value);
		partial void OnCurIdChanged();
		/// <summary>
		/// For the two supplier dates only the Changing hooks are partial. Their Changed steps are
		/// the private methods above.
		/// </summary>
		partial void OnInhDateSupInvChanging(ref DateTime? value);
		partial void OnInhDateSupPayChanging(ref DateTime? value);
		partial void OnInhTotalCurrChanging(ref decimal? value);
		partial void OnInhTotalCurrChanged();
		/// <summary>
		/// This runs after a real Acccompany change only. There is no partial Changing counterpart,
		/// because OnAcccompanyChanging is private.
		/// </summary>
		partial void OnAcccompanyChanged();

		/// <summary>
		/// Empty extension point for subclasses. OnInhDateSupInvChanged calls it after the cut, on
		/// every real change to InhDateSupInv.
		/// </summary>
		protected virtual void AfterInhDateSupInvChanged()
		{
		}

		/// <summary>
		/// Empty extension point for subclasses. It is called before the cut, so an override sees
		/// InhDateSupPay as assigned (see OnInhDateSupPayChanged).
		/// </summary>
		protected virtual void AfterInhDateSupPayChanged()
		{
		}
	}
}
