/*
 * Shows the bottles or drums that can be linked to an ozone-depleting-substance discharge or gas
 * usage record, and lets the user pick, add and return them. RefreshAsync reads the navigation
 * parameter and fetches linkable serial numbers for the vessel and gas type. It merges them with
 * items selected earlier and loads the result into PartList. AddPart opens an add view, and lists
 * that come back through Messenger under this view model's ID are merged by AddUniqueIdentifiers.
 * SaveODSGasSupplyDetail validates the list, clears dirty flags and sends the chosen items to the
 * parent view model before closing. AddPart, NavigatePart, AddUniqueIdentifiers and the save path
 * all read _param, which only RefreshAsync sets.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using System;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    // Navigation ViewModel for LinkUniqueIdentifierNavigationViewModel
    public class LinkUniqueIdentifierNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Linkable serial numbers returned by the data service. It is null until
        /// GetUniqueSerialNumberListAsync assigns it, and it keeps its earlier value if that call
        /// is cancelled.
        /// </summary>
        private List<UniqueIdentifierSerialNumberDetail> _serialNumberList;

        /// <summary>
        /// Set to true by SaveODSGasSupplyDetailClose before it runs the normal save.
        /// </summary>
        private bool _close;
        /// <summary>
        /// Navigation parameter captured by RefreshAsync; later commands take the menu item, gas
        /// type, mode flags and parent ID from it.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        private string _vesselId;
        private string _dischargeId;
        private List<string> _selectedIds;
        #region Overrides of BaseNavigationViewModel

        public LinkUniqueIdentifierNavigationViewModel() : base("Link Bottle/Drum No.", "Link Bottle/Drum No.", null)
        {
            // Listens for lists sent with this instance's ID as token. AddPart passes that same ID
            // as ParentId, and Cleanup unregisters with the same token.
            Messenger.Default.Register<List<UniqueIdentifierSerialNumberDetailViewModel>>(this, ID, AddUniqueIdentifiers);
        }


        protected override void Initialise()
        {

        }

        #endregion Overrides of BaseNavigationViewModel

        public override async Task RefreshAsync(object parameter)
        {

            // If the parameter is of another type or has no MenuItem, nothing below runs and
            // PartList keeps its previous value, which is null on the first call.
            _param = parameter as EnvironmentalManagementParameter;

            if (_param != null && _param.MenuItem != null)
            {
                // Update vesslId prop

                IsViewMode = _param.IsViewMode;

                _vesselId = _param.MenuItem.Identifier;

                _dischargeId = _param.WasteDischargeId;

                IsInEditMode = _param.IsEditMode;

                _selectedIds = _param.SelectedEventIds;

                // A supplied UseQtyLabel is kept as is. Otherwise the label is "RECHARGE" in
                // part-added mode and "RECOVERED" otherwise. DetailsLabel depends only on whether
                // a UseQtyLabel was supplied.
                UseQtyLabel = !string.IsNullOrWhiteSpace(_param.UseQtyLabel) ? _param.UseQtyLabel : _param.IsPartAddedMode ? "RECHARGE\nQTY (KG)" : "RECOVERED\nQTY (KG)"; // Set label according to module.
                DetailsLabel = !string.IsNullOrWhiteSpace(_param.UseQtyLabel) ? "Discharge From ODS Bottle Details" : "Gas Usage / Recharge Details"; // Set label according to module.
                GasType = _param.GasType;

                // Initialize collection
                PartList = new UniqueIdentifierNumberCollectionViewModel(NavigationContext, _vesselId, null, RaiseCommandChanges);

                _selectedEquipment = _param.SelectedEquipment as EquipmentContainingODSDetailResponse;

                // Items chosen earlier arrive in SharedObject; a null or differently typed object
                // yields an empty list.
                var serialNumberDetail = _param.SharedObject != null && _param.SharedObject is List<UniqueIdentifierSerialNumberDetailViewModel> ? _param.SharedObject as List<UniqueIdentifierSerialNumberDetailViewModel> : new List<UniqueIdentifierSerialNumberDetailViewModel>();


                // Must complete before the merge below, which reads _serialNumberList.
                await GetUniqueSerialNumberListAsync();

                var _finalSerialNumberList = new List<UniqueIdentifierSerialNumberDetailViewModel>();


                // Example: the service returns A and B and the shared list holds B and C. The
                // result is A unselected, B rebuilt from the shared item as selected, then C
                // appended selected by the block further down.
                if (_serialNumberList != null && _serialNumberList.Any())
                {
                    _serialNumberList.ForEach(x =>
                    {




                        // Only non-blank SsnIds can match, so shared items without an SsnId always
                        // fall through to the append step below.
                        if (serialNumberDetail != null && serialNumberDetail.Any(y => !string.IsNullOrWhiteSpace(y.SsnId) && x.SsnId == y.SsnId))
                        {
                            var existingSSN = serialNumberDetail.FirstOrDefault(y => !string.IsNullOrWhiteSpace(y.SsnId) && x.SsnId == y.SsnId);
                            // The new view model is built from the earlier item's Entity and keeps
                            // its IsAdded and SupplyDetail, so edits made before returning here
                            // survive.
                            _finalSerialNumberList.Add(new UniqueIdentifierSerialNumberDetailViewModel(existingSSN.Entity, NavigationContext, false)
                            {
                                IsSelected = true,
                                IsAdded = existingSSN.IsAdded,
                                SupplyDetail = existingSSN.SupplyDetail,
                                IsDischargedToAtmos = SetDischargeEvent()
                            });
                            existingSSN.ClearIsDirty();
                            // Every shared item with this SsnId has its dirty state cleared, but
                            // only the first one is removed, so any further duplicates are
                            // appended below.
                            serialNumberDetail.Where(y => !string.IsNullOrWhiteSpace(y.SsnId) && x.SsnId == y.SsnId).ToList().ForEach(z => z.ClearIsDirty());
                            // Removing the matched item leaves serialNumberDetail holding only
                            // items the service did not return.
                            serialNumberDetail.Remove(existingSSN);
                        }
                        else
                        {
                            _finalSerialNumberList.Add(new UniqueIdentifierSerialNumberDetailViewModel(x, NavigationContext, false));
                        }

                    });


                }

                // Leftover earlier selections are appended marked as selected, so they stay
                // visible even when the service no longer lists them.
                if (serialNumberDetail != null && serialNumberDetail.Any())
                {
                    _finalSerialNumberList.AddRange(serialNumberDetail.Select(selectedNum => new UniqueIdentifierSerialNumberDetailViewModel(selectedNum.Entity, NavigationContext, false)
                    {
                        IsSelected = true,
                        IsAdded = selectedNum.IsAdded,
                        SupplyDetail = selectedNum.SupplyDetail,
                        IsDischargedToAtmos = SetDischargeEvent()
                    }));
                }

                //Add serial number collection
                PartList.AddItems(_finalSerialNumberList, _param.IsPartAddedMode, SetDischargeEvent());

            }
        }

        /// <summary>
        /// Returns true only when the parameter supplied a UseQtyLabel containing "discharge" in
        /// any letter case. The default RECHARGE and RECOVERED labels are never tested, because
        /// _param.UseQtyLabel is read rather than the property.
        /// </summary>
        private bool SetDischargeEvent()
        {
            return _param != null && !string.IsNullOrWhiteSpace(_param.UseQtyLabel) && _param.UseQtyLabel.ToLower().Contains("discharge");
        }

        private async Task GetUniqueSerialNumberListAsync()
        {
            AddIsBusy();
            // Releases the previous token and creates a fresh one, so each fetch uses its own
            // token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The lookup is scoped to the parameter's gas type ID and the vessel taken from the
            // menu item.
            var request = new UniqueIdentifierSerialNumberDetailRequest
            {
                OdsGasTypeId = _param.GasTypeId,
                VesselId = _vesselId
            };


            try
            {
                _serialNumberList = await VMService.DataService.VesselEnvManService.GetUniqueIdentifierSerialNumberDetailToLink(request, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore the exception
            }
            finally
            {
                // Runs in finally so the busy count is balanced on success, cancellation and other
                // exceptions. Other exceptions still propagate to RefreshAsync.
                RemoveIsBusy();
            }

        }

        public override void RaiseCommandChanges()
        {
            // SaveCommand's CanExecute depends on IsBusy and on the selection in PartList, so it
            // must be re-queried whenever either changes.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Busy state feeds CanSaveODSDetail, so commands are re-evaluated on every change.
            RaiseCommandChanges();
        }


        #region Binding Properties

        private string _detailsLabel;
        public string DetailsLabel
        {
            get { return _detailsLabel; }
            set { Set(() => DetailsLabel, ref _detailsLabel, value); }
        }

        private string _usedQtyLabel;
        public string UseQtyLabel
        {
            get { return _usedQtyLabel; }
            set { Set(() => UseQtyLabel, ref _usedQtyLabel, value); }
        }

        private bool _isRequisitionMode;
        public bool IsRequisitionMode
        {
            get { return _isRequisitionMode; }
            set { Set(() => IsRequisitionMode, ref _isRequisitionMode, value); }
        }

        private bool _isSubstanceNameVisible;
        public bool IsSubstanceNameVisible
        {
            get { return _isSubstanceNameVisible; }
            set { Set(() => IsSubstanceNameVisible, ref _isSubstanceNameVisible, value); }
        }

        private UniqueIdentifierNumberCollectionViewModel _partList;
        public UniqueIdentifierNumberCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        private bool _isInEditMode;
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);

            }

        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        private string _gasType;
        public string GasType
        {
            get { return _gasType; }
            set
            {
                Set(() => GasType, ref _gasType, value);
            }
        }

        private RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> _navigateToPartViewCommand;
        /// <summary>
        /// Navigates to the selected serial number view.
        /// </summary>
        public RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> NavigateToPartViewCommand
        {
            get
            {
                return _navigateToPartViewCommand ??
                    (_navigateToPartViewCommand = new RelayCommand<UniqueIdentifierSerialNumberDetailViewModel>(NavigatePart));
            }
        }

        private void NavigatePart(UniqueIdentifierSerialNumberDetailViewModel selectedItem)
        {
            // Opens the spares add/edit view in the planned maintenance module for the item's
            // VivId under the current menu item.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _param.MenuItem, selectedItem.VivId);
        }


        private RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> _openAttachmentsCommand;
        public RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> OpenAttachmentsCommand
        {
            get
            {
                // CanOpenAttachments always returns true, so this command is never disabled.
                return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand<UniqueIdentifierSerialNumberDetailViewModel>(OpenAttachments, CanOpenAttachments));
            }
        }
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Enabled only while CanSaveODSDetail holds.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveODSGasSupplyDetail, CanSaveODSDetail));
            }
        }
        private RelayCommand _addPartCommand;
        public RelayCommand AddPartCommand
        {
            get
            {
                return _addPartCommand ?? (_addPartCommand = new RelayCommand(AddPart));
            }
        }
        private EquipmentContainingODSDetailResponse _selectedEquipment;

        #endregion Binding Properties

        #region Commands


        private void AddPart()
        {


            // SharedObject is first filled with the items' entities and then replaced by the
            // PartList collection itself. The add view therefore receives the view model
            // collection, not the entity list.
            var navigationParameter = new EnvironmentalManagementParameter
            {
                MenuItem = _param.MenuItem,
                SharedObject = PartList.Select(x => x.Entity)
                .ToList(),
                IsPartAddedMode = _param.IsPartAddedMode,
                ParentId = ID,
                GasTypeId = _param.GasTypeId,
                GasType = _param.GasType,
                UseQtyLabel = UseQtyLabel,
                SelectedEquipment = _selectedEquipment
            };


            navigationParameter.SharedObject = PartList;

            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, navigationParameter, "AddUniqueIdentifierNavigationView");

        }

        private bool CanOpenAttachments(UniqueIdentifierSerialNumberDetailViewModel detail)
        {
            return true;
        }

        private void OpenAttachments(UniqueIdentifierSerialNumberDetailViewModel detail)
        {
            // Attachments are looked up by the item's SsnId, with this view model's ID given as
            // the parent.
            var parameter = new Dictionary<string, object>
            {
                { "ParentId",ID  },
                { "SourceId",detail.SsnId  },
                { "AttachmentParameters",GetAttachmentParameters(detail.SsnId) }
            };

            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, parameter);


        }

        private AttachmentParameters GetAttachmentParameters(string SsnId)
        {
            // The add, edit and delete permissions all go through CanUpdateAttachment, so
            // attachments become read-only in view mode.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.OzoneDepletingSubstances,
                Category = DocumentCategory.ODSGasSupplyDetails,
                SourceId = SsnId,
                IsLinkButtonVisible = false,
                CanAddFunc = CanUpdateAttachment,
                CanEditFunc = CanUpdateAttachment,
                CanDeleteFunc = CanUpdateAttachment,
                EtxId = "GLAS00000151",
            };
        }

        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Merges items returned from the add view into PartList. Identity is the SsnId when
        /// present, otherwise the SerialNumber with VivId, or the PartName. A matching existing
        /// entry is removed and the incoming item takes its place. Items with neither SsnId nor
        /// SerialNumber are skipped.
        /// </summary>
        private void AddUniqueIdentifiers(List<UniqueIdentifierSerialNumberDetailViewModel> addedParts)
        {

            if (addedParts != null && addedParts.Any())
            {

                addedParts.ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x.SsnId))
                    {
                        if (PartList != null && PartList.Any(part => part.SsnId == x.SsnId))
                        {
                            PartList.RemoveRange(PartList.Where(part => part.SsnId == x.SsnId));
                            // Each incoming item gets the current mode, the discharge flag and the
                            // collection's SelectionChanged callback before being added.
                            x.IsAdded = _param.IsPartAddedMode;
                            x.IsSelectionChanged = new Action(PartList.SelectionChanged);
                            x.IsDischargedToAtmos = SetDischargeEvent();
                            PartList.Add(x);
                            // Selection is set last, after the item is in the list and its
                            // callback is attached.
                            x.IsSelected = true;
                        }
                        else
                        {
                            x.IsAdded = _param.IsPartAddedMode;
                            x.IsDischargedToAtmos = SetDischargeEvent();
                            x.IsSelectionChanged = new Action(PartList.SelectionChanged);
                            PartList.Add(x);
                            x.IsSelected = true;
                        }

                    }
                    else if (!string.IsNullOrWhiteSpace(x.SerialNumber))
                    {
                        // Because && binds tighter than ||, a PartName match alone counts as a
                        // duplicate. For example, an existing part with the same PartName but a
                        // different serial number is still replaced.
                        if (PartList != null && PartList.Any(part => part.SerialNumber == x.SerialNumber && !string.IsNullOrWhiteSpace(x.VivId) && part.VivId == x.VivId || (!string.IsNullOrWhiteSpace(x.PartName) && part.PartName == x.PartName)))
                        {
                            PartList.RemoveRange(PartList.Where(part => (part.SerialNumber == x.SerialNumber && !string.IsNullOrWhiteSpace(x.VivId) && part.VivId == x.VivId) || (!string.IsNullOrWhiteSpace(x.PartName) && part.PartName == x.PartName)));
                            x.IsAdded = _param.IsPartAddedMode;
                            x.IsDischargedToAtmos = SetDischargeEvent();
                            x.IsSelectionChanged = new Action(PartList.SelectionChanged);
                            PartList.Add(x);
                            x.IsSelected = true;
                        }
                        else
                        {
                            x.IsAdded = _param.IsPartAddedMode;
                            x.IsDischargedToAtmos = SetDischargeEvent();
                            x.IsSelectionChanged = new Action(PartList.SelectionChanged);
                            PartList.Add(x);
                            x.IsSelected = true;
                        }

                    }
                });
            }

            // Runs even when nothing was received, so the count is recalculated after every
            // message.
            PartList.SetActualCount();


        }


        private bool CanSaveODSDetail()
        {
            // Saving needs an idle view and at least one item that is selected and not deleted.
            return !IsBusy && PartList != null && PartList.Any(x => x.IsSelected && !x.IsDeleted);
        }

        public override bool Validate()
        {
            // The result starts from the base validation. Items are then folded in with
            // x.Validate() evaluated first, so every item is validated and shows its own errors,
            // even after an earlier one has failed.
            _isValidate = base.Validate();

            if (PartList != null && PartList.Any(z => (!z.IsDeleted)))
            {
                PartList.ToList().ForEach(x => _isValidate = x.Validate() && _isValidate);
            }
            else
            {
                // When no non-deleted items remain, the alert is shown and the result is the base
                // validation alone.
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "At least one part detail must required.");
            }
            return _isValidate;
        }

        private bool _isValidate;


        private void SaveODSGasSupplyDetail()
        {
            if (Validate())
            {
                // The items sent are the selected ones plus deleted ones that have an SsnId.
                // Deleted items without an SsnId are left out.
                if (PartList != null && PartList.Any(x => x.IsSelected || x.IsDeleted && !string.IsNullOrWhiteSpace(x.SsnId)))
                {



                    // Dirty flags are cleared before the items are sent and the view closes.
                    ClearAllIsDirty();



                    // The token is the parent's ID with "AddSerialNumber" appended, so only a
                    // receiver registered under that combined key gets the list.
                    Messenger.Default.Send(PartList.Where(x => x.IsSelected || x.IsDeleted && !string.IsNullOrWhiteSpace(x.SsnId)).ToList(), _param.ParentId + "AddSerialNumber");
                    CloseAfterSave();
                }

            }
        }

        private void SaveODSGasSupplyDetailClose()
        {
            _close = true;
            SaveODSGasSupplyDetail();
        }


        /// <summary>
        /// Clears dirty state on the collection, on each item, on each item's document list and its
        /// documents, and on each supply detail and its document serial numbers. It finishes with
        /// this view model's own state.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (PartList != null)
            {
                PartList.ClearIsDirty();

                if (PartList != null && PartList.Any())
                {
                    PartList.ToList().ForEach(item =>
                    {
                        item.ClearIsDirty();
                        if (item.DocumentItems != null)
                        {
                            item.DocumentItems.ClearIsDirty();
                            item.DocumentItems.ToList().ForEach(x => x.ClearIsDirty());
                        }

                        if (item.SupplyDetail != null)
                        {
                            item.SupplyDetail.ClearIsDirty();
                            if (item.SupplyDetail.SerialNumberListForDocuments != null)
                            {
                                item.SupplyDetail.SerialNumberListForDocuments.ForEach(x => x.ClearIsDirty());
                            }
                        }
                    });
                }
            }

            ClearIsDirty();

        }



        #endregion Commands


        #region Cleanup

        /// <summary>
        /// Clean up your resources here
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same ID token as the constructor, so this instance stops receiving lists
            // from the add view.
            Messenger.Default.Unregister<List<UniqueIdentifierSerialNumberDetailViewModel>>(this, ID, AddUniqueIdentifiers);

            _saveCommand = null;



            if (_selectedEquipment != null)
            {
                _selectedEquipment = null;
            }



            base.Cleanup();
        }

        #endregion Cleanup
    }
}
