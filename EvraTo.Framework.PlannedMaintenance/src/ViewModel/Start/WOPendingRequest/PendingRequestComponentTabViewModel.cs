/*
 * Loads a vessel's pending component requests into a tab's list and opens the selected one for
 * viewing. Three mode flags (requested, history, all) are mutually exclusive: turning one on
 * clears the other two and starts a reload. The reload builds a request from the flags and the
 * vessel id, calls the vessel service, and replaces Requests with a new collection. Changing the
 * selection re-evaluates the view command, which opens one of two screens depending on whether the
 * row has a VprId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest {
	public class PendingRequestComponentTabViewModel:TabItemViewModel {
		#region fields

		private string _vesselId;
		private bool _isRequested;
		private bool _isAll;
		private bool _isHistory;
		private SpecialisedObservableCollection<PendingComponentResponseViewModel> _requests;
		private PendingComponentResponseViewModel _selectedRequest;

		#endregion // fields

		#region relay commands

		private RelayCommand _viewCommand;

		#endregion // relay commands

		#region properties

		/// <summary>
		/// Only a change to true does any work. The other two flags are set to false, and their
		/// setters ignore false, so the switch cannot loop. The load is started without being
		/// awaited.
		/// </summary>
		public bool IsRequested {
			get => _isRequested;
			set {
				if(Set(() => IsRequested, ref _isRequested, value)) {
					if(IsRequested) {
						IsHistory = IsAll = false;
						 GetPendingRequests();
					}
				}
			}
		}

		public bool IsAll {
			get => _isAll;
			set {
				if(Set(() => IsAll, ref _isAll, value)) {
					if(IsAll) {
						IsRequested = IsHistory = false;
						 GetPendingRequests();
					}
				}
			}
		}

		public bool IsHistory {
			get => _isHistory;
			set {
				if(Set(() => IsHistory, ref _isHistory, value)) {
					if(IsHistory) {
						IsRequested = IsAll = false;
						 GetPendingRequests();
					}
				}
			}
		}

		public SpecialisedObservableCollection<PendingComponentResponseViewModel> Requests {
			get => _requests;

			set => Set(() => Requests, ref _requests, value);
		}

		public PendingComponentResponseViewModel SelectedRequest {
			get => _selectedRequest;
			set {
				if(Set(() => SelectedRequest, ref _selectedRequest, value)) {
					OnSelectedRequestChanged();
				}
			}
		}

	    public RelayCommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView));

		#endregion // properties

		#region constructor

		public PendingRequestComponentTabViewModel(INavigationContext context, string vesselId)
			:base(context, "COMPONENT", false) {
			_vesselId = vesselId;
		}

		public PendingRequestComponentTabViewModel()
			:base(NavigationContext.DesignContext(), "COMPONENT", false) {

			if(IsInDesignMode) {
			}
		}

		#endregion // constructor

		#region methods

		#region virtual

		/// <summary>
		/// On first selection this loads the "all" list. If IsAll is already true, the setter sees
		/// no change and nothing reloads, so reselecting the tab keeps the current rows.
		/// </summary>
		protected override void OnSelected() {
			IsAll = true;
			base.OnSelected();
		}

		#endregion // virtual

		/// <summary>
		/// Always assigns a new collection to Requests after the call, rather than adding to the
		/// old one. The collection is empty when the call was cancelled, returned null, or returned
		/// no rows.
		/// </summary>
		private async Task GetPendingRequests() {
			AddIsBusy();

			List<PendingComponentResponse> componentRequest = null;
			PendingComponentRequest request = GetRequestParameter();

			// Each load releases the current token and creates its own, so the service call runs
			// under a token tied to this load.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			try {

				if(request != null) {
					componentRequest = await VMService.DataService.VesselServiceCoreAPI.GetPendingComponentRequestList(request, token);
				}

			} catch(OperationCanceledException) {
			} finally {
				RemoveIsBusy();
			}

			// Example: a canceled call leaves componentRequest null, so the tab binds an empty
			// collection instead of null.
			if(componentRequest is not null && componentRequest.Any()) {
				Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(NavigationContext, componentRequest.Select(req => new PendingComponentResponseViewModel(req, NavigationContext)));
			} else {
				Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(NavigationContext);
			}

		}

		#region property-changed-handlers

		private void OnSelectedRequestChanged() {
			RaiseCommandChanges();
		}

		#endregion // property-changed-handlers

		private void RaiseCommandChanges() {
			_viewCommand?.RaiseCanExecuteChanged();
		}

		#region helper-methods

		/// <summary>
		/// In "all" mode both IsRequested and IsHistory are false. That pair of false values is how
		/// "all" reaches the service.
		/// </summary>
		private PendingComponentRequest GetRequestParameter() {

            return new PendingComponentRequest() { 
            
                IsPendingRequest = IsRequested,
                IsHistoryRequest = IsHistory,
                VesselId = _vesselId
            };
        }

		#region view

		/// <summary>
		/// Enabled only while a row is selected; OnSelectedRequestChanged re-raises
		/// CanExecuteChanged so the UI follows the selection.
		/// </summary>
		private bool CanView() {
			return _selectedRequest is not null;
		}

		private void View() {

			// A row without a VprId opens the component editor by component id, with a vessel menu
			// item built from the row. A row with a VprId opens the process-request dialog in view
			// mode, using the row's own component, request and vessel ids.
			if (_selectedRequest is not null && string.IsNullOrWhiteSpace(_selectedRequest.VprId))
			{
				VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _selectedRequest.ComponentId, null, GetSelectedVessel(), null, true, false, true, null, false);
			}
			else if (_selectedRequest is not null && !string.IsNullOrWhiteSpace(_selectedRequest.VprId))
			{
                PMSNavigationParameter parameter = 
                    new PMSNavigationParameter() 
                    { ComponentId = _selectedRequest.ComponentId, 
                        RequestId = _selectedRequest.VprId,
                        VesselId = _selectedRequest.VesselId ,
                        IsInViewMode = true,
                        

                    };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdateComponentProcessRequestDialog(NavigationContext,
                    parameter);
			}

		}

		#endregion // view

		/// <summary>
		/// Wraps the selected row's vessel name and id as a vessel-type menu item for the component
		/// editor. Returns null when nothing is selected.
		/// </summary>
		private UserMenuItem GetSelectedVessel() {
            if (_selectedRequest is not null) {
                return new UserMenuItem() {
                    DisplayText = _selectedRequest.VesselName,
                    Identifier = _selectedRequest.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }
            return null;
        }

		#endregion // helper-methods

		#region Cleanup

		/// <summary>
		/// Cleans up the collection and the selected row, then nulls them so later access finds
		/// nothing. Dropping the cached command means ViewCommand would build a fresh one. Base
		/// cleanup runs last.
		/// </summary>
		public override void Cleanup() {
			if(_requests is not null) {
				_requests.Cleanup();
				_requests = null;
			}

			if(_selectedRequest is not null) {
				_selectedRequest.Cleanup();
				_selectedRequest = null;
			}

			_viewCommand = null;
            base.Cleanup();
		}

		#endregion // Cleanup
		#endregion // methods
	}
}
