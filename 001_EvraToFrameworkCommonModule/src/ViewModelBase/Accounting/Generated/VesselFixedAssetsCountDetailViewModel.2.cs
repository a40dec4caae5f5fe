#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Resource;
	using EvraTo.Framework.Common.Module.ViewModel.Core;
	using EvraTo.Framework.Common;
	
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.Module;
	
	using EvraTo.Framework.Common.ViewModel.Dialog;
	
	/// <summary>
	/// Wraps one row of per-vessel fixed asset counts. It uses the same write-through pattern: a
	/// setter without an Entity is ignored, and only a real change marks the row dirty.
	/// </summary>
	public class VesselFixedAssetsCountDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.VesselFixedAssetsResponse>
	{
		public System.String CoyId
		{
			get { return base.Entity != null ? base.Entity.CoyId : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.CoyId, value)) 
					{
						base.Entity.CoyId = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId); 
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
		
		/// <summary>
		/// Null means no date was supplied. It is passed through unchanged and is not replaced with
		/// a default date.
		/// </summary>
		public System.Nullable<System.DateTime> LastDepreciationDate
		{
			get { return base.Entity != null ? base.Entity.LastDepreciationDate : default(System.Nullable<System.DateTime>); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.LastDepreciationDate, value)) 
					{
						base.Entity.LastDepreciationDate = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LastDepreciationDate); 
				}
			}
		} 
		
		/// <summary>
		/// The counts are nullable, so null (no figure) and 0 stay distinct. Setting one to the
		/// other is a change that marks the row dirty.
		/// </summary>
		public System.Nullable<System.Int32> UnrecordedAssetsInvoiceCount
		{
			get { return base.Entity != null ? base.Entity.UnrecordedAssetsInvoiceCount : default(System.Nullable<System.Int32>); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.UnrecordedAssetsInvoiceCount, value)) 
					{
						base.Entity.UnrecordedAssetsInvoiceCount = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UnrecordedAssetsInvoiceCount); 
				}
			}
		} 
		
		public System.Nullable<System.Int32> UnrecordedAssetsLedgerCount
		{
			get { return base.Entity != null ? base.Entity.UnrecordedAssetsLedgerCount : default(System.Nullable<System.Int32>); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.UnrecordedAssetsLedgerCount, value)) 
					{
						base.Entity.UnrecordedAssetsLedgerCount = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UnrecordedAssetsLedgerCount); 
				}
			}
		} 
		
		   		  
		#region Constructors
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		public VesselFixedAssetsCountDetailViewModel(EvraTo.Framework.Common.Model.Finance.VesselFixedAssetsResponse entity, INavigationContext context) :
			this(entity, context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public VesselFixedAssetsCountDetailViewModel(EvraTo.Framework.Common.Model.Finance.VesselFixedAssetsResponse entity, INavigationContext context, bool
			isStartMarkingDirty) : base(entity: entity, context: context, constructOnlyScalarQualifiers: false,
			isStartMarkingDirty: isStartMarkingDirty, isDirtyMarkingSupported: true)
		{
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		public VesselFixedAssetsCountDetailViewModel(INavigationContext context): 
			this(context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public VesselFixedAssetsCountDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
			entity: new EvraTo.Framework.Common.Model.Finance.VesselFixedAssetsResponse(), context: context,
			constructOnlyScalarQualifiers: true, isStartMarkingDirty: isStartMarkingDirty, isDirtyMarkingSupported: true
		)
		{
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		public VesselFixedAssetsCountDetailViewModel()
		{
		}
		#endregion

				
    }
}
