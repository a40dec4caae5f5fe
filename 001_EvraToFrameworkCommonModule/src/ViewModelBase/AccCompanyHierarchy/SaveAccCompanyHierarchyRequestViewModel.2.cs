#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccCompanyHierarchy
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Resource;
	using EvraTo.Framework.Common.Module.ViewModel.Core;
	using EvraTo.Framework.Common.Module.ViewModel.Lookups;
	using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
	using EvraTo.Framework.Common;
	
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.Module;
	
	using EvraTo.Framework.Common.ViewModel.Dialog;
	
	/// <summary>
	/// Edits one parent/child accounting company link. The child company is chosen through a vessel
	/// lookup, and saving requires it to be filled in.
	/// </summary>
	public class SaveAccCompanyHierarchyRequestViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.SaveAccCompanyHierarchyRequest>
	{
		public System.String ACH_ID
		{
			get { return base.Entity != null ? base.Entity.ACH_ID : default(System.String); }
			set
			{ 
				if (base.Entity != null)
				{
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
		/// Created once in OnInitialised. The parameterless constructor never creates it, so it
		/// stays null there.
		/// </summary>
		private EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel _vesselLookupControl;
		public EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel VesselLookupControl
		{
			get { return _vesselLookupControl; }
			set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
		}
		
		/// <summary>
		/// Held on the view model, not on Entity. It is display-only, is not saved with the
		/// request, and never marks the entity dirty.
		/// </summary>
		private string _welnerenVesselName;
		public string WelnerenVesselName
		{
			get { return _welnerenVesselName; }
			set { Set(() => WelnerenVesselName, ref _welnerenVesselName, value); }
		}
		
		/// <summary>
		/// A plain view-model flag. It is not part of the entity and not part of dirty tracking.
		/// </summary>
		private bool _enable;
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
			isStartMarkingDirty) : base(entity: entity, context: context, constructOnlyScalarQualifiers: false,
			isStartMarkingDirty: isStartMarkingDirty, isDirtyMarkingSupported: true)
		{
			// Both entity-backed constructors run this after the base constructor, so validation
			// and the lookup exist from the start.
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
			constructOnlyScalarQualifiers: true, isStartMarkingDirty: isStartMarkingDirty, isDirtyMarkingSupported: true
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

		private void OnInitialised()
		{
			// Registers the ChildCoy rule before the lookup is built, so a selection made through
			// the lookup is already checked.
			AddValidations();
			// A lookup selection is pushed back through VesselLookupControl_SelectedItemChanged,
			// which fills ChildCoy and WelnerenVesselName.
			VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, false, false, false, true);
		}

		private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
			{
				// Clearing the selection, or picking a vessel with a blank or whitespace company
				// id, sets ChildCoy to null. The required rule then flags it.
				ChildCoy = selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId) ? selectedVessel.Entity.AccountingCompanyId : null;
				// A blank vessel name is stored as null rather than as whitespace.
				WelnerenVesselName = selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.VesselName) ? selectedVessel.Entity.VesselName : null;
			}
		#endregion Event Handlers
				
				#region Validations Methods

		private void AddValidations()
		{		
			// ChildCoy is the only field validated here. ParentCoy and ACH_ID have no rule in this
			// class.
			AddPropertyValidation(() => ChildCoy, ValidationMethod_ChildCoy);
		}


			private string ValidationMethod_ChildCoy()
			{
				// Whitespace-only ids count as blank, matching how the lookup handler turns them
				// into null.
				if (string.IsNullOrWhiteSpace(ChildCoy))
				{
					return "Child coy id cannot be blank.";
				}

				return null;
			}
		#endregion Validations Methods

    }
}
