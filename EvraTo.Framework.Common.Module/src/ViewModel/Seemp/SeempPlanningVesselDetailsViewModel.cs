/*
 * Wraps a vessel details entity that holds four sub-entities, and builds one child wrapper view
 * model for each sub-entity. The four sub-entity properties write through to the entity and mark
 * the wrapper dirty only on a real change. They raise PropertyChanged, with partial hooks before
 * and after each write. At construction OnInitialised builds the child wrappers. Each child wraps
 * the existing sub-entity or, when that is null, a new one the child creates itself. Cleanup tears
 * the children down before the base class.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Seemp
{
	public partial class SeempPlanningVesselDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDetails>
	{
		#region Private variables.
		/// <summary>
		/// Company and owner both use the company-details wrapper type; these four fields are
		/// filled by OnInitialised and cleared by Cleanup.
		/// </summary>
		private SeempPlanningVesselGeneralDetailsViewModel _vesselGeneralDetailsWrapper;
		private SeempPlanningVesselDimensionDetailsViewModel _vesselDimensionDetailsWrapper;
		private SeempPlanningVesselCompanyDetailsViewModel _vesselCompanyDetailsWrapper;
		private SeempPlanningVesselCompanyDetailsViewModel _vesselOwnerDetailsWrapper;
		#endregion


		#region Wrapped properties.
		public EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselGeneralDetails VesselGeneralDetails
		{
			get
			{
				return Entity != null ? Entity.VesselGeneralDetails : null;
			}

			set
			{
				if (Entity != null)
				{
					// The Changing hook gets the value by ref and may replace it before the
					// comparison, so what is compared and stored is the hook's result.
					OnVesselGeneralDetailsChanging(ref value);
					if (!object.Equals(Entity.VesselGeneralDetails, value))
					{
						// Only the entity reference changes here. This setter's own code does not
						// rebuild VesselGeneralDetailsWrapper, which keeps wrapping the previous
						// sub-entity unless OnVesselGeneralDetailsChanged replaces it.
						Entity.VesselGeneralDetails = value;
						AddConditionalIsDirty();
						OnVesselGeneralDetailsChanged();
					}	
					RaisePropertyChanged(() => VesselGeneralDetails);
				}
			}
		}
		public EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDimensionDetails VesselDimensionDetails
		{
			get
			{
				return Entity != null ? Entity.VesselDimensionDetails : null;
			}

			set
			{
				if (Entity != null)
				{
					OnVesselDimensionDetailsChanging(ref value);
					if (!object.Equals(Entity.VesselDimensionDetails, value))
					{
						Entity.VesselDimensionDetails = value;
						AddConditionalIsDirty();
						OnVesselDimensionDetailsChanged();
					}	
					RaisePropertyChanged(() => VesselDimensionDetails);
				}
			}
		}
		public EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselCompanyDetails VesselCompanyDetails
		{
			get
			{
				return Entity != null ? Entity.VesselCompanyDetails : null;
			}

			set
			{
				if (Entity != null)
				{
					OnVesselCompanyDetailsChanging(ref value);
					if (!object.Equals(Entity.VesselCompanyDetails, value))
					{
						Entity.VesselCompanyDetails = value;
						AddConditionalIsDirty();
						OnVesselCompanyDetailsChanged();
					}	
					RaisePropertyChanged(() => VesselCompanyDetails);
				}
			}
		}
		public EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselCompanyDetails VesselOwnerDetails
		{
			get
			{
				return Entity != null ? Entity.VesselOwnerDetails : null;
			}

			set
			{
				if (Entity != null)
				{
					OnVesselOwnerDetailsChanging(ref value);
					if (!object.Equals(Entity.VesselOwnerDetails, value))
					{
						Entity.VesselOwnerDetails = value;
						AddConditionalIsDirty();
						OnVesselOwnerDetailsChanged();
					}	
					RaisePropertyChanged(() => VesselOwnerDetails);
				}
			}
		}
		#endregion
		

		#region Wrappers.
		/// <summary>
		/// Goes through Set so that a replaced or cleared child wrapper is announced to bindings.
		/// </summary>
		public SeempPlanningVesselGeneralDetailsViewModel VesselGeneralDetailsWrapper
		{
			get { return _vesselGeneralDetailsWrapper; }

			set { Set(() => VesselGeneralDetailsWrapper, ref _vesselGeneralDetailsWrapper, value); }
		}
		public SeempPlanningVesselDimensionDetailsViewModel VesselDimensionDetailsWrapper
		{
			get { return _vesselDimensionDetailsWrapper; }

			set { Set(() => VesselDimensionDetailsWrapper, ref _vesselDimensionDetailsWrapper, value); }
		}
		public SeempPlanningVesselCompanyDetailsViewModel VesselCompanyDetailsWrapper
		{
			get { return _vesselCompanyDetailsWrapper; }

			set { Set(() => VesselCompanyDetailsWrapper, ref _vesselCompanyDetailsWrapper, value); }
		}
		public SeempPlanningVesselCompanyDetailsViewModel VesselOwnerDetailsWrapper
		{
			get { return _vesselOwnerDetailsWrapper; }

			set { Set(() => VesselOwnerDetailsWrapper, ref _vesselOwnerDetailsWrapper, value); }
		}

		#endregion
		

		#region Constructors
	    /// <summary>
	    /// entity must not be null, because OnInitialised reads its sub-entity properties without a
	    /// null check. OnCreated runs before any child wrapper exists.
	    /// </summary>
	    public SeempPlanningVesselDetailsViewModel(EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDetails entity, INavigationContext context)
	        : base(entity, context)
	    {
            OnCreated();
			OnInitialised();
	    }

		/// <summary>
		/// Builds on a new vessel details entity; isStartMarkingDirty defaults to true.
		/// </summary>
		public SeempPlanningVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty = true) : base(new EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDetails(), context, true, isStartMarkingDirty, true)
		{
            OnCreated();
			OnInitialised();
		}
		#endregion


		#region Initialization
		private void OnInitialised()
		{
			// Dimension details are wrapped first, then general, company and owner. Each step
			// reads only its own sub-entity.
			InitailizeVesselDimensionDetails();
			InitializeVesselGeneralDetails();
			InitializeVesselCompanyDetails();
			InitializeVesselOwnerDetails();
		}
		private void InitializeVesselGeneralDetails()
		{
		    // An existing sub-entity is wrapped as is, so edits in the child reach this entity.
		    // When it is null, the child is built on its own new entity, which is not assigned
		    // back to Entity.VesselGeneralDetails, so that property stays null.
		    if (Entity.VesselGeneralDetails != null)
		    {
			   VesselGeneralDetailsWrapper = new SeempPlanningVesselGeneralDetailsViewModel(Entity.VesselGeneralDetails, NavigationContext);
		    }
		    else
		    {
			   VesselGeneralDetailsWrapper = new SeempPlanningVesselGeneralDetailsViewModel(NavigationContext);
		    }
		}

		private void InitailizeVesselDimensionDetails()
		{
		    // Same rule as the general details: wrap the existing dimension entity, or let the
		    // child own a new one while Entity.VesselDimensionDetails stays null.
		    if (Entity.VesselDimensionDetails != null)
		    {
			   VesselDimensionDetailsWrapper = new SeempPlanningVesselDimensionDetailsViewModel(Entity.VesselDimensionDetails, NavigationContext);
		    }
		    else
		    {
			   VesselDimensionDetailsWrapper = new SeempPlanningVesselDimensionDetailsViewModel(NavigationContext);
		    }
		}

		private void InitializeVesselCompanyDetails()
		{
		    if (Entity.VesselCompanyDetails != null)
		    {
			   VesselCompanyDetailsWrapper = new SeempPlanningVesselCompanyDetailsViewModel(Entity.VesselCompanyDetails, NavigationContext);
		    }
		    else
		    {
			   VesselCompanyDetailsWrapper = new SeempPlanningVesselCompanyDetailsViewModel(NavigationContext);
		    }
		}

		private void InitializeVesselOwnerDetails()
		{
		    // Owner details reuse the company-details wrapper type with the owner sub-entity, so
		    // company and owner are two separate instances of one type.
		    if (Entity.VesselOwnerDetails != null)
		    {
			   VesselOwnerDetailsWrapper = new SeempPlanningVesselCompanyDetailsViewModel(Entity.VesselOwnerDetails, NavigationContext);
		    }
		    else
		    {
			   VesselOwnerDetailsWrapper = new SeempPlanningVesselCompanyDetailsViewModel(NavigationContext);
		    }
		}
		#endregion

		#region Cleanup
		public override void Cleanup()
		{
			// Each child is cleaned up before its reference is dropped. The null checks make a
			// repeated call go straight to base.Cleanup.
			if(VesselGeneralDetailsWrapper != null)
			{
				VesselGeneralDetailsWrapper.Cleanup();
				VesselGeneralDetailsWrapper = null;
			}
			if(VesselDimensionDetailsWrapper != null)
			{
				VesselDimensionDetailsWrapper.Cleanup();
				VesselDimensionDetailsWrapper = null;
			}
			if(VesselCompanyDetailsWrapper != null)
			{
				VesselCompanyDetailsWrapper.Cleanup();
				VesselCompanyDetailsWrapper = null;
			}
			if(VesselOwnerDetailsWrapper != null)
			{
				VesselOwnerDetailsWrapper.Cleanup();
				VesselOwnerDetailsWrapper = null;
			}
			base.Cleanup();			
		}
		#endregion
		/// <summary>
		/// Any of these hooks that has no implementation in another part of the class is removed by
		/// the compiler along with its calls.
		/// </summary>
		partial void OnVesselGeneralDetailsChanging(ref EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselGeneralDetails value);
		partial void OnVesselGeneralDetailsChanged();
		partial void OnVesselDimensionDetailsChanging(ref EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselDimensionDetails value);
		partial void OnVesselDimensionDetailsChanged();
		partial void OnVesselCompanyDetailsChanging(ref EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselCompanyDetails value);
		partial void OnVesselCompanyDetailsChanged();
		partial void OnVesselOwnerDetailsChanging(ref EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselCompanyDetails value);
		partial void OnVesselOwnerDetailsChanged();
	}
}
