/*
 * Wraps a SaveAccCompanyHierarchyRequest entity for editing and mixes two kinds of property.
 * ACH_ID, ParentCoy and ChildCoy pass straight through to the wrapped entity and mark it dirty
 * only when their value really changes. VesselLookupControl, WelnerenVesselName and Enable are
 * held on the view model itself through Set and are not written to the entity here. Every
 * constructor except the parameterless one ends up calling OnInitialised after the base has taken
 * the entity. ChildCoy has a rule that it must not be blank.
 */
#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccCompanyHierarchy
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Resource;
	using EvraTo.Framework.Common.Module.ViewModel.Lookups;
	using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
	using EvraTo.Framework.Common;
	
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.Module;
	
	
	public partial class SaveAccCompanyHierarchyRequestViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.SaveAccCompanyHierarchyRequest>
	{
		public System.String ACH_ID
		{
			get { return base.Entity != null ? base.Entity.ACH_ID : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					// Because the comparison uses object.Equals, assigning the string the field
					// already holds neither changes the entity nor marks it dirty, though the
					// notice at the end still fires.
					if (!object.Equals(base.Entity.ACH_ID, value)) 
					{
						base.Entity.ACH_ID = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ACH_ID); 
				}
			}
		} 
		
		public System.String ParentCoy
		{
			get { return base.Entity != null ? base.Entity.ParentCoy : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.ParentCoy, value)) 
					{
						base.Entity.ParentCoy = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ParentCoy); 
				}
			}
		} 
		
		public System.String ChildCoy
		{
			get { return base.Entity != null ? base.Entity.ChildCoy : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.ChildCoy, value)) 
					{
						base.Entity.ChildCoy = value; 
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ChildCoy); 
				}
			}
		} 
		/// <summary>
		/// Unlike the properties above, this one and the next two are stored on the view model, so
		/// a missing entity does not block them.
		/// </summary>
		public EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel VesselLookupControl
		{
			get { return _vesselLookupControl; }
			set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
		}
		public string WelnerenVesselName
		{
			get { return _welnerenVesselName; }
			set { Set(() => WelnerenVesselName, ref _welnerenVesselName, value); }
		}
		public bool Enable
		{
			get { return _enable; }
			set { Set(() => Enable, ref _enable, value); }
		}
		
		   		  
		#region Constructors
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		public SaveAccCompanyHierarchyRequestViewModel(EvraTo.Framework.Common.Model.Finance.SaveAccCompanyHierarchyRequest entity, INavigationContext context) :
			this(entity, context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public SaveAccCompanyHierarchyRequestViewModel(EvraTo.Framework.Common.Model.Finance.SaveAccCompanyHierarchyRequest entity, INavigationContext context, bool
			isStartMarkingDirty) : base(entity: entity, context: context, isNew: false,
			isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			// Runs once the base constructor has stored the entity, so the entity-backed
			// properties already return real values at this point.
			OnInitialised();
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		public SaveAccCompanyHierarchyRequestViewModel(INavigationContext context): 
			this(context, isStartMarkingDirty: true)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context"></param>
		/// <param name="isStartMarkingDirty"></param>
		public SaveAccCompanyHierarchyRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
			entity: new EvraTo.Framework.Common.Model.Finance.SaveAccCompanyHierarchyRequest(), context: context,
			isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true
		)
		{
			OnInitialised();
		}	
		
		/// <summary>
		/// Constructor
		/// </summary>
		public SaveAccCompanyHierarchyRequestViewModel()
		{
		}

		#endregion
		#region Event Handlers
		#endregion Event Handlers
				#region Validations Methods


			private string ValidationMethod_ChildCoy()
			{
				// Whitespace counts as blank: a ChildCoy of three spaces returns the message, the
				// same as null does.
				if (string.IsNullOrWhiteSpace(ChildCoy))
				{
					return "Child coy id cannot be blank.";
				}

				// Null means the value passed; any non-blank text, even a single letter, is
				// accepted with no length or format check.
				return null;
			}
		#endregion Validations Methods

    }
}
