/*
 * Loads, edits and saves a vessel's RENTEVIA equipment records and their images for one tab.
 * Refresh starts an unawaited load that fetches the records for the stored vessel id. When none
 * come back, it uses three blank rows with fixed equipment type ids instead. It then marks each
 * row's start state, subscribes to its changes and fetches any stored image per row. Save
 * validates every row, posts the entities together, copies the returned ids back onto rows by
 * equipment type, uploads any selected files and rebuilds the list. Cancel, a successful save and
 * the "RENTEVIAMaintainerDetailsChanged" message each discard the current rows and reload them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ProgressIndicator = EvraTo.Framework.Common.ViewModel.ProgressIndicator;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Maintainer
{
    /// <summary>
    /// Tab that edits a vessel's RENTEVIA equipment records, loading them on construction and saving all
    /// rows together.
    /// </summary>
    public class SetupVesselMaintainerTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel whose records are loaded and whose id is stamped onto each saved entity; it is
        /// set only in the constructor that takes a vessel id.
        /// </summary>
        private string _vesselId;
        private SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel> _equipmentDetailList;

        /// <summary>
        /// Receives upload progress; CreateProgess creates it lazily and CleanupProgess nulls it,
        /// either after an upload or when its complete event fires.
        /// </summary>
        private ProgressIndicator _progress;

        private RelayCommand _saveCommand;

        private RelayCommand _cancelCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel> EquipmentDetailList
        {
            get { return _equipmentDetailList; }
            set { Set(() => EquipmentDetailList, ref _equipmentDetailList, value); }
        }

        /// <summary>
        /// Assigns without the Set helper that EquipmentDetailList uses, so this setter raises no
        /// property change.
        /// </summary>
        public ProgressIndicator ProgressBar
        {
            get { return _progress; }
            set { _progress = value; }
        }

        /// <summary>
        /// Created on first access; enabled only when a navigation context exists and reports
        /// IsDirty.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Shares CanSave with SaveCommand, so cancelling is enabled under exactly the same dirty
        /// condition as saving.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                       (_cancelCommand = new RelayCommand(Cancel, CanSave));
            }
        }

        #endregion

        #region Constructors
        public SetupVesselMaintainerTabViewModel(INavigationContext context, string VesselId) : base(context, "RENTEVIA DETAILS", true, false)
        {
            // Cleanup unregisters this handler using the same token string.
            Messenger.Default.Register<bool>(this, "RENTEVIAMaintainerDetailsChanged", DetailsChanged);
            
            _vesselId = VesselId;

            // Starts the load without awaiting it, so the constructor returns before any rows
            // arrive.
            Refresh();

            // In the designer the list is replaced with the same three blank rows that the load
            // falls back to when nothing is returned.
            if (IsInDesignMode)
            {
                SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel> data = new SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel>(NavigationContext);
                data.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() {EquipmentTypeID = "GLAS00000003"}, NavigationContext, false));
                data.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000004" }, NavigationContext, false));
                data.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000005" }, NavigationContext, false));
               
                EquipmentDetailList = data;
            }
        }
       
        #endregion

        #region Methods
        /// <summary>
        /// Leaves the vessel id and list unset and starts no load, so EquipmentDetailList stays
        /// null until something assigns it.
        /// </summary>
        public SetupVesselMaintainerTabViewModel()
        {
           
        }

        /// <summary>
        /// The boolean payload is ignored; any message on this token drops the rows and reloads
        /// them.
        /// </summary>
        private void DetailsChanged(bool message)
        {
            CleanupDetails();
            Refresh();
        }
        private void Cancel()
        {
            CleanupDetails();
            Refresh();
        }

        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Nothing is sent unless every row with an entity passes validation; rows whose Entity is
        /// null are skipped and neither block nor join the save. A null or empty list makes the
        /// method do nothing.
        /// </summary>
        private async void Save()
        {
            if (EquipmentDetailList!=null && EquipmentDetailList.Any())
            {
                var equipmentList = new List<RENTEVIAEquipmentDetail>();
                bool valid = true;
                foreach (var item in EquipmentDetailList)
                {
                    if (item.Entity != null)
                    {
                        // valid accumulates across rows, so one failing row blocks the whole save,
                        // yet rows that pass are still stamped with the vessel id and applicable
                        // flag before that decision.
                        valid = valid && item.Validate();
                        if (item.Validate())
                        {
                            item.Entity.VesselId = _vesselId;
                            item.Entity.IsEquipmentTypeApplicable = true;
                            equipmentList.Add(item.Entity);
                        }   
                    }
                }
                if (valid)
                {
                    AddIsBusy();
                    UpdateResponse<List<RENTEVIAEquipmentDetail>> response = null;

                    ReleaseCurrentCancelationToken();

                    var token = GetCurrentCancellationToken();
                    try
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.AddRENTEVIAEquipmentDetail(equipmentList,token);
                        // A null response or a false OperationSuccess ends without an alert or
                        // reload, and the rows keep their edits.
                        if (response!=null && response.OperationSuccess)
                        {
                            if (response.Result != null && response.Result.Any())
                            {
                                foreach (var data in EquipmentDetailList)
                                {
                                    // Matches on equipment type id and takes the first returned
                                    // match; a row whose type is absent from the result gets null.
                                    // Example: a row of type X receives the id of the first
                                    // returned entity of type X.
                                    data.RENTEVIAEquipmentDetailID = response.Result.Where(x => x.EquipmentTypeID == data.EquipmentTypeID).Select(x => x.RENTEVIAEquipmentDetailID).FirstOrDefault();
                                }
                                // Image uploads are awaited, so the success alert and reload below
                                // run only after the uploads finish.
                                await SaveRenteviaEquipmentImage();
                            }
                            // Also reached when the result is null or empty, in which case no ids
                            // are copied and no images are uploaded before the alert.
                            VMService.DialogService.AlertOnUI(MessageType.Info, "Maintainer details saved successfully");
                            
                            // Rows are discarded and reloaded to show what the service now holds;
                            // the reload is not awaited.
                            CleanupDetails();
                            Refresh();
                            // The message token differs from the "RENTEVIAMaintainerDetailsChanged" one
                            // this tab listens for, so it does not trigger this tab's own reload.
                            Messenger.Default.Send(true, "MaintainerDetailsChanged");
                        }
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }
                }
            }
        }

        /// <summary>
        /// Uploads run one after another in list order. A row whose FilePath does not name an
        /// existing file raises a warning alert instead, which includes rows with no path set.
        /// </summary>
        private async Task SaveRenteviaEquipmentImage()
        {
            foreach (var data in EquipmentDetailList)
            {
                if (File.Exists(data.FilePath))
                {
                    
                    var token = GetCurrentCancellationToken();
                    // The indicator may already be gone if its complete event fired, in which case
                    // a new one is created for this upload.
                    CreateProgess();
                    try
                    {
                        await VMService.DataService.DocumentService.UploadRenteviaEquipmentImage(data.RENTEVIAEquipmentDetailID,data.FilePath,
                            Path.GetFileName(data.FilePath), ProgressBar, token);
                    }
                    catch (OperationCanceledException) { }
                    finally { CleanupProgess(); }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid file selected");
                }

               
            }
           

        }
        /// <summary>
        /// Subscribes only when creating a new indicator, so each indicator gets the handler once.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressBar == null)
            {
                ProgressBar = new ProgressIndicator();
                ProgressBar.ProgressComplete +=
                    ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Completion drops the indicator, so the next upload gets a fresh one.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, System.EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Runs on any row property change so both buttons re-query CanSave; commands not yet
        /// created are skipped.
        /// </summary>
        public void RaiseCommandChange()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// The returned task is discarded, so callers continue before the rows are replaced.
        /// </summary>
        public void Refresh()
        {
            var a = GetECAMAintainerDetailsAsync();
        }

        private async Task GetECAMAintainerDetailsAsync()
        {
            List<RENTEVIAEquipmentDetail> equipmentDetail = null;
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();
            try
            {
                // Cancellation leaves equipmentDetail null, which leads to the three blank rows
                // below.
                equipmentDetail = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAEquimentDetail(_vesselId, token);

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A null and an empty result are handled alike: three new rows with fixed type ids and
            // no detail id.
            if (equipmentDetail != null && equipmentDetail.Any())
            {
                EquipmentDetailList = new SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel>(NavigationContext,equipmentDetail.Select(x=> new RENTEVIAEquipmentDetailViewModel(x,NavigationContext, false)));
            }
            else
            {
                SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel> data = new SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel>(NavigationContext);
                data.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000003" }, NavigationContext, false));
                data.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000004" }, NavigationContext, false));
                data.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000005" }, NavigationContext, false));

                EquipmentDetailList = data;
            }
            if (EquipmentDetailList!=null && EquipmentDetailList.Any())
            {
                foreach (var item in EquipmentDetailList)
                {
                    // Each row records its starting state before the handler is attached, then any
                    // later property change re-evaluates both commands.
                    item.SetStartMarkDirty();
                    item.PropertyChanged += item_PropertyChanged;
                }

                // Images load after the list is assigned and are not awaited.
                var a = GetRenteviaEquipmentImage();
            }    
        }

        private async Task GetRenteviaEquipmentImage()
        {
            if (EquipmentDetailList != null && EquipmentDetailList.Any())
            {
                foreach (var item in EquipmentDetailList)
                {
                    // Rows without a detail id, such as the blank fallback rows, are skipped.
                    if (!string.IsNullOrWhiteSpace(item.RENTEVIAEquipmentDetailID))
                    {
                        var token = GetCurrentCancellationToken();
                        System.Windows.Media.ImageSource tempImage = null;
                        AddIsBusy();
                        try
                        {
                            tempImage = await VMService.DataService.DocumentService.GetRenteviaEquipmentImage(item.RENTEVIAEquipmentDetailID, token);
                        }
                        catch (OperationCanceledException) { }
                        finally { RemoveIsBusy(); }
                        // A null image or a cancelled fetch leaves the row's current image
                        // unchanged.
                        if (tempImage != null)
                        {
                            item.EquipmentImage = tempImage;
                        }

                        tempImage = null;
                    }
                   
                }
            }
        }

        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChange();
        }
        /// <summary>
        /// Unsubscribes before dropping the reference, so the old indicator keeps no handler
        /// pointing back to this tab.
        /// </summary>
        private void CleanupProgess()
        {
            if (ProgressBar != null)
            {
                ProgressBar.ProgressComplete -=
                    ProgressIndicatorOnProgressComplete;
                ProgressBar = null;
            }
        }
        /// <summary>
        /// Unregisters with the constructor's token, clears both commands so later access would
        /// build new ones, then releases the indicator and the rows.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RENTEVIAMaintainerDetailsChanged", DetailsChanged);

            _saveCommand = null;
            _cancelCommand = null;
            CleanupProgess();
            CleanupDetails();
        }
        /// <summary>
        /// Does nothing when the list is already null, so it can be called repeatedly.
        /// </summary>
        private void CleanupDetails()
        {
            if (EquipmentDetailList != null)
            {
                EquipmentDetailList.Cleanup();
                EquipmentDetailList = null;
            }
        }
        #endregion
    }
}
