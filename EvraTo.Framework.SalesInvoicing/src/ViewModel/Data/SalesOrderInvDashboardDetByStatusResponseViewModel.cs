/*
 * Wraps a sales-order invoice dashboard response so that each field can be bound and edited. Every
 * getter returns the type's default when Entity is null. Every setter does nothing when Entity is
 * null. Otherwise it writes and marks dirty only when the value differs, and raises a property
 * change either way.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// ViewModel for the entity SalesOrderInvDashboardDetByStatusResponse
    /// </summary>
    public class SalesOrderInvDashboardDetByStatusResponseViewModel : BaseEntityWrapper<SalesOrderInvDashboardDetByStatusResponse>
    {		
		/// <summary>
		/// Same pattern as every property here. Setting a value equal to the current one raises
		/// PropertyChanged but does not mark the wrapper dirty.
		/// </summary>
		public string CoyId
		{
			get
			{
				return Entity == null ? default(string) : Entity.CoyId;
			}
			set
			{
				if (Entity != null)
				{
					// object.Equals compares by value, so for example assigning the same date
					// again leaves the dirty state as it is.
					if (!object.Equals(Entity.CoyId, value))
					{
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => CoyId);
				}
			}
		}
		public string Cur
		{
			get
			{
				return Entity == null ? default(string) : Entity.Cur;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Cur, value))
					{
						Entity.Cur = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => Cur);
				}
			}
		}
		public string InvId
		{
			get
			{
				return Entity == null ? default(string) : Entity.InvId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InvId, value))
					{
						Entity.InvId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => InvId);
				}
			}
		}
		public DateTime? InvoiceDate
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.InvoiceDate;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InvoiceDate, value))
					{
						Entity.InvoiceDate = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => InvoiceDate);
				}
			}
		}
		public string CompanyName
		{
			get
			{
				return Entity == null ? default(string) : Entity.CompanyName;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CompanyName, value))
					{
						Entity.CompanyName = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => CompanyName);
				}
			}
		}
		public string OrderNo
		{
			get
			{
				return Entity == null ? default(string) : Entity.OrderNo;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OrderNo, value))
					{
						Entity.OrderNo = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => OrderNo);
				}
			}
		}
		public decimal InvoiceTotal
		{
			get
			{
				// With no entity the total reads as zero rather than throwing.
				return Entity == null ? decimal.Zero : Entity.InvoiceTotal;
			}
			set
			{
				if (Entity != null)
				{
					// The decimal values are compared by value after boxing, so setting 12.50m
					// over 12.50m changes nothing. Setting 12.5m over 12.50m also counts as equal.
					if (!object.Equals(Entity.InvoiceTotal, value))
					{
						Entity.InvoiceTotal = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => InvoiceTotal);
				}
			}
		}
        public DateTime? IssueDate
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.IssueDate;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IssueDate, value))
					{
						Entity.IssueDate = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => IssueDate);
				}
			}
		}
		public string VoucherNo
		{
			get
			{
				return Entity == null ? default(string) : Entity.VoucherNo;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VoucherNo, value))
					{
						Entity.VoucherNo = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => VoucherNo);
				}
			}
		}
		public string ProjectCode
		{
			get
			{
				return Entity == null ? default(string) : Entity.ProjectCode;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ProjectCode, value))
					{
						Entity.ProjectCode = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => ProjectCode);
				}
			}
		}
		public DateTime? DueDate
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.DueDate;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DueDate, value))
					{
						Entity.DueDate = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(() => DueDate);
				}
			}
		}
				
		/// <summary>
		/// Wraps an existing entity and turns on start-dirty marking by default.
		/// </summary>
		public SalesOrderInvDashboardDetByStatusResponseViewModel(SalesOrderInvDashboardDetByStatusResponse entity, INavigationContext context) : this(entity, context, true) {}
        /// <summary>
        /// Entity-supplied overloads pass false as the third base argument, while the overloads
        /// that create a new entity pass true.
        /// </summary>
        public SalesOrderInvDashboardDetByStatusResponseViewModel(SalesOrderInvDashboardDetByStatusResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
        public SalesOrderInvDashboardDetByStatusResponseViewModel(INavigationContext context) : this(context, true) { }        
        /// <summary>
        /// Builds the wrapper around a freshly created, empty response entity.
        /// </summary>
        public SalesOrderInvDashboardDetByStatusResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SalesOrderInvDashboardDetByStatusResponse(), context, true, isStartMarkingDirty, true) { }
        public SalesOrderInvDashboardDetByStatusResponseViewModel() : base()
        {
        }
    }
}
