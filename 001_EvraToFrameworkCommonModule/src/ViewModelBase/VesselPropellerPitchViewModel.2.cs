using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Session;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Generated helper view model for the <see cref="EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch"/> entity.
	/// </summary>
	public class VesselPropellerPitchViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch>
	{
		#region ViewModelPropertiesHelpers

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

		public string VESPitch
		{
			get { return Entity != null ? Entity.VESPitch : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VESPitch, value))
					{
						Entity.VESPitch = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VESPitch);
				}
			}
		}

		public bool VESCountFit
		{
			get { return Entity != null ? Entity.VESCountFit : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VESCountFit, value))
					{
						Entity.VESCountFit = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VESCountFit);
				}
			}
		}

		/// <summary>
		/// The change hook writes back a rounded value, which re-enters this setter once. The inner
		/// set finds the value already rounded and stops there, so 1.23456 is stored as 1.235 with
		/// two dirty marks and two change notifications.
		/// </summary>
		public decimal? VESPropPitch
		{
			get { return Entity != null ? Entity.VESPropPitch : default(decimal?); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VESPropPitch, value))
					{
						Entity.VESPropPitch = value;
						AddConditionalIsDirty();
						OnVESPropPitchChanged();
					}
					RaisePropertyChanged(() => VESPropPitch);
				}
			}
		}

		#endregion ViewModelPropertiesHelpers

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPropellerPitchViewModel"/> class
		/// based on an existing <see cref="EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch"/> instance.
		/// </summary>
		/// <param name="entity">The entity to base this view model instance on.</param>
		/// <param name="context">The navigation context.</param>
		public VesselPropellerPitchViewModel(EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public VesselPropellerPitchViewModel(EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPropellerPitchViewModel"/> class
		/// based on a new <see cref="EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch"/> instance.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		public VesselPropellerPitchViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		public VesselPropellerPitchViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPropellerPitchViewModel"/> class.
		/// </summary>
		public VesselPropellerPitchViewModel()
		{
		}

		#endregion Constructors

		/// <summary>
		/// When set, this callback runs before the base command refresh on every
		/// RaiseCommandChanges call. Cleanup clears it.
		/// </summary>
		public Action RaiseExternalCommandChanges;

		private bool _isMeanMandatory = false;

		/// <summary>
		/// Rules are registered once per instance. The parameterless constructor registers none.
		/// </summary>
		private void OnInitialised()
		{	
			CreateValidationRules();
		}

		private void OnVESPropPitchChanged()
		{
			if (VESPropPitch.HasValue)
			{ 
				// Math.Round without a MidpointRounding argument rounds halves to even, so 1.2345
				// becomes 1.234 and 1.2355 becomes 1.236.
				VESPropPitch = Math.Round(Convert.ToDecimal(VESPropPitch), 3); 
			}
		}

		/// <summary>
		/// The mean-pitch checks apply only while this is true. When it is false, any value,
		/// including null, passes.
		/// </summary>
		public bool IsMeanMandatory
		{
			get { return _isMeanMandatory; }
			set { Set(() => IsMeanMandatory, ref _isMeanMandatory, value); }
		}

		private void CreateValidationRules()
		{
			// An empty string means the property is valid.
			AddPropertyValidation(() => VESPitch, (Func<string>)(() => string.IsNullOrWhiteSpace(VESPitch) ? "Pitch Type cannot be blank." : string.Empty));

			AddPropertyValidation(() => VESPropPitch, (Func<string>)(() =>
			{
				if (IsMeanMandatory)
				{
					if (VESPropPitch == null)
					{
						return "Mean pitch cannot be blank.";
					}
					else if (VESPropPitch < 0.100M || VESPropPitch > 9.999M)
					{
						return "Mean pitch should be between 0.100 to 9.999.";
					}
				}

				return string.Empty;
			}));
		}

		protected override string GetSuccessCreateMessage(VesselPropellerPitch entity)
		{
			return "Propeller details saved successfully.";
		}

		protected override string GetSuccessSaveMessage(VesselPropellerPitch entity)
		{
			return "Propeller details updated successfully.";
		}

		protected override void RaiseCommandChanges()
		{
			if (RaiseExternalCommandChanges != null)
			{
				RaiseExternalCommandChanges();
			}

			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Commands, including the external callback, are refreshed before the base handles the
		/// dirty change.
		/// </summary>
		protected override void OnIsDirtyChanged()
		{
			RaiseCommandChanges();
			base.OnIsDirtyChanged();
		}

		protected override async Task<UpdateResponse<VesselPropellerPitch>> ExecuteSave(VesselPropellerPitch entity, CancellationToken token)
		{
			return await VMService.DataService.VesselServiceCoreAPI.SaveVesselPropellerPitch(Entity, false, token);
		}

		public override void Cleanup()
		{
			if (RaiseExternalCommandChanges != null)
			{
				RaiseExternalCommandChanges = null;
			}

			base.Cleanup();
		}
	}
}
