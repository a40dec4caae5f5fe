/*
 * Lists the spare parts used on a defect work order as an editable collection of row view models,
 * loaded from the vessel PMS data service when a request was supplied. Changing the selection
 * broadcasts the selected entity through the messenger, then re-evaluates the adjust stock
 * command, the reorder flag and the host callback. The adjust stock command opens the inventory
 * stock screen with the selected row converted to a search-part contract and UpdatePartList as its
 * save callback. On a successful save, the selected part's location details are fetched and either
 * replace the selected row or update matching rows.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class DefectSparePartCollectionViewModel : BaseEditableCollection<DefectReportWorkOrderPartsUsedViewModel>
    {
        #region Public Properties
        /// <summary>
        /// Invoked last by RaiseCommandChanges and also handed to every row built here as its
        /// OnReorderAction; rows receive the delegate value at the moment they are built, so assign
        /// it before RefreshItems runs. Cleanup sets it back to null.
        /// </summary>
        public System.Action RaiseCommandChanged;

        /// <summary>
        /// True when at least one row has IsMarkedForReorder; it is recomputed only inside
        /// RaiseCommandChanges.
        /// </summary>
        public bool IsAnyMarkedForOrder
        {
            get
            {
                return _isAnyMarkedForOrder;
            }
            private set
            {
                _isAnyMarkedForOrder = value;
                // Raises the notification on every assignment, even when the value is unchanged.
                OnPropertyChanged(new PropertyChangedEventArgs("IsAnyMarkedForOrder"));
            }
        }

        public RelayCommand AdjustStockCommand
        {
            get
            {
                // Created lazily on first access; it can execute only while a row is selected.
                return _adjustStockCommand ?? (_adjustStockCommand = new RelayCommand(NavigateAdjustStock, CanNavigateAdjustStock));
            }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Supplies VesselId and DefectWorkOrderId to loading, navigation and the rows; it is null
        /// when the parameterless constructor is used.
        /// </summary>
        private DefectReportWorkDonePartsRequest _request;
        private bool _isAnyMarkedForOrder;
        private RelayCommand _adjustStockCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// The parts used of the defect work order in <paramref name="request"/>; nothing is loaded
        /// without a request.
        /// </summary>
        public DefectSparePartCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, DefectReportWorkDonePartsRequest request)
            : base(navigationContext)
        {
            _request = request;
        }

        /// <summary>
        /// Designer constructor: sample rows are added only in design mode; otherwise the
        /// collection stays empty and RefreshItems loads nothing, because no request is set.
        /// </summary>
        public DefectSparePartCollectionViewModel()
            : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Balancing Cylinder",
                    MakerReferenceNumber = "90201-0220",
                    DrawingPositionNumber = "075",
                    IsCritical = true
                });
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Ball Bearing",
                    MakerReferenceNumber = "90201-0220",
                    DrawingPositionNumber = "072"
                });
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNumber = "90401-0183/118",
                    DrawingPositionNumber = "118"
                });
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNumber = "90401-0183/035",
                    DrawingPositionNumber = "202"
                });
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNumber = "90401-0183/595",
                    DrawingPositionNumber = "202",
                    IsCritical = true
                });
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Coupling Intermediate ring KS",
                    MakerReferenceNumber = "072",
                    DrawingPositionNumber = "90401-0183/11"
                });
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Flat Gasket",
                    MakerReferenceNumber = "072",
                    DrawingPositionNumber = "90401-0183/11"
                });
                this.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed(), NavigationContext)
                {
                    PartName = "Gasket",
                    MakerReferenceNumber = "90401-0183/084",
                    DrawingPositionNumber = "90401-0183/11"
                });
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Loads the rows only when a request exists; the busy counter brackets the service call,
        /// and the finally block releases it even on failure.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            if (_request != null)
            {
                AddIsBusy();
                List<DefectReportWorkOrderPartsUsed> result = null;
                try
                {
                    // A cancelled call leaves result null, so no rows are added; any other
                    // exception propagates after the busy counter is released.
                    result = await VMService.DataService.VesselPMSService.GetPartsForDefectReportWorkDone(_request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    // Each row is stamped with the request's vessel, the key of the
                    // PlannedMaintenance source type and the defect work order id as source, and
                    // is appended with AddRange.
                    AddRange(result.Select(x => new DefectReportWorkOrderPartsUsedViewModel(x, NavigationContext) { VesselId = _request.VesselId, SourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<AllocateSpareSource>(AllocateSpareSource.PlannedMaintenance), SourceId = _request.DefectWorkOrderId, OnReorderAction = RaiseCommandChanged }));
                }
            }
        }
        /// <summary>
        /// The steps run in order: command availability, then the reorder flag, then the host
        /// callback, so the host reads an up-to-date IsAnyMarkedForOrder.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The command may not exist yet, because it is created only when first read.
            if (_adjustStockCommand != null)
            {
                _adjustStockCommand.RaiseCanExecuteChanged();
            }
            CheckAnySpareMarkedForReorder();
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        private void CheckAnySpareMarkedForReorder()
        {
            // A null Items yields false; the list is copied with ToList before Any is evaluated.
            IsAnyMarkedForOrder = Items != null && Items.ToList().Any(x => x.IsMarkedForReorder);
        }


        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                // The NavigationContext ID travels with the entity so that receivers can tell
                // which context the selection belongs to.
                Messenger.Default.Send(new SelectionMessage<DefectReportWorkOrderPartsUsed>(SelectedItem.Entity, NavigationContext.ID));
            }
            else
            {
                // A cleared selection is still announced, with a null entity.
                Messenger.Default.Send(new SelectionMessage<DefectReportWorkOrderPartsUsed>(null, NavigationContext.ID));
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Validation is delegated entirely to the row; the old values are not used.
        /// </summary>
        protected override bool ValidateItem(DefectReportWorkOrderPartsUsedViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        /// <summary>
        /// Fetches location details for the selected part, keyed by vessel id and the selected
        /// row's VivId; it returns null when either key is blank, when nothing is selected, or when
        /// the call is cancelled.
        /// </summary>
        public async Task<List<SearchPartResponse>> GetSelectedSpareLocationDetail()
        {
            AddIsBusy();
            List<SearchPartResponse> result = null;
            // A default token is never cancelled from here, so the catch only handles cancellation
            // raised by the service itself.
            CancellationToken token = new CancellationToken();
            var request = new SearchPartRequest
            {
                VesselId = _request.VesselId,
                VesselInventoryId = SelectedItem != null ? SelectedItem.VivId : null
            };
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.VesselInventoryId))
                {
                    result = await VMService.DataService.VesselPMSService.GetSpareLocationDetail(request, token);

                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }
        #endregion

        #region Adjust Stock Command
        /// <summary>
        /// Drives the command's CanExecute; it is re-queried whenever RaiseCommandChanges runs.
        /// </summary>
        private bool CanNavigateAdjustStock()
        {
            return SelectedItem != null;
        }

        private void NavigateAdjustStock()
        {
            // SaveAction routes the stock screen's save result back into UpdatePartList;
            // ComponentId is left null and IsFinalSave is true.
            var navigationParameter = new AdjustInventoryStockParameter
            {
                VesselId = _request.VesselId,
                ParentId = ID,
                SelectedSpare = TranformToSearchPartResponseContract(SelectedItem),
                IsFinalSave = true,
                ComponentId = null,
                SaveAction = UpdatePartList
            };

            VMService.ModuleNavigationService.Common.NavigateAdjustInventoryStock(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Copies only identifying fields; stock, location and condition are not carried over.
        /// </summary>
        private SearchPartResponse TranformToSearchPartResponseContract(DefectReportWorkOrderPartsUsedViewModel selectedSpare)
        {
            return new SearchPartResponse
            {
                VesselInventoryId = selectedSpare.VivId,
                PartName = selectedSpare.PartName,
                MakerReferenceNumber = selectedSpare.MakerReferenceNumber,
                DrawingPosition = selectedSpare.DrawingPositionNumber,
                PlateSheetNumber = selectedSpare.PlateSheetNumber
            };
        }

        /// <summary>
        /// Refreshes the parts once the adjust stock screen reports its save, without waiting.
        /// </summary>
        private void UpdatePartList(bool success)
        {
            // The task is not awaited, so the callback returns at once while the refresh
            // continues.
            var task = UpdatePartListAsync(success);
        }

        /// <summary>
        /// Does nothing unless the save succeeded and location details came back while a row is
        /// still selected.
        /// </summary>
        private async Task UpdatePartListAsync(bool success)
        {
            if (success)
            {
                var parts = await GetSelectedSpareLocationDetail();
                if (parts != null && parts.Any() && SelectedItem != null && Items != null)
                {
                    // A blank PilId marks a row that has no location yet. For a selected row with
                    // VivId V1 and no PilId, two returned locations A and B become two new rows
                    // and the placeholder is removed.
                    if (string.IsNullOrWhiteSpace(SelectedItem.PilId))
                    {
                        // Each insert goes to index 0, so the returned order is reversed: [A, B]
                        // ends up as B, A at the top.
                        parts.ForEach(item =>
                        {
                            Insert(0, TranformToDefectReportWorkOrderPartsUsedViewModel(item));
                        });
                        // Remove the current as it is added without details 
                        Remove(SelectedItem);
                    }
                    else
                    {
                        parts.ForEach(item =>
                        {
                            // A row matches only when both the inventory id and the location id
                            // are equal, so the same part in another location counts as a
                            // different row.
                            var part = Items.FirstOrDefault(x => x.VivId == item.VesselInventoryId && x.PilId == item.PilId);
                            if (part != null)
                            {
                                // Only the stock and reorder fields are refreshed on a matching
                                // row; the name and position fields are kept.
                                part.Stock = item.QuantityROB;
                                part.QuantityUsed = item.QuantityUsed;
                                part.IsMarkedForReorder = item.IsMarkedForReorder;
                                part.ReorderQuantity = item.ReorderQuantity;
                            }
                            else
                            {
                                // A location that has no row yet is added at the top.
                                Insert(0, TranformToDefectReportWorkOrderPartsUsedViewModel(item));
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Builds a row from a location record; IsCritical is taken from the currently selected
        /// row, so this must run while a selection exists. The row gets the same vessel, source and
        /// reorder callback stamping that loaded rows get.
        /// </summary>
        private DefectReportWorkOrderPartsUsedViewModel TranformToDefectReportWorkOrderPartsUsedViewModel(SearchPartResponse selectedSpare)
        {
            return new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed
            {
                VivId = selectedSpare.VesselInventoryId,
                PartName = selectedSpare.PartName,
                MakerReferenceNumber = selectedSpare.MakerReferenceNumber,
                DrawingPositionNumber = selectedSpare.DrawingPosition,
                PlateSheetNumber = selectedSpare.PlateSheetNumber,
                PilId = selectedSpare.PilId,
                Location = selectedSpare.Location,
                MlaId = selectedSpare.MlaId,
                Condition = selectedSpare.Condition,
                Stock = selectedSpare.QuantityROB,
                IsCritical = SelectedItem.IsCritical
            }, NavigationContext) { VesselId = _request.VesselId, SourceTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<AllocateSpareSource>(AllocateSpareSource.PlannedMaintenance), SourceId = _request.DefectWorkOrderId, OnReorderAction = RaiseCommandChanged };
        }
        #endregion


        #region ICleanup
        /// <summary>
        /// Drops the host callback and the command before running the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }
            _adjustStockCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
