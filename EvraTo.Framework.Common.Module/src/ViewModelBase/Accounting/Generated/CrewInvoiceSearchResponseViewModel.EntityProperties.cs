/*
 * Makes one crew invoice search row bindable. Its string fields (vessel, voucher, supplier, status
 * name, currency and document ids) and its integer status id pass straight to the wrapped
 * CrewInvoiceSearchResponse. A getter tests base.Entity with a conditional expression. A setter
 * compares with object.Equals, stores the value and calls AddConditionalIsDirty on a difference,
 * then raises PropertyChanged. The constructors either wrap a given row with isNew false or build
 * an empty row with isNew true. All of them pass validateOnPropertyChanged true, and
 * isStartMarkingDirty defaults to true. Warning 1591, for public members without XML comments, is
 * switched off for the rest of the file.
 */
#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Resource;
	using EvraTo.Framework.Common;
	
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.Module;
	
	using EvraTo.DataServices.Shared.Enumerations.Accounts;
	
	/// <summary>
	/// Wraps one crew invoice search row. Each property reads and writes straight through to
	/// Entity, so the wrapper keeps no copy of its own. While Entity is null, getters return the
	/// type default and setters do nothing.
	/// </summary>
	public partial class CrewInvoiceSearchResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.CrewInvoiceSearchResponse>
	{
		public System.String AccountingCompanyId
		{
			get { return base.Entity != null ? base.Entity.AccountingCompanyId : default(System.String); }
			set
			{ 
				// With no Entity the value is dropped and no change notification is raised, so
				// bound controls keep showing the old value.
				if (base.Entity != null)
				{
					// The entity is written and marked dirty only when the value actually differs.
					// A PropertyChanged notification is raised either way.
					if (!object.Equals(base.Entity.AccountingCompanyId, value)) 
					{
						base.Entity.AccountingCompanyId = value; 
						AddConditionalIsDirty();
					}
					// The lambda refers to the property itself, so a misspelt name does not
					// compile, where a string name would raise a notification under the wrong
					// name.
					RaisePropertyChanged(() => AccountingCompanyId); 
				}
			}
		} 
		
		public System.String VesselName
		{
			get { return base.Entity != null ? base.Entity.VesselName : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.VesselName, value)) 
					{
						base.Entity.VesselName = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName); 
				}
			}
		} 
		
		public System.String VoucherNumber
		{
			get { return base.Entity != null ? base.Entity.VoucherNumber : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					// The string comparison is ordinal and case-sensitive, so "v1" written over
					// "V1" counts as a change and marks the row dirty.
					if (!object.Equals(base.Entity.VoucherNumber, value)) 
					{
						base.Entity.VoucherNumber = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VoucherNumber); 
				}
			}
		} 
		
		public System.String SupplierReference
		{
			get { return base.Entity != null ? base.Entity.SupplierReference : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.SupplierReference, value)) 
					{
						base.Entity.SupplierReference = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplierReference); 
				}
			}
		} 
		
		public System.String SupplierName
		{
			get { return base.Entity != null ? base.Entity.SupplierName : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.SupplierName, value)) 
					{
						base.Entity.SupplierName = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplierName); 
				}
			}
		} 
		
		public System.String SupplierId
		{
			get { return base.Entity != null ? base.Entity.SupplierId : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.SupplierId, value)) 
					{
						// SupplierId, SupplierName and SupplierReference are stored independently.
						// Nothing here keeps them consistent with one another.
						base.Entity.SupplierId = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplierId); 
				}
			}
		} 
		
		public System.String InvoiceStatusCodeName
		{
			get { return base.Entity != null ? base.Entity.InvoiceStatusCodeName : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.InvoiceStatusCodeName, value)) 
					{
						// The name and InvoiceStatusCodeId are separate fields, so setting one
						// does not update the other.
						base.Entity.InvoiceStatusCodeName = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceStatusCodeName); 
				}
			}
		} 
		
		/// <summary>
		/// With no Entity this reads 0, which cannot be told apart from a real status id of 0.
		/// </summary>
		public System.Int32 InvoiceStatusCodeId
		{
			get { return base.Entity != null ? base.Entity.InvoiceStatusCodeId : default(System.Int32); }
			set
			{ 
				if (base.Entity != null)
				{
					// Boxed Int32 values compare by value. Writing 5 over 5 is no change, while
					// writing 0 over 5 stores 0 and calls AddConditionalIsDirty.
					if (!object.Equals(base.Entity.InvoiceStatusCodeId, value)) 
					{
						base.Entity.InvoiceStatusCodeId = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceStatusCodeId); 
				}
			}
		} 
		
		public System.String Currency
		{
			get { return base.Entity != null ? base.Entity.Currency : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.Currency, value)) 
					{
						// The currency code is stored as given. This class neither validates it
						// nor applies it to any figure.
						base.Entity.Currency = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Currency); 
				}
			}
		} 
		
		public System.String InvoiceDocumentId
		{
			get { return base.Entity != null ? base.Entity.InvoiceDocumentId : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.InvoiceDocumentId, value)) 
					{
						base.Entity.InvoiceDocumentId = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceDocumentId); 
				}
			}
		} 
		
		public System.String AstId
		{
			get { return base.Entity != null ? base.Entity.AstId : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.AstId, value)) 
					{
						base.Entity.AstId = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AstId); 
				}
			}
		} 
		
		public System.String InvoiceHeaderId
		{
			get { return base.Entity != null ? base.Entity.InvoiceHeaderId : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.InvoiceHeaderId, value)) 
					{
						// Example: with "H1" stored, writing "H1" only raises the notification,
						// while writing null stores null and marks the row dirty.
						base.Entity.InvoiceHeaderId = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceHeaderId); 
				}
			}
		} 
		
		   		  
		#region Constructors
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		public CrewInvoiceSearchResponseViewModel(EvraTo.Framework.Common.Model.Finance.CrewInvoiceSearchResponse entity, INavigationContext context) :
			this(entity, context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public CrewInvoiceSearchResponseViewModel(EvraTo.Framework.Common.Model.Finance.CrewInvoiceSearchResponse entity, INavigationContext context, bool
			isStartMarkingDirty) : base(entity: entity, context: context, isNew: false,
			isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		public CrewInvoiceSearchResponseViewModel(INavigationContext context): 
			this(context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public CrewInvoiceSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
			entity: new EvraTo.Framework.Common.Model.Finance.CrewInvoiceSearchResponse(), context: context,
			isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true
		)
		{
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		public CrewInvoiceSearchResponseViewModel()
		{
		}
		#endregion

				
    }
}
