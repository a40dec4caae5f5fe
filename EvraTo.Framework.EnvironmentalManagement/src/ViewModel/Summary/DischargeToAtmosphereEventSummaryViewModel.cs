/*
 * Loads and shows one discharge-to-atmosphere event for a vessel and offers submit, edit and
 * navigation commands on it. When the vessel identifier and discharge id are both present, the
 * constructor starts one load sequence: the vessel's ODS equipment list first, then the event
 * detail (which picks the matching equipment from that list), then the linked parts (which read
 * the selected equipment's gas type). The parts' totals feed the displayed count and, for
 * non-equipment sources, the discharge quantity. Submitting does not change status here; it sends
 * a request through the MVVM Light messenger for another recipient to handle.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class DischargeToAtmosphereEventSummaryViewModel : BaseViewModel
    {
        #region "Private Properties"

        /// <summary>
        /// Holds the event context (vessel, discharge id, type, status and rights); the load
        /// methods and the edit action read it without checking for null.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;

        #endregion

        #region Public Propeties

        /// <summary>
        /// Gets or sets the Parameter.
        /// </summary>
        /// <value>
        /// The Parameter.
        /// </value>
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                // The MVVM Light Set call stores the value and raises a change notification only
                // when the value differs from the current one.
                this.Set(() => this.Parameter, ref this._parameter, value);
            }
        }
        #endregion



        #region "Private Properties"
        /// <summary>
        /// Becomes true only when the detail's discharge source equals the equipment engine room
        /// key; while it is false, GetPartList recalculates the discharge quantity from the parts.
        /// </summary>
        private bool _isEquipmentDetailsVisible;
        private int _partListCount;
        private DischargeToAtmosphereDetailViewModel _dischargAtmosDetail;
        private List<EquipmentContainingODSDetailResponse> _equipmentList;
        private EquipmentContainingODSDetailResponse _selectedEquipment;
        private SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel> _partList;
        #endregion 

        #region Public Properties
        /// <summary>
        /// Gets or sets a value indicating whether the equipment details are visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if the equipment details are visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsEquipmentDetailsVisible
        {
            get
            {
                return this._isEquipmentDetailsVisible;
            }
            set
            {
                this.Set(() => this.IsEquipmentDetailsVisible, ref this._isEquipmentDetailsVisible, value);
            }
        }


        /// <summary>
        /// Number of parts not flagged IsDeleted; assigned only at the end of GetPartList.
        /// </summary>
        public int PartListCount
        {
            get
            {
                return this._partListCount;
            }
            set
            {
                this.Set(() => this.PartListCount, ref this._partListCount, value);
            }
        }

        public DischargeToAtmosphereDetailViewModel DischargeAtmosDetail
        {
            get
            {
                return this._dischargAtmosDetail;
            }
            set
            {
                this.Set(() => this.DischargeAtmosDetail, ref this._dischargAtmosDetail, value);
            }
        }

        public List<EquipmentContainingODSDetailResponse> EquipmentList
        {
            get
            {
                return this._equipmentList;
            }
            set
            {
                this.Set(() => this.EquipmentList, ref this._equipmentList, value);
            }

        }
        public EquipmentContainingODSDetailResponse SelectedEquipment
        {
            get
            {
                return this._selectedEquipment;
            }
            set
            {
                // Set returns true only on a real change, so reselecting the same item does
                // nothing. With a new non-null item and a loaded detail, the detail's PtrId
                // follows the new ComponentId and every current part is flagged deleted with its
                // dirty state cleared. For example, switching from equipment A to B while three
                // parts are listed leaves all three flagged deleted.
                if (this.Set(() => this.SelectedEquipment, ref this._selectedEquipment, value) && value != null && this.DischargeAtmosDetail!= null )
                {
                    this.DischargeAtmosDetail.PtrId = value.ComponentId;
                    if (PartList != null && PartList.Any())
                    {
                        // ToList gives a List so its ForEach can be used; the items changed are
                        // the same part view models held in PartList.
                        PartList.ToList().ForEach(x =>
                        {
                            x.ClearIsDirty();
                            x.IsDeleted = true;
                        });
                    }
                }
            }
        }

        public SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel> PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                this.Set(() => this.PartList, ref this._partList, value);
            }
        }
        #endregion 
        #region "Private Command"
        private RelayCommand _submitCommand;
        #endregion 

        #region Public Commands
        /// <summary>
        /// Gets the submit command.
        /// </summary>
        public RelayCommand SubmitCommand
        {
            get
            {
                // Created lazily on first read; Cleanup nulls the field, so a later read builds a
                // new command. CanSubmit decides whether it can run.
                return this._submitCommand ?? (this._submitCommand = new RelayCommand(this.Submit, this.CanSubmit));
            }
        }

        private RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                return this._editCommand ?? (this._editCommand = new RelayCommand(this.EditEquipmentRechargeRepairLog, this.CanEditEquipmentRechargeRepairLog));
            }
        }

        private RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> _navigateToPartViewCommand;
        public RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> NavigateToPartViewCommand
        {
            get
            {
                return this._navigateToPartViewCommand ?? (this._navigateToPartViewCommand = new RelayCommand<UniqueIdentifierSerialNumberDetailViewModel>(this.NavigatePart));
            }
        }
        /// <summary>
        /// Opens the spares add/edit view for the part's VivId on the selected vessel; the two
        /// nulls and the final true are passed through as they stand.
        /// </summary>
        private void NavigatePart(UniqueIdentifierSerialNumberDetailViewModel selectedItem)
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext,
                Parameter.SelectedVessel,
                selectedItem.VivId,
                null,
                null,
                true);
        }

        private RelayCommand _navigateDimensionsAndCapabilitiesCommand;
        public RelayCommand NavigateDimensionsAndCapabilitiesCommand
        {
            get
            {
                return this._navigateDimensionsAndCapabilitiesCommand ?? (this._navigateDimensionsAndCapabilitiesCommand = new RelayCommand(this.NavigateDimensionsAndCapabilities));
            }
        }
        #endregion 

        /// <summary>
        /// Initializes a new instance of the <see cref="DischargeToAtmosphereEventSummaryViewModel"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="context">The context.</param>
        public DischargeToAtmosphereEventSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context) : base(context)
        {
            // parameter and its SelectedVessel must be non-null, because both are dereferenced on
            // the next line.
            Parameter = parameter;
             if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                // The current cancellation token is released before a new one is created, and that
                // new token is passed to every step of the load.
                this.ReleaseCurrentCancelationToken();
                var loadCancellationToken = this.CreateCurrentCancelationToken();
                // The task is not awaited, so the constructor returns at once and the properties
                // fill in as each step completes.
                var updateTask = this.SetOzoneDischargeAsync(parameter.DischargeId, loadCancellationToken);
            }
        }

        /// <summary>
        /// The order is required: the detail step looks up SelectedEquipment in EquipmentList, and
        /// the part step reads SelectedEquipment, DischargeAtmosDetail and
        /// IsEquipmentDetailsVisible set by the detail step.
        /// </summary>
        private async Task SetOzoneDischargeAsync(string dischargeId, CancellationToken token)
        {
            // With a single task in the array this behaves like awaiting GetEquipmentList
            // directly.
            await Task.WhenAll(new Task[] {
                          GetEquipmentList(token),
                        });
            await GetEquipmentMaintenanceLogDetail(dischargeId, token);

            await GetPartList(dischargeId, token);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DischargeToAtmosphereEventSummaryViewModel" /> class.
        /// </summary>
        public DischargeToAtmosphereEventSummaryViewModel() : base(NavigationContext.DesignContext())
        { }

        /// <summary>
        /// Requests the serial-number details linked to the discharge for this vessel, filtered by
        /// the selected equipment's ODS gas type, or by null when no equipment is selected.
        /// </summary>
        private async Task GetPartList(string wasteDischargeId, CancellationToken token)
        {
            AddIsBusy();
            List<UniqueIdentifierSerialNumberDetail> _serialNumberList = null;
            var request = new UniqueIdentifierSerialNumberDetailRequest
            {
                EnzId = wasteDischargeId,
                OdsGasTypeId = SelectedEquipment != null ? SelectedEquipment.OdsGasTypeId : null,
                VesselId = _parameter.SelectedVessel.Identifier
            };
            try
            {
                _serialNumberList = await VMService.DataService.VesselEnvManService.GetUniqueIdentifierSerialNumberDetailToLink(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is created on the first call and afterwards cleared and refilled, so
            // bindings keep the same instance.
            if (PartList == null)
            {
                PartList = new SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel>(NavigationContext);
            }
            PartList.Clear();
            if (_serialNumberList != null && _serialNumberList.Any())
            {
                // Each loaded detail is wrapped and flagged as already added and as discharged to
                // atmosphere.
                PartList.AddRange(_serialNumberList.Select(x => new UniqueIdentifierSerialNumberDetailViewModel(x, NavigationContext) { IsAdded = true, IsDischargedToAtmos = true }));
            }

            PartListCount = PartList.Where(x => !x.IsDeleted).Count();
            if (DischargeAtmosDetail != null && !IsEquipmentDetailsVisible)
            {
                // Quantity is the sum of RechargeRepairROB over parts not flagged deleted; for
                // example, values of 2.5 and 1.5 with no deletions give 4.
                DischargeAtmosDetail.DischargeQuantity = PartList.Where(x => !x.IsDeleted).ToList().Sum(x => x.RechargeRepairROB);
            }
        }

        /// <summary>
        /// Sets equipment-detail visibility from the discharge source id; a null, empty or
        /// whitespace id hides it.
        /// </summary>
        private void DischargeFromChanged(string dischargeFromId)
        {
            if (!string.IsNullOrWhiteSpace(dischargeFromId))
            {
                this.IsEquipmentDetailsVisible = dischargeFromId == (EnumsHelper.GetKeyValue(DischargeSource.EquipmentEngineRoom));
            }
            else
            {
                this.IsEquipmentDetailsVisible = false;
            }
        }

        private async Task GetEquipmentList(CancellationToken cancelToken)
        {
            AddIsBusy();
            var request = new EquipmentContainingODSDetailRequest()
            {
                VesselId = _parameter.SelectedVessel.Identifier
            };

            // A fresh empty list is assigned before the call, so after a cancellation or an empty
            // response EquipmentList is empty rather than null. Later items are added to this same
            // instance, so no further change notification is raised for the property.
            EquipmentList = new List<EquipmentContainingODSDetailResponse>();
            try
            {
                var response = await VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetail(request, cancelToken);
                if (response != null && response.Any())
                {
                    EquipmentList.AddRange(response);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the event detail. A found detail is wrapped and the equipment whose ComponentId
        /// matches its PtrId is selected, or null when none matches; a missing detail gives a new
        /// empty detail view model.
        /// </summary>
        private async Task GetEquipmentMaintenanceLogDetail( string dischargeId, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                AddIsBusy();
                DischargeToAtmosphereDetail response = null;
                try
                {
                    var serviceResponse = await VMService.DataService.VesselEnvManService.GetDischargeToAtmosphereDetail(dischargeId, cancelToken);
                    response = serviceResponse;
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    this.DischargeAtmosDetail = new DischargeToAtmosphereDetailViewModel(response, NavigationContext);
                    // This assignment runs the SelectedEquipment setter; on the first load
                    // PartList is still null, so no parts are flagged deleted.
                    this.SelectedEquipment = EquipmentList.Where(x => x.ComponentId == response.PtrId).FirstOrDefault();
                }
                else
                {
                    DischargeAtmosDetail = new DischargeToAtmosphereDetailViewModel(NavigationContext);
                }
            }

            // Runs even when the id was blank, so visibility is always taken from the current
            // detail's DischargeFromId.
            DischargeFromChanged(DischargeAtmosDetail.DischargeFromId);
        }
        private void NavigateDimensionsAndCapabilities()
        {
            // Navigates to the vessel's item view only when the parameter, vessel and a non-blank
            // identifier are all present; the true and false flags are passed as they stand.
            if (this._parameter!=null && this._parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(this._parameter.SelectedVessel.Identifier))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(this._parameter.SelectedVessel.Identifier, true, false);
            }
        }

        #region Action

        private bool CanSubmit()
        {
            // Submit is enabled only when a parameter exists and grants the submit right.
            return _parameter != null && _parameter.HasSubmitRight;
        }


        private void Submit()
        {
            // When an attachment is required, the user gets an alert and nothing is sent.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");

            }
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?",
               (confirmed) =>
               {
                   // The dialog result is a nullable bool; only an explicit true continues, and
                   // false or null does nothing.
                   if (confirmed.HasValue && confirmed.Value) // Yes
                       {
                       var changePortDischargeStatusRequest = new ChangeWasteDischargeStatusRequest();
                       // DischargeType is read with .Value, so it must hold a value by the time
                       // the user confirms.
                       changePortDischargeStatusRequest.DischargeType = Parameter.DischargeType.Value;
                       changePortDischargeStatusRequest.Status = EnvironmentalStatus.PendingApproval;
                       changePortDischargeStatusRequest.WasteId = Parameter.DischargeId;

                       // Sent on the MVVM Light default messenger under the
                       // "SubmitForApprovalToken" token; only recipients registered with that same
                       // token receive it.
                       Messenger.Default.Send<ChangeWasteDischargeStatusRequest>(changePortDischargeStatusRequest,
                           "SubmitForApprovalToken");
                   }
               });
            }
        }

        #endregion

        #region Edit EquipmentRechargeRepairLog

        private bool CanEditEquipmentRechargeRepairLog()
        {
            var enabled = true;
            // Edit requires a non-deleted, editable record whose status description equals the
            // description of Draft or of Rejected, so the strings are compared, not the enum
            // values.
            return _parameter != null && this._parameter.IsEditable
                                             && !_parameter.IsDeleted
                                             && (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Draft)
                                                || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected)
                                                ) && enabled;
        }


        private void EditEquipmentRechargeRepairLog()
        {
            // Only discharge-to-atmosphere events navigate; any other type leaves the command
            // without effect.
            if (_parameter.DischargeType == DischargeType.DischargetoAtmosphere)
            {
                // Opens the add/edit view named "AddDischargeToAtmosphereNavigationView" in edit
                // mode for this vessel and discharge.
                EnvironmentalManagementParameter environmentalManagementParameter = new EnvironmentalManagementParameter
                {
                    MenuItem = _parameter.SelectedVessel,
                    VesselId = _parameter.SelectedVessel.Identifier,
                    WasteDischargeId = _parameter.DischargeId,
                    IsEditMode = true
                };

                //Navigate to view       
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(
                    NavigationContext, environmentalManagementParameter, "AddDischargeToAtmosphereNavigationView");
            }
        }


        #endregion
        /// <summary>
        /// Clean up resources.
        /// </summary>
        /// 
        public override void Cleanup()
        {
            // The command fields are nulled so that a later read of a command property builds a
            // new one.
            if (this._editCommand != null)
            {
                this._editCommand = null;
            }

            if (this._submitCommand != null)
            {
                this._submitCommand = null;
            }
            // Child view models are cleaned up before their references are dropped, and the base
            // cleanup runs last.
            if (this.DischargeAtmosDetail != null)
            {
                this.DischargeAtmosDetail.Cleanup();
                this.DischargeAtmosDetail = null;
            }
            if (EquipmentList != null)
            {
                this.EquipmentList.Clear();
                this.EquipmentList = null;
            }

            if (this.PartList != null)
            {
                PartList.Cleanup();
                PartList = null;
            }
            base.Cleanup();
        }
    }
}
