/*
 * Drives the add, edit and copy screen for one ozone-depleting-substance discharge record of a
 * vessel. Refresh reads the navigation parameter and picks the mode from whether a discharge id is
 * present. It then starts parallel loads of the record, the category lookups, the vessel header,
 * the voyage and the auto-approval flag, each counted on the shared busy counter. The discharge
 * detail model performs the save itself. When it raises SaveExecuted with success, attachments are
 * uploaded under the saved discharge id, dirty flags are cleared, change messages are sent and the
 * screen closes. The _canCallSave flag links SaveAsync to those callbacks so that only one save is
 * in flight.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using Constants = EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.Constants;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// Navigation view model for the discharge form. The parameterless constructor fills sample
    /// values only in design mode, and all runtime state is set up in Refresh.
    /// </summary>
    public class AddEditOzoneDepletingSubstancesDischargeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Navigation parameter stored by the last Refresh. SaveAsync and InitialiseFileAttachments
        /// read its CopyDischarge flag without a null check, so they must run only after Refresh
        /// has stored a parameter.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Vessel id taken from the menu item's Identifier. It feeds the header, the voyage
        /// request, the new record, the crew lookups and the attachment upload.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set only by CreateNewOzoneDischargeDetail. True means the record was created on this
        /// screen, so change messages report Inserted and SaveAsync skips its attachment-only
        /// branch.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Save guard. SaveAsync clears it when a save starts, and the unsuccessful or cancelled
        /// paths set it back so the user can try again.
        /// </summary>
        private bool _canCallSave = true;
        /// <summary>
        /// Copied from the parameter's IsForApprove. When true, Save skips the approval reminder
        /// dialog.
        /// </summary>
        private bool _isFromApprovePopup;
        /// <summary>
        /// Result of the server's auto-approval check for ozone discharges, exposed to the view.
        /// </summary>
        private bool _isAutoApproval;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        private List<string> _longitudeDirectionList;
        private List<string> _latitudeDirectionList;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private OnBoardCrewLookupControlViewModel _crewCertifiedByLookup;
        private List<CategoriesDetail> _equipmentList;
        private List<CategoriesDetail> _nameList;
        private DocumentDetailCollectionViewModel _items;
        private OzoneDischargeDetailViewModel _ozoneDischarge;
        private RelayCommand _copyLatLongCommand;
        /// <summary>
        /// Kept in a field so RaiseCommandChanges can re-query CanSave. Cleanup sets it to null.
        /// </summary>
        private RelayCommand _saveCommand;

        #region Public Properties
        public bool IsFromApprovePopup
        {
            get => _isFromApprovePopup;
            set => Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
        }
        public bool IsAutoApproval
        {
            get => _isAutoApproval;
            set => Set(() => IsAutoApproval, ref _isAutoApproval, value);
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public VesselVoyageResponseViewModel VoyageDetails
        {
            get => _voyageDetails;
            set => Set(() => VoyageDetails, ref _voyageDetails, value);
        }

        public List<string> LongitudeDirectionList
        {
            get => _longitudeDirectionList;
            set => Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
        }
        public List<string> LatitudeDirectionList
        {
            get => _latitudeDirectionList;
            set => Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set => Set(() => CrewLookup, ref _crewLookup, value);
        }

        public OnBoardCrewLookupControlViewModel CrewCertifiedByLookup
        {
            get => _crewCertifiedByLookup;
            set => Set(() => CrewCertifiedByLookup, ref _crewCertifiedByLookup, value);
        }

        public List<CategoriesDetail> EquipmentList
        {
            get => _equipmentList;
            set => Set(() => EquipmentList, ref _equipmentList, value);
        }

        public List<CategoriesDetail> NameList
        {
            get => _nameList;
            set => Set(() => NameList, ref _nameList, value);
        }

        /// <summary>
        /// Attachment collection, created once by InitialiseFileAttachments. Its collection-change
        /// event re-evaluates the save command.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        /// The discharge being edited. Each Refresh replaces it with a new or loaded instance, and
        /// this class subscribes to its events.
        /// </summary>
        public OzoneDischargeDetailViewModel OzoneDischarge
        {
            get => _ozoneDischarge;
            set => Set(() => OzoneDischarge, ref _ozoneDischarge, value);
        }
        public RelayCommand CopyLatLongCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave ties the command to the navigation context's dirty flag. The button
                // state changes only when RaiseCommandChanges is called.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Design Data Constructor
        /// <summary>
        /// Passes empty ids and a null context to the base. Real initialisation happens in Refresh.
        /// </summary>
        public AddEditOzoneDepletingSubstancesDischargeViewModel() : base(string.Empty, string.Empty, null)
        {

            var atmosMass = 15;
            var capacity = 50;
            var mass = 25;
            var latDegree = 12;
            var latMinute = 45;
            var longDegree = 21;
            var longMinute = 54;
            // Outside the designer this constructor sets nothing, and every property stays null
            // until Refresh.
            if (IsInDesignMode)
            {
                LatitudeDirectionList = new List<string>()
                { "N", "S" };
                LongitudeDirectionList = new List<string>()
                { "E", "W" };
                var now = DateTime.Now;
                OzoneDischarge = new OzoneDischargeDetailViewModel(NavigationContext, false);
                // Seconds are replaced by Constants.ZeroSecond so the sample start time is held to
                // the minute, as in the runtime path.
                OzoneDischarge.WasteDischarge.StartDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, Constants.ZeroSecond);
                OzoneDischarge.OnboardDateTime = OzoneDischarge.WasteDischarge.StartDate;
                OzoneDischarge.WasteDischarge.DischargeMethod = DischargeMethod.Overboard;
                OzoneDischarge.IsDischargeNonAtmos = true;
                OzoneDischarge.IsDischargeShore = true;
                OzoneDischarge.Rechargefull = true;
                OzoneDischarge.Address = "Address";
                OzoneDischarge.AtmosMass = atmosMass;
                OzoneDischarge.OnboardMass = atmosMass;
                OzoneDischarge.ShoreMass = atmosMass;
                OzoneDischarge.DutyOfficer = "Jordan Miles";
                OzoneDischarge.EquipmentId = "EQP00001";
                OzoneDischarge.EquipmentName = "Domestic Refrigeration Plant";
                OzoneDischarge.OdsId = "ODS00001";
                OzoneDischarge.OdsName = "R-134a";
                OzoneDischarge.Capacity = capacity;
                OzoneDischarge.Mass = mass;
                OzoneDischarge.FacilityName = "Facility Name";
                OzoneDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                OzoneDischarge.WasteDischarge.StartLatDirection = LatitudeDirectionList.First();
                OzoneDischarge.WasteDischarge.StartLatitudeDeg = latDegree;
                OzoneDischarge.WasteDischarge.StartLatitudeMin = latMinute;
                OzoneDischarge.WasteDischarge.StartLongDirection = LongitudeDirectionList.First();
                OzoneDischarge.WasteDischarge.StartLongitudeDeg = longDegree;
                OzoneDischarge.WasteDischarge.StartLongitudeMin = longMinute;

                OzoneDischarge.WasteDischarge.EndLatDirection = LatitudeDirectionList.First();
                OzoneDischarge.WasteDischarge.EndLatitudeDeg = latDegree;
                OzoneDischarge.WasteDischarge.EndLatitudeMin = latMinute;
                OzoneDischarge.WasteDischarge.EndLongDirection = LongitudeDirectionList.First();
                OzoneDischarge.WasteDischarge.EndLongitudeDeg = longDegree;
                OzoneDischarge.WasteDischarge.EndLongitudeMin = longMinute;
                OzoneDischarge.WasteDischarge.Remarks = "Remarks";
                // Each lookup list holds only the equipment and substance set above, so the
                // designer's selectors show a matching entry.
                EquipmentList = new List<CategoriesDetail>()
                {
                    new CategoriesDetail
                    {
                        EncId = OzoneDischarge.EquipmentId,
                        EncDescription = OzoneDischarge.EquipmentName
                    },
                };
                NameList = new List<CategoriesDetail>()
                {
                    new CategoriesDetail
                    {
                        EncId = OzoneDischarge.OdsId,
                        EncDescription = OzoneDischarge.OdsName
                    }
                };
                Items = new DocumentDetailCollectionViewModel();
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Does nothing unless the parameter is an EnvironmentalManagementParameter with a menu
        /// item. A vessel id together with a discharge id means edit or copy, which FetchDataAync
        /// handles. Otherwise a blank record, its attachments and its crew lookups are built
        /// synchronously before the async loads start.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _param = parameter as EnvironmentalManagementParameter;
            if (_param is not null && _param.MenuItem is not null)
            {
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;
                // Fills the fixed latitude and longitude direction choices in both modes.
                BindLookUps(_vesselId);
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    // The title reads "Copy" or "Edit" followed by the description of the ozone
                    // discharge type.
                    Title = String.Format(_param.CopyDischarge ? "Copy {0}" : "Edit {0}", EnumsHelper.GetDescription(DischargeType.OzoneSubstances));
                    // The previous token is released before a new one is created. That new token
                    // is shared by every load started in this pass.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // The task is not awaited. Results and busy state reach the view through
                    // property notifications.
                    var task = FetchDataAync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    Title = String.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.OzoneSubstances));
                    // The record is built first so that BindCrewLookup, which reads the record's
                    // officer and certifier fields, finds it in place.
                    CreateNewOzoneDischargeDetail();
                    InitialiseFileAttachments(_vesselId, null, DischargeType.OzoneSubstances);
                    BindCrewLookup();
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // All four loads run concurrently. The voyage is looked up for the current
                    // time, which matches the new record's start date apart from the seconds.
                    var task = Task.WhenAll(GetVesselHeaderDetail(_vesselId), BindLookupsAsync(token), GetVoyageDetailsAsync(DateTime.Now, token), CheckIsDischargeAutoApproval(token));
                }
            }
        }

        /// <summary>
        /// Re-queries the save command and then the base commands. Busy changes, property changes
        /// on the record and attachment collection changes all call this.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Closing is blocked while any of the three levels that exist is loading or saving.
        /// </summary>
        public override bool CanClose()
        {
            // For example, with OzoneDischarge null only this view model's IsBusy decides. With a
            // record but no waste discharge, the record's IsBusy is checked as well.
            return !IsBusy && (OzoneDischarge == null || (!OzoneDischarge.IsBusy && (OzoneDischarge.WasteDischarge == null || !OzoneDischarge.WasteDischarge.IsBusy)));
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Busy changes re-evaluate commands so the view can follow the busy state.
            RaiseCommandChanges();
        }

        private void CopyLatLong()
        {
            // Nothing happens until a record with a waste discharge exists. The copying itself is
            // done by the waste discharge model.
            if (OzoneDischarge is not null && OzoneDischarge.WasteDischarge is not null)
            {
                OzoneDischarge.WasteDischarge.CopyLatLongDetails(true);
            }
        }
        /// <summary>
        /// Counts itself on the busy counter. A cancelled request leaves IsAutoApproval at its
        /// previous value.
        /// </summary>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.OzonDischarge, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Edit and copy path. It loads the record alongside the lookups, the header and the
        /// approval flag, and once the record is in place it builds the attachments and crew
        /// lookups from its values. The voyage lookup runs last because it needs the loaded start
        /// date.
        /// </summary>
        private async Task FetchDataAync(string dischargeId, string vessId, CancellationToken token)
        {
            // Waits for all four tasks. An exception other than cancellation from any of them
            // propagates, and the steps below are then skipped.
            await Task.WhenAll(SetOzoneDischargeDetailAsync(dischargeId, token), BindLookupsAsync(token), GetVesselHeaderDetail(vessId), CheckIsDischargeAutoApproval(token));
            if (OzoneDischarge is not null && OzoneDischarge.WasteDischarge is not null)
            {
                // Attachments are keyed by the loaded discharge id. In copy mode
                // InitialiseFileAttachments drops that id, so the copy starts without the source's
                // files.
                InitialiseFileAttachments(_vesselId, OzoneDischarge.WasteDischarge.DischargeId, DischargeType.OzoneSubstances);
                BindCrewLookup();
            }
            // Called directly with null sender and args. It is the same handler the start-date
            // event uses.
            FetchVoyageDetails(null, null);
        }
        /// <summary>
        /// Requests the voyage covering the given date for this vessel and rebuilds VoyageDetails
        /// from the response.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            var request = new VesselVoyageRequest()
            {
                SelectedDate = date,
                VesselId = _vesselId
            };
            VesselVoyageResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // The old voyage model is cleaned up even when the request was cancelled or returned
            // nothing. In that case VoyageDetails ends up null rather than stale.
            if (VoyageDetails is not null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }
            if (response is not null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Handler for the waste discharge's StartOnlyDateChange. It re-queries the voyage for the
        /// record's current start date and does nothing while no record exists.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (OzoneDischarge is not null && OzoneDischarge.WasteDischarge is not null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                var task = GetVoyageDetailsAsync(OzoneDischarge.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// Reuses an existing header model and only changes its vessel id before refreshing it. It
        /// takes no token, so it is not cancelled with the other loads.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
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
        /// Builds a blank record with atmospheric discharge and full recharge switched on, the
        /// start and onboard times set to the current minute, this vessel, and the overboard
        /// method. SetStartMarkDirty is called only after these defaults are in place.
        /// </summary>
        private void CreateNewOzoneDischargeDetail()
        {
            var now = DateTime.Now;
            OzoneDischarge = new OzoneDischargeDetailViewModel(NavigationContext, false);
            OzoneDischarge.IsDischargeAtmos = true;
            OzoneDischarge.Rechargefull = true;
            if (OzoneDischarge.WasteDischarge != null)
            {
                OzoneDischarge.WasteDischarge.StartDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, Constants.ZeroSecond);
                OzoneDischarge.OnboardDateTime = OzoneDischarge.WasteDischarge.StartDate;
                OzoneDischarge.WasteDischarge.VesselId = _vesselId;
                OzoneDischarge.WasteDischarge.DischargeMethod = DischargeMethod.Overboard;
            }
            OzoneDischarge.SetStartMarkDirty();
            if (OzoneDischarge.WasteDischarge != null)
            {
                OzoneDischarge.WasteDischarge.SetStartMarkDirty();
            }
            // These subscriptions match those in SetOzoneDischargeDetailAsync, and Cleanup removes
            // them.
            OzoneDischarge.SaveExecuted += OzoneDischargeSaveExecuted;
            OzoneDischarge.PropertyChanged += OnPropertyChange;
            if (OzoneDischarge.WasteDischarge != null)
            {
                OzoneDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                OzoneDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
            }
            // Also set when a load by id returned nothing and this method built a blank record
            // instead, so that save is reported as an insert.
            _isEntityCreated = true;
        }
        /// <summary>
        /// Loads a record by id and wraps it in a detail model. A null response falls back to a
        /// blank record, so the screen still opens editable. Cancellation leaves OzoneDischarge
        /// unchanged.
        /// </summary>
        private async Task SetOzoneDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var response = await VMService.DataService.VesselServiceCoreAPI.GetOzoneDischargeDetail(dischargeId, token);
                if (response != null)
                {
                    if (_param.CopyDischarge)
                    {
                        // reset atmosMass and Mass
                        response.AtmosMass = null;
                        response.Mass = null;

                        // The duty officer is cleared as well. With no officer id and no temporary
                        // crew id, BindCrewLookup then starts a copy's crew lookup with nothing
                        // selected.
                        response.DutyOfficerId = null;
                        response.DutyOfficeRank = null;
                        response.DutyOfficer = null;
                    }
                    // The copy flag is passed to the detail model together with the adjusted
                    // response.
                    OzoneDischarge = new OzoneDischargeDetailViewModel(_param.CopyDischarge, response, NavigationContext);
                    OzoneDischarge.SaveExecuted += OzoneDischargeSaveExecuted;
                    OzoneDischarge.PropertyChanged += OnPropertyChange;
                    if (OzoneDischarge.WasteDischarge != null)
                    {
                        OzoneDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                        OzoneDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    }
                }
                else
                {
                    CreateNewOzoneDischargeDetail();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Callback from the detail model's save. Success (e.Data true) with a saved waste
        /// discharge detail starts the attachment upload. Any other outcome re-enables saving and
        /// leaves the screen open.
        /// </summary>
        private void OzoneDischargeSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data && OzoneDischarge is not null && OzoneDischarge.Entity is not null && OzoneDischarge.Entity.WasteDischargeDetail is not null)
            {
                var task = UploadAttachments();
            }
            else
            {
                _canCallSave = true;
            }
        }

        /// <summary>
        /// Completes a successful save. With attachments and a discharge id it uploads them, then
        /// clears dirty and busy state, broadcasts the change and closes. With no attachments it
        /// closes at once. With attachments but no id it only re-enables saving.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (Items is not null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(OzoneDischarge.Entity.WasteDischargeDetail.DischargeId))
                {
                    // Points the collection at the saved record. Records that are new or copied
                    // had no source id while their attachments were being added.
                    Items.Parameters.SourceId = OzoneDischarge.Entity.WasteDischargeDetail.DischargeId;
                    var response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, OzoneDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.O_Disch);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!response && Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        _canCallSave = true;
                        return;
                    }

                    // Dirty and busy state are reset before the change messages are sent and the
                    // screen closes.
                    ClearAllIsDirty();
                    base.ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded"); // This is to refresh the document page
                    // The message reports Inserted for records created here or copied, and Updated
                    // when an existing record was edited.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(OzoneDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.OzoneSubstances, (_isEntityCreated || IsCopyWaste()) ? Common.Messaging.ChangeTypes.Inserted : Common.Messaging.ChangeTypes.Updated));
                    base.CloseAfterSave();
                }
                else
                {
                    _canCallSave = true;
                }
            }
            else
            {
                // Without attachments the document-page refresh message is not sent. Only the
                // discharge change message goes out.
                ClearAllIsDirty();
                base.ClearIsBusy();
                Messenger.Default.Send(new DischargeEntityChangeMessage(OzoneDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.OzoneSubstances, (_isEntityCreated || IsCopyWaste()) ? Common.Messaging.ChangeTypes.Inserted : Common.Messaging.ChangeTypes.Updated));
                base.CloseAfterSave();
            }
        }

        /// <summary>
        /// True only when a parameter exists and it asks for a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Handles property changes on both the record and its waste discharge. A change of
        /// DischargeMethod clears the duty officer selection in the crew lookup. Every change,
        /// whatever the property, re-evaluates the save command.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    CrewLookup.SelectedItem = null;
                    break;
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Enabled only when the navigation context reports unsaved changes. Busy state is not part
        /// of this check.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// A record that fails validation stops here and nothing is saved. Outside the approval
        /// popup the user must first confirm a reminder. Only an OK result (true) continues to
        /// SaveAsync, while Cancel or a null result does nothing.
        /// </summary>
        private void Save()
        {
            if (OzoneDischarge is not null && OzoneDischarge.Validate())
            {
                if (!IsFromApprovePopup)
                {
                    DialogParameters confirmationMessage = new()
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (validuser) =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                var task = SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(confirmationMessage);
                }
                else
                {
                    var task = SaveAsync();
                }
            }
        }

        /// <summary>
        /// Saves through the detail model when the record is new or changed. Otherwise it treats
        /// the action as attachment-only and completes here.
        /// </summary>
        private async Task SaveAsync()
        {
            // A copy must be stored as a new record, so its discharge id is removed before any
            // save path runs.
            if (_param.CopyDischarge && OzoneDischarge is not null && OzoneDischarge.WasteDischarge is not null)
            {
                OzoneDischarge.WasteDischarge.DischargeId = null;
            }

            AddIsBusy();
            try
            {
                // This flag goes back to true only when a save fails or is cancelled, so a second
                // click while a save is running does nothing.
                if (_canCallSave)
                {
                    _canCallSave = false;
                    // Completion of this path happens in OzoneDischargeSaveExecuted, which the
                    // detail model raises after its save, not after the await below.
                    if ((OzoneDischarge.IsNew || (OzoneDischarge is not null && OzoneDischarge.WasteDischarge is not null && (OzoneDischarge.IsDirty || OzoneDischarge.WasteDischarge.IsDirty))))
                    {
                        await OzoneDischarge.Save();
                    }
                    else if (!_isEntityCreated)
                    {
                        if (Items is not null && Items.Any())
                        {
                            await Items.UploadAttachments(_vesselId, OzoneDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.O_Disch);
                        }
                        ClearAllIsDirty();
                        base.ClearIsBusy();
                        Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded"); // This is to refresh the document page
                        // In this branch _isEntityCreated is false, so the message always reports
                        // Updated.
                        Messenger.Default.Send(new DischargeEntityChangeMessage(OzoneDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.OzoneSubstances, _isEntityCreated ? Common.Messaging.ChangeTypes.Inserted : Common.Messaging.ChangeTypes.Updated));
                        base.CloseAfterSave();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled save can be retried.
                _canCallSave = true;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Requests equipment and substance categories in one call, then splits them by EncCategory
        /// against each enum's key value. The existing lists are emptied first. If the call is
        /// cancelled or returns nothing, those list objects stay in place but hold no entries.
        /// </summary>
        private async Task BindLookupsAsync(CancellationToken token)
        {
            AddIsBusy();
            List<CategoriesDetail> response = null;
            try
            {
                var request = new EnvironmentCategoryRequest()
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType>()
                    {
                        EnvironmentCategoriesType.OdsEquipMake,
                        EnvironmentCategoriesType.Ods
                    }
                };
                response = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (EquipmentList is not null)
            {
                EquipmentList.Clear();
            }
            if (NameList is not null)
            {
                NameList.Clear();
            }
            if (response is not null && response.Any())
            {
                var encCode = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.OdsEquipMake);
                // New list instances are assigned so that Set raises change notifications.
                // Clearing and refilling the same instances would not notify the view.
                EquipmentList = new List<CategoriesDetail>(response.Where(obj => obj.EncCategory == encCode).ToList());

                encCode = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.Ods);
                NameList = new List<CategoriesDetail>(response.Where(obj => obj.EncCategory == encCode).ToList());
            }
        }

        /// <summary>
        /// Fixed hemisphere choices: N and S for latitude, E and W for longitude.
        /// </summary>
        private void BindLookUps(string vessId)
        {
            LatitudeDirectionList = new List<string>()
            { "N", "S" };
            LongitudeDirectionList = new List<string>()
            { "E", "W" };
        }

        /// <summary>
        /// Rebuilds both crew lookups from the record's current values, so it must run after the
        /// record exists. The duty officer lookup is preselected when either the officer id or the
        /// temporary crew id is set, and both branches build the same item.
        /// </summary>
        private void BindCrewLookup()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> opItem = null;
            if (OzoneDischarge is not null)
            {
                if (!string.IsNullOrWhiteSpace(OzoneDischarge.DutyOfficerId))
                {
                    opItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel()
                    {
                        CrewId = OzoneDischarge.DutyOfficerId,
                        FullName = OzoneDischarge.DutyOfficer,
                        FullNameWithRank = OzoneDischarge.DutyOfficerWithRank,
                        CrewTempId = OzoneDischarge.CrwIdTp
                    });
                }
                else if (!string.IsNullOrWhiteSpace(OzoneDischarge.CrwIdTp))
                {
                    opItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel()
                    {
                        CrewId = OzoneDischarge.DutyOfficerId,
                        FullName = OzoneDischarge.DutyOfficer,
                        FullNameWithRank = OzoneDischarge.DutyOfficerWithRank,
                        CrewTempId = OzoneDischarge.CrwIdTp
                    });
                }
            }
            // The callback keeps the record's duty officer fields in step with the lookup's
            // selection. The lookup also gets the vessel id set just below.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, opItem, SelectedCrewChanged, true);
            CrewLookup.VesselId = _vesselId;

            //CertifiedBy lookup
            opItem = null;
            // Preselecting the certifier requires only the CertifiedBy id, and the names are
            // copied alongside it.
            if (OzoneDischarge != null && OzoneDischarge.WasteDischarge != null && !string.IsNullOrWhiteSpace(OzoneDischarge.WasteDischarge.CertifiedBy))
            {
                opItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel()
                {
                    CrewId = OzoneDischarge.WasteDischarge.CertifiedBy,
                    FirstName = OzoneDischarge.WasteDischarge.CertifiedByFirstName,
                    LastName = OzoneDischarge.WasteDischarge.CertifiedByLastName,
                    FullName = OzoneDischarge.WasteDischarge.CertifiedByFullName
                });
            }
            CrewCertifiedByLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, opItem, SelectedCertifiedByCrewChanged, false);
            CrewCertifiedByLookup.VesselId = _vesselId;
        }

        /// <summary>
        /// A selection with an entity copies its id, first name and last name into the waste
        /// discharge. Clearing the selection, or a selection without an entity, sets those three
        /// fields to null.
        /// </summary>
        private void SelectedCertifiedByCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCertifiedByCrew)
        {
            if (selectedCertifiedByCrew is not null && selectedCertifiedByCrew.Entity is not null && OzoneDischarge is not null && OzoneDischarge.WasteDischarge is not null)
            {
                OzoneDischarge.WasteDischarge.CertifiedBy = selectedCertifiedByCrew.Entity.CrewId;
                OzoneDischarge.WasteDischarge.CertifiedByFirstName = selectedCertifiedByCrew.Entity.FirstName;
                OzoneDischarge.WasteDischarge.CertifiedByLastName = selectedCertifiedByCrew.Entity.LastName;
            }
            else if (OzoneDischarge != null && OzoneDischarge.WasteDischarge != null)
            {
                OzoneDischarge.WasteDischarge.CertifiedBy = null;
                OzoneDischarge.WasteDischarge.CertifiedByFirstName = null;
                OzoneDischarge.WasteDischarge.CertifiedByLastName = null;
            }
        }
        /// <summary>
        /// Mirrors the selected crew member's id, full name and temporary crew id into the record,
        /// and nulls all three when the selection is cleared. It expects OzoneDischarge to be set.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (selectedCrew is not null && selectedCrew.Entity is not null)
            {
                OzoneDischarge.DutyOfficerId = selectedCrew.Entity.CrewId;
                OzoneDischarge.DutyOfficer = selectedCrew.Entity.FullName;
                OzoneDischarge.CrwIdTp = selectedCrew.Entity.CrewTempId;
            }
            else
            {
                OzoneDischarge.DutyOfficerId = null;
                OzoneDischarge.DutyOfficer = null;
                OzoneDischarge.CrwIdTp = null;
            }
        }
        /// <summary>
        /// Creates the attachment collection on the first call, and later calls reuse it. Existing
        /// attachments are loaded only when an existing record is edited. A new record has no id
        /// and a copy starts empty, so both skip Refresh.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    IsAuditLog = true,
                    DocumentSubModule = SubModule.EnvironmentalManagement,
                    Category = DocumentCategory.O_Disch,
                    EtxId = "GLAS00000082",
                });
                // Attachment changes re-evaluate the save command. Cleanup removes this handler.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }
        /// <summary>
        /// Resets dirty flags on the crew lookup, the record and its waste discharge, and every
        /// attachment, then on the base view model last.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (CrewLookup is not null)
            {
                CrewLookup.ClearIsDirty();
            }
            if (OzoneDischarge is not null)
            {
                OzoneDischarge.ClearIsDirty();
                OzoneDischarge.WasteDischarge.ClearIsDirty();
            }
            if (Items is not null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            base.ClearIsDirty();
        }
        #endregion

        #region Events
        /// <summary>
        /// Detaches each handler before cleaning up that child so no further callbacks reach this
        /// object, then drops every reference. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (Items is not null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (CrewCertifiedByLookup is not null)
            {
                CrewCertifiedByLookup.Cleanup();
                CrewCertifiedByLookup = null;
            }
            if (CrewLookup is not null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
            if (OzoneDischarge is not null)
            {
                // These mirror the subscriptions added when the record was created or loaded.
                OzoneDischarge.SaveExecuted -= OzoneDischargeSaveExecuted;
                OzoneDischarge.PropertyChanged -= OnPropertyChange;
                if (OzoneDischarge.WasteDischarge != null)
                {
                    OzoneDischarge.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    OzoneDischarge.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }
                OzoneDischarge.Cleanup();
                OzoneDischarge = null;
            }
            if (LatitudeDirectionList is not null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }
            if (LongitudeDirectionList is not null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }
            if (EquipmentList is not null)
            {
                EquipmentList.Clear();
                EquipmentList = null;
            }
            if (NameList is not null)
            {
                NameList.Clear();
                NameList = null;
            }
            if (VoyageDetails is not null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }
            if (VesselHeaderDetail is not null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            // Dropping the command means a later access builds a new one.
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
