#region Using Directives

using System;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.LanguageManager.Services;
using EvraTo.Framework.Common.Services;
#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// ViewModel class for the Entity.
	/// </summary>
	public partial class RequiredSparePartDetailViewModel : BaseEntityWrapper<RequiredSparePartDetail>
	{
		#region Constructors

		/// <summary>
		/// Object.Equals uses the Equals of VesselInventoryDetail. Unless that type overrides
		/// Equals, a different instance with the same content counts as a change and marks the
		/// wrapper dirty.
		/// </summary>
		public VesselInventoryDetail VesselInventoryDetail
		{
			get { return Entity?.VesselInventoryDetail; }

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VesselInventoryDetail, value))
					{
						Entity.VesselInventoryDetail = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselInventoryDetail);
				}
			}
		}

		/// <summary>
		/// Returns 0 when there is no Entity, which cannot be told apart from a stored requirement
		/// of 0.
		/// </summary>
		public int RequiredInNext30Days
		{
			get { return (Entity != null ? Entity.RequiredInNext30Days : 0); }

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.RequiredInNext30Days, value))
					{
						Entity.RequiredInNext30Days = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RequiredInNext30Days);
				}
			}
		}





		/// <summary>
		/// Initializes a new instance of the <see cref="RequiredSparePartDetailViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The navigation context.</param>
		public RequiredSparePartDetailViewModel(RequiredSparePartDetail entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RequiredSparePartDetailViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
		public RequiredSparePartDetailViewModel(RequiredSparePartDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RequiredSparePartDetailViewModel"/> class.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		public RequiredSparePartDetailViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RequiredSparePartDetailViewModel"/> class.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
		public RequiredSparePartDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new global::EvraTo.Contracts.Custom.PlannedMaintenance.RequiredSparePartDetail(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RequiredSparePartDetailViewModel"/> class.
		/// </summary>
        public RequiredSparePartDetailViewModel() { }
		#endregion Constructors
	}
}
