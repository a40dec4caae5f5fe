/*
 * Loads a reported defect work order and lets the user reopen it with a comment. Refresh takes the
 * ids from the start parameter and starts GetDefectDetails. That method fetches the detail, works
 * out a component or system area id from it, and then runs the hierarchy path lookup and the
 * vessel header refresh side by side. Changing Comment re-evaluates the reopen command. Running
 * the command validates, sends the reopen request, and on success notifies the parent view, shows
 * an alert and closes. AddIsBusy and RemoveIsBusy bracket each remote call.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.Reopen
{
    /// <summary>
    /// Reopen Defect View Model
    /// </summary>
    public class ReopenDefectWorkOrderViewModel : BaseNavigationViewModel
    {
        #region [Private Variables]
        /// <summary>
        /// Set by Refresh from the start parameter; _parentId is also the messenger token used to
        /// notify the parent after a successful reopen.
        /// </summary>
        private string _dwoId;
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Worked out from the loaded header detail in GetDefectDetails and used only as inputs to
        /// the component hierarchy request.
        /// </summary>
        private string _componentId;
        private string _systemAreaId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private DefectDetail _defectDetails;
        private string _systemAreaPath;
        private string _comment;

        private RelayCommand _reopenWorkOrderCommand;
        #endregion

        #region [Public Properties]
        /// <summary>
        /// Vessel Header Detail Property
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Defect Work Order Details
        /// </summary>
        public DefectDetail DefectDetails
        {
            get { return _defectDetails; }
            set { Set(() => DefectDetails, ref _defectDetails, value); }
        }

        /// <summary>
        /// System Area Path
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        /// <summary>
        /// Reopen Comment Property
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set
            {
                // Set returns true only when the value actually changes, so the command's
                // CanExecute is re-raised only on real edits.
                if (Set(() => Comment, ref _comment, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Reopen Defect Work Order Command Property
        /// </summary>
        public RelayCommand ReopenWorkOrderCommand
        {
            // Created lazily on first access; RaiseCommandChanges checks the backing field, so
            // notifying never creates the command.
            get { return _reopenWorkOrderCommand ?? (_reopenWorkOrderCommand = new RelayCommand(ReopenWorkOrder, CanReopenWorkOrder)); }
        }
        #endregion

        #region [Public Methods]
        /// <summary>
        /// Constructor
        /// </summary>
        public ReopenDefectWorkOrderViewModel()
            : base("Reopen Defect", "Reopen Defect", null)
        {
        }

        /// <summary>
        /// Initialise method.
        /// </summary>
        protected override void Initialise()
        {
            // The trimmed comment must have at least 4 characters, e.g. "  ab " trims to "ab"
            // (length 2) and yields the message. CanReopenWorkOrder only checks for
            // non-whitespace, so this rule bites when Validate runs on execute.
            AddPropertyValidation(() => Comment, () => Comment.Trim().Length < 4 ? string.Format("{0} should be of atleast 4 characters.", "Comment") : string.Empty);
        }

        /// <summary>
        /// Raise CanExecute commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_reopenWorkOrderCommand != null)
            {
                _reopenWorkOrderCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Overriden Refresh method.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Any other parameter leaves the ids from an earlier refresh in place, and the details
            // are fetched again with them.
            if (parameter is DefectManagerStartParameter startParameter)
            {
                _dwoId = startParameter.DwoId;
                _parentId = startParameter.ParentId;
                _vesselId = startParameter.VesselId;
            }

            // Discarded task: Refresh returns at once while the load carries on.
            _ = GetDefectDetails();
        }

        /// <summary>
        /// Get Defect Details
        /// </summary>
        private async Task GetDefectDetails()
        {
            AddIsBusy();
            // Replaces the current token with a new one for this load; the same token is passed on
            // to the hierarchy lookup below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_dwoId))
                {
                    DefectDetails = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_dwoId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Runs even if the fetch was cancelled or the id was blank, so DefectDetails may be
            // null here and the ids are then left as they are; a non-empty PtrId alone sets the
            // component, otherwise the parent component and PgrId are used together.
            if (_defectDetails?.HeaderDetail != null && !string.IsNullOrWhiteSpace(_defectDetails.HeaderDetail.PtrId))
            {
                _componentId = _defectDetails.HeaderDetail.PtrId;
            }
            else if (_defectDetails?.HeaderDetail != null)
            {
                _componentId = _defectDetails.HeaderDetail.ParentComponentId;
                _systemAreaId = _defectDetails.HeaderDetail.PgrId;
            }

            // Both lookups run concurrently; only the hierarchy lookup receives the cancellation
            // token.
            await Task.WhenAll(GetSystemAreaPath(token), GetVesselHeaderDetail(_vesselId));
        }

        /// <summary>
        /// GetVesselHeaderDetail
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused, so a later refresh only changes
            // its VesselId.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Get System Area Path
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<ComponentHierarchyResponse> componentPathList = null;
            AddIsBusy();
            try
            {
                // The request is sent only when there is a vessel id and at least a component or
                // system area id. Otherwise the list stays null and SystemAreaPath keeps its
                // previous value.
                if (!string.IsNullOrWhiteSpace(_vesselId) && (!string.IsNullOrWhiteSpace(_componentId) || !string.IsNullOrWhiteSpace(_systemAreaId)))
                {
                    componentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (componentPathList != null && componentPathList.Any())
            {
                // Orders by descending Index before joining, e.g. entries Index 0 "Pump" and Index
                // 1 "Engine Room" give "Engine Room > Pump".
                SystemAreaPath = string.Join(" > ", componentPathList.OrderByDescending(x => x.Index).Select(x => x.Name));
            }
        }

        /// <summary>
        /// Reopen Work Order
        /// </summary>
        private void ReopenWorkOrder()
        {
            // Validate runs the registered property rules, including the four-character comment
            // rule, so nothing is sent for a comment that is too short.
            if (Validate())
            {
                _ = ReopenWorkOrderAsync();
            }
        }

        /// <summary>
        /// Reopen Work Order Async
        /// </summary>
        private async Task ReopenWorkOrderAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            // Uses the ids captured at the last Refresh and the comment as the user typed it,
            // untrimmed.
            ReopenReportedDefectWorkOrderRequest request = new ReopenReportedDefectWorkOrderRequest
            {
                VesselId = _vesselId,
                DwoId = _dwoId,
                ReopenComment = Comment
            };

            try
            {
                result = await VMService.DataService.SSDefectManagerAPI.ReopenReportedDefectWorkOrder(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // On failure or cancellation nothing further happens here, and the view stays open.
            if (result != null && result.OperationSuccess)
            {
                // Sends true under _parentId as the token, so only recipients registered with that
                // token receive it.
                Messenger.Default.Send(true, _parentId);
                VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "Defect Work order Re-Opened successfully.");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// CanReopenWorkOrder condition
        /// </summary>
        private bool CanReopenWorkOrder()
        {
            // Only enables the command. The length rule is checked separately at execution time.
            return !string.IsNullOrWhiteSpace(Comment);
        }

        /// <summary>
        /// Cleanup Override
        /// </summary>
        public override void Cleanup()
        {
            // Clearing through the property raises a change notification for bound views.
            if (DefectDetails != null)
            {
                DefectDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                // The header view model is cleaned up before its reference is dropped.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }


            // Dropping the command means a later access of ReopenWorkOrderCommand builds a new
            // one.
            _reopenWorkOrderCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
