using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using libComponents = EvraTo.Framework.Common.Module.ViewModelBase;
using libContract = EvraTo.Contracts.Custom;
using libDataService = EvraTo.Framework.Common.DataServices.CoreApiServices;
using libEnumerations = EvraTo.DataServices.Shared.Enumerations;
using libNav = EvraTo.Framework.Common.ModuleNavigation;
using libService = EvraTo.Framework.Common.Services;
using libSource = EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using S_NavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    /// <summary>
    /// To handle the logic behind the summary of an equipment recharge / repair log.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseViewModel" />
    public class EquipmentRechargeRepairLogSummaryViewModel : libSource.BaseViewModel
    {
        #region Declarations
        /// <summary>
        /// The parameter.
        /// </summary>
        private libComponents.VesselDischargeDetailsResponseViewModel _parameter;

        /// <summary>
        /// The Part List Count.
        /// </summary>
        private int _partListCount;

        /// <summary>
        /// The Used Qty Label.
        /// </summary>
        private string _usedQtyLabel;

        /// <summary>
        /// The Equipment Maintenance Detail.
        /// </summary>
        private libComponents.EquipmentRechargeRepairLogDetailViewModel _equipmentMaintenanceDetail;

        /// <summary>
        /// The equipment list.
        /// </summary>
        private List<libContract.EnvironmentalManagement.EquipmentContainingODSDetailResponse> _equipmentList;

        /// <summary>
        /// The activity list.
        /// </summary>
        private List<libContract.EnvironmentalManagement.EnvironmentalManagerAttributeLookup> _activityList;

        /// <summary>
        /// The selected activity.
        /// </summary>
        private libContract.EnvironmentalManagement.EnvironmentalManagerAttributeLookup _selectedActivity;

        /// <summary>
        /// The selected Equipment.
        /// </summary>
        private libContract.EnvironmentalManagement.EquipmentContainingODSDetailResponse _selectedEquipment;

        /// <summary>
        /// The Part List 
        /// </summary>
        private libSource.SpecialisedObservableCollection<libComponents.UniqueIdentifierSerialNumberDetailViewModel> _partList;
        /// <summary>
        /// The navigate to part view command.
        /// </summary>
        private RelayCommand<libComponents.UniqueIdentifierSerialNumberDetailViewModel> _navigateToPartViewCommand;

        /// <summary>
        /// The submit command.
        /// </summary>
        private RelayCommand _submitCommand;

        /// <summary>
        /// The edit command.
        /// </summary>
        private RelayCommand _editCommand;

        /// <summary>
        /// The navigate dimensions and capabilities command.
        /// </summary>
        private RelayCommand _navigateDimensionsAndCapabilitiesCommand;
        #endregion

        #region Accessors
        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        public libComponents.VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        /// <summary>
        /// Gets or sets the Part List Count.
        /// </summary>
        /// <value>
        /// The Part List Count.
        /// </value>
        public int PartListCount
        {
            get { return _partListCount; }
            set { Set(() => PartListCount, ref _partListCount, value); }
        }

        /// <summary>
        /// Gets or sets the Used Qty Label.
        /// </summary>
        /// <value>
        /// The Used Qty Label.
        /// </value>
        public string UseQtyLabel
        {
            get { return _usedQtyLabel; }
            set { Set(() => UseQtyLabel, ref _usedQtyLabel, value); }
        }

        /// <summary>
        /// Gets or sets the Equipment Rechage Repair log.
        /// </summary>
        /// <value>
        /// The Equipment rechage repair log.
        /// </value>
        public libComponents.EquipmentRechargeRepairLogDetailViewModel EquipmentMaintenanceLog
        {
            get { return _equipmentMaintenanceDetail; }
            set { Set(() => EquipmentMaintenanceLog, ref _equipmentMaintenanceDetail, value); }
        }

        /// <summary>
        /// Gets or sets the equipment list.
        /// </summary>
        /// <value>
        /// The equipment list.
        /// </value>
        public List<libContract.EnvironmentalManagement.EquipmentContainingODSDetailResponse> EquipmentList
        {
            get { return _equipmentList; }
            set { Set(() => EquipmentList, ref _equipmentList, value); }
        }

        /// <summary>
        /// Gets or sets the activity list.
        /// </summary>
        /// <value>
        /// The activity list.
        /// </value>
        public List<libContract.EnvironmentalManagement.EnvironmentalManagerAttributeLookup> ActivityList
        {
            get { return _activityList; }
            set { Set(() => ActivityList, ref _activityList, value); }
        }

        /// <summary>
        /// Gets or sets the selected activity.
        /// </summary>
        /// <value>
        /// The selected activity.
        /// </value>
        public libContract.EnvironmentalManagement.EnvironmentalManagerAttributeLookup SelectedActivity
        {
            get { return _selectedActivity; }
            set
            {
                Set(() => SelectedActivity, ref _selectedActivity, value);
                // This runs even when Set reports no change, so assigning the same activity again
                // still marks every part as deleted.
                this.ResetPartROBS();
            }
        }

        /// <summary>
        /// Resets the Part ROBS and removes all the part from the part list
        /// </summary>
        private void ResetPartROBS()
        {
            // The column header follows the activity. Recharge gives "RECHARGE", any other
            // activity gives "RECOVERED", and no activity gives "USED". The "\n" splits the header
            // over two lines.
            this.UseQtyLabel = this.SelectedActivity != null ? (this.SelectedActivity.EalId == libEnumerations.EnumsHelper.GetKeyValue(libEnumerations.Vessel.RechargeRepairActivity.Recharge) ? "RECHARGE\nQTY (KG)" : "RECOVERED\nQTY (KG)") : "USED\nQTY (KG)";

            if (this.PartList != null && this.PartList.Any())
            {
                // ToList takes a snapshot so the loop does not enumerate the observable collection
                // directly while setting items. Dirty state is cleared before IsDeleted is set, so
                // the removal is not itself tracked as a user change.
                this.PartList.ToList().ForEach(x =>
                {
                    x.ClearIsDirty();
                    x.IsDeleted = true;
                });
            }
        }

        /// <summary>
        /// Gets or sets the selected Equipment.
        /// </summary>
        /// <value>
        /// The selected Equipment.
        /// </value>
        public libContract.EnvironmentalManagement.EquipmentContainingODSDetailResponse SelectedEquipment
        {
            get { return _selectedEquipment; }
            set
            {
                // Part resets and the log's component fields are updated only when the equipment
                // actually changes and both the value and the log exist. Setting null leaves PtrId
                // and ComponentName as they were.
                if (Set(() => SelectedEquipment, ref _selectedEquipment, value))
                {
                    if (value != null && EquipmentMaintenanceLog != null)
                    {
                        // The log is kept in step with the picked equipment: PtrId holds the
                        // equipment's ComponentId.
                        EquipmentMaintenanceLog.PtrId = value.ComponentId;
                        EquipmentMaintenanceLog.ComponentName = value.ComponentName;
                        if (this.PartList != null && this.PartList.Any())
                        {
                            this.PartList.ToList().ForEach(x =>
                            {
                                x.ClearIsDirty();
                                x.IsDeleted = true;
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the part list.
        /// </summary>
        /// <value>
        /// The part list.
        /// </value>
        public libSource.SpecialisedObservableCollection<libComponents.UniqueIdentifierSerialNumberDetailViewModel> PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }        
        /// <summary>
        /// Gets the navigate to part view command.
        /// </summary>
        /// <value>
        /// The navigate to part view command.
        /// </value>
        public RelayCommand<libComponents.UniqueIdentifierSerialNumberDetailViewModel> NavigateToPartViewCommand
        {
            get
            {
                return _navigateToPartViewCommand ?? (_navigateToPartViewCommand = new RelayCommand<libComponents.UniqueIdentifierSerialNumberDetailViewModel>(this.NavigatePart));
            }
        }

        /// <summary>
        /// To Navigate the Part to its respective View.
        /// </summary>
        /// <param name="selectedItem">Log or Job Based PartList Item.</param>
        private void NavigatePart(libComponents.UniqueIdentifierSerialNumberDetailViewModel selectedItem)
        {
            // Only parts with a VivId can be opened; the others are ignored. A null selectedItem
            // would throw here.
            if (!string.IsNullOrWhiteSpace(selectedItem.VivId))
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(
                    this.NavigationContext, Parameter.SelectedVessel, selectedItem.VivId);
            }
        }

        /// <summary>
        /// Gets the submit command.
        /// </summary>
        /// <value>
        /// The submit command.
        /// </value>
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        /// <summary>
        /// Gets the edit command.
        /// </summary>
        /// <value>
        /// The edit command.
        /// </value>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(EditEquipmentRechargeRepairLog, CanEditEquipmentRechargeRepairLog));
            }
        }

        /// <summary>
        /// Gets the navigate dimensions and capabilities command.
        /// </summary>
        /// <value>
        /// The navigate dimensions and capabilities command.
        /// </value>
        public RelayCommand NavigateDimensionsAndCapabilitiesCommand
        {
            get { return _navigateDimensionsAndCapabilitiesCommand ?? (_navigateDimensionsAndCapabilitiesCommand = new RelayCommand(this.NavigateDimensionsAndCapabilities)); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// View model constructor implementation
        /// </summary>
        /// <param name="parameter">The selected discharge details.</param>
        /// <param name="context">Current navigation's context.</param>
        public EquipmentRechargeRepairLogSummaryViewModel(libComponents.VesselDischargeDetailsResponseViewModel parameter, libService.INavigationContext context) : base(context)
        {
            this.Parameter = parameter;
            // Parameter and SelectedVessel are dereferenced without null checks, so a null
            // parameter or vessel throws here. Nothing is loaded when either identifier is blank.
            if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                // Any earlier pending load is released before a new token is made, so only the
                // latest load can be cancelled through this view model.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                // The task is not awaited, so the constructor returns before any data arrives and
                // the view fills in as each property raises its change notification. An exception
                // other than cancellation is stored on this task and never observed here.
                Task getOzoneDischargeAsync = SetOzoneDischargeAsync(parameter.DischargeId, token);
            }
        }

        /// <summary>
        /// Sets the Ozone Discharge details Asynchronously.
        /// </summary>
        /// <param name="dischargeId">The discharge identifier.</param>
        /// <param name="token">A token to cancel the asynchronous operation.</param>
        /// <returns>
        /// An awaitable task.
        /// </returns>
        private async Task SetOzoneDischargeAsync(string dischargeId, CancellationToken token)
        {
            // Equipment and activity lists are loaded together and must both finish before the log
            // detail, because GetEquipmentMaintenanceLogDetail looks up SelectedEquipment and
            // SelectedActivity in these lists by id.
            await Task.WhenAll(
                        this.GetEquipmentList(token),
                        this.GetActivityList(token));
            // The log detail must be set before GetPartList runs, since the part request reads
            // EquipmentMaintenanceLog.DischargeId and SelectedEquipment.OdsGasTypeId.
            await this.GetEquipmentMaintenanceLogDetail(dischargeId, token);
            // Runs last so that any parts marked deleted when SelectedEquipment and
            // SelectedActivity were set no longer matter; GetPartList clears the list and reloads
            // it.
            await this.GetPartList(dischargeId, token);
        }
        #endregion

        #region Constructor-Design
        /// <summary>
        /// View model constructor implementation - Used for Design Instance.
        /// </summary>
        /// <remarks>
        /// This constructor is used to initialize design instance.
        /// </remarks>
        public EquipmentRechargeRepairLogSummaryViewModel() : base(S_NavigationContext.DesignContext())
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the part list Asynchronously.
        /// </summary>
        /// <param name="wasteDischargeId">The waste discharge identifier.</param>
        /// <param name="token">A token to cancel the asynchronous operation.</param>
        /// <returns>
        /// An awaitable task.
        /// </returns>
        private async Task GetPartList(string wasteDischargeId, CancellationToken token)
        {
            this.AddIsBusy();

            List<libContract.EnvironmentalManagement.UniqueIdentifierSerialNumberDetail> _serialNumberList = null;

            libContract.EnvironmentalManagement.UniqueIdentifierSerialNumberDetailRequest request =
                new libContract.EnvironmentalManagement.UniqueIdentifierSerialNumberDetailRequest
                {
                    EnzId = this.EquipmentMaintenanceLog.DischargeId,
                    OdsGasTypeId = ((this.SelectedEquipment != null) ? this.SelectedEquipment.OdsGasTypeId : null),
                    VesselId = this._parameter.SelectedVessel.Identifier,
                };

            try
            {
                _serialNumberList = await this.VMService.DataService.VesselEnvManService.GetUniqueIdentifierSerialNumberDetailToLink(request, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (PartList == null)
            {
                PartList = new libSource.SpecialisedObservableCollection<libComponents.UniqueIdentifierSerialNumberDetailViewModel>(this.NavigationContext);
            }

            // The list is cleared rather than replaced, so bindings to the existing collection
            // stay valid across reloads.
            PartList.Clear();

            if (_serialNumberList != null && _serialNumberList.Any())
            {
                // When the service returns parts, SelectedActivity must not be null here; if the
                // log's ActivityId matched nothing in ActivityList, this throws. IsAdded is true
                // only for the Recharge activity.
                PartList.AddRange(_serialNumberList.Select(x => new libComponents.UniqueIdentifierSerialNumberDetailViewModel(x, this.NavigationContext, false)
                {
                    IsAdded = this.SelectedActivity.EalId == libEnumerations.EnumsHelper.GetKeyValue(libEnumerations.Vessel.RechargeRepairActivity.Recharge),
                }));
            }
            // Deleted parts are excluded from the count. After a fresh load no part is deleted
            // yet, so for 3 parts returned the count is 3.
            PartListCount = PartList.Count(x => !x.IsDeleted);
        }

        /// <summary>
        /// Gets the activity list Asynchronously.
        /// </summary>
        /// <param name="token">A token to cancel the Asynchronous operation.</param>
        /// <returns>An awaitable task.</returns>
        private async Task GetActivityList(CancellationToken token)
        {
            this.AddIsBusy();

            // This assigns EquipmentList, not ActivityList. Because this runs alongside
            // GetEquipmentList, it can replace the list that GetEquipmentList is filling,
            // depending on which one finishes first.
            this.EquipmentList = new List<libContract.EnvironmentalManagement.EquipmentContainingODSDetailResponse>();

            try
            {
                this.ActivityList = await this.VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<libEnumerations.Vessel.EnvironmentAttributeLookup>
                                                                                                                                {
                                                                                                                                    libEnumerations.Vessel.EnvironmentAttributeLookup.EquipmentRechargeRepairActitvity
                                                                                                                                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the equipment list.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetEquipmentList(CancellationToken cancelToken)
        {
            this.AddIsBusy();

            libContract.EnvironmentalManagement.EquipmentContainingODSDetailRequest request =
                 new libContract.EnvironmentalManagement.EquipmentContainingODSDetailRequest
                 {
                     VesselId = this._parameter.SelectedVessel.Identifier
                 };
            // A new list is created on every load, so callers holding the previous list reference
            // do not see it change.
            this.EquipmentList = new List<libContract.EnvironmentalManagement.EquipmentContainingODSDetailResponse>();

            try
            {
                List<libContract.EnvironmentalManagement.EquipmentContainingODSDetailResponse> response = await this.VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetail(request, cancelToken);
                // A null or empty response leaves EquipmentList empty but not null, so the later
                // lookups by ComponentId are still safe to run.
                if (response != null && response.Any())
                {
                    this.EquipmentList.AddRange(response);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the equipment rechage repair log detail.
        /// </summary>
        /// <param name="dischargeId">The discharge identifier.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancelToken)
        {
            // When the id is blank the log stays null, and GetPartList would then throw reading
            // DischargeId.
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                this.AddIsBusy();

                libContract.EnvironmentalManagement.EquipmentRechargeRepairLogDetail response = null;

                try
                {
                    response = await this.VMService.DataService.VesselEnvManService.GetEquipmentRechargeRepairLogDetail(dischargeId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A cancelled or missing response still produces an empty log object, so
                // EquipmentMaintenanceLog is never left null after a non-blank id. GetPartList
                // depends on that, since it reads DischargeId from it.
                if (response != null)
                {
                    this.EquipmentMaintenanceLog = new libComponents.EquipmentRechargeRepairLogDetailViewModel(response, this.NavigationContext, false);
                    // The log is assigned first so the SelectedEquipment setter can write PtrId
                    // and ComponentName into it. When no id matches, FirstOrDefault gives null and
                    // both selections stay empty.
                    this.SelectedEquipment = this.EquipmentList.Where(x => x.ComponentId == response.PtrId).FirstOrDefault();
                    this.SelectedActivity = this.ActivityList.Where(x => x.EalId == response.ActivityId).FirstOrDefault();
                }
                else
                {
                    this.EquipmentMaintenanceLog = new libComponents.EquipmentRechargeRepairLogDetailViewModel(this.NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// Navigates the dimensions and capabilities.
        /// </summary>
        private void NavigateDimensionsAndCapabilities()
        {
            if (this._parameter != null && this._parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(this._parameter.SelectedVessel.Identifier))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(this._parameter.SelectedVessel.Identifier);
            }
        }

        /// <summary>
        /// Determines whether this instance can submit.
        /// </summary>
        /// <returns></returns>
        private bool CanSubmit()
        {
            // Submit is enabled only when the parameter carries the submit right; the record's
            // status is not checked here.
            return this._parameter != null && this._parameter.HasSubmitRight;
        }

        /// <summary>
        /// subits the record for approval.
        /// </summary>
        private void Submit()
        {
            // The attachment check runs before the confirmation, so the user is never asked to
            // confirm a submit that cannot proceed.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                this.VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }
            this.VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed =>
            {
                // Only an explicit yes submits; cancel or a null result does nothing.
                if (confirmed.HasValue && confirmed.Value)
                {
                    libContract.EnvironmentalManagement.ChangeWasteDischargeStatusRequest request = new libContract.EnvironmentalManagement.ChangeWasteDischargeStatusRequest();
                    // DischargeType is read with .Value, so a parameter without a discharge type
                    // throws once the user confirms.
                    request.DischargeType = Parameter.DischargeType.Value;
                    request.Status = libEnumerations.Vessel.EnvironmentalStatus.Completed;
                    request.WasteId = Parameter.DischargeId;
                    // The request is broadcast under the "SubmitForApprovalToken" token rather
                    // than sent through a service here. It has effect only if some recipient is
                    // registered for that token and message type.
                    Messenger.Default.Send(request, "SubmitForApprovalToken");
                }
            });
        }

        /// <summary>
        /// Determines whether this instance [can edit equipment rechage repair log].
        /// </summary>
        /// <returns></returns>
        private bool CanEditEquipmentRechargeRepairLog()
        {
            bool skipEditFunctionality = false;

            // Editing needs all of these: the parameter is editable, not deleted, and its status
            // description equals that of Draft or ReturnedForRevision. The comparison uses
            // description text, not the enum value.
            return this._parameter != null && _parameter.IsEditable && !this._parameter.IsDeleted && (this._parameter.DischargeStatusDescription == libEnumerations.EnumsHelper.GetDescription(libEnumerations.Vessel.EnvironmentalStatus.Draft) || this._parameter.DischargeStatusDescription == libEnumerations.EnumsHelper.GetDescription(libEnumerations.Vessel.EnvironmentalStatus.ReturnedForRevision)) && !skipEditFunctionality;
        }

        /// <summary>
        /// Edits the equipment Rechage Repair log.
        /// </summary>
        private void EditEquipmentRechargeRepairLog()
        {
            // Only equipment recharge/repair entries navigate; any other discharge type leaves the
            // command with no effect.
            if (this._parameter.DischargeType == libEnumerations.Vessel.DischargeType.EquipRechargeRepair)
            {
                libNav.EnvironmentalManagement.EnvironmentalManagementParameter navigationParameter = new libNav.EnvironmentalManagement.EnvironmentalManagementParameter
                {
                    MenuItem = this._parameter.SelectedVessel,
                    VesselId = this._parameter.SelectedVessel.Identifier,
                    WasteDischargeId = this._parameter.DischargeId,
                    IsEditMode = true
                };
                // Opens the add/edit view in edit mode for the same discharge, with the view named
                // by string.
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(this.NavigationContext, navigationParameter, "AddEquipmentRechargeRepairLogView");
                return;
            }
        }
        #endregion

        /// <summary>
        /// Cleanup all allocated objects to this class.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the cached commands means the getters build new ones if they are read again
            // after cleanup.
            if (this._editCommand != null)
            {
                this._editCommand = null;
            }

            if (this._submitCommand != null)
            {
                this._submitCommand = null;
            }

            if (this.EquipmentMaintenanceLog != null)
            {
                // The log, lists and part collection are released before base.Cleanup, each only
                // when present, so cleanup can run when loading never finished.
                this.EquipmentMaintenanceLog.Cleanup();
                this.EquipmentMaintenanceLog = null;
            }

            if (this.ActivityList != null)
            {
                this.ActivityList.Clear();
                this.ActivityList = null;
            }

            if (this.EquipmentList != null)
            {
                this.EquipmentList.Clear();
                this.EquipmentList = null;
            }

            if (this.PartList != null)
            {
                this.PartList.Cleanup();
                this.PartList = null;
            }

            base.Cleanup();
        }
    }
}
