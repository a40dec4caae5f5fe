/*
 * Wraps an AccCompanyResponse entity so that its three string fields can be bound and edited.
 * Every property reads and writes straight through to the wrapped entity and keeps no copy of its
 * own. A setter changes the entity and calls AddConditionalIsDirty only when the new value
 * differs, then raises the change notice. Constructors that take an entity pass isNew false, those
 * that take only a context build a fresh entity with isNew true, and isStartMarkingDirty is true
 * unless it is given.
 */
#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccCompanyHierarchy
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Resource;
	using EvraTo.Framework.Common;
	
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.Module;
	
	
	public class AccCompanyResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.AccCompanyResponse>
	{
		public System.String ACH_ID
		{
			// With no entity wrapped, the getter yields null rather than throwing.
			get { return base.Entity != null ? base.Entity.ACH_ID : default(System.String); }
			set
			{ 
				// If no entity is wrapped, the assignment is dropped and no change notice is
				// raised.
				if (base.Entity != null)
				{
					// object.Equals treats two nulls as equal, so setting null on a field that is
					// already null leaves the dirty state untouched.
					if (!object.Equals(base.Entity.ACH_ID, value)) 
					{
						base.Entity.ACH_ID = value; 
						AddConditionalIsDirty();
					}
					// The notice is raised even when the value was unchanged, as long as an entity
					// exists. CoyId and WelnerenVesselName follow the same pattern.
					RaisePropertyChanged(() => ACH_ID); 
				}
			}
		} 
		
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
		
		public System.String WelnerenVesselName
		{
			get { return base.Entity != null ? base.Entity.WelnerenVesselName : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.WelnerenVesselName, value)) 
					{
						base.Entity.WelnerenVesselName = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => WelnerenVesselName); 
				}
			}
		} 
		
		   		  
		#region Constructors
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		public AccCompanyResponseViewModel(EvraTo.Framework.Common.Model.Finance.AccCompanyResponse entity, INavigationContext context) :
			this(entity, context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public AccCompanyResponseViewModel(EvraTo.Framework.Common.Model.Finance.AccCompanyResponse entity, INavigationContext context, bool
			isStartMarkingDirty) : base(entity: entity, context: context, isNew: false,
			isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		public AccCompanyResponseViewModel(INavigationContext context): 
			this(context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public AccCompanyResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
			entity: new EvraTo.Framework.Common.Model.Finance.AccCompanyResponse(), context: context,
			isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true
		)
		{
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		public AccCompanyResponseViewModel()
		{
		}
		#endregion

				
    }
}
