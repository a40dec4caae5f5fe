/*
 * A navigation entry for one vessel that exposes menus and commands leading to that vessel's
 * overview, configuration, crew list, dry dock, engine logbook setup and lube oil setup. The
 * vessel id is always read from the StartItemViewModel detail made in CreateDetail. That detail
 * receives RaiseCommandChangesCustom so it can make the commands re-query whether they may run.
 * Commands and menus are built lazily on first read, and the menus hold only the items the current
 * security keys allow. A messenger subscription refreshes the entry when a VesselPreview changes,
 * and Cleanup undoes it and drops the cached commands and menus.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Vessel.ViewModels.Start
{
	public class NavItemViewModel : NavigationDetailViewModel
	{
		private MenuItem _otherActions;

		private MenuItem _engineLogBookActions;

		private RelayCommand _vesselOverviewCommand;

		private RelayCommand _crewListviewCommand;

		private RelayCommand _engineLogBookMasterSetupCommand;

		private RelayCommand _manageDryDockCommand;

		private RelayCommand _vesselConfigurationCommand;

		private RelayCommand _lubeOilVesselSetupCommand;

		/// <summary>
		/// The security keys are checked only when this menu is first built; Cleanup clears the
		/// cache, so a later read builds it again.
		/// </summary>
		public MenuItem OtherActions => _otherActions ?? (_otherActions = GetOtherActions());

		public MenuItem EngineLogBookActions => _engineLogBookActions ?? (_engineLogBookActions = GetEngineLogBookActions());

		public RelayCommand VesselOverviewCommand => _vesselOverviewCommand ?? (_vesselOverviewCommand = new RelayCommand(VesselOverview));

		public RelayCommand CrewListViewCommand => _crewListviewCommand ?? (_crewListviewCommand = new RelayCommand(CrewListView));

		/// <summary>
		/// Can run only while GetVesselId returns a non-blank id; RaiseCommandChangesCustom is how
		/// the button state is refreshed after the vessel changes.
		/// </summary>
		public RelayCommand EngineLogBookMasterSetupCommand => _engineLogBookMasterSetupCommand ?? (_engineLogBookMasterSetupCommand = new RelayCommand(ShowEngineLogBookMasterSetup, CanShowEngineLogBookMasterSetup));

		public RelayCommand ManageDryDockCommand => _manageDryDockCommand ?? (_manageDryDockCommand = new RelayCommand(ManageDryDock, CanManageDryDock));

		public RelayCommand VesselConfigurationCommand => _vesselConfigurationCommand ?? (_vesselConfigurationCommand = new RelayCommand(VesselConfigurationDialog));

		public RelayCommand LubeOilVesselSetupCommand => _lubeOilVesselSetupCommand ?? (_lubeOilVesselSetupCommand = new RelayCommand(NavigateToLubeOilVesselSetup));

		public NavItemViewModel()
			: base("Vessel Details", "A specific vessel", new ResourceIcon("VesselGeometry"))
		{
			// Cleanup removes this registration with the same message type and handler.
			Messenger.Default.Register<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
		}

		private void VesselOverview()
		{
			// The cast assumes the detail made by CreateDetail; a missing header gives a null id,
			// and the blank check below then skips navigation.
			string vesselId = ((StartItemViewModel)this.Detail).VesselHeaderDetail?.VesselId;
			if (!string.IsNullOrWhiteSpace(vesselId))
			{
				base.VMService.ModuleNavigationService.Home.NavigateVesselOverview(vesselId);
			}
		}

		private MenuItem GetOtherActions()
		{
			MenuItem menuItem = new MenuItem();
			// Both items share one permission; without it an empty MenuItem is returned, never
			// null.
			if (base.VMService.ModuleService.GetSecurityKey("Vessel", "44EFEB00-D410-492C-8E1D-D1E1BC578DE2").Permission)
			{
				menuItem.Items.Add(new MenuItem("Vessel Overview", "Vessel Overview", "VesselGeometry", VesselOverviewCommand)
				{
					DisplaySize = DisplaySize.HalfWidth
				});
				menuItem.Items.Add(new MenuItem("Vessel Configuration", "Vessel Configuration", "ConfigurationGeometry", VesselConfigurationCommand)
				{
					DisplaySize = DisplaySize.HalfWidth
				});
			}
			return menuItem;
		}

		private MenuItem GetEngineLogBookActions()
		{
			MenuItem menuItem = new MenuItem();
			// Each item is gated on its own, so the menu may hold zero, one or two items.
			if (base.VMService.ModuleService.GetSecurityKey("Vessel", "4467b464-74ee-46d5-80ae-ebcf4cb0059b").Permission)
			{
				menuItem.Items.Add(new MenuItem("Setup Engine Logbook", "Setup Engine Logbook", "EngineLogBookSetup", EngineLogBookMasterSetupCommand)
				{
					DisplaySize = DisplaySize.HalfWidth
				});
			}
			// This item is gated by a key of the PlannedMaintenance module, not the Vessel module.
			if (base.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "36E10FA6-BC7B-4330-A5D8-F4F8844EFEBF").Permission)
			{
				menuItem.Items.Add(new MenuItem("Setup Lube Oil Vessel", "Setup Lube Oil Vessel", "LubeOilSetupGeometry", LubeOilVesselSetupCommand)
				{
					DisplaySize = DisplaySize.HalfWidth
				});
			}
			return menuItem;
		}

		private void OnEntityUpdated(EntityChangedMessage<VesselPreview> selectedItem)
		{
			// Reloads this entry for the id of the vessel named in the message.
			Refresh(selectedItem.Entity.Id);
		}

		private void CrewListView()
		{
			base.VMService.ModuleNavigationService.Vessel.NavigateToCrewListTabView();
		}

		private async void ShowEngineLogBookMasterSetup()
		{
			string vesselId = GetVesselId();
			string mainEngineTypeId = null;
			try
			{
				// The previous token is released before CreateCurrentCancelationToken makes the
				// one passed to this request.
				ReleaseCurrentCancelationToken();
				mainEngineTypeId = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselMEPropulsionType(vesselId, CreateCurrentCancelationToken());
			}
			catch (OperationCanceledException)
			{
			}
			// A blank type, or a cancelled lookup that left it null, leads to the propulsion-type
			// dialog instead of the setup view.
			if (!string.IsNullOrWhiteSpace(mainEngineTypeId))
			{
				Dictionary<string, object> navigationParameter = new Dictionary<string, object>();
				navigationParameter.Add("VesId", vesselId);
				// EnumsHelper maps the stored key value to an EngineType member name, which
				// Enum.Parse then converts; Enum.Parse throws if that name is not a member.
				navigationParameter.Add("PropulsionType", (EngineType)Enum.Parse(typeof(EngineType), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineType), mainEngineTypeId)));
				base.VMService.ModuleNavigationService.EngineLogBook.NavigateSetupEngineLogBook(base.NavigationContext, navigationParameter);
			}
			else
			{
				base.VMService.ModuleNavigationService.EngineLogBook.NavigatePropulsionTypeDialog(base.NavigationContext, vesselId);
			}
		}

		private bool CanShowEngineLogBookMasterSetup()
		{
			return !string.IsNullOrWhiteSpace(GetVesselId());
		}

		private string GetVesselId()
		{
			// Returns null instead of throwing when the detail or its header is absent, so the
			// CanExecute checks report false.
			if (this.Detail == null || ((StartItemViewModel)this.Detail).VesselHeaderDetail == null)
			{
				return null;
			}
			return ((StartItemViewModel)this.Detail).VesselHeaderDetail.VesselId;
		}

		/// <summary>
		/// Called by the StartItemViewModel through the callback given in CreateDetail; the command
		/// fields that are still null are skipped.
		/// </summary>
		private void RaiseCommandChangesCustom()
		{
			if (_vesselOverviewCommand != null)
			{
				_vesselOverviewCommand.RaiseCanExecuteChanged();
			}
			if (_engineLogBookMasterSetupCommand != null)
			{
				_engineLogBookMasterSetupCommand.RaiseCanExecuteChanged();
			}
			if (_crewListviewCommand != null)
			{
				_crewListviewCommand.RaiseCanExecuteChanged();
			}
			if (ManageDryDockCommand != null)
			{
				ManageDryDockCommand.RaiseCanExecuteChanged();
			}
		}

		private bool CanManageDryDock()
		{
			return !string.IsNullOrWhiteSpace(GetVesselId());
		}

		private void ManageDryDock()
		{
			string vesselId = ((StartItemViewModel)this.Detail).VesselHeaderDetail?.VesselId;
			if (!string.IsNullOrWhiteSpace(vesselId))
			{
				base.VMService.ModuleNavigationService.Vessel.NavigateToManageDryDockView(base.NavigationContext, vesselId);
			}
		}

		private void VesselConfigurationDialog()
		{
			// The id may be null when no vessel header is loaded; the dialog is still opened with
			// it.
			VesselListParameter parameter = new VesselListParameter
			{
				VesselId = GetVesselId()
			};
			base.VMService.ModuleNavigationService.Vessel.NavigateToVesselConfigurationDialogView(base.NavigationContext, parameter);
		}

		private void NavigateToLubeOilVesselSetup()
		{
			string vesselId = GetVesselId();
			// The vessel is passed as a UserMenuItem whose Identifier is the vessel id and whose
			// type is V.
			base.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilVesselSetup(base.NavigationContext, new PMSNavigationParameter
			{
				SelectedVessel = new UserMenuItem
				{
					Identifier = vesselId,
					UserMenuItemType = UserMenuItemType.V
				}
			});
		}

		protected override INavigationChild CreateDetail()
		{
			// The callback lets the detail refresh this entry's command states when its vessel
			// data changes.
			return new StartItemViewModel(base.NavigationContext, RaiseCommandChangesCustom);
		}

		public override void Cleanup()
		{
			// The subscription is removed first, then the commands and menus are dropped;
			// base.Cleanup runs last. The lazy properties would rebuild anything read afterwards.
			Messenger.Default.Unregister<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);
			_vesselOverviewCommand = null;
			_crewListviewCommand = null;
			_engineLogBookMasterSetupCommand = null;
			_lubeOilVesselSetupCommand = null;
			if (_otherActions != null)
			{
				_otherActions.Cleanup();
				_otherActions = null;
			}
			if (_engineLogBookActions != null)
			{
				_engineLogBookActions.Cleanup();
				_engineLogBookActions = null;
			}
			_manageDryDockCommand = null;
			base.Cleanup();
		}
	}
}
