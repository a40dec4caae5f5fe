/*
 * View model for a screen that either shows an existing component edit request or builds a new
 * pending one from a component's current values, and then sends it. RefreshAsync reads the
 * navigation parameter and runs four loads at once: hierarchy, component header, vessel header and
 * any existing request. Only when no source id was passed does it then build the new request, in
 * an order that depends on those loads. SendRequestCommand is enabled from the navigation
 * context's dirty flag and a permission lookup. Sending validates, saves, shows an alert, runs the
 * caller's callback and closes the screen.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
	public class UpdateComponentRequestViewModel : BaseNavigationViewModel
	{

		#region Members
		Action _onSaveExecuted;
		string _vesselId;
		string _componentId;
		/// <summary>
		/// A non-blank value means an existing request is loaded and shown. A blank value makes
		/// RefreshAsync build a new request instead.
		/// </summary>
		string _vprId;
		VesselUserMain _currentUser;
		private VesselHeaderDetailViewModel _vesselHeaderDetail;
		private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
		private ComponentSearchResponseViewModel _componentDetails;
		EditComponentRequestViewModel _requestDetail;
		private PMSComponentRequestViewModel _processRequestDetail;
		private bool _isInViewMode;
		private RelayCommand _sendRequestCommand;
		#endregion

		#region Properties
		public VesselHeaderDetailViewModel VesselHeaderDetail
		{
			get { return _vesselHeaderDetail; }
			set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
		}
		public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
		{
			get { return _componentHierarchy; }
			set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
		}
		public ComponentSearchResponseViewModel ComponentDetails
		{
			get { return _componentDetails; }
			set { Set(() => ComponentDetails, ref _componentDetails, value); }
		}
		public EditComponentRequestViewModel RequestDetail
		{
			get { return _requestDetail; }
			set { Set(() => RequestDetail, ref _requestDetail, value); }
		}
		public PMSComponentRequestViewModel ProcessRequestDetail
		{
			get { return _processRequestDetail; }
			set { Set(() => ProcessRequestDetail, ref _processRequestDetail, value); }
		}

		public bool IsInViewMode
		{
			get { return _isInViewMode; }
			set { Set(() => IsInViewMode, ref _isInViewMode, value); }
		}
		public RelayCommand SendRequestCommand
		{
			// Created lazily on first access. Cleanup nulls the field, so a later access builds a
			// new command.
			get { return _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendRequest, CanSendRequest)); }
		}
		#endregion

		#region Constructor
		public UpdateComponentRequestViewModel() : base("Update Request", "Update Request")
		{

		}
		#endregion
		#region Refresh
		public override async Task RefreshAsync(object parameter)
		{
			ExtractParameters(parameter);

			// The new token goes to the hierarchy, component and request loads. The vessel header
			// load does not take it.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			AddIsBusy();

			try
			{
				//Load comp hierachy
				Task taskGetComponentHierarchy = GetComponentHierarchy(token);

				//Load comp details
				Task taskGetComponentDetails = GetComponentDetails(token);

				//Load comp detail to display on top
				Task getVesselHeaderDtailTask = GetVesselHeaderDetail();

				//Load edit comp request
				Task taskGetEditRequest = GetEditRequestDetail(token);

				// Cancellation is swallowed here, and the busy count is released in finally even
				// when another exception escapes.
				await Task.WhenAll(taskGetComponentHierarchy, taskGetComponentDetails,
					getVesselHeaderDtailTask,
					taskGetEditRequest
					);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			// This runs after the loads finished or were cancelled. The order matters:
			// SetEditRequestDetail seeds from ComponentDetails, and InitPMSComponentRequest reads
			// both RequestDetail's entity and the current user.
			if (string.IsNullOrWhiteSpace(_vprId))
			{
				GetCurrentUserDetails();
				SetEditRequestDetail();
				InitPMSComponentRequest();
			}
		}

		public override void RaiseCommandChanges()
		{
			if (_sendRequestCommand != null)
				_sendRequestCommand.RaiseCanExecuteChanged();

			base.RaiseCommandChanges();
		}
		#endregion

		#region Methods
		private void ExtractParameters(object parameter)
		{
			// Any other parameter type leaves the fields from the previous refresh unchanged.
			if (parameter is PMSNavigationParameter navigationParameter)
			{
				_vesselId = navigationParameter.VesselId;
				_componentId = navigationParameter.ComponentId;
				_onSaveExecuted = navigationParameter.SaveAction;
				IsInViewMode = navigationParameter.IsInViewMode;

				_vprId = navigationParameter.SourceId;
			}
			
		}

		async Task GetVesselHeaderDetail()
		{
			//New vessel header for load large header info
			if (VesselHeaderDetail == null)
			{
				// Created only on the first refresh and reused afterwards, with only VesselId
				// updated.
				VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
			}

			VesselHeaderDetail.VesselId = _vesselId;

			// This busy increment nests inside RefreshAsync's own one, so the indicator stays on
			// until both are removed.
			AddIsBusy();
			await VesselHeaderDetail.RefreshDetail();
			RemoveIsBusy();
		}

		async Task GetEditRequestDetail(CancellationToken token)
		{
			if (!string.IsNullOrWhiteSpace(_vprId))
			{
				PendingComponentRequest pendingRequest = GetPendingComponentRequest();

				PMSComponentRequest processRequest = null;
				try
				{
					// A cancelled call leaves processRequest null, and neither detail property is
					// then replaced.
					processRequest = await VMService.DataService.VesselServiceCoreAPI.GetEditComponentRequest(pendingRequest, token);
				}
				catch (OperationCanceledException)
				{

				}

				if (processRequest != null)
				{
					ProcessRequestDetail = new PMSComponentRequestViewModel(processRequest, NavigationContext, false);

					if (ProcessRequestDetail.EditRequest != null)
						RequestDetail = new EditComponentRequestViewModel(ProcessRequestDetail.EditRequest, NavigationContext, true, false);
				}
			}
		}

		PendingComponentRequest GetPendingComponentRequest()
		{
			return new PendingComponentRequest() { VprId = _vprId, VesselId = _vesselId };
		}

		async Task GetComponentHierarchy(CancellationToken cancelToken)
		{
			// Starting with an empty list means missing ids or a cancelled call fall through to
			// the else branch and clear ComponentHierarchy.
			List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
			try
			{
				if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
				{
					componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
					{
						VesselId = _vesselId,
						ComponentId = _componentId,
						SystemAreaId = null
					}, cancelToken);
				}
			}
			catch (OperationCanceledException) { }

			if (componentHierarchy != null && componentHierarchy.Any<ComponentHierarchyResponse>())
			{
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // This reverses by Index, so entries with Index 0, 1 and 2 are listed as 2, 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
			}
			else
			{
				ComponentHierarchy = null;
			}
		}

		async Task GetComponentDetails(CancellationToken token)
		{
			ComponentSearchResponse componentDetail = null;
			try
			{
				if (!string.IsNullOrWhiteSpace(_componentId))
				{
					//get specific component header detail
					componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
				}
			}
			catch (OperationCanceledException) { }

			// When the load is skipped or cancelled, ComponentDetails keeps whatever value it had
			// before.
			if (componentDetail != null)
			{
				ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
			}
		}

		void GetCurrentUserDetails()
		{
			if (VMService != null && VMService.ModuleService != null && VMService.ModuleService.VesselUserDetail != null)
			{
				_currentUser = VMService.ModuleService.VesselUserDetail;
			}
		}

		void InitPMSComponentRequest()
		{
			// A new request starts as a pending Edit request sourced from the component. RequestOn
			// keeps only the date part of the local time.
			PMSComponentRequest request = new PMSComponentRequest
			{
				VesselId = _vesselId,
				SourceId = _componentId,
				Source = EnumsHelper.GetKeyValue(PMSRequestType.Edit),
				EditRequest = _requestDetail.Entity,

				Status = EnumsHelper.GetKeyValue(PMSRequestStatus.Pending),
				RequestBy = _currentUser.UserDisplayName,
				RequestRole = _currentUser.RoleName,
				RequestOn = DateTime.Now.Date
			};

			ProcessRequestDetail = new PMSComponentRequestViewModel(request, NavigationContext);
		}

		void SetEditRequestDetail()
		{
			// An existing RequestDetail is left untouched, so a second refresh does not reseed or
			// resubscribe it.
			if (RequestDetail == null)
			{
				RequestDetail = new EditComponentRequestViewModel(NavigationContext, false);

				// Old and new values start equal, so the request begins with no change. A null
				// IsActive is stored as false on both sides.
				if (_componentDetails != null)
				{
					RequestDetail.ComponentId = _componentDetails.ComponentId;

					//comparing edit
					RequestDetail.OldComponentName = _componentDetails.ComponentName;
					RequestDetail.NewComponentName = _componentDetails.ComponentName;

					RequestDetail.OldIsActive = _componentDetails.IsActive.GetValueOrDefault();
					RequestDetail.NewIsActive = _componentDetails.IsActive.GetValueOrDefault();

					RequestDetail.OldIsCritical = _componentDetails.IsCritical;
					RequestDetail.NewIsCritical = _componentDetails.IsCritical;
				}

				// Every property change on the edit detail re-evaluates SendRequestCommand's
				// CanExecute.
				RequestDetail.PropertyChanged += RaisePropertyChanged;
				// Called after the seed values are assigned.
				RequestDetail.SetStartMarkDirty();
			}
		}

		void RaisePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		void SendRequest()
		{
			// The checks short-circuit from left to right. Each detail's null test comes before
			// its own Validate call.
			if (Validate() && _processRequestDetail != null && _processRequestDetail.Validate()
					&& _requestDetail != null && _requestDetail.Validate())
			{
				// The task is not awaited, so SendRequest returns before the save finishes.
				Task send = SendRequestAsync();
			}
		}

		async Task SendRequestAsync()
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			UpdateResponse<bool> result = null;

			var _request = _processRequestDetail.Entity;
			// The current edit detail is attached just before saving, so edits made after
			// InitPMSComponentRequest are included.
			_request.EditRequest = _requestDetail.Entity;
			try
			{ 
				if (_request != null)
				{
					result = await this.VMService.DataService.VesselServiceCoreAPI.SaveEditComponentRequest(_request, token);
				}
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}


			// A null result from cancellation counts as a failure and shows the warning.
			if (result != null && result.OperationSuccess)
			{
				VMService.DialogService.AlertOnUI(MessageType.Info, "Component edit request sent successfully.");

				// The caller's callback runs before the screen closes.
				OnSaveExecuted();

				CloseAfterSave();
			}
			else
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, "Component edit request failed.");
			}
		}

		private void OnSaveExecuted()
		{
			if (_onSaveExecuted != null)
			{
				_onSaveExecuted();
			}
		}

		bool CanSendRequest()
		{
			// All three conditions must hold. The last one is a permission lookup under a fixed
			// module name and key.
			return NavigationContext != null
				&& NavigationContext.IsDirty
				&& VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46634768-EA1B-4670-8B6F-1DB81F8FBC8C").Permission;
		}

		public override void Cleanup()
		{
			if (_vesselHeaderDetail != null)
			{
				_vesselHeaderDetail.Cleanup();
				_vesselHeaderDetail = null;
			}

			if (_componentHierarchy != null)
			{
				_componentHierarchy.Clear();
				_componentHierarchy = null;
			}

			if (_componentDetails != null)
			{
				_componentDetails.Cleanup();
				_componentDetails = null;
			}

			// The field is only dropped here, so the next SendRequestCommand access creates a new
			// command.
			if (_sendRequestCommand != null)
			{
				_sendRequestCommand = null;
			}
			
			if (_requestDetail != null)
			{
				_requestDetail.Cleanup();
				_requestDetail = null;
			}

			if (_processRequestDetail != null)
			{
				_processRequestDetail.Cleanup();
				_processRequestDetail = null;
			}

			// Base cleanup runs last, after every owned child view model has been cleaned and
			// released.
			base.Cleanup();
		}

		#endregion
	}
}
