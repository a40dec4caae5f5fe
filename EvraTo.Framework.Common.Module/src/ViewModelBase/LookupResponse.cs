/*
 * Wraps invoice lookup, payee, memo, order-detail and ledger-status records in view models that UI
 * bindings can read and edit. Each property reads and writes straight through to the wrapped
 * Entity, with no copy of the value kept in the view model. Every setter follows the same order:
 * do nothing if there is no entity, compare the old and new values, write and call
 * AddConditionalIsDirty only when they differ, then raise a change notification for that property.
 * Getters fall back to null, zero, false or a fixed enum member when Entity is null, so bindings
 * never dereference a missing entity. Dirty tracking and notification are delegated to
 * BaseEntityWrapper.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary> ViewModel to represent a single instance of a <see cref="InvoiceLookupResponse"/> object. </summary> 
	/// <seealso cref="BaseEntityWrapper{T}" />
	public class InvoiceLookupResponseViewModel : BaseEntityWrapper<InvoiceLookupResponse>
	{ 
		/// <summary>
		/// Wraps an entity the caller already holds, so edits made here land on that same object.
		/// The caller chooses isStartMarkingDirty, and it is passed to the base as its fourth
		/// argument; the other flags are fixed here.
		/// </summary>
		public InvoiceLookupResponseViewModel(InvoiceLookupResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Shorthand for the common case: chains to the constructor above with isStartMarkingDirty
		/// set to true.
		/// </summary>
		public InvoiceLookupResponseViewModel(InvoiceLookupResponse entity, Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>  Gets or sets the entity AccountingCompanyId. </summary> 
		public string AccountingCompanyId
		{
			// Returns null both when there is no entity and when the entity's own value is null;
			// callers cannot tell those two cases apart from this getter.
			get { return this.Entity?.AccountingCompanyId; }
			set 
			{
				// With no entity the assigned value is dropped silently. No dirty mark is made and
				// no notification is raised, so a bound field will show its old value again.
				if (this.Entity != null)
				{
                    // Object.Equals on strings compares contents ordinally and is case sensitive.
                    // For example "ab" over "AB" counts as a change. Null and empty also differ,
                    // so writing "" over null marks the view model dirty.
                    if (!Object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        // Runs only after a real change has been written, so assigning the same
                        // value again never adds a dirty mark. What the mark does depends on the
                        // base class and the flags given at construction.
                        this.AddConditionalIsDirty();
                    }
 
					// Sits outside the equality check, so the notification fires on every
					// assignment while an entity exists, even a no-op one. Bound views therefore
					// re-read the value after any set. The lambda names the property being
					// announced.
					this.RaisePropertyChanged(() => this.AccountingCompanyId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceNumber. </summary> 
		public string InvoiceNumber
		{
			get { return this.Entity?.InvoiceNumber; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceNumber); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity VoucherNumber. </summary> 
		public string VoucherNumber
		{
			// Same pass-through pattern as AccountingCompanyId: null when there is no entity, and
			// an unchanged value is neither rewritten nor marked dirty.
			get { return this.Entity?.VoucherNumber; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.VoucherNumber); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity SupplierName. </summary> 
		public string SupplierName
		{
			// Holds a supplier name next to the separate SupplierId below. Setting one never
			// updates the other.
			get { return this.Entity?.SupplierName; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.SupplierName); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity SupplierId. </summary> 
		public string SupplierId
		{
			get { return this.Entity?.SupplierId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.SupplierId, value))
                    {
                        this.Entity.SupplierId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.SupplierId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceAmount. </summary> 
		public decimal InvoiceAmount
		{
			// A value-type property cannot return null, so a missing entity reads as 0. That looks
			// the same as a genuine zero amount.
			get { return this.Entity != null ? this.Entity.InvoiceAmount : 0; }
			set 
			{
				if (this.Entity != null)
				{
                    // Both decimals are boxed and compared with decimal.Equals, which compares
                    // numeric value and ignores scale. For example, with 10.5m stored, assigning
                    // 10.50m counts as equal: nothing is written and nothing is marked dirty, so
                    // the entity keeps 10.5m.
                    if (!Object.Equals(this.Entity.InvoiceAmount, value))
                    {
                        this.Entity.InvoiceAmount = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceAmount); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceCurrency. </summary> 
		public string InvoiceCurrency
		{
			// Currency is a free string here; this setter applies no format or code check.
			get { return this.Entity?.InvoiceCurrency; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceCurrency, value))
                    {
                        this.Entity.InvoiceCurrency = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceCurrency); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceHeaderId. </summary> 
		public string InvoiceHeaderId
		{
			// String identifier passed through unchanged; null when no entity is wrapped.
			get { return this.Entity?.InvoiceHeaderId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceHeaderId, value))
                    {
                        this.Entity.InvoiceHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceHeaderId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceStatusCode. </summary> 
		public InvoiceStatus InvoiceStatusCode
		{
			// When no entity is wrapped, this reads as InvoiceStatus.Draft, so a missing entity
			// and a real draft status look the same to bindings.
			get { return this.Entity != null ? this.Entity.InvoiceStatusCode : InvoiceStatus.Draft; }
			set 
			{
				if (this.Entity != null)
				{
                    // Boxed enums compare equal only when both type and underlying value match, so
                    // re-assigning the current status leaves the dirty state untouched.
                    if (!Object.Equals(this.Entity.InvoiceStatusCode, value))
                    {
                        this.Entity.InvoiceStatusCode = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceStatusCode); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoicePaymentType. </summary> 
		public string InvoicePaymentType
		{
			get { return this.Entity?.InvoicePaymentType; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoicePaymentType, value))
                    {
                        this.Entity.InvoicePaymentType = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoicePaymentType); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoicePaymentMethod. </summary> 
		public string InvoicePaymentMethod
		{
			// Payment method and payment type are independent strings. Neither setter changes the
			// other.
			get { return this.Entity?.InvoicePaymentMethod; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoicePaymentMethod, value))
                    {
                        this.Entity.InvoicePaymentMethod = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoicePaymentMethod); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceStatusCodeId. </summary> 
		public string InvoiceStatusCodeId
		{
			// This string is stored apart from the InvoiceStatus enum property above. Setting one
			// does not update the other, so keeping them in step is up to the caller.
			get { return this.Entity?.InvoiceStatusCodeId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceStatusCodeId, value))
                    {
                        this.Entity.InvoiceStatusCodeId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceStatusCodeId); 
				}
			} 
		} 

    }
 

	/// <summary> ViewModel to represent a single instance of a <see cref="InvoicePayeeResponse"/> object. </summary> 
	/// <seealso cref="BaseEntityWrapper{T}" />
	public class InvoicePayeeResponseViewModel : BaseEntityWrapper<InvoicePayeeResponse>
	{ 
		/// <summary>  Gets or sets the entity PayeeId. </summary> 
		public string PayeeId
		{
			// This class declares no constructor of its own. The null checks on Entity keep every
			// accessor usable while no entity is attached.
			get { return this.Entity?.PayeeId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.PayeeId, value))
                    {
                        this.Entity.PayeeId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.PayeeId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity PayeeName. </summary> 
		public string PayeeName
		{
			// Plain string pass-through. A null entity gives null, and an equal value skips the
			// write and the dirty mark.
			get { return this.Entity?.PayeeName; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.PayeeName, value))
                    {
                        this.Entity.PayeeName = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.PayeeName); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceCurrency. </summary> 
		public string InvoiceCurrency
		{
			// Same currency pass-through as on the lookup response, but stored on the payee
			// entity.
			get { return this.Entity?.InvoiceCurrency; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceCurrency, value))
                    {
                        this.Entity.InvoiceCurrency = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceCurrency); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity PayeeType. </summary> 
		public CompanyTypePriorityEnum PayeeType
		{
			// When no entity is wrapped, this reads as CompanyTypePriorityEnum.Principal, which
			// cannot be told apart from a payee that really has that type.
			get { return this.Entity != null ? this.Entity.PayeeType : CompanyTypePriorityEnum.Principal; }
			set 
			{
				if (this.Entity != null)
				{
                    // The enum values are boxed and compared by type and value; only a different
                    // member triggers the write and the dirty mark.
                    if (!Object.Equals(this.Entity.PayeeType, value))
                    {
                        this.Entity.PayeeType = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.PayeeType); 
				}
			} 
		} 

    }
 

	/// <summary> ViewModel to represent a single instance of a <see cref="InvoiceLookupRequest"/> object. </summary> 
	/// <seealso cref="BaseEntityWrapper{T}" />
	public class InvoiceLookupRequestViewModel : BaseEntityWrapper<InvoiceLookupRequest>
	{ 
		/// <summary>
		/// Creates its own empty InvoiceLookupRequest, so criteria start from that type's defaults
		/// and Entity is set from construction on. isStartMarkingDirty is optional and defaults to
		/// true. The third base argument is true here, while the response wrappers pass false.
		/// </summary>
		public InvoiceLookupRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
			: base(new InvoiceLookupRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>  Gets or sets the entity AccountingCompanyId. </summary> 
		public string AccountingCompanyId
		{
			// Lookup criterion. Null leaves it as stored on the request; this view model does not
			// check what a null criterion means to the search.
			get { return this.Entity?.AccountingCompanyId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.AccountingCompanyId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceNumber. </summary> 
		public string InvoiceNumber
		{
			// Invoice number criterion, stored exactly as typed, with no trimming or case change.
			get { return this.Entity?.InvoiceNumber; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceNumber); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity VoucherNumber. </summary> 
		public string VoucherNumber
		{
			get { return this.Entity?.VoucherNumber; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.VoucherNumber); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity SupplierId. </summary> 
		public string SupplierId
		{
			// Supplier criterion, kept as a string identifier on the request.
			get { return this.Entity?.SupplierId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.SupplierId, value))
                    {
                        this.Entity.SupplierId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.SupplierId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity IsNegativeAmount. </summary> 
		public bool IsNegativeAmount
		{
			// With no entity this reads false, the same as an explicit false. Because the
			// constructor always supplies a request, that fallback matters only if the base
			// replaces Entity.
			get { return this.Entity != null ? this.Entity.IsNegativeAmount : false; }
			set 
			{
				if (this.Entity != null)
				{
                    // Boxed bools compare by value, so setting false on a request that already
                    // holds false neither writes nor marks dirty.
                    if (!Object.Equals(this.Entity.IsNegativeAmount, value))
                    {
                        this.Entity.IsNegativeAmount = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.IsNegativeAmount); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity IsSalesInvoice. </summary> 
		public bool IsSalesInvoice
		{
			// Flag stored on the request. It is independent of IsNegativeAmount; neither setter
			// reads the other.
			get { return this.Entity != null ? this.Entity.IsSalesInvoice : false; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.IsSalesInvoice, value))
                    {
                        this.Entity.IsSalesInvoice = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.IsSalesInvoice); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity PortNo. </summary> 
		public string PortNo
		{
			// String port criterion passed straight through to the request.
			get { return this.Entity?.PortNo; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.PortNo, value))
                    {
                        this.Entity.PortNo = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.PortNo); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity FromDate. </summary> 
		public DateTime? FromDate
		{
			// Returns null both when there is no entity and when no start date has been chosen.
			get { return this.Entity?.FromDate; }
			set 
			{
				if (this.Entity != null)
				{
                    // For nullable dates, Object.Equals treats two nulls as equal and otherwise
                    // compares DateTime values by ticks, ignoring Kind. For example, the same
                    // clock time marked Local over one marked Unspecified counts as unchanged, so
                    // the stored value and its Kind stay as before.
                    if (!Object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.FromDate); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity ToDate. </summary> 
		public DateTime? ToDate
		{
			// Each bound of the date range is stored on its own; this view model does not compare
			// FromDate with ToDate.
			get { return this.Entity?.ToDate; }
			set 
			{
				if (this.Entity != null)
				{
                    // The same nullable comparison as FromDate. Clearing an already null ToDate is
                    // a no-op apart from the notification.
                    if (!Object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.ToDate); 
				}
			} 
		} 

    }
 

	/// <summary> ViewModel to represent a single instance of a <see cref="InvoiceMemoResponse"/> object. </summary> 
	/// <seealso cref="BaseEntityWrapper{T}" />
	public class InvoiceMemoResponseViewModel : BaseEntityWrapper<InvoiceMemoResponse>
	{ 
		/// <summary>
		/// Unlike the lookup response wrapper, this constructor fixes the fourth base argument to
		/// true, so callers cannot choose the start-marking behaviour.
		/// </summary>
		public InvoiceMemoResponseViewModel(InvoiceMemoResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

		/// <summary>  Gets or sets the entity MemoId. </summary> 
		public string MemoId
		{
			// Identifier string passed through; null when no memo entity is attached.
			get { return this.Entity?.MemoId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.MemoId, value))
                    {
                        this.Entity.MemoId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.MemoId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity SentFrom. </summary> 
		public string SentFrom
		{
			// SentFrom and SentTo are plain strings; no format is checked here.
			get { return this.Entity?.SentFrom; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.SentFrom, value))
                    {
                        this.Entity.SentFrom = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.SentFrom); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity SentTo. </summary> 
		public string SentTo
		{
			// Recipient string, written only when it differs from the stored one under ordinal
			// comparison.
			get { return this.Entity?.SentTo; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.SentTo, value))
                    {
                        this.Entity.SentTo = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.SentTo); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity ReplyRequired. </summary> 
		public bool ReplyRequired
		{
			// With no entity this reads false, the same as a memo that needs no reply.
			get { return this.Entity != null ? this.Entity.ReplyRequired : false; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.ReplyRequired, value))
                    {
                        this.Entity.ReplyRequired = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.ReplyRequired); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity MemoType. </summary> 
		public string MemoType
		{
			// MemoType and MemoCategory below are separate strings; setting one leaves the other
			// alone.
			get { return this.Entity?.MemoType; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.MemoType, value))
                    {
                        this.Entity.MemoType = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.MemoType); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity Title. </summary> 
		public string Title
		{
			// Title string pass-through with the usual equal-value skip.
			get { return this.Entity?.Title; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.Title); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity MemoDate. </summary> 
		public DateTime MemoDate
		{
			// new DateTime() is DateTime.MinValue, so a missing entity shows that minimum date
			// rather than an empty value, because this property is not nullable.
			get { return this.Entity != null ? this.Entity.MemoDate : new DateTime(); }
			set 
			{
				if (this.Entity != null)
				{
                    // DateTime equality compares ticks only, so a new value that differs only in
                    // Kind is treated as unchanged and is not written.
                    if (!Object.Equals(this.Entity.MemoDate, value))
                    {
                        this.Entity.MemoDate = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.MemoDate); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity MemoMessage. </summary> 
		public string MemoMessage
		{
			// Message text is stored as given. Whitespace or case differences alone count as a
			// change and mark the memo dirty.
			get { return this.Entity?.MemoMessage; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.MemoMessage, value))
                    {
                        this.Entity.MemoMessage = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.MemoMessage); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity MemoCategory. </summary> 
		public string MemoCategory
		{
			get { return this.Entity?.MemoCategory; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.MemoCategory, value))
                    {
                        this.Entity.MemoCategory = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.MemoCategory); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity IsMemoCreatedInSales. </summary> 
		public bool IsMemoCreatedInSales
		{
			// With no entity this reads false, the same as a memo not created in sales.
			get { return this.Entity != null ? this.Entity.IsMemoCreatedInSales : false; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.IsMemoCreatedInSales, value))
                    {
                        this.Entity.IsMemoCreatedInSales = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.IsMemoCreatedInSales); 
				}
			} 
		} 

    }
 

	/// <summary> ViewModel to represent a single instance of a <see cref="InvoiceOrderDetails"/> object. </summary> 
	/// <seealso cref="BaseEntityWrapper{T}" />
	public class InvoiceOrderDetailsViewModel : BaseEntityWrapper<InvoiceOrderDetails>
	{ 
		/// <summary>
		/// Like the memo wrapper, this passes false, true, true to the base, so marking dirty from
		/// the start is always enabled for order details.
		/// </summary>
		public InvoiceOrderDetailsViewModel(InvoiceOrderDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

		/// <summary>  Gets or sets the entity AccountingCompanyId. </summary> 
		public string AccountingCompanyId
		{
			// Company identifier string; null when no order detail entity is wrapped.
			get { return this.Entity?.AccountingCompanyId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.AccountingCompanyId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity OrderNumber. </summary> 
		public string OrderNumber
		{
			// Order number string, compared ordinally before writing.
			get { return this.Entity?.OrderNumber; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.OrderNumber); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity OrderTitle. </summary> 
		public string OrderTitle
		{
			get { return this.Entity?.OrderTitle; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.OrderTitle, value))
                    {
                        this.Entity.OrderTitle = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.OrderTitle); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity SupplierName. </summary> 
		public string SupplierName
		{
			get { return this.Entity?.SupplierName; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.SupplierName); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity OrderCurrency. </summary> 
		public string OrderCurrency
		{
			// Order currency is stored apart from InvoiceCurrency below, so the two can differ on
			// the same record.
			get { return this.Entity?.OrderCurrency; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.OrderCurrency, value))
                    {
                        this.Entity.OrderCurrency = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.OrderCurrency); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity POAmount. </summary> 
		public decimal POAmount
		{
			// A missing entity reads as 0, which cannot be told apart from a zero purchase-order
			// amount.
			get { return this.Entity != null ? this.Entity.POAmount : 0; }
			set 
			{
				if (this.Entity != null)
				{
                    // decimal.Equals ignores scale, so 100m and 100.00m count as the same amount
                    // and the second assignment is skipped.
                    if (!Object.Equals(this.Entity.POAmount, value))
                    {
                        this.Entity.POAmount = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.POAmount); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity OrderFreightAmount. </summary> 
		public decimal OrderFreightAmount
		{
			// Freight amount, with the same 0 fallback and scale-insensitive comparison as
			// POAmount.
			get { return this.Entity != null ? this.Entity.OrderFreightAmount : 0; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.OrderFreightAmount, value))
                    {
                        this.Entity.OrderFreightAmount = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.OrderFreightAmount); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceNumber. </summary> 
		public string InvoiceNumber
		{
			get { return this.Entity?.InvoiceNumber; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceNumber); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceSupplier. </summary> 
		public string InvoiceSupplier
		{
			// Supplier string kept on the invoice side. It is separate from SupplierName, which
			// this setter does not touch.
			get { return this.Entity?.InvoiceSupplier; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceSupplier, value))
                    {
                        this.Entity.InvoiceSupplier = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceSupplier); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceCurrency. </summary> 
		public string InvoiceCurrency
		{
			get { return this.Entity?.InvoiceCurrency; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceCurrency, value))
                    {
                        this.Entity.InvoiceCurrency = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceCurrency); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceTotalCost. </summary> 
		public decimal InvoiceTotalCost
		{
			// Another non-nullable amount; a missing entity reads as 0.
			get { return this.Entity != null ? this.Entity.InvoiceTotalCost : 0; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceTotalCost, value))
                    {
                        this.Entity.InvoiceTotalCost = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceTotalCost); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceDocumentId. </summary> 
		public string InvoiceDocumentId
		{
			// InvoiceDocumentId and InvoiceDocEttId are separate strings; setting one leaves the
			// other unchanged.
			get { return this.Entity?.InvoiceDocumentId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceDocumentId, value))
                    {
                        this.Entity.InvoiceDocumentId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceDocumentId); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity Project. </summary> 
		public string Project
		{
			// Project string passed through with the equal-value skip.
			get { return this.Entity?.Project; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.Project, value))
                    {
                        this.Entity.Project = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.Project); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity OrderPackagingAmount. </summary> 
		public decimal OrderPackagingAmount
		{
			// Packaging amount, with the same 0 fallback and decimal comparison as the other
			// amounts.
			get { return this.Entity != null ? this.Entity.OrderPackagingAmount : 0; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.OrderPackagingAmount, value))
                    {
                        this.Entity.OrderPackagingAmount = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.OrderPackagingAmount); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity IsProformaInv. </summary> 
		public bool? IsProformaInv
		{
			// A nullable flag with three states. Null comes back both for a missing entity and for
			// a flag that was never set, while false is an explicit no.
			get { return this.Entity?.IsProformaInv; }
			set 
			{
				if (this.Entity != null)
				{
                    // Under Object.Equals a null and false differ. So assigning false over null,
                    // or null over false, counts as a change, writes the value and marks dirty.
                    if (!Object.Equals(this.Entity.IsProformaInv, value))
                    {
                        this.Entity.IsProformaInv = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.IsProformaInv); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity InvoiceDocEttId. </summary> 
		public string InvoiceDocEttId
		{
			// Identifier string stored as given; null when there is no entity.
			get { return this.Entity?.InvoiceDocEttId; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.InvoiceDocEttId, value))
                    {
                        this.Entity.InvoiceDocEttId = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.InvoiceDocEttId); 
				}
			} 
		} 

    }
 

	/// <summary> ViewModel to represent a single instance of a <see cref="InvoiceLedgerStatusCode"/> object. </summary> 
	/// <seealso cref="BaseEntityWrapper{T}" />
	public class InvoiceLedgerStatusCodeViewModel : BaseEntityWrapper<InvoiceLedgerStatusCode>
	{ 
		/// <summary>  Gets or sets the entity StatusCode. </summary> 
		public int? StatusCode
		{
			// Nullable so that a missing entity and an unset code both read as null instead of
			// being forced to 0.
			get { return this.Entity?.StatusCode; }
			set 
			{
				if (this.Entity != null)
				{
                    // Two nulls compare equal here; a number replacing null, or null replacing a
                    // number, is a change.
                    if (!Object.Equals(this.Entity.StatusCode, value))
                    {
                        this.Entity.StatusCode = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.StatusCode); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity StatusDescription. </summary> 
		public string StatusDescription
		{
			// Description text passed through, compared ordinally before writing.
			get { return this.Entity?.StatusDescription; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.StatusDescription); 
				}
			} 
		} 

		/// <summary>  Gets or sets the entity StatusCategory. </summary> 
		public string StatusCategory
		{
			// Category string stored independently of StatusCode; the two are not checked against
			// each other.
			get { return this.Entity?.StatusCategory; }
			set 
			{
				if (this.Entity != null)
				{
                    if (!Object.Equals(this.Entity.StatusCategory, value))
                    {
                        this.Entity.StatusCategory = value;
                        this.AddConditionalIsDirty();
                    }
 
					this.RaisePropertyChanged(() => this.StatusCategory); 
				}
			} 
		} 


        /// <summary>
        /// This constructor uses the base class's two-argument overload, so the flags the other
        /// wrappers pass explicitly are left to that overload here.
        /// </summary>
        public InvoiceLedgerStatusCodeViewModel(InvoiceLedgerStatusCode entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
