/*
 * Loads a vessel's current owner detail when the view is refreshed with a VesselListParameter, and
 * lets the user confirm copying it into the view that opened this one. RefreshAsync stores the
 * vessel id, parent id and elevated-access flag. It then fetches the detail and wraps it in a
 * VesselManagementDetailResponseViewModel, and only after that reads the permission behind the
 * lookup flag. The copy command becomes available once the detail is loaded and the copy
 * permission is granted. Copying sends a boolean message on a token built from the parent id and
 * then closes the view, so the receiver must register on that same token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
	public class CopyCurrentOwnerDetailViewModel : BaseNavigationViewModel
	{
		#region Local Properity

		/// <summary>
		/// Set on each accepted refresh; the parent id scopes the message sent by CopyOwnerDetails
		/// to the view that opened this one.
		/// </summary>
		private VesselListParameter _param;
		private string _vesselId;
		private string _parentId;

		#endregion Local Properity

		#region Public Proterities

		private VesselManagementDetailResponseViewModel _copyOwnerDetail;
		public VesselManagementDetailResponseViewModel CopyOwnerDetail
		{
			get { return _copyOwnerDetail; }
			set { Set(() => CopyOwnerDetail, ref _copyOwnerDetail, value); }
		}

		private bool _showEffectiveGroupClientLookup;
		/// <summary>
		/// Has no setter, so CheckSecurityControls writes the field and raises the change
		/// notification itself.
		/// </summary>
		public bool ShowEffectiveGroupClientLookup { get { return _showEffectiveGroupClientLookup; } }

		private bool _hasElevatedAccess;
		public bool HasElevatedAccess
		{
			get { return _hasElevatedAccess; }
			set { Set(() => HasElevatedAccess, ref _hasElevatedAccess, value); }
		}

		#endregion Public Proterities

        #region Action Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _copyOwnerDetailCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand CopyOwnerDetailCommand
        {
            get
            {
                // Created once on first read; it executes only while CanCopy returns true.
                return _copyOwnerDetailCommand ?? (_copyOwnerDetailCommand = new RelayCommand(
                    () => CopyOwnerDetails(),
                    () => CanCopy()));
            }
        }

        #endregion Action Commands

        #region Constrocter

        public CopyCurrentOwnerDetailViewModel() : base("Current Owner Detail", "Current Owner Detail", (BaseIconViewModel)null)
		{

		}

		#endregion Constrocter

		#region Public Method

		public override async Task RefreshAsync(object parameter)
		{
			// A null or differently typed parameter is ignored, and the state from any earlier
			// refresh is kept.
			if (parameter != null && parameter is VesselListParameter)
			{
				_param = parameter as VesselListParameter;
				_vesselId = _param.VesselId;
				_parentId = _param.ParentId;
				HasElevatedAccess = _param.HasElevatedAccess;
				await GetCurrentOwnerDetail();
				CheckSecurityControls();
			}
		}

		#endregion Public Method

		#region Private Methud

		private void CheckSecurityControls()
		{
			_showEffectiveGroupClientLookup = VMService.ModuleService.GetSecurityKey("Vessel", "AF709949-1479-424C-85C7-3D44FD2251CA").Permission;
			RaisePropertyChanged(() => ShowEffectiveGroupClientLookup);
		}

		private async Task GetCurrentOwnerDetail()
		{
			// Each fetch runs under a newly created token, after the previous token has been
			// released.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			AddIsBusy();
			try
			{
				// On cancellation the property keeps its earlier value, which is null on first
				// load, so CanCopy stays false.
				CopyOwnerDetail = new VesselManagementDetailResponseViewModel(await VMService.DataService.SSMarineAPI.GetVesselCurrentOwnerDetail(_vesselId, token), NavigationContext);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// CanCopy depends on CopyOwnerDetail, so the command is re-evaluated after the load;
			// if nothing has read the command yet, nothing is bound to it.
			if (_copyOwnerDetailCommand != null)
			{
				_copyOwnerDetailCommand.RaiseCanExecuteChanged();
			}
		}
		#endregion Private Method

		#region private actions

		public void CopyOwnerDetails()
		{
			// The token is the parent id plus a suffix, e.g. parent id "P1" gives
			// "P1CopyOwnerDetails".
			Messenger.Default.Send(true, _parentId + "CopyOwnerDetails");
			CloseAfterSave();
		}


		public bool CanCopy()
		{
			// Both the permission and a loaded detail are required.
			return VMService.ModuleService.GetSecurityKey("Vessel", "980E4518-4355-4CF6-AEEB-2B8DCC556131").Permission && CopyOwnerDetail != null;
		}

		#endregion private actions

		#region Dispose

		/// <summary>
		/// Virtual Method for cleanup
		/// </summary>
		public override void Cleanup()
		{
			// The backing field is cleared directly, so no property-changed notification is raised
			// during cleanup.
			if (_copyOwnerDetail != null)
			{
				_copyOwnerDetail.Cleanup();
				_copyOwnerDetail = null;
			}
			base.Cleanup();
		}

		#endregion Dispose
	}
}
