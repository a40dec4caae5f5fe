/*
 * Wraps a VesselFixedAssetsResponse entity and exposes its CoyId and VesselName for binding. Both
 * properties read and write through to the entity. With no entity, reads return null and writes do
 * nothing. A write marks the entity dirty only when the value differs, but it raises the change
 * notice either way. Constructors that take an entity pass isNew false, those that take only a
 * context create a fresh entity with isNew true, and both default isStartMarkingDirty to true.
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
	
	
	public partial class VesselFixedAssetsCountDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.VesselFixedAssetsResponse>
	{
		public System.String CoyId
		{
			get { return base.Entity != null ? base.Entity.CoyId : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					// For example, setting CoyId to the value it already holds skips
					// AddConditionalIsDirty yet still raises the notice below.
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
						// AddConditionalIsDirty runs after the entity has been changed, so
						// whatever it checks already sees the new value.
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName); 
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
			isStartMarkingDirty) : base(entity: entity, context: context, isNew: false,
			isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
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
			isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true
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
