/*
 * Loads, edits and saves one vessel's set of equipment detail rows as a tab. Refresh starts a
 * fetch of the vessel's rows. When none come back, three default rows flagged applicable are
 * built, so the tab always has rows to edit. Each row then loads its images and is wired so that
 * any change re-evaluates the Save and Cancel commands. Save validates the rows, sends the valid
 * ones in one call, copies the returned IDs back by equipment type, uploads each row's images,
 * then rebuilds the list and broadcasts a change message.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class RENTEVIASetupVesselMaintainerTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Vessel key used to fetch rows and upload images, and stamped onto every row that is sent
        /// on save.
        /// </summary>
        private string _vesselId;
        private SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel> _equipmentDetailList;

        public SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel> EquipmentDetailList
        {
            get { return _equipmentDetailList; }
            // Set raises change notification, so bindings follow when Refresh or CleanupDetails
            // swaps in a new collection or null.
            set { Set(() => EquipmentDetailList, ref _equipmentDetailList, value); }
        }

        public RENTEVIASetupVesselMaintainerTabViewModel(INavigationContext context, string VesselId)
            : base(context, "RENTEVIA DETAILS", true, false)
        {
            _vesselId = VesselId;
            // The vessel module's maintainer saves the same details and announces it on this token.
            Messenger.Default.Register<bool>(this, "MaintainerDetailsChanged", changed => Cancel());
            // Refresh runs only until its first await before returning, so in design mode the
            // sample rows below are assigned after the load has started.
            Refresh();

            if (this.IsInDesignMode)
            {
                EquipmentDetailList = new SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel>(this.NavigationContext);
                // Design-time sample rows leave the applicability flag unset, unlike the defaults
                // built at runtime in GetECAMAintainerDetailsAsync.
                EquipmentDetailList.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000003" }, this.NavigationContext, false));
                EquipmentDetailList.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000004" }, this.NavigationContext, false));
                EquipmentDetailList.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000005" }, this.NavigationContext, false));
            }
        }

        public RENTEVIASetupVesselMaintainerTabViewModel() { }

        /// <summary>
        /// Throws away edits by cleaning up the current rows and fetching them again. It also
        /// serves as the messenger callback registered in the constructor.
        /// </summary>
        private void Cancel()
        {
            CleanupDetails();
            Refresh();
        }

        /// <summary>
        /// Both commands share this predicate, so Save and Cancel are enabled and disabled
        /// together, only while the navigation context is dirty.
        /// </summary>
        private bool CanSave() { return this.NavigationContext != null && this.NavigationContext.IsDirty; }

        /// <summary>
        /// Example: three rows, where one fails Validate and the other two are not applicable. The
        /// first row sets valid to false and the two good rows are collected. The applicability
        /// alert is shown and nothing is sent. The dirty flags are still cleared at the end.
        /// </summary>
        private async void Save()
        {
            if (EquipmentDetailList != null && EquipmentDetailList.Any())
            {
                List<RENTEVIAEquipmentDetail> equipmentList = new List<RENTEVIAEquipmentDetail>();
                bool valid = true;
                // The loop does not stop at the first failure, so Validate runs on every row; rows
                // whose Entity is null are neither validated nor sent.
                foreach (var item in EquipmentDetailList)
                {
                    if (item.Entity != null)
                    {
                        bool isItemValid = item.Validate();
                        // Accumulates the result, so a single invalid row blocks the whole save.
                        valid &= isItemValid;
                        if (isItemValid)
                        {
                            item.Entity.VesselId = _vesselId;
                            equipmentList.Add(item.Entity);
                        }
                    }
                }

                if (equipmentList != null && equipmentList.Any())
                {
                    // GetValueOrDefault treats an unset flag as not applicable.
                    bool isAnyEquipmentTypeApplicable = equipmentList.Any(obj => obj.IsEquipmentTypeApplicable.GetValueOrDefault());
                    if (!isAnyEquipmentTypeApplicable)
                    {
                        // Here the flag is false, so this always marks the save as invalid.
                        valid &= isAnyEquipmentTypeApplicable;
                        VMService.DialogService.AlertOnUI(MessageType.Alert, "At least one Change Over Applicable is required");
                    }
                }
                if (valid)
                {
                    this.AddIsBusy();
                    UpdateResponse<List<RENTEVIAEquipmentDetail>> response = null;
                    this.ReleaseCurrentCancelationToken();
                    // The current token is released before a fresh one is taken; the load in
                    // GetECAMAintainerDetailsAsync follows the same pattern.
                    var token = this.GetCurrentCancellationToken();
                    try
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.AddRENTEVIAEquipmentDetail(equipmentList, token);
                        if (response != null)
                        {
                            if (response.OperationSuccess)
                            {
                                // If the call succeeds but returns no rows, no IDs or images are
                                // handled, there is no success alert, and no reload happens.
                                if (response.Result != null && response.Result.Any())
                                {
                                    foreach (var data in EquipmentDetailList)
                                    {
                                        // IDs are matched by equipment type, and the first match
                                        // wins. A row whose type is missing from the result gets
                                        // null, so SaveRenteviaEquipmentImage then skips it.
                                        data.RENTEVIAEquipmentDetailID = response.Result.Where(x => x.EquipmentTypeID == data.EquipmentTypeID).Select(x => x.RENTEVIAEquipmentDetailID).FirstOrDefault();
                                    }
                                    // Images are uploaded one row at a time, and only after every
                                    // row has its ID, because the upload is keyed by that ID.
                                    foreach (var data in EquipmentDetailList)
                                    {
                                        if (data.ImageCollection != null)
                                        {
                                            await SaveRenteviaEquipmentImage(data);
                                        }
                                    }
                                    VMService.DialogService.AlertOnUI(MessageType.Info, "Maintainer details saved successfully");
                                    // The rows are rebuilt from the service, so the tab shows the
                                    // saved state and each new row is wired again.
                                    CleanupDetails();
                                    Refresh();
                                    Messenger.Default.Send(true, "RENTEVIAMaintainerDetailsChanged");
                                }
                            }
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                        //Do nothing Specific. This is a common scenario.
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                }
            }
            // Runs whether or not a save was attempted, rejected or succeeded, so the commands
            // turn off after any Save.
            ClearDirty();
        }

        /// <summary>
        /// Clears this view model's own flag, then the context's flag, which CanSave reads.
        /// </summary>
        void ClearDirty()
        {
            ClearIsDirty();
            if (this.NavigationContext != null && this.NavigationContext.IsDirty)
            {
                this.NavigationContext.ClearIsDirty();
            }
        }
        private async Task SaveRenteviaEquipmentImage(RENTEVIAEquipmentDetailViewModel data)
        {
            // An upload needs a non-empty image set, a vessel and the row's saved ID. Otherwise
            // nothing is sent and no busy count is added.
            if (data != null && data.ImageCollection != null && data.ImageCollection.Any() &&
                !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(data.RENTEVIAEquipmentDetailID))
            {
                this.AddIsBusy();
                try
                {
                    await data.ImageCollection.UploadAttachments(_vesselId, data.RENTEVIAEquipmentDetailID, DocumentCategory.RENTEVIAEquipmentDetailImage, null);
                }
                catch (OperationCanceledException ex)
                {
                    //Do nothing Specific. This is a common scenario.
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        #region Progress Indicator 

        /// <summary>
        /// Creates the indicator lazily and subscribes to its completion. CleanupProgess then
        /// unsubscribes and drops it, so a later call creates a new one.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressBar == null)
            {
                ProgressBar = new ProgressIndicator();
                ProgressBar.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs) { CleanupProgess(); }

        public ProgressIndicator ProgressBar
        {
            get { return _progress; }
            set { _progress = value; }
        }

        private ProgressIndicator _progress;
        #endregion

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Each command is created on first access, which is why RaiseCommandChange checks
                // for null before raising.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanSave));
            }
        }

        /// <summary>
        /// Called on any row property change and through each row's RaiseExternalChange, so the
        /// enabled state follows the dirty flag.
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
        /// Starts the load without awaiting it, so callers return before the rows are replaced.
        /// </summary>
        public void Refresh()
        {
            Task tsk = this.GetECAMAintainerDetailsAsync();
        }

        private async Task GetECAMAintainerDetailsAsync()
        {
            List<RENTEVIAEquipmentDetail> equipmentDetail = null;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            try
            {
                equipmentDetail = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAEquimentDetail(_vesselId, token);
            }
            catch (OperationCanceledException ex)
            {
                //Do nothing Specific. This is a common scenario.
            }
            // A cancelled fetch leaves equipmentDetail null, so cancellation also falls through to
            // the default rows below.
            if (equipmentDetail != null && equipmentDetail.Any())
            {
                EquipmentDetailList = new SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel>(this.NavigationContext, equipmentDetail.Select(x => new RENTEVIAEquipmentDetailViewModel(x, this.NavigationContext, false)));
            }
            else
            {
                EquipmentDetailList = new SpecialisedObservableCollection<RENTEVIAEquipmentDetailViewModel>(this.NavigationContext);
                // Defaults are flagged applicable, so a first save on a new vessel passes the
                // check that at least one row is applicable.
                EquipmentDetailList.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000003", IsEquipmentTypeApplicable = true }, this.NavigationContext, false));
                EquipmentDetailList.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000004", IsEquipmentTypeApplicable = true }, this.NavigationContext, false));
                EquipmentDetailList.Add(new RENTEVIAEquipmentDetailViewModel(new RENTEVIAEquipmentDetail() { EquipmentTypeID = "GLAS00000005", IsEquipmentTypeApplicable = true }, this.NavigationContext, false));
            }
            if (EquipmentDetailList != null && EquipmentDetailList.Any())
            {
                // Images are loaded for every row before any row is wired, so image loading does
                // not trigger command re-evaluation through these handlers.
                await GetRenteviaEquipmentImage();
                foreach (var item in EquipmentDetailList)
                {
                    item.SetStartMarkDirty();// No tracking of any feild required, as saves all item together.
                    // The handler is attached to the new row objects on each refresh. The old list
                    // is disposed through CleanupDetails before Cancel or Save reloads.
                    item.PropertyChanged += item_PropertyChanged;
                    item.RaiseExternalChange = RaiseCommandChange;

                    // Hands the vessel key to each row, presumably for its own image operations.
                    item.SetData(_vesselId);
                    item.RaiseImageCommandChanges();
                }
            }
            this.RemoveIsBusy();
        }

        private async Task GetRenteviaEquipmentImage()
        {
            if (EquipmentDetailList != null && EquipmentDetailList.Any())
            {
                // Takes the current token without releasing it, so image loading shares the token
                // that the surrounding load obtained.
                var token = this.GetCurrentCancellationToken();
                foreach (var item in EquipmentDetailList)
                {
                    await item.InitializeImageData(token);
                }
            }
        }

        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChange();
        }

        private void CleanupProgess()
        {
            if (ProgressBar != null)
            {
                ProgressBar.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressBar = null;
            }
        }

        /// <summary>
        /// Unregisters the messenger callback so a disposed tab no longer reloads when the
        /// broadcast arrives, then releases the indicator and rows before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            Messenger.Default.Unregister<bool>(this, "MaintainerDetailsChanged");
            CleanupProgess();
            CleanupDetails();
            base.Cleanup();
        }

        /// <summary>
        /// Cleans up each row through the list, then nulls the list so bindings clear until Refresh
        /// assigns a new one.
        /// </summary>
        private void CleanupDetails()
        {
            if (EquipmentDetailList != null)
            {
                EquipmentDetailList.Cleanup();
                EquipmentDetailList = null;
            }
        }
    }
}
