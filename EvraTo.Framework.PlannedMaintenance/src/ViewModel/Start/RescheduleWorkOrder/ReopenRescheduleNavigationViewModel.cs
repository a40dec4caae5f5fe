/*
 * Backs the "Revise" dialog that asks for a reopen reason for a work order reschedule.
 * RefreshAsync reads a save callback, vessel id and work order id from a parameter dictionary,
 * loads the vessel header and the reschedule header in parallel, and registers a non-blank rule on
 * Comments. Editing Comments marks the view dirty, which enables Save; Save validates, hands the
 * comments to the callback and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class ReopenRescheduleNavigationViewModel : BaseNavigationViewModel
    {
        #region FIELDS
        private Action<string> _onSave;
        private string _comments;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        #endregion FIELDS

        #region PROPERTIES
        public string Comments
        {
            get { return _comments; }
            // Only a real change marks the view dirty, and OnIsDirtyChanged then refreshes
            // SaveCommand.
            set { if (Set(() => Comments, ref _comments, value)) AddIsDirty(); }
        }
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion PROPERTIES

        #region COMMANDS
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion COMMANDS

        #region CONSTRUCTORS
        public ReopenRescheduleNavigationViewModel() : base("Revise", "Revise", null)
        {

        }
        #endregion CONSTRUCTORS

        #region METHODS

        public async override Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> workOrderParameter)
            {
                // The indexer throws if a key is missing; an ActionDetail of another type leaves
                // _onSave null, and a null id becomes an empty string through Convert.ToString.
                _onSave = workOrderParameter["ActionDetail"] as Action<string>;
                var vesselId = Convert.ToString(workOrderParameter["VesselId"]);
                var workOrderId = Convert.ToString(workOrderParameter["WorkOrderId"]);

                // The old token is released and a new one created so each refresh has its own
                // token; only the header fetch takes it.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                //Fetch Data
                await Task.WhenAll(GetVesselHeaderDetail(vesselId), GetHeaderDetails(workOrderId, cancelToken));
            }

            // Registered on every refresh, even when the parameter is not a dictionary; a blank or
            // whitespace reason yields the message, anything else an empty string.
            AddPropertyValidation(() => Comments, () => string.IsNullOrWhiteSpace(Comments) ? "Reason for reopen cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Save enablement depends only on IsDirty, so it is re-queried whenever that flag changes.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        #region API REQUEST

        private async Task GetHeaderDetails(string workOrderId, CancellationToken cancelToken)
        {
            // The busy counter is paired with RemoveIsBusy in the finally block.
            AddIsBusy();

            WorkOrderRescheduleHeaderDetail headerDetails = null;
            try
            {
                // A blank work order id skips the API call and ends with an empty header view
                // model.
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    headerDetails = await VMService.DataService.VesselServiceCoreAPI.GetWORescheduleHeaderDetail(workOrderId, cancelToken);                    
                }
            }
            catch (OperationCanceledException) { } //do nothing
            finally
            {
                RemoveIsBusy();
            }

            if(headerDetails != null)
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(headerDetails, NavigationContext, false);
            }
            else
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(NavigationContext, false);
            }            
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // Created once with this view's ID and reused by later refreshes, which only
                // change its vessel id.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
                     
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        #endregion API REQUEST

        #region SAVE
        private bool CanSave()
        {
            // Save is enabled only after an edit has marked the view dirty.
            return IsDirty;
        }

        private void Save()
        {
            // With a blank reason validation fails, the callback is not called and the dialog
            // stays open.
            if (this.Validate())
            {
                if (_onSave != null)
                {
                    // The callback receives the comments before the dialog closes.
                    _onSave(Comments);
                }
                this.CloseAfterSave();
            }
        }
        #endregion SAVE
        #endregion METHODS

        #region CLEANUP
        public override void Cleanup()
        {
            // Dropping the callback frees the caller that supplied it.
            _onSave = null;
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }
        #endregion CLEANUP
    }
}
