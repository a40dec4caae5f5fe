/*
 * Loads a pending request to delete a work order and lets the user approve or reject it.
 * RefreshAsync first copies ids from the navigation parameter into fields, then runs four loads in
 * parallel: the vessel header, the work order header (which then loads the system area hierarchy),
 * the component header, and the delete request itself. Each change to the loaded request
 * re-evaluates the Approve and Reject commands, which stay disabled until the request is dirty.
 * Approving or rejecting sets the status, submits the request, and on success broadcasts through
 * the messenger, shows an alert and closes the view.
 */
#region Namespace
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
	public class DeleteProcessRequestNavigationViewModel : BaseNavigationViewModel
	{
		#region Fields

		/// <summary>
		/// These ids are filled by ExtractParameters; a loader skips its service call when an id it
		/// needs is null or whitespace.
		/// </summary>
		private string _vesselId;
		private string _componentId;
		private string _workorderId;
		private string _requestId;
		private string _scheduleTaskId;
		private string _systemAreaId;
		private string _parentId;
		/// <summary>
		/// Set by Approve or Reject before submitting, so the success alert in ProcessRequestAsync
		/// picks the matching text.
		/// </summary>
		private bool _isApprove = false;

		private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
		private VesselHeaderDetailViewModel _vesselHeaderDetail;
		private ComponentSearchResponseViewModel _componentDetails;
		private WorkOrderHeaderDetailViewModel _headerDetails;
		private Boolean _isViewMode;
		private DeleteWorkOrderRequestViewModel _deleteWORequest;
		#endregion

		#region Properties
		public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
		{
			get { return _componentHierarchy; }
			set
			{
				Set(() => ComponentHierarchy, ref _componentHierarchy, value);
			}
		}

		public VesselHeaderDetailViewModel VesselHeaderDetail
		{
			get { return _vesselHeaderDetail; }
			set
			{
				Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
			}
		}

		public ComponentSearchResponseViewModel ComponentDetails
		{
			get { return _componentDetails; }
			set
			{
				Set(() => ComponentDetails, ref _componentDetails, value);
			}
		}

		public WorkOrderHeaderDetailViewModel HeaderDetails
		{
			get { return _headerDetails; }
			set
			{
				Set(() => HeaderDetails, ref _headerDetails, value);
			}
		}

		public Boolean IsViewMode
		{
			get { return _isViewMode; }
			set
			{
				Set(() => IsViewMode, ref _isViewMode, value);
			}
		}

		public DeleteWorkOrderRequestViewModel DeleteWORequest
		{
			get { return _deleteWORequest; }
			set
			{
				Set(() => DeleteWORequest, ref _deleteWORequest, value);
			}
		}


		#endregion

		#region Command
		RelayCommand _navigateComponentDetailCommand;
		public RelayCommand NavigateComponentDetailCommand
		{
			get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
		}
		RelayCommand _approveCommand;
		public RelayCommand ApproveCommand
		{
			get { return _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove)); }
		}
		RelayCommand _rejectCommand;
		public RelayCommand RejectCommand
		{
			get { return _rejectCommand ?? (_rejectCommand = new RelayCommand(Reject, CanReject)); }
		}
		#endregion
		#region Ctor

		/// <summary>
		/// The title becomes "View Process Request" in ExtractParameters when the parameter asks
		/// for view mode.
		/// </summary>
		public DeleteProcessRequestNavigationViewModel() : base("Process Request", "Process Request", null) { }

		#endregion

		#region Overrides

		/// <summary>
		/// ExtractParameters must run first because every loader reads the id fields it sets. A new
		/// token is created for each refresh and passed to three loaders; the vessel header loader
		/// takes none. Cancellation is swallowed here and also inside each loader, so a cancelled
		/// refresh just leaves unloaded properties as they were.
		/// </summary>
		public override async Task RefreshAsync(Object parameter)
		{
			ExtractParameters(parameter);
			AddIsBusy();

			ReleaseCurrentCancelationToken();
			CancellationToken cancellationToken = CreateCurrentCancelationToken();

			try
			{
				await Task.WhenAll(GetVesselHeaderDetail(), GetWorkOrderHeaderDetail(cancellationToken), GetComponetDetails(cancellationToken), GetDeleteRequestDetail(cancellationToken));
			}
			catch (OperationCanceledException exc) { }
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Makes the bound buttons query CanApprove and CanReject again; called on every property
		/// change of the loaded request.
		/// </summary>
		public override void RaiseCommandChanges()
		{
			if (ApproveCommand != null)
			{
				ApproveCommand.RaiseCanExecuteChanged();
			}
			if (RejectCommand != null)
			{
				RejectCommand.RaiseCanExecuteChanged();
			}
			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Fails while no request is loaded, so Approve and Reject never submit an empty request.
		/// </summary>
		public override Boolean Validate()
		{
			return DeleteWORequest != null && DeleteWORequest.Validate() && base.Validate();
		}

		/// <summary>
		/// Closing is refused while any busy count is held, for example during a load or a submit.
		/// </summary>
		public override Boolean CanClose()
		{
			return !IsBusy;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// All three ids are required; if any is missing or the call is cancelled, DeleteWORequest
		/// keeps whatever value it had. The view model's PropertyChanged handler is what lets edits
		/// enable the commands.
		/// </summary>
		private async Task GetDeleteRequestDetail(CancellationToken token)
		{
			DeleteWorkOrderRequest result = null;
			try
			{
				if (!String.IsNullOrWhiteSpace(_workorderId) && !String.IsNullOrWhiteSpace(_requestId) && !String.IsNullOrWhiteSpace(_vesselId))
				{
					var request = new GetDeleteWorkOrderRequestDetailsRequest()
					{
						RequestId = _requestId,
						WorkOrderId = _workorderId,
						VesselId = _vesselId
					};
					result = await VMService.DataService.VesselServiceCoreAPI.GetDeleteWorkOrderRequestDetails(request, token);
				}
			}
			catch (OperationCanceledException ocExc) { }
			if (result != null)
			{
				DeleteWORequest = new DeleteWorkOrderRequestViewModel(result, NavigationContext, true);
				DeleteWORequest.PropertyChanged += DeleteWORequest_PropertyChanged;
			}
		}
		/// <summary>
		/// Both commands share the same rule: a loaded request that the user has changed.
		/// </summary>
		private Boolean CanApprove()
		{
			return DeleteWORequest != null && DeleteWORequest.IsDirty;
		}
		private Boolean CanReject()
		{
			return DeleteWORequest != null && DeleteWORequest.IsDirty;
		}
		/// <summary>
		/// The status is set before submitting so it goes out with the request. The returned task
		/// is not awaited, so the command returns at once while ProcessRequestAsync manages its own
		/// busy state.
		/// </summary>
		private void Approve()
		{
			if (DeleteWORequest != null)
			{
				if (Validate())
				{
					DeleteWORequest.StatusId = EnumsHelper.GetKeyValue(PMSRequestStatus.Approved);
					_isApprove = true;
					var task = ProcessRequestAsync();
				}
			}
		}
		private void Reject()
		{
			if (DeleteWORequest != null)
			{
				if (Validate())
				{
					DeleteWORequest.StatusId = EnumsHelper.GetKeyValue(PMSRequestStatus.Rejected);
					_isApprove = false;
					var task = ProcessRequestAsync();
				}
			}
		}
		/// <summary>
		/// A null result, from cancellation or a failed call, leaves the view open with no message.
		/// On success, two broadcasts of true go out: one on the fixed "ProcessRequestToken" and
		/// one on the parent id given in the navigation parameter, so recipients registered on
		/// either token can react before the view closes.
		/// </summary>
		private async Task ProcessRequestAsync()
		{
			EvraTo.DataServices.Shared.Contracts.UpdateResponse<Boolean> result = null;
			AddIsBusy();

			ReleaseCurrentCancelationToken();
			CancellationToken cancellationToken = CreateCurrentCancelationToken();
			try
			{
				result = await VMService.DataService.VesselServiceCoreAPI.CloseDeleteWorkOrderRequest(DeleteWORequest.Entity, cancellationToken);
			}
			catch (OperationCanceledException exc) { }
			finally
			{
				RemoveIsBusy();
			}
			if (result != null && result.OperationSuccess)
			{
				Messenger.Default.Send(true, "ProcessRequestToken");
				Messenger.Default.Send(true, _parentId);
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, _isApprove? "Delete request approved successfully.": "Delete request rejected successfully.");
				CloseAfterSave();
			}
		}
		private void DeleteWORequest_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		/// <summary>
		/// _systemAreaId is set only after the work order header loads, so this does nothing until
		/// that load has succeeded. The vessel id is passed as a Vessel menu item.
		/// </summary>
		private void NavigateComponentDetail()
		{
			if (!String.IsNullOrWhiteSpace(_systemAreaId) && !String.IsNullOrWhiteSpace(_componentId) && !String.IsNullOrWhiteSpace(_vesselId))
			{
				VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, null, new DataServices.Shared.Contracts.Common.UserMenuItem()
				{
					Identifier = _vesselId,
					UserMenuItemType = UserMenuItemType.Vessel
				}, null, true, false, false, null, false);
			}
		}
		private async Task GetComponetDetails(CancellationToken token)
		{
			ComponentSearchResponse result = null;
			try
			{
				if (!String.IsNullOrWhiteSpace(_componentId))
				{
					result = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
				}
			}
			catch (OperationCanceledException ocExc) { }
			if (result != null)
			{
				ComponentDetails = new ComponentSearchResponseViewModel(result, NavigationContext, false);
			}
		}
		/// <summary>
		/// A schedule task id marks a planned work order, whose header comes from the core API;
		/// without one the work order is unplanned and its header comes from the PMS service. The
		/// hierarchy load waits for this header because it needs the header's system area id.
		/// </summary>
		private async Task GetWorkOrderHeaderDetail(CancellationToken token)
		{
			WorkOrderHeaderDetail result = null;
			try
			{
				if (!String.IsNullOrWhiteSpace(_workorderId))
				{
					if (!String.IsNullOrWhiteSpace(_scheduleTaskId))
					{
						result = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workorderId, token);
					}
					else
					{
						result = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workorderId, token);
					}
				}
			}
			catch (OperationCanceledException ocExc) { }
			if (result != null)
			{
				HeaderDetails = new WorkOrderHeaderDetailViewModel(result, NavigationContext, _vesselId);
				_systemAreaId = result.SystemAreaId;
				await GetSystemAreaPath(result.SystemAreaId, token);
			}
		}
		/// <summary>
		/// With both vessel and component ids, the hierarchy is requested by component; otherwise
		/// it is requested by the given system area id. The result is sorted by Index in descending
		/// order, so indices 0, 1, 2 are shown as 2, 1, 0. A null or empty result clears
		/// ComponentHierarchy.
		/// </summary>
		private async Task GetSystemAreaPath(String componentCategoryId, CancellationToken cancelToken)
		{
			List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
			try
			{
				if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
				{
					componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
					{
						VesselId = _vesselId,
						ComponentId = _componentId,
						SystemAreaId = null
					}, cancelToken);
				}
				else
				{
					componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
					{
						VesselId = _vesselId,
						ComponentId = null,
						SystemAreaId = componentCategoryId
					}, cancelToken);
				}
			}
			catch (OperationCanceledException ocExc) { }
			if (componentHierarchy != null && componentHierarchy.Any())
			{
				ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
				ComponentHierarchy = ComponentHierarchy.OrderByDescending(x=>x.Index).ToList();
			}
			else
			{
				ComponentHierarchy = null;
			}
		}
		/// <summary>
		/// The header view model is created once and reused on later refreshes; only its VesselId
		/// is updated before each reload. It holds its own busy count in addition to the one held
		/// by RefreshAsync.
		/// </summary>
		private async Task GetVesselHeaderDetail()
		{
			if (VesselHeaderDetail == null)
			{
				VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
			}
			VesselHeaderDetail.VesselId = _vesselId;
			AddIsBusy();
			await VesselHeaderDetail.RefreshDetail();
			RemoveIsBusy();
		}
		/// <summary>
		/// A parameter of any other type leaves the previous ids in place. The title is switched to
		/// view mode here but never switched back.
		/// </summary>
		private void ExtractParameters(object parameter)
		{
			if (parameter is PMSNavigationParameter navParam)
			{
				this._workorderId = navParam.WorkOrderId;
				this._scheduleTaskId = navParam.ScheduleTaskId;
				this._componentId = navParam.ComponentId;
				this._vesselId = navParam.VesselId;
				this._parentId = navParam.ParentId;
				this._requestId = navParam.RequestId;
				this.IsViewMode = navParam.IsInViewMode;
			}
			if (IsViewMode)
			{
				this.Title = "View Process Request";
			}
		}
		#endregion

		#region Cleanup

		/// <summary>
		/// Each child is cleaned up before its property is cleared; every hierarchy item is cleaned
		/// up before the list is emptied.
		/// </summary>
		public override void Cleanup()
		{
			if (VesselHeaderDetail != null)
			{
				VesselHeaderDetail.Cleanup();
				VesselHeaderDetail = null;
			}
			if (ComponentHierarchy != null)
			{
				ComponentHierarchy.ForEach(x => x.Cleanup());
				ComponentHierarchy.Clear();
				ComponentHierarchy = null;
			}
			if (ComponentDetails != null)
			{
				ComponentDetails.Cleanup();
				ComponentDetails = null;
			}
			if (HeaderDetails != null)
			{
				HeaderDetails.Cleanup();
				HeaderDetails = null;
			}
			if (DeleteWORequest != null)
			{
				DeleteWORequest.Cleanup();
				DeleteWORequest = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}
