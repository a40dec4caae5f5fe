/*
 * Backs the "REQUIRED PARTS" tab of a work order. It keeps the ids that identify the work order,
 * and each Refresh builds a new parts collection and a new side-details view from them. Changes in
 * the parts collection re-run the Save and Cancel commands' can-execute checks. Both commands are
 * enabled only while some part is dirty or new. Save validates quantities, reorder quantities and
 * remarks, saves through the collection and reloads on success; Cancel just reloads, which drops
 * unsaved edits. Cleanup tears down both child views, the commands and the context menu before the
 * base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class WorkOrderRequiredPartTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// The ids are stored once at construction and handed unchanged to the child views on every
        /// Refresh; _jobId goes only to the side-details view.
        /// </summary>
        private string _vesselId;
        private string _jobId;
        private string _componentId;
        private string _scheduleTaskId;
        private string _workOrderId;

        #region Properties

        private WorkOrderPartsCollectionViewModel _partList;
        public WorkOrderPartsCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        private WorkOrderSideDetailsViewModel _partSideDetailView;
        public WorkOrderSideDetailsViewModel PartSideDetailView
        {
            get { return _partSideDetailView; }
            set { Set(() => PartSideDetailView, ref _partSideDetailView, value); }
        }

        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            // Built once, on first read, from the first item of the side-details view's
            // ShowDetailsMenu, so PartSideDetailView must already have been set by Refresh. The
            // cached list keeps that item even after a later Refresh replaces PartSideDetailView.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily, so RaiseCommandChanges has nothing to notify until the view first
            // reads this property.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveSpares, CanSave)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        #endregion

        #region Constructor
        public WorkOrderRequiredPartTabViewModel(INavigationContext navigtionContext,
                                                 bool canChangeTabOnDirty,
                                                 String vesselId,
                                                 String workOrderId,
                                                 String jobId,
                                                 String componentId,
                                                 String scheduleTaskId)
            : base(navigtionContext, "REQUIRED PARTS", canChangeTabOnDirty, false)
        {
            this._scheduleTaskId = scheduleTaskId;
            this._vesselId = vesselId;
            this._workOrderId = workOrderId;
            this._jobId = jobId;
            this._componentId = componentId;
            // Parameter carries the schedule task id, while Refresh ignores its argument and reads
            // the stored fields instead.
            Parameter = scheduleTaskId;
        }

        /// <summary>
        /// Designer constructor: outside design mode it leaves PartList and PartSideDetailView
        /// null, so CanSave and CanCancel return false.
        /// </summary>
        public WorkOrderRequiredPartTabViewModel()
            : base(NavigationContext.DesignContext(), "REQUIRED PARTS", false)
        {
            if (IsInDesignMode)
            {
                PartList = new WorkOrderPartsCollectionViewModel();
                PartSideDetailView = new WorkOrderSideDetailsViewModel();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces both child views with fresh instances loaded from the stored ids, so any
        /// unsaved edits in the old collection are discarded; the parameter is not used.
        /// </summary>
        public override void Refresh(object parameter)
        {
            PartList = new WorkOrderPartsCollectionViewModel(NavigationContext, _vesselId, _scheduleTaskId, _componentId, _workOrderId);
            // Value changes inside items and adds or removes on the collection both re-evaluate
            // Save and Cancel, so the buttons react as soon as a part turns dirty or new.
            PartList.OnValueChanged = RaiseCommandChanges;
            PartList.CollectionChanged += (sender, e) => { RaiseCommandChanges(); };

            PartSideDetailView = new WorkOrderSideDetailsViewModel(NavigationContext, _jobId, false, _componentId);
        }

        private void RaiseCommandChanges()
        {
            // Either command may still be null here because the getters create them lazily.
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
        /// Save is enabled when at least one part is edited (IsDirty) or not yet stored
        /// (IsNewRecord); CanCancel applies the same test.
        /// </summary>
        private bool CanSave()
        {
            if (PartList != null)
            {
                return PartList.Any(x => x.IsDirty || x.IsNewRecord);
            }

            return false;
        }

        private bool CanCancel()
        {
            return PartList != null && PartList.Any(x => x.IsDirty || x.IsNewRecord);
        }

        /// <summary>
        /// Runs every check first, collecting messages, and calls the save only when all checks
        /// pass; otherwise the collected text is shown in one alert.
        /// </summary>
        private async void SaveSpares()
        {

            var isValid = true;
            var errorMsg = string.Empty;
            if (PartList != null)
            {
                // A part fails when QuantityRequired is null, zero or negative; for example 0
                // fails and 1 passes.
                if (PartList.Any(x => x.QuantityRequired == null || x.QuantityRequired <= 0))
                {
                    isValid = false;
                    errorMsg = "Quantity required cannot be blank.";
                }
                // For parts flagged for reorder, a null or non-positive ReorderQuantity adds its
                // message, placed after a newline when the quantity check also failed.
                if (PartList.Any(x => x.IsMarkedForReorder == true && (x.ReorderQuantity == null || x.ReorderQuantity <= 0)))
                {
                    if (!string.IsNullOrWhiteSpace(errorMsg))
                    {
                        errorMsg += "\n";
                    }
                    isValid = false;
                    errorMsg += "Order quantity cannot be blank and should be greater than zero.";
                }
                else if (PartList.Any(x => x.IsMarkedForReorder == true && string.IsNullOrWhiteSpace(x.Remarks)))
                {
                    // The remark check runs only when no reorder part failed the order-quantity
                    // check, and its message is assigned rather than appended.
                    isValid = false;
                    errorMsg = "Remark cannot be blank";
                }
            }


            if (isValid)
            {
                // A true result reloads the tab from the stored ids; on false nothing changes and
                // the edits stay in place.
                var result = await PartList.SaveRequiredSparesDetail();
                if (result)
                {
                    Refresh(null);
                }
            }
            else
            {

                VMService.DialogService.AlertOnUI(MessageType.Alert, errorMsg);
            }


        }

        private void Cancel()
        {
            // Cancelling reloads the tab, which throws away every unsaved part edit.
            Refresh(null);
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>() { PartSideDetailView.ShowDetailsMenu.FirstOrDefault() };
        }



        /// <summary>
        /// CleanupItems runs before Clear, while the items are still in the list. The fields are
        /// nulled so that later getter reads build new commands and a new menu instead of returning
        /// the old ones.
        /// </summary>
        public override void Cleanup()
        {
            if (PartList != null)
            {
                PartList.CleanupItems();
                PartList.Clear();
                PartList.Cleanup();
                PartList = null;
            }

            if (PartSideDetailView != null)
            {
                PartSideDetailView.Cleanup();
                PartSideDetailView = null;
            }


            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
