using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Generated helper view model for the <see cref="EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter"/> entity.
	/// </summary>
	public class VesselPreviewFilterViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter>
	{
		#region ViewModelPropertiesHelpers

		/// <summary>
		/// This wrapper adds no rules, commands or initialisation. Each property is a no-op without
		/// an Entity, is marked dirty only on a real change, and raises PropertyChanged on every
		/// set.
		/// </summary>
		public string OfficeId
		{
			get { return Entity != null ? Entity.OfficeId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.OfficeId, value))
					{
						Entity.OfficeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OfficeId);
				}
			}
		}

		public string FleetId
		{
			get { return Entity != null ? Entity.FleetId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.FleetId, value))
					{
						Entity.FleetId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FleetId);
				}
			}
		}

		public string VesselId
		{
			get { return Entity != null ? Entity.VesselId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		public string SearchText
		{
			get { return Entity != null ? Entity.SearchText : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.SearchText, value))
					{
						Entity.SearchText = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SearchText);
				}
			}
		}

		#endregion ViewModelPropertiesHelpers

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPreviewFilterViewModel"/> class
		/// based on an existing <see cref="EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter"/> instance.
		/// </summary>
		/// <param name="entity">The entity to base this view model instance on.</param>
		/// <param name="context">The navigation context.</param>
		public VesselPreviewFilterViewModel(EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// The existing-entity constructors pass false as the third base argument, and the
		/// new-entity constructors pass true. In both, isStartMarkingDirty is forwarded unchanged.
		/// </summary>
		public VesselPreviewFilterViewModel(EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPreviewFilterViewModel"/> class
		/// based on a new <see cref="EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter"/> instance.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		public VesselPreviewFilterViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// This constructor always wraps a freshly created VesselPreviewFilter.
		/// </summary>
		public VesselPreviewFilterViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPreviewFilterViewModel"/> class.
		/// </summary>
		public VesselPreviewFilterViewModel()
		{
		}

		#endregion Constructors
	}
}
