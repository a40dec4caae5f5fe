/*
 * Wraps a sales invoice save request for data binding, exposing four of its values as properties
 * that read and write straight through to the wrapped entity. Every setter follows one pattern: do
 * nothing without an entity, write and flag dirty only on a real change, then raise a change
 * notification.
 */
using EvraTo.Contracts.Custom.Accounts;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using Unity;
using EvraTo.Contracts.DtoClasses;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SalesInvoiceSaveRequestViewModel: EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.SalesInvoiceSaveRequest>
	{
		
		public EvraTo.Contracts.DtoClasses.InvoiceHeaderTemporaryMain InvoiceTemporaryHeader
		{
			// Returns null rather than throwing while no entity is attached.
			get { return Entity != null ? Entity.InvoiceTemporaryHeader : null; }
			set
			{
				// Without an entity the assignment is dropped and no notification is raised.
				if (Entity != null)
				{
					if (!object.Equals(Entity.InvoiceTemporaryHeader, value))
					{
						Entity.InvoiceTemporaryHeader = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value was unchanged, so bindings refresh while the
					// dirty flag stays untouched.
					RaisePropertyChanged(() => InvoiceTemporaryHeader);
				}
			}
		}
		


		public EvraTo.Contracts.Custom.Accounts.CreateScheduleRequest InvoiceScheduleDetail
		{
			get { return Entity != null ? Entity.InvoiceScheduleDetail : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InvoiceScheduleDetail, value))
					{
						Entity.InvoiceScheduleDetail = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceScheduleDetail);
				}
			}
		}
		


		public bool IsMultiPartInvoiceEdited
		{
			get { return Entity != null ? Entity.IsMultiPartInvoiceEdited : false; }
			set
			{
				if (Entity != null)
				{
					// object.Equals compares the boxed bools by value, so setting true over true
					// skips both the write and AddConditionalIsDirty but still notifies.
					if (!object.Equals(Entity.IsMultiPartInvoiceEdited, value))
					{
						Entity.IsMultiPartInvoiceEdited = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsMultiPartInvoiceEdited);
				}
			}
		}
		


		public string InvoiceIdDocumentCopy
		{
			get { return Entity != null ? Entity.InvoiceIdDocumentCopy : null; }
			set
			{
				if (Entity != null)
				{
					// String comparison here is by value and case-sensitive, so assigning an
					// identical string does not mark the wrapper dirty.
					if (!object.Equals(Entity.InvoiceIdDocumentCopy, value))
					{
						Entity.InvoiceIdDocumentCopy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceIdDocumentCopy);
				}
			}
		}
		
		#region Constructor

		public SalesInvoiceSaveRequestViewModel( EvraTo.Contracts.Custom.Accounts.SalesInvoiceSaveRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{

		}

		public SalesInvoiceSaveRequestViewModel( EvraTo.Contracts.Custom.Accounts.SalesInvoiceSaveRequest entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Builds a new empty request and passes isNew true. The overload below forwards to it with
		/// dirty marking enabled.
		/// </summary>
		public SalesInvoiceSaveRequestViewModel (EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty): base(new EvraTo.Contracts.Custom.Accounts.SalesInvoiceSaveRequest(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			
		}

		public SalesInvoiceSaveRequestViewModel (EvraTo.Framework.Common.Services.INavigationContext context): this(context, true)
		{
		}

		public SalesInvoiceSaveRequestViewModel()
		{
		}
		
		#endregion
	}
}
