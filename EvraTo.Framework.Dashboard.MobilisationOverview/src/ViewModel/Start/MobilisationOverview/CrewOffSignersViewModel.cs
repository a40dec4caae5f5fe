/*
 * Drives a mobilisation tab that lists crew signing off from a selected crew pool within a number
 * of days. Refresh or the search command fills a shared request from the selected cell and
 * NextDays and reloads the collection. When that reload completes, each row gets the cell, and
 * flight booking details fetched by TriId are merged into matching rows. A travel-detail change
 * message from the same navigation context re-fetches the selected row by ServiceId and replaces
 * it in place. Initialise must run before searching, and Cleanup unregisters the message handler
 * and drops the list, request and commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.CrewFly2c;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
	/// <summary>
	/// Tab view model refreshed with a MobilisationTabRefreshParameter, whose cell selects the crew
	/// pool to search.
	/// </summary>
	public class CrewOffSignersViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
	{
		/// <summary>
		/// The date parts are joined with hyphens, which no culture replaces, so 5 March
		/// 2025 gives OffSigners_05-03-2025.
		/// </summary>
		public String ExportFileName => $"OffSigners_{DateTime.Now:dd-MM-yyyy}";
		/// <summary>
		/// Day window sent as SigningOffInNextDays; Initialise sets 30 and Clear sets 0, not back
		/// to 30.
		/// </summary>
		int? _nextDays = null;
		public int? NextDays
		{
			get { return _nextDays; }
			set { Set(() => NextDays, ref _nextDays, value); }
		}

		/// <summary>
		/// The setter also re-queries SearchCommand, because CanSearch depends only on this cell
		/// being non-null.
		/// </summary>
		Lookup _selectedMobilisationCell = null;
		public Lookup SelectedMobilisationCell
		{
			get
			{
				return _selectedMobilisationCell;
			}
			set
			{
				Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value);
				RaiseCommandChanges();
			}
		}

		/// <summary>
		/// One request object is reused by every search and by the row re-fetch, which writes its
		/// ServiceId.
		/// </summary>
		private CrewMOOffSignerDetailRequest _request = null;
		public CrewMOOffSignerDetailRequest Request
		{
			get { return _request; }
			set { Set(() => Request, ref _request, value); }
		}

		private CrewOffSignerCollectionViewModel _crewOffSignerList;
		public CrewOffSignerCollectionViewModel CrewOffSignerList
		{
			get { return _crewOffSignerList; }
			set { Set(() => CrewOffSignerList, ref _crewOffSignerList, value); }
		}

		private RelayCommand _searchCommand;
		public RelayCommand SearchCommand
		{
			get
			{
				// Created once on first access; Cleanup nulls the field so a later access builds a
				// new command.
				return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
			}
		}

		private RelayCommand _clearCommand;
		public RelayCommand ClearCommand
		{
			get
			{
				return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
			}
		}

		private RelayCommand<CrewMOOffSignerDetailResponseViewModel> _navigateToTravelDetailsCommand;
		public RelayCommand<CrewMOOffSignerDetailResponseViewModel> NavigateToTravelDetailsCommand
		{
			get
			{
				return _navigateToTravelDetailsCommand ?? (_navigateToTravelDetailsCommand = new RelayCommand<CrewMOOffSignerDetailResponseViewModel>(NavigateToTravelDetails, CanNavigateToTravelDetails));
			}
		}

		/// <summary>
		/// Booking results for the current rows, written by FetchCrewFlightBookingDetailsAsync and
		/// read by InitTravelDetailsForFly2cRecordsAsync.
		/// </summary>
		List<CrewFlightBookingDetails> _crewFlightBookingDetails = null;

		public CrewOffSignersViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
			   : base(navigationContext, "OFFSIGNERS", false)
		{
			// Paired with the Unregister in Cleanup; until then this instance keeps receiving
			// travel-detail change messages.
			Messenger.Default.Register<EntityChangedMessage<CrewTravelDetailMainViewModel>>(this,RefreshLineupDetails);
		}

		#region Overridden Methods

		/// <summary>
		/// Request and the list must exist before Search, which does nothing while Request is null.
		/// </summary>
		public override void Initialise()
		{
			Request = new CrewMOOffSignerDetailRequest();
			CrewOffSignerList = new CrewOffSignerCollectionViewModel(NavigationContext);
			NextDays = 30;

			base.Initialise();
		}

		public override void Refresh(MobilisationTabRefreshParameter parameter)
		{
			// A parameter without a cell or cell identifier leaves the current selection and
			// results untouched.
			if (parameter != null && parameter.MobilisationCell != null && parameter.MobilisationCell.Identifier != null)
			{
				SelectedMobilisationCell = parameter.MobilisationCell;
				Search();
			}
		}

		#endregion

		#region Private Methods

		private void RaiseCommandChanges()
		{
			if (SearchCommand != null)
			{
				SearchCommand.RaiseCanExecuteChanged();
			}
		}

		private void Search()
		{
			if (SelectedMobilisationCell != null && Request != null)
			{
				Request.CrewPoolId = SelectedMobilisationCell.Identifier;
				Request.SigningOffInNextDays = NextDays;
				// Cleared because RefreshLineupDetails narrows the shared request to one service;
				// a search always covers the whole pool.
				Request.ServiceId = null;
				CrewOffSignerList.SearchRequest = Request;
				this.CrewOffSignerList.Refresh();
				// Removing before adding keeps exactly one SetSelectedMobCell subscription however
				// many searches run.
				this.CrewOffSignerList.OnRefreshComplete -= this.SetSelectedMobCell;
				this.CrewOffSignerList.OnRefreshComplete += this.SetSelectedMobCell;
			}
		}

		public void Clear()
		{
			NextDays = 0;
			if (CrewOffSignerList != null)
			{
				CrewOffSignerList.Clear();
			}
		}

		/// <summary>
		/// Runs as the collection's refresh-complete handler, so it returns void and cannot be
		/// awaited by the collection.
		/// </summary>
		async void SetSelectedMobCell()
		{
			CrewOffSignerList.ToList().ForEach(x =>
			{
				x.SelectedMobilisationCell = SelectedMobilisationCell;
			});
			// Initialize the travel details required for fly2c booking
			try
			{
				await this.InitTravelDetailsForFly2cRecordsAsync();
			}
			catch (Exception)
			{
			}
		}

		private bool CanSearch()
		{
			return SelectedMobilisationCell != null;
		}
				
		private async Task InitTravelDetailsForFly2cRecordsAsync()
		{
			if (this.CrewOffSignerList != null && this.CrewOffSignerList.Any())
			{
				// Every entry is tagged OnBoard, so each row is a candidate for an onboard update.
				var allCrewList = this.CrewOffSignerList.Select(x => new { TravelType = TravelType.OnBoard, CrewDetails = x }).ToList();
				var triIds = new List<string>();
				// Reset before fetching so a cancelled fetch leaves it null and no earlier
				// bookings are applied.
				_crewFlightBookingDetails = null;
				triIds.AddRange(this.CrewOffSignerList.Where(x => !string.IsNullOrWhiteSpace(x.TriId)).Select(x => x.TriId));
				await this.FetchCrewFlightBookingDetailsAsync(triIds, CancellationToken.None);

				if (_crewFlightBookingDetails != null && _crewFlightBookingDetails.Any() && allCrewList != null && allCrewList.Any())
				{
					// Compares every row with every booking, e.g. 3 rows and 2 bookings make 6
					// TriId checks; a row is updated once per booking whose TriId matches.
					foreach (var crew in allCrewList)
					{
						foreach (var bookingDetails in _crewFlightBookingDetails)
						{
							// Update onboard travel details 
							var travelDetails = crew.CrewDetails;
							if (crew.TravelType == TravelType.OnBoard && crew.CrewDetails.TriId == bookingDetails.TriId)
							{
								travelDetails.UpdateOnboardTravelDetails(bookingDetails.FlightDuration, bookingDetails.FromDesc, bookingDetails.ToDesc);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Determines whether this instance [can navigate to travel details] the specified selected item.
		/// </summary>
		/// <param name="selectedItem">The selected item.</param>
		/// <returns>
		///   <c>true</c> if this instance [can navigate to travel details] the specified selected item; otherwise, <c>false</c>.
		/// </returns>
		private bool CanNavigateToTravelDetails(CrewMOOffSignerDetailResponseViewModel selectedItem)
		{
			// Always true, so navigation is gated only by the null and LineupName checks in
			// NavigateToTravelDetails.
			return true;
		}

		/// <summary>
		/// Navigates to travel details.
		/// </summary>
		/// <param name="selectedItem">The selected item.</param>
		private void NavigateToTravelDetails(CrewMOOffSignerDetailResponseViewModel selectedItem)
		{
			if (selectedItem != null && CanNavigateToTravelDetails(selectedItem) && !string.IsNullOrWhiteSpace(selectedItem.LineupName))
			{
				CrewTravelParameter parameter = GetTravelParameter(selectedItem);
				// Opens the add/edit travel dialog for the clicked row's TriId and ServiceId with
				// the two flags false.
				this.VMService.ModuleNavigationService.Crew.CrewingNavigateAddEditTravelDialogView(this.NavigationContext, parameter, selectedItem.TriId, false, false, selectedItem.ServiceId, null);
			}
		}


		/// <summary>
		/// Gets the travel parameter.
		/// </summary>
		/// <param name="currentRow">The current row.</param>
		private CrewTravelParameter GetTravelParameter(CrewMOOffSignerDetailResponseViewModel currentRow)
		{
			// Header fields come from the list's SelectedItem, not from currentRow; with no
			// selection they keep their defaults.
			CrewTravelParameter parameter = new CrewTravelParameter();
			if (CrewOffSignerList != null && CrewOffSignerList.SelectedItem != null)
			{
				parameter.LineupId = CrewOffSignerList.SelectedItem.LineupId;
				parameter.VesselName = CrewOffSignerList.SelectedItem.VesselName;
				parameter.ArrivalDate = CrewOffSignerList.SelectedItem.ArrivalDate;
				parameter.DepartureDate = CrewOffSignerList.SelectedItem.DepartureDate;
				parameter.PortName = CrewOffSignerList.SelectedItem.PortName;
				parameter.IsHistoricalTravelDetails = CrewOffSignerList.SelectedItem.IsHistorical;
			}


			// The passenger list holds at most one entry, the clicked row.
			parameter.PassengerList = new SpecialisedObservableCollection<CrewTravelParameter>();
			var selectedCrew = new SpecialisedObservableCollection<CrewMOOffSignerDetailResponseViewModel>();

			if (currentRow != null)
			{
				selectedCrew.Add(currentRow);
			}

			if (selectedCrew != null && selectedCrew.Any())
			{
				// Each passenger is typed as onboard, using the enum's description and key value.
				var travelType = EnumsHelper.GetDescription(TravelType.OnBoard);
				var travelTypeIdentifier = EnumsHelper.GetKeyValue(TravelType.OnBoard);
				foreach (var crew in selectedCrew)
				{
					parameter.PassengerList.Add(
						new CrewTravelParameter()
						{
							CrewId = crew.CrewId,
							CrewServiceId = crew.ServiceId,
							CrewFirstName = crew.CrewFirstName,
							CrewLastName = crew.CrewLastName,
							CrewType = travelType,
							CrewTypeId = travelTypeIdentifier,
							Rank = crew.RankShortCode,
							Nationality = crew.NatId
						});
				}
			}

			return parameter;
		}

		#endregion

		private async Task FetchCrewFlightBookingDetailsAsync(List<string> triIds, CancellationToken token)
		{
			// Busy state is added and removed in finally, so it stays balanced even when the call
			// throws.
			this.AddIsBusy();
			try
			{
				var existingDataService = this.VMService.DataService.CrewFly2cService;
				var req = new CrewFlightBookingRequest()
				{
					TriIds = triIds
				};
				// Exceptions other than cancellation propagate to SetSelectedMobCell, which
				// discards them.
				_crewFlightBookingDetails = await existingDataService.GetCrewFlightBookingDetailsAsync(req, token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				this.RemoveIsBusy();
			}
		}

		private void RefreshLineupDetails(EntityChangedMessage<CrewTravelDetailMainViewModel> message)
		{
			// Messages raised in other navigation contexts are ignored.
			if (this.NavigationContext != null && string.Equals(message.ContextId, this.NavigationContext.ID))
			{
				if (this.CrewOffSignerList != null && this.CrewOffSignerList.Any() && this.CrewOffSignerList.SelectedItems != null && this.CrewOffSignerList.SelectedItems.Any() && this.Request != null)
				{
					// Narrows the shared request to the selected row's service; the next Search
					// resets it to null.
					this.Request.ServiceId = this.CrewOffSignerList.SelectedItem.ServiceId;
					// Started without awaiting, so this handler returns before the row is
					// replaced.
					this.UpdateLineupSelectedOffSignerCrewDetailsAsync(this.Request);
				}
			}
		}

		private async Task UpdateLineupSelectedOffSignerCrewDetailsAsync(CrewMOOffSignerDetailRequest searchRequest)
		{
			// A default paged request wraps the narrowed search request.
			var request = new PagedRequest();
			if (searchRequest != null && searchRequest.ServiceId != null && searchRequest.ServiceId.Any())
			{
				this.AddIsBusy();
				PagedResponse<List<CrewMOOffSignerDetailResponse>> result = null;
				try
				{
					result = await this.VMService.DataService.CrewingDataserviceAPI.GetMOOffsignerDetailsByPoolId(new Framework.Common.Model.Common.CorePagedRequest<CrewMOOffSignerDetailRequest>(request, searchRequest), this.GetCurrentCancellationToken());
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					this.RemoveIsBusy();
				}

				// Continues only when some returned item shares a ServiceId with a current row; a
				// cancelled call leaves result null and skips this.
				if (this.CrewOffSignerList != null && this.CrewOffSignerList.Any() && result != null
					&& result.Result.Any(x => this.CrewOffSignerList.Select(y => y.ServiceId).ToList().Contains(x.ServiceId)))
				{
					// Matches on ServiceId and CrewId of the first returned item only; any further
					// items are not used.
					var itemToUpdate = this.CrewOffSignerList.FirstOrDefault(x => x.ServiceId == result.Result.FirstOrDefault().ServiceId && x.CrewId == result.Result.FirstOrDefault().CrewId);
					var index = this.CrewOffSignerList.IndexOf(itemToUpdate);
					if (index >= 0)
					{
						// Replacing by index swaps in a new row view model built from that first
						// item, keeping the row's position.
						this.CrewOffSignerList[index] = new CrewMOOffSignerDetailResponseViewModel(result.Result.FirstOrDefault(), this.NavigationContext);
					}
				}
			}
		}

		/// <summary>
		/// Undoes the constructor's registration first so no message reaches the view model while
		/// it is torn down.
		/// </summary>
		public override void Cleanup()
		{
			Messenger.Default.Unregister<EntityChangedMessage<CrewTravelDetailMainViewModel>>(this, RefreshLineupDetails);
			if (_crewFlightBookingDetails != null && _crewFlightBookingDetails.Any())
			{
				_crewFlightBookingDetails.Clear();
				_crewFlightBookingDetails = null;
			}
			if (this.Request != null)
			{
				this.Request = null;
			}
			// Only a non-empty list is cleared and nulled; an empty list is left assigned.
			if (this.CrewOffSignerList != null && this.CrewOffSignerList.Any())
			{
				this.CrewOffSignerList.Clear();
				this.CrewOffSignerList = null;
			}

			_searchCommand = null;
			this._navigateToTravelDetailsCommand = null;
			// Invalidates a currency lookup cache through a static helper call on teardown.
			CurrencyLookupCacheHelper.InvalidateCache();
			base.Cleanup();
		}

	}
}
