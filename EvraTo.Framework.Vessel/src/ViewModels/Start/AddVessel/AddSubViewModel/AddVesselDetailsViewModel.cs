/*
 * Forms the vessel-details step of an add-vessel wizard: it edits a wrapped VesselViewModel and a
 * separate communication record. The constructor subscribes to the entity's property changes so
 * wizard commands re-evaluate on every edit. It also starts loading the type, flag and status
 * lookups, followed by the active fleets; these arrive after the constructor returns. CanGoNext
 * requires the mandatory vessel fields and a management type. GoNext then copies the communication
 * number and chosen fleet into the entity's child lists. A management type selected through the
 * property runs a command refresh and the SelectedManagementTypeChanged callback, whereas
 * SetManagementType only raises the property notification. Cleanup clears the lookups and unhooks
 * the entity.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.VesselTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FleetVessel = EvraTo.Contracts.DtoClasses.FleetTypes.FleetVessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddVessel.AddSubViewModel
{
	public class AddVesselDetailsViewModel : WizardStepViewModel
	{
		#region Action

		public Action CloseWizard;
		/// <summary>
		/// Invoked with the new selection only when SelectedManagementType changes through its
		/// setter; SetManagementType does not invoke it.
		/// </summary>
		public Action<VesselManagementTypeViewModel> SelectedManagementTypeChanged;

		#endregion Action

		#region Private Members

		/// <summary>
		/// Filled by GetVesselFleets, which appends to the existing collection instead of replacing
		/// it.
		/// </summary>
		private SpecialisedObservableCollection<FleetDetailViewModel> _fleetList;

		private string _vesselName;

		private string _callSign;

		private string _communicationNumber;

		private List<Lookup> _types;

		private List<Lookup> _flags;

		private List<LookupViewModel> _statusTypes;

		private VesselViewModel _vesselEntity;

		private VesselCommunication _vesselCommunications;

		private PortLookupControlViewModel _portLookupControl;

		private List<VesselManagementTypeViewModel> _managementTypes;

		private VesselManagementTypeViewModel _selectedManagementType;

		#endregion Private Members

		#region Public Properties

		public SpecialisedObservableCollection<FleetDetailViewModel> FleetList
		{
			get { return _fleetList; }
			set { Set(() => FleetList, ref _fleetList, value); }
		}

		public string VesselName
		{
			get { return _vesselName; }
			set
			{
				// Runs only when the value actually changed. Only spaces are trimmed, e.g. "
				// Aurora " becomes "Aurora", and a blank value is stored as empty. With no entity
				// or Entity the text stays local, so CanGoNext will not see it.
				if (Set(() => VesselName, ref _vesselName, value))
				{
					if (VesselEntity != null && VesselEntity.Entity != null)
					{
						if (!string.IsNullOrWhiteSpace(VesselName))
						{
							VesselEntity.VesselName = VesselName.Trim(' ');
						}
						else
						{
							VesselEntity.VesselName = string.Empty;
						}
					}
				}
			}
		}

		public string CallSign
		{
			get { return _callSign; }
			set
			{
				// Follows the same trimming and blank-to-empty rule as VesselName.
				if (Set(() => CallSign, ref _callSign, value))
				{
					if (VesselEntity != null && VesselEntity.Entity != null)
					{
						if (!string.IsNullOrWhiteSpace(CallSign))
						{
							VesselEntity.CallSign = CallSign.Trim(' ');
						}
						else
						{
							VesselEntity.CallSign = string.Empty;
						}
					}
				}
			}
		}

		public string CommunicationNumber
		{
			get { return _communicationNumber; }
			set
			{
				// Written into the standalone VesselCommunications object, which is attached to
				// the entity only in GoNext.
				if (Set(() => CommunicationNumber, ref _communicationNumber, value))
				{
					if (VesselCommunications != null)
					{
						if (!string.IsNullOrWhiteSpace(CommunicationNumber))
						{
							VesselCommunications.CommunicationNumber = CommunicationNumber.Trim(' ');
						}
						else
						{
							VesselCommunications.CommunicationNumber = string.Empty;
						}
					}
				}
			}
		}

		public List<Lookup> Types
		{
			get { return _types; }
			set { Set(() => Types, ref _types, value); }
		}

		public List<Lookup> Flags
		{
			get { return _flags; }
			set { Set(() => Flags, ref _flags, value); }
		}

		public List<LookupViewModel> StatusTypes
		{
			get { return _statusTypes; }
			set { Set(() => StatusTypes, ref _statusTypes, value); }
		}

		public VesselViewModel VesselEntity
		{
			get { return _vesselEntity; }
			set { Set(() => VesselEntity, ref _vesselEntity, value); }
		}

		public VesselCommunication VesselCommunications
		{
			get { return _vesselCommunications; }
			set { Set(() => VesselCommunications, ref _vesselCommunications, value); }
		}

		public PortLookupControlViewModel PortLookupControl
		{
			get { return _portLookupControl; }
			set { Set(() => PortLookupControl, ref _portLookupControl, value); }
		}

		public List<VesselManagementTypeViewModel> ManagementTypes
		{
			get { return _managementTypes; }
			set { Set(() => ManagementTypes, ref _managementTypes, value); }
		}

		public VesselManagementTypeViewModel SelectedManagementType
		{
			get
			{
				return _selectedManagementType;
			}
			set
			{
				// Set returns false when the same instance is assigned again, so reselecting does
				// not repeat the refresh or callback.
				if (Set(() => SelectedManagementType, ref _selectedManagementType, value))
				{
					OnSelectedManagementTypeChanged();
				}
			}
		}

		#endregion Public Properties

		#region Constructor

		public AddVesselDetailsViewModel(INavigationContext context,
			VesselViewModel vesselEntity,
			Action raiseCommandChangesAction, List<VesselManagementTypeViewModel> managementTypes)
			: base(context, null, raiseCommandChangesAction, null)
		{
			// Assigned to the field, so no notification is raised. When an entity is given, its
			// Entity must be non-null, because its communication list is reset to a new empty list
			// here.
			_vesselEntity = vesselEntity;
			if (_vesselEntity != null)
			{
				_vesselEntity.PropertyChanged += _vesselEntity_PropertyChanged;
				VesselEntity.Entity.VesselCommunications = new List<VesselCommunication>();
			}
			// Loading continues after the constructor returns; each lookup property fills in as
			// its call completes.
			GetFieldsDropDown();
			ManagementTypes = managementTypes;
			// Created here so that the CommunicationNumber setter has a target to forward values
			// to.
			VesselCommunications = new VesselCommunication();
		}

		/// <summary>
		/// Sample data is filled in only in design mode; at runtime this constructor leaves every
		/// property null.
		/// </summary>
		public AddVesselDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, null, null)
		{
			const int BIG_DWT = 9999;

			if (IsInDesignMode)
			{
				VesselEntity = new VesselViewModel(new EvraTo.Contracts.DtoClasses.Vessel()
				{
					VesselName = "Vessel",
					Imonumber = "687514",
					InternationalGrossTonnage = 99999f,
					VesNewSumDwt = BIG_DWT,
					BuiltDate = DateTime.Now,
					CallSign = "Vessel",
				}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
				VesselCommunications = new VesselCommunication();
				VesselCommunications.CommunicationNumber = "1346";
				VesselEntity.PiClubLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "Gard P&I (Bermuda) Ltd." });
				VesselEntity.ClassSocietyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "American Bureau of Shipping", CompanyId = "GLAS00001" });
				VesselEntity.PortLookupControl.SelectedItem = new PortLookupWrapper(new PortDetail() { PortIdentifier = "PPN", PortName = "Panama", CountryCode = "PAN" });
				VesselEntity.ClientLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "SAMPLE SHIPPING CORPORATION." });
				VesselEntity.BeneficiaryOwnerCompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "SAMPLE SHIPPING CORPORATION." });
				VesselEntity.RegistryOwnerCompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "SAMPLE SHIPPING CORPORATION." });
				Types = new List<Lookup>();
				Types.Add(new Lookup() { Description = "Bulk Carrier", Identifier = "TB" });
				VesselEntity.VesselTypeId = "TB";
				StatusTypes = new List<LookupViewModel>();
				StatusTypes.Add(new LookupViewModel(new Lookup() { Description = "In Management", Identifier = "SM" }, NavigationContext, false));
				VesselEntity.VesselStatusId = "SM";
				Flags = new List<Lookup>();
				Flags.Add(new Lookup() { Description = "Brazil", Identifier = "FB" });
				VesselEntity.VesselFlag = "FB";
				VesselEntity.VesselSummaryDetailsList = new List<VesselSummary>();
				VesselEntity.VesselSummaryDetailsList.Add(new VesselSummary() { VesselName = "ADMIRAL", InternationalMaritimeOrganizationNumber = "687514", CountryId = "IND", VesselClientName = "Northwind Marine", VesselType = "Bulk Carrier", VesselBuildYear = DateTime.Now });

				FleetList = new SpecialisedObservableCollection<FleetDetailViewModel>();
				FleetList.Add(new FleetDetailViewModel(new FleetDetail { FleetName = "Fleet1", FleetIdentifier = "Fleet1" }, NavigationContext));
				VesselEntity.SelectedFleetId = FleetList.FirstOrDefault().FleetIdentifier;
			}
		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// The entity's own dirty state is cleared along with the step's.
		/// </summary>
		public override void ClearStepIsDirty()
		{
			if (VesselEntity != null)
			{
				VesselEntity.ClearIsDirty();
			}
			base.ClearStepIsDirty();
		}

		public override bool CanGoNext()
		{
			// Reads the backing field for the management type. VesselName is blanked to empty by
			// its setter, so a whitespace-only name fails this check. Call sign, status and
			// communication number are not required.
			return VesselEntity != null && !string.IsNullOrEmpty(VesselEntity.VesselName)
				&& !string.IsNullOrEmpty(VesselEntity.Imonumber) && VesselEntity.VesselFlag != null
				&& VesselEntity.VesselTypeId != null && VesselEntity.InternationalGrossTonnage != null && VesselEntity.BuiltDate != null
				&& VesselEntity.VesNewSumDwt != null && _selectedManagementType != null;
		}

		public override void GoNext()
		{
			// Any non-null number, including an empty string, replaces the entity's communications
			// with this single record, so repeated calls leave one entry.
			if (VesselCommunications != null && VesselCommunications.CommunicationNumber != null)
			{
				VesselEntity.Entity.VesselCommunications.Clear();
				if (VesselEntity.Entity.VesselCommunications != null)
				{
					VesselEntity.Entity.VesselCommunications.Add(VesselCommunications);
				}
			}
			// The fleet list is rebuilt on every call and ends up holding at most one FleetVessel;
			// it is empty when no fleet id is selected.
			if (VesselEntity != null && VesselEntity.Entity != null && VesselEntity.Entity.FleetVessels == null)
			{
				VesselEntity.Entity.FleetVessels = new List<FleetVessel>();
			}
			VesselEntity.Entity.FleetVessels.Clear();
			if (VesselEntity != null && !string.IsNullOrWhiteSpace(VesselEntity.SelectedFleetId))
			{
				VesselEntity.Entity.FleetVessels.Add(new FleetVessel() { FltId = VesselEntity.SelectedFleetId });
			}
		}

		#endregion Public Methods

		#region Private Members

		private void OnSelectedManagementTypeChanged()
		{
			// Wizard commands are refreshed before the external callback runs.
			RaiseCommandChanges();
			RaiseSelectedManagementTypeChanged();
		}

		private void RaiseSelectedManagementTypeChanged()
		{
			if(SelectedManagementTypeChanged != null)
				SelectedManagementTypeChanged(_selectedManagementType);
		}

		private async Task GetVesselFleets()
		{
			// Stays null when the call is cancelled, so nothing is added.
			List<FleetDetail> vesselFleets = null;
			AddIsBusy();
			CancellationToken token = GetCurrentCancellationToken();
			try
			{
				// Requests only active fleets, with no name or office filter.
				vesselFleets = await VMService.DataService.VesselServiceCoreAPI.GetTechnicalFleetList(new GetTechnicalFleetListRequest { FleetName = null, OfficeId = null, IsActive = true }, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (FleetList == null)
			{
				FleetList = new SpecialisedObservableCollection<FleetDetailViewModel>();
			}
			if (vesselFleets != null && vesselFleets.Any())
			{
				FleetList.AddRange(vesselFleets.Select(x => new FleetDetailViewModel(x, NavigationContext)).ToList());
			}
		}

		/// <summary>
		/// Any property change on the entity re-evaluates the wizard commands, which keeps
		/// CanGoNext current while the user types.
		/// </summary>
		public void _vesselEntity_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
		{
			RaiseCommandChanges();
		}

		private async void GetFieldsDropDown()
		{
			// One token covers the three calls in sequence; a cancellation skips the remaining
			// lookups, but the fleet load below still starts.
			CancellationToken token = GetCurrentCancellationToken();
			try
			{
				Types = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
				Flags = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
				var statusTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesselStatus(token);
				// Left unchanged when the service returns null or no items; otherwise each status
				// is wrapped in a LookupViewModel.
				if (statusTypes != null && statusTypes.Any())
				{
					StatusTypes = new List<LookupViewModel>(statusTypes.Select(x => new LookupViewModel(x, NavigationContext, false)));
				}
			}
			catch (OperationCanceledException)
			{
			}
			// Starts only after the other lookups finish or are cancelled, and is not awaited.
			Task task = GetVesselFleets();
		}

		private void NavigateVessel(VesselSummary vessel)
		{
			VMService.ModuleNavigationService.Vessel.VesselNavigateItem(vessel.VesselId, false, false);
		}

		public void SetManagementType(VesselManagementTypeViewModel type)
		{
			// Matches by ManagementTypeId and stores the instance from ManagementTypes, so the
			// selection is a list item even when another object with the same id is passed. A null
			// type or an unknown id clears the selection. Only the property notification is
			// raised, with no command refresh and no callback.
			if (type != null && _managementTypes != null && _managementTypes.Any(t => t.ManagementTypeId == type.ManagementTypeId))
			{
				_selectedManagementType = _managementTypes.FirstOrDefault(t => t.ManagementTypeId == type.ManagementTypeId);
			}
			else
			{
				_selectedManagementType = null;
			}
			RaisePropertyChanged(() => SelectedManagementType);
		}
       
      
        #endregion Private Members



        #region Dispose

        public override void Cleanup()
		{
			if (Types != null)
			{
				Types.Clear();
				Types = null;
			}
			if (Flags != null)
			{
				Flags.Clear();
				Flags = null;
			}
			if (StatusTypes != null)
			{
				StatusTypes.Clear();
				StatusTypes = null;
			}
			if (VesselEntity != null)
			{
				VesselEntity.Cleanup();
				// Unsubscribing stops the entity from triggering command refreshes after this step
				// is cleaned up.
				_vesselEntity.PropertyChanged -= _vesselEntity_PropertyChanged;
				VesselEntity = null;
			}
			if (VesselCommunications != null)
			{
				VesselCommunications = null;
			}
			if (_navigateVesselCommand != null)
			{
				_navigateVesselCommand = null;
			}
			
			base.Cleanup();
		}

		#endregion Dispose

		private RelayCommand<VesselSummary> _navigateVesselCommand;

		/// <summary>
		/// Created once on first read; each execution navigates to the passed vessel's id.
		/// </summary>
		public RelayCommand<VesselSummary> NavigateVesselCommand { get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand<VesselSummary>(NavigateVessel)); } }
    }
}
