/*
 * Wraps a linked order requisition row for the hotel defect manager, adding a vessel id, an HDwoId
 * and an IsAddButton flag, plus two commands created on first use. The navigate command opens the
 * vessel order details only when the vessel id, order number and CoyId are all non-blank. The
 * unlink command asks the user to confirm and then hands this row to the OnUnlinked callback, so
 * whoever set the callback does the actual removal. Whether unlinking is enabled comes from a
 * permission on a module security key. Cleanup drops the commands and the callback before the base
 * cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HDMLinkedOrderDetailViewModel : LinkedOrderRequisitionDetailViewModel
    {
        /// <summary>
        /// Callback set by the owner and invoked with this instance once the user confirms
        /// unlinking; if it is null, confirming does nothing.
        /// </summary>
        public Action<LinkedOrderRequisitionDetailViewModel> OnUnlinked;
        #region Private Fields

        private string _vesselId;
        private bool _isAddButton;
        private string _hDwoId;
        #endregion Private Fields

        #region Private Commands
        private RelayCommand _navigateOrderDetailsCommand;
        private RelayCommand _unlinkCommand;
        #endregion

        #region Public Properties

        public string VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }
        public bool IsAddButton { get { return _isAddButton; } set { Set(() => IsAddButton, ref _isAddButton, value); } }

        public string HDwoId { get { return _hDwoId; } set { Set(() => HDwoId, ref _hDwoId, value); } }

        /// <summary>
        /// Each command is built on first read and cached in its field until Cleanup clears it, so
        /// a read after Cleanup builds a new command.
        /// </summary>
        public RelayCommand NavigateOrderDetailsCommand { get { return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetails)); } }
        public RelayCommand UnlinkCommand { get { return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink, CanUnlink)); } }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true and wraps the given entity.
        /// </summary>
        public HDMLinkedOrderDetailViewModel(LinkedOrderRequisitionDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public HDMLinkedOrderDetailViewModel(LinkedOrderRequisitionDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public HDMLinkedOrderDetailViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Builds on a new, empty LinkedOrderRequisitionDetail and, unlike the entity overloads,
        /// passes true as the third base argument.
        /// </summary>
        public HDMLinkedOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedOrderRequisitionDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        public HDMLinkedOrderDetailViewModel() : base()
        {
        }

        private void NavigateOrderDetails()
        {
            // If any of the three values is null, empty or whitespace, the command does nothing;
            // ID, PtrId and PgrId are passed on without checks.
            if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, PtrId, PgrId);
            }
        }

        private void Unlink()
        {
            // The callback receives a nullable bool, and only an explicit true goes ahead; false
            // or null leaves the row linked.
            VMService.DialogService.Confirm("Are you sure to remove the selected requisition?", x =>
            {
                if (x.HasValue && x.Value)
                {
                    if (OnUnlinked != null)
                    {
                        OnUnlinked(this);
                    }
                }
            });
        }

        private bool CanUnlink()
        {
            // The key is fetched each time CanExecute is evaluated rather than cached, so its
            // current Permission value decides whether unlinking is allowed.
            var secKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "D8581940-24A3-4C5B-8FAA-9AF309ED3760");

            return secKey.Permission;
        }

        public override void Cleanup()
        {
            // Clearing the cached commands and the callback removes the delegates that point at
            // this row and its owner before the base cleanup.
            _unlinkCommand = null;
            _navigateOrderDetailsCommand = null;
            OnUnlinked = null;
            base.Cleanup();
        }

        #endregion
    }
}
