/*
 * Wraps a VesselPositionLookup entity for data binding. Entity-backed properties read and write
 * straight through to Entity, mark the wrapper dirty only on a real change, and raise change
 * notification. Further view-only state (date labels, activity-status visibility) is kept in
 * backing fields that never reach the entity. Composite port names are built from the wrapped
 * values. Private helpers open the port services dialog and the port call agent details through
 * the module navigation service, and Cleanup releases the command fields before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PositionList;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Generated helper view model for the <see cref="EvraTo.Contracts.Custom.Vessel.VesselPositionLookup"/> entity.
	/// </summary>
	public partial class VesselPositionLookupViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Vessel.VesselPositionLookup>
	{
		#region ViewModelPropertiesHelpers

		/// <summary>
		/// Every entity-backed property follows the same pattern. The getter yields the type
		/// default (null for strings, false for bools) while Entity is null. The setter ignores the
		/// value entirely when Entity is null, raising nothing. When Entity is set,
		/// AddConditionalIsDirty is called only if Object.Equals finds the value changed, but
		/// PropertyChanged is raised in either case. For example, assigning "NO" when CountryCode
		/// is already "NO" notifies bindings without marking the wrapper dirty.
		/// </summary>
		public string CountryCode
		{
			get { return Entity != null ? Entity.CountryCode : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CountryCode, value))
					{
						Entity.CountryCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CountryCode);
				}
			}
		}

		public string Port
		{
			get { return Entity != null ? Entity.Port : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Port, value))
					{
						Entity.Port = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Port);
				}
			}
		}

		public string PortId
		{
			get { return Entity != null ? Entity.PortId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PortId, value))
					{
						Entity.PortId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PortId);
				}
			}
		}

		public string PosId
		{
			get { return Entity != null ? Entity.PosId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PosId, value))
					{
						Entity.PosId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PosId);
				}
			}
		}

		public string UNLocode
		{
			get { return Entity != null ? Entity.UNLocode : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.UNLocode, value))
					{
						Entity.UNLocode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UNLocode);
				}
			}
		}

		public string ActivityName
		{
			get { return Entity != null ? Entity.ActivityName : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ActivityName, value))
					{
						Entity.ActivityName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActivityName);
				}
			}
		}

		public string FromStatus
		{
			get { return Entity != null ? Entity.FromStatus : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.FromStatus, value))
					{
						Entity.FromStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FromStatus);
				}
			}
		}

		/// <summary>
		/// For bool properties, Object.Equals compares boxed values, so assigning false to an
		/// already false flag skips the dirty mark but still notifies.
		/// </summary>
		public bool HasPortAlert
		{
			get { return Entity != null ? Entity.HasPortAlert : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HasPortAlert, value))
					{
						Entity.HasPortAlert = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => HasPortAlert);
				}
			}
		}

		public string ToStatus
		{
			get { return Entity != null ? Entity.ToStatus : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ToStatus, value))
					{
						Entity.ToStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ToStatus);
				}
			}
		}

		public bool HasPortAgent
		{
			get { return Entity != null ? Entity.HasPortAgent : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HasPortAgent, value))
					{
						Entity.HasPortAgent = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => HasPortAgent);
				}
			}
		}

		public string PlkIdActivityStatus
		{
			get { return Entity != null ? Entity.PlkIdActivityStatus : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PlkIdActivityStatus, value))
					{
						Entity.PlkIdActivityStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PlkIdActivityStatus);
				}
			}
		}

		public string PlaId
		{
			get { return Entity != null ? Entity.PlaId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PlaId, value))
					{
						Entity.PlaId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PlaId);
				}
			}
		}

		public string VesId
		{
			get { return Entity != null ? Entity.VesId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}

		public string ActivityStatusName
		{
			get { return Entity != null ? Entity.ActivityStatusName : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ActivityStatusName, value))
					{
						Entity.ActivityStatusName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActivityStatusName);
				}
			}
		}

		#endregion ViewModelPropertiesHelpers

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPositionLookupViewModel"/> class
		/// based on an existing <see cref="EvraTo.Contracts.Custom.Vessel.VesselPositionLookup"/> instance.
		/// </summary>
		/// <param name="entity">The entity to base this view model instance on.</param>
		/// <param name="context">The navigation context.</param>
		public VesselPositionLookupViewModel(EvraTo.Contracts.Custom.Vessel.VesselPositionLookup entity, INavigationContext context)
			: this(entity, context, true)
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPositionLookupViewModel"/> class
		/// based on a new <see cref="EvraTo.Contracts.Custom.Vessel.VesselPositionLookup"/> instance.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		public VesselPositionLookupViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VesselPositionLookupViewModel"/> class.
		/// </summary>
		public VesselPositionLookupViewModel()
		{
		}

		#endregion Constructors
		#region Commands
		#endregion Commands

		/// <summary>
		/// Computed on every read from the wrapper properties, not cached. Interpolating null gives
		/// an empty string, so with no Entity the result is " - ". With CountryCode "NL" and Port
		/// "Rotterdam" it reads "NL - Rotterdam".
		/// </summary>
		public string CountryPortName
		{
			get
			{
				return $"{CountryCode} - {Port}";
			}
		}

		public string StartDateLabel
		{
			get { return _startDateLabel; }
			// Set from the MVVM Light base assigns the field and raises notification only when the
			// value differs. This property does not call AddConditionalIsDirty, so label changes
			// never mark the entity dirty.
			set { Set(() => StartDateLabel, ref _startDateLabel, value); }
		}

		public string EndDateLabel
		{
			get { return _endDateLabel; }
			set { Set(() => EndDateLabel, ref _endDateLabel, value); }
		}

		public string FullPortName
		{
			// Delegates to GetFullPortName on each read, so the value reflects the entity's
			// current state rather than a stored copy.
			get { return GetFullPortName(); }
		}

		public bool IsActivityStatusVisible
		{
			get { return _isActivityStatusVisible; }
			// Pure view state like the labels: toggling visibility changes neither the entity nor
			// the dirty flag.
			set { Set(() => IsActivityStatusVisible, ref _isActivityStatusVisible, value); }
		}

		private bool CanOpenVoyageReporting()
		{
			// Returns true unconditionally, so a command using it as its can-execute check is
			// always enabled.
			return true;
		}

		private bool CanOpenPortServices()
		{
			// Also unconditional, so the port services command never disables itself based on the
			// entity's contents.
			return true;
		}

		private void OpenPortServices()
		{
			// Passes this view model's NavigationContext together with the dialog object built by
			// GetPortServicesDialog to the common navigation service.
			VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
		}

		private void ShowAgentInformation()
		{
			// Works like OpenPortServices, but passes the parameter built by
			// GetAgentPortCallParameter to open the port call agents details view.
			VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext, GetAgentPortCallParameter());
		}

		public override void Cleanup()
		{
			// The three command fields are nulled before base.Cleanup runs, so this view model no
			// longer holds the command instances once cleanup completes.
			_openPortServicesCommand = null;
			_openVoyageReportingCommand = null;
			_showAgentInformationCommand = null;

			base.Cleanup();
		}
	}
}
