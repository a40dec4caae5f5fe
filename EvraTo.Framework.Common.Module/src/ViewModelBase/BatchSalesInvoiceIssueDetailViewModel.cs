using System;
using System.ComponentModel;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// ViewModel class which wraps a BatchSalesInvoiceIssueDetail instance.<br /><br />. 	
	/// ViewModel exposes all the necessary members which will allow the View to perform the following operations:<br />
	/// -Fetching properties and objects which the view can bind to<br />
	/// -Save/Delete the Entity<br />
	/// -Perform validation on individual properties<br />
	/// -Perform IDataErrorInfo validation on the ViewModel<br />
	/// -Attach event handlers for ViewModel property changes
	/// </summary>
	public class BatchSalesInvoiceIssueDetailViewModel : BaseEntityWrapper<BatchSalesInvoiceIssueDetail>
	{
		#region Class Member Declarations

		
		#endregion
				
		#region Custom Properties
		/// <summary>
		/// Represents the InvoiceId property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string InvoiceId
		{
			get
			{
				// The same null-on-no-record rule applies to every string field of this wrapper.
				return (Entity == null) ? null : Entity.InvoiceId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.InvoiceId, value))
					{
						Entity.InvoiceId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> InvoiceId);
				}
			}
		}
		
		/// <summary>
		/// Represents the InvoiceNumber property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string InvoiceNumber
		{
			get
			{
				return (Entity == null) ? null : Entity.InvoiceNumber;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.InvoiceNumber, value))
					{
						Entity.InvoiceNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> InvoiceNumber);
				}
			}
		}
		
		/// <summary>
		/// Represents the InvoiceDate property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public DateTime InvoiceDate
		{
			get
			{
				// DateTime cannot be null, so with nothing wrapped the getter falls back to
				// default(DateTime).
				return (Entity == null) ? default(DateTime) : Entity.InvoiceDate;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// DateTime equality compares ticks only; a value that differs only in
					// DateTimeKind is treated as unchanged and does not mark the record dirty.
					if(!object.Equals(Entity.InvoiceDate, value))
					{
						Entity.InvoiceDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> InvoiceDate);
				}
			}
		}
		
		/// <summary>
		/// Represents the IsAPInvoiceGenerated property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public bool IsAPInvoiceGenerated
		{
			get
			{
				// With nothing wrapped the flag reads false, the same as an unset flag on a
				// wrapped record.
				return (Entity == null) ? false : Entity.IsAPInvoiceGenerated;
			}
			set 
			{ 
				if (Entity != null)
				{
					// Both bools are boxed for object.Equals; setting true over true leaves the
					// dirty state as it was.
					if(!object.Equals(Entity.IsAPInvoiceGenerated, value))
					{
						Entity.IsAPInvoiceGenerated = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value did not change, so the view refreshes after every
					// set.
					RaisePropertyChanged(()=> IsAPInvoiceGenerated);
				}
			}
		}
		
		/// <summary>
		/// Represents the Customer property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string Customer
		{
			get
			{
				return (Entity == null) ? null : Entity.Customer;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.Customer, value))
					{
						Entity.Customer = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> Customer);
				}
			}
		}
		
		/// <summary>
		/// Represents the IsMailSent property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public bool IsMailSent
		{
			get
			{
				return (Entity == null) ? false : Entity.IsMailSent;
			}
			set 
			{ 
				if (Entity != null)
				{
					// Same rule for the mail flag: only a real change from false to true or back
					// marks the record dirty.
					if(!object.Equals(Entity.IsMailSent, value))
					{
						Entity.IsMailSent = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> IsMailSent);
				}
			}
		}
		
		/// <summary>
		/// Represents the InvoiceIssueStatusId property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string InvoiceIssueStatusId
		{
			get
			{
				return (Entity == null) ? null : Entity.InvoiceIssueStatusId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// The status id is a plain string here; any value is accepted and nothing is
					// looked up or validated.
					if(!object.Equals(Entity.InvoiceIssueStatusId, value))
					{
						Entity.InvoiceIssueStatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> InvoiceIssueStatusId);
				}
			}
		}
		
		/// <summary>
		/// Represents the Errors property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string Errors
		{
			get
			{
				return (Entity == null) ? null : Entity.Errors;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// Error text is compared as a whole string; an edit that leaves the text
					// identical is not a change.
					if(!object.Equals(Entity.Errors, value))
					{
						Entity.Errors = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> Errors);
				}
			}
		}
		
		/// <summary>
		/// Represents the SalesInvoiceDocumentId property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string SalesInvoiceDocumentId
		{
			get
			{
				return (Entity == null) ? null : Entity.SalesInvoiceDocumentId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.SalesInvoiceDocumentId, value))
					{
						Entity.SalesInvoiceDocumentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> SalesInvoiceDocumentId);
				}
			}
		}
		
		/// <summary>
		/// Represents the VoucherNo property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string VoucherNo
		{
			get
			{
				return (Entity == null) ? null : Entity.VoucherNo;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.VoucherNo, value))
					{
						Entity.VoucherNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> VoucherNo);
				}
			}
		}
		
		/// <summary>
		/// Represents the CustomerId property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string CustomerId
		{
			get
			{
				return (Entity == null) ? null : Entity.CustomerId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.CustomerId, value))
					{
						Entity.CustomerId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> CustomerId);
				}
			}
		}
		
		/// <summary>
		/// Represents the ErrorDescription property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string ErrorDescription
		{
			get
			{
				return (Entity == null) ? null : Entity.ErrorDescription;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.ErrorDescription, value))
					{
						Entity.ErrorDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> ErrorDescription);
				}
			}
		}
		
		/// <summary>
		/// Represents the StackTrace property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string StackTrace
		{
			get
			{
				return (Entity == null) ? null : Entity.StackTrace;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.StackTrace, value))
					{
						// A stack trace is stored like any other field and goes through the same
						// dirty check.
						Entity.StackTrace = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> StackTrace);
				}
			}
		}
		
		/// <summary>
		/// Represents the DocumentEttId property of the BatchSalesInvoiceIssueDetail object<br />		
		/// </summary>
		public string DocumentEttId
		{
			get
			{
				return (Entity == null) ? null : Entity.DocumentEttId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.DocumentEttId, value))
					{
						Entity.DocumentEttId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> DocumentEttId);
				}
			}
		}
		#endregion

		/// <summary>
		/// The overloads without the flag pass true for isStartMarkingDirty.
		/// </summary>
		public BatchSalesInvoiceIssueDetailViewModel(BatchSalesInvoiceIssueDetail entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public BatchSalesInvoiceIssueDetailViewModel(BatchSalesInvoiceIssueDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		public BatchSalesInvoiceIssueDetailViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a new BatchSalesInvoiceIssueDetail.
		/// </summary>
		public BatchSalesInvoiceIssueDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new BatchSalesInvoiceIssueDetail(), context, true, isStartMarkingDirty, true)
		{
		}

		// important for XAML designer
		public BatchSalesInvoiceIssueDetailViewModel()
		{
		}
	}
}
