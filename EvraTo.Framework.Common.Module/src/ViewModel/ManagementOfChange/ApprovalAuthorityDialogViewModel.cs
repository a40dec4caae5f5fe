/*
 * Loads the users responsible for a vessel into a selectable list and returns the chosen user to
 * the screen that opened this dialog, using MvvmLight messenger tokens built from the opener's ID.
 * Refresh reads the navigation parameter, keeps the parent ID and fetches the list. Each change of
 * selection re-evaluates Save. Save sends the selected item under a token chosen by IsSingleSelect
 * and then closes. AddStakeholder opens a further dialog whose parent is this instance; replies
 * arriving under this ID are forwarded to the opener, the dialog closes, and Cleanup removes both
 * registrations.
 */
#region Namespaces

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class ApprovalAuthorityDialogViewModel : BaseNavigationViewModel
    {
        #region Events

        /// <summary>
        /// Set to null in Cleanup, which drops the references to any subscribed handlers.
        /// </summary>
        public Action<UserSearchResponse> OnSelectedUserChange;

        #endregion

        #region private Fields

        /// <summary>
        /// Stays null until Refresh receives a CommonViewNavigationParameter; Save and
        /// AddStakeholder read it, so they expect Refresh to have run first.
        /// </summary>
        private CommonViewNavigationParameter _parameter = null;
        private SpecialisedObservableCollection<VesselResponsibilityUserDetailViewModel> _approverList;
        /// <summary>
        /// Prefix for the tokens of every message this dialog sends back to its opener.
        /// </summary>
        private string _parentId;

        #endregion Fields

        #region Properties

        public SpecialisedObservableCollection<VesselResponsibilityUserDetailViewModel> ApproverList
        {
            get { return _approverList; }
            set { Set(() => ApproverList, ref _approverList, value); }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApprovalAuthorityDialogViewModel"/> class.
        /// </summary>
        public ApprovalAuthorityDialogViewModel() : base("Select User", "Select User", null)
        {
            // The tokens are prefixed with this instance's ID, and AddStakeholder passes that ID
            // as the child dialog's ParentId, so only replies addressed to this dialog reach these
            // handlers.
            Messenger.Default.Register<UserSearchResponseViewModel>(this, ID + "AddVesselResponsibilityUserDetail", AddOtherApproverDetail);
            Messenger.Default.Register<List<UserSearchResponse>>(this, ID + "AddUserDetails", AddStakeHolderDetail);
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// If the parameter is of another type, nothing is loaded and ApproverList keeps its
        /// previous value.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            _parameter = parameter as CommonViewNavigationParameter;
            if (_parameter != null)
            {
                _parentId = _parameter.ParentId;
                await GetApproverList();
            }
        }

        private void AddStakeHolderDetail(List<UserSearchResponse> stakeholders)
        {
            // Passes the child's result on unchanged under the same suffix and then closes, so the
            // chain of dialogs returns straight to the opener.
            Messenger.Default.Send(stakeholders, _parentId + "AddUserDetails");
            CloseAfterSave();
        }

        private void AddOtherApproverDetail(UserSearchResponseViewModel data)
        {
            Messenger.Default.Send(data, _parentId + "AddVesselResponsibilityUserDetail");
            CloseAfterSave();
            RaiseCommandChanges();
        }

        /// <summary>
        /// This method is to get the approver list of the vessel using 
        /// the GetVesselResponsibilityUserList API response
        /// </summary>
        private async Task GetApproverList()
        {
            // Clears any token left from an earlier load before taking a fresh one for this call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<VesselResponsibilityUserDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVesselResponsibilityUserList(this._parameter.VesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                ReleaseCurrentCancelationToken();
                RemoveIsBusy();
            }
            // A cancelled call leaves response null, so the existing ApproverList is kept.
            if (response != null)
            {
                // The collection is replaced as a whole, so the selection handler must be attached
                // again on the next line, or selecting a user would not re-check Save.
                ApproverList = new SpecialisedObservableCollection<VesselResponsibilityUserDetailViewModel>(NavigationContext, response.Select(x => new VesselResponsibilityUserDetailViewModel(x, NavigationContext, false)));
                ApproverList.OnSelectedItemChanged = OnSelectedItemChanged;
            }
        }

        #endregion

        #region Commands

        private RelayCommand _addStakeholderCommand;
        public RelayCommand AddStakeholderCommand
        {
            get
            {
                return _addStakeholderCommand ?? (_addStakeholderCommand = new RelayCommand(AddStakeholder));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is the predicate; it is re-queried through RaisePropertyChanged whenever
                // the selection changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        protected bool CanSave()
        {
            return ApproverList != null && ApproverList.SelectedItem != null;
        }

        protected void Save()
        {
            if (CanSave())
            {
                // The token depends on the selection mode: with IsSingleSelect true the item goes
                // to parentId + "AddVesselResponsibilityUserDetail", otherwise to parentId +
                // "AddUserDetails". In both cases a single view model is sent, not a list.
                if (ApproverList != null && ApproverList.SelectedItem != null && _parameter.IsSingleSelect)
                {
                    VesselResponsibilityUserDetailViewModel data = this.ApproverList.SelectedItem;
                    Messenger.Default.Send(data, this._parentId + "AddVesselResponsibilityUserDetail");
                }
                else if (ApproverList != null && ApproverList.SelectedItem != null)
                {
                    VesselResponsibilityUserDetailViewModel data = this.ApproverList.SelectedItem;
                    Messenger.Default.Send(data, this._parentId + "AddUserDetails");
                }
            }

            // Close runs even when nothing is selected, so Save without a selection dismisses the
            // dialog without sending anything.
            Close();
        }

        private void AddStakeholder()
        {
            // The child dialog gets the same vessel and selection mode, with this dialog's ID as
            // its parent, so its reply is routed to the handlers registered in the constructor.
            CommonViewNavigationParameter parameter = new CommonViewNavigationParameter();
            parameter.VesselId = this._parameter.VesselId;
            parameter.ParentId = this.ID;
            parameter.IsSingleSelect = this._parameter.IsSingleSelect;
            // Earlier selections are passed on only when the list is non-empty; otherwise
            // SelectedIds keeps its default.
            if (this._parameter != null && this._parameter.SelectedIds != null && this._parameter.SelectedIds.Any())
            {
                parameter.SelectedIds = this._parameter.SelectedIds;
            }
            this.VMService.ModuleNavigationService.Common.NavigateToAddStakeholderDialogView(this.NavigationContext, parameter);
        }


        /// <summary>
        /// A new selection in the approver list decides whether Save can run.
        /// </summary>
        private void OnSelectedItemChanged(VesselResponsibilityUserDetailViewModel selectedItem)
        {
            RaisePropertyChanged();
        }

        private void RaisePropertyChanged()
        {
            // Reading SaveCommand creates it if needed. RaiseCanExecuteChanged then makes bound
            // controls query CanSave again.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Uses the same tokens and methods as the constructor so both registrations are
            // removed; otherwise the messenger could keep delivering to a closed dialog.
            Messenger.Default.Unregister(this, ID + "AddUserDetails", new Action<List<UserSearchResponse>>(AddStakeHolderDetail));
            Messenger.Default.Unregister(this, ID + "AddVesselResponsibilityUserDetail", new Action<UserSearchResponseViewModel>(AddOtherApproverDetail));
            if (OnSelectedUserChange != null)
            {
                OnSelectedUserChange = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
