/*
 * Shows travel cost headers for one tab, either active or archived, loaded for the source and
 * destination taken from a LookupViewModel parameter. Initialise creates the collection and hooks
 * its selection event, so it must run before Refresh, which empties the list, requests headers
 * with IsArchived set to the opposite of IsShowActiveCosts, and fills the list. Edit, delete and
 * archive act on the selected item. Delete and archive ask for confirmation, save that item with a
 * flag set, and then reload through RefreshDetails. Command availability is re-evaluated after
 * every load and every selection change.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
	public class TravelCostMaintainerActiveTabViewModel: TabItemViewModel<LookupViewModel>
	{
		private SpecialisedObservableCollection<TravelCostHeaderResponse> _crewTravelCostCollection;
		private bool _isShowActiveCosts;

		private RelayCommand _editCommand;
		private RelayCommand _deleteCommand;
		private RelayCommand _archiveCommand;
		public SpecialisedObservableCollection<TravelCostHeaderResponse> CrewTravelCostCollection
		{
			get { return _crewTravelCostCollection; }
			set
			{
				Set(() => CrewTravelCostCollection, ref _crewTravelCostCollection, value);
			}
		}
		public bool IsShowActiveCosts
		{
			get { return _isShowActiveCosts; }
			set { Set(() => IsShowActiveCosts, ref _isShowActiveCosts, value); }
		}


		/// <summary>
		/// isActive picks the tab header text, "ACTIVE" or "ARCHIVED", and sets IsShowActiveCosts,
		/// which later chooses which rows are requested.
		/// </summary>
		public TravelCostMaintainerActiveTabViewModel(INavigationContext context, bool isActive) : base(context, isActive?"ACTIVE": "ARCHIVED", false) {
			IsShowActiveCosts = isActive;
		}

		public override void Initialise()
		{
			CrewTravelCostCollection = new SpecialisedObservableCollection<TravelCostHeaderResponse>();
			// Each selection change re-raises CanExecute so the buttons follow the selected row.
			CrewTravelCostCollection.OnSelectedItemChanged += OnCrewTravelCostChanged;
			base.Initialise();
		}


		public RelayCommand EditCommand
		{
			get
			{
				return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
			}
		}

		public RelayCommand DeleteCommand
		{
			get
			{
				// Delete shares CanArchive, so it is enabled under the same rule: an item is
				// selected and it is not archived.
				return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanArchive));
			}
		}

		public RelayCommand ArchiveCommand
		{
			get
			{
				return _archiveCommand ?? (_archiveCommand = new RelayCommand(Archive, CanArchive));
			}
		}
		
		/// <summary>
		/// Nothing is reloaded when the parameter is null or its ShortCode is blank, but
		/// base.Refresh always runs. Because the method is async void, base.Refresh runs only after
		/// the load has finished.
		/// </summary>
		public override async void Refresh(LookupViewModel parameter)
		{
			if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ShortCode))
			{
				if (CrewTravelCostCollection != null)
				{
					CrewTravelCostCollection.CleanupItems();
					CrewTravelCostCollection.Clear();
				}

				List<TravelCostHeaderResponse> travelCostDetails = null;
				// The busy marker on the collection covers only the request, and the finally block
				// removes it even when the call is cancelled.
				CrewTravelCostCollection.AddIsBusy();
				// With IsShowActiveCosts true, IsArchived is false, so only active rows are
				// requested. Identifier and ShortCode become the source and destination ids.
				TravelCostHeaderRequest request = new TravelCostHeaderRequest() { SourceCountryId = parameter.Identifier, DestinationCountryId = parameter.ShortCode, IsArchived = !IsShowActiveCosts };
				try
				{
					// On cancellation the exception is swallowed and travelCostDetails stays null,
					// so the list stays empty.
					travelCostDetails = await VMService.DataService.CrewTravelAPI.GetHeaderDetailsForTravelCost(request, CreateCurrentCancelationToken());
				}
				catch (System.OperationCanceledException) { }
				finally
				{
					CrewTravelCostCollection.RemoveIsBusy();
				}

				if (travelCostDetails != null)
				{
					CrewTravelCostCollection.AddRange(travelCostDetails);
				}

				RaiseCommandChanges();

				
			}
			base.Refresh(parameter);
		}

		/// <summary>
		/// Commands are created lazily by their getters, so only the ones already built are
		/// notified.
		/// </summary>
		private void RaiseCommandChanges()
		{
			if (_editCommand != null)
			{
				_editCommand.RaiseCanExecuteChanged();
			}
			if (_deleteCommand != null)
			{
				_deleteCommand.RaiseCanExecuteChanged();
			}
			if (_archiveCommand != null)
			{
				_archiveCommand.RaiseCanExecuteChanged();
			}
		}

		private bool CanEdit()
		{
			return CrewTravelCostCollection != null && CrewTravelCostCollection.SelectedItem != null
				   && !CrewTravelCostCollection.SelectedItem.IsArchived;
		}

		private void Edit()
		{
			var inputParams = new Dictionary<string, object>();
			// Only the selected TrcId is passed on, and RefreshDetails is handed over as the
			// callback that reloads the tab.
			inputParams.Add(nameof(TravelCostHeaderResponse.TrcId), CrewTravelCostCollection.SelectedItem.TrcId);
			VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditTravelCostDialogView(
					NavigationContext, inputParams, RefreshDetails);
		}

		private void Delete()
		{
			var param = new DialogParameters()
			{
				Content = "Are you sure you want to delete selected item?",
				CancelButtonContent = "No",
				OkButtonContent = "Yes",
				Closed = async (value) =>
				{
					// Goes on only when the dialog returns a value that is not false, that is,
					// after Yes.
					if (value.HasValue && !object.Equals(value, false))
					{
						AddIsBusy();
						bool success = false;
						// The current token is released and a fresh one is created for the save
						// request.
						ReleaseCurrentCancelationToken();
						var token = CreateCurrentCancelationToken();
						try
						{
							// The selected item is marked deleted in place and sent as a
							// one-element list.
							CrewTravelCostCollection.SelectedItem.IsDeleted = true;
							success = await VMService.DataService.CrewTravelAPI.SaveTravelCostDetails(new List<TravelCostHeaderResponse>() { CrewTravelCostCollection.SelectedItem }, token);

						}
						catch (System.Exception) { }
						// Any exception leaves success false, which leads to the error alert.
						RemoveIsBusy();

						if (success)
						{
							VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} deleted successfully", "Travel Cost"));
							RefreshDetails(null);
						}
						else
						{
							VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} delete failed", "Travel Cost"));
						}


					}
				}
			};
			VMService.DialogService.Confirm(param);
		}

		private bool CanArchive()
		{
			return CrewTravelCostCollection != null && CrewTravelCostCollection.SelectedItem != null
				   && !CrewTravelCostCollection.SelectedItem.IsArchived;
		}

		private void Archive()
		{
			var param = new DialogParameters()
			{
				Content = "Are you sure you want to archive selected item?",
				CancelButtonContent = "No",
				OkButtonContent = "Yes",
				Closed = async (value) =>
				{
					// Same confirmation rule as delete: only a non-false result saves.
					if (value.HasValue && !object.Equals(value, false))
					{
						AddIsBusy();
						bool success = false;
						ReleaseCurrentCancelationToken();
						var token = CreateCurrentCancelationToken();
						try
						{
							// The archived flag is set on the selected item before it is sent.
							CrewTravelCostCollection.SelectedItem.IsArchived = true;
							success = await VMService.DataService.CrewTravelAPI.SaveTravelCostDetails(new List<TravelCostHeaderResponse>() { CrewTravelCostCollection.SelectedItem }, token);

						}
						catch (System.Exception) { }
						RemoveIsBusy();

						if (success)
						{
							VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} archived successfully.", "Travel Cost"));
							// After a successful save the list is reloaded with the stored
							// parameter.
							RefreshDetails(null);
						}
						else
						{
							VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} archived failed.", "Travel Cost"));
						}


					}
				}
			};
			VMService.DialogService.Confirm(param);
		}


		/// <summary>
		/// The argument is not used, and every selection change re-evaluates all three commands.
		/// </summary>
		private void OnCrewTravelCostChanged(TravelCostHeaderResponse selectedItem)
		{
			RaiseCommandChanges();
		}

		/// <summary>
		/// newDestinationCountryId is ignored, and the tab reloads with the Parameter it already
		/// holds.
		/// </summary>
		private void RefreshDetails(string newDestinationCountryId)
		{
			Refresh(Parameter);
		}

		/// <summary>
		/// The collection is cleaned up and dropped, and the command fields are cleared so the
		/// getters would build new ones.
		/// </summary>
		public override void Cleanup()
		{
			if (CrewTravelCostCollection != null)
			{
				CrewTravelCostCollection.Cleanup();
				CrewTravelCostCollection = null;
			}
			_archiveCommand = null;
			_deleteCommand = null;
			_editCommand = null;

			base.Cleanup();
		}
	}
}
