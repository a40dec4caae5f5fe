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
	public partial class VesselPropellerPitchViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.VesselPropellerPitch>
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
		/// Rules are registered once per instance. The parameterless constructor registers none.
		/// </summary>
		private void OnInitialised()
		{	
			CreateValidationRules();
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

		protected override string GetSuccessCreateMessage(VesselPropellerPitch entity)
		{
			return "Propeller details saved successfully.";
		}

		protected override string GetSuccessSaveMessage(VesselPropellerPitch entity)
		{
			return "Propeller details updated successfully.";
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
	}
}
