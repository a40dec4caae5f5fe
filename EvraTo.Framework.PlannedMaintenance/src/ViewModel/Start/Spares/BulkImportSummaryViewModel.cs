/*
 * Shows the components linked to a bulk spare import and lets the user unlink some of them in edit
 * mode. Refresh takes a save callback, the edit flag and a shared
 * BulkImportSparesCollectionViewModel from the navigation parameter, and binds straight to that
 * object's MappedComponents collection. Because it is the same collection instance, removals made
 * by UnmapComponent are seen by the shared object, which also gets its AdditionalComponentsCount
 * updated. Each component's SelectionChanged is pointed at RaiseCommandChanges, so the unmap
 * command's enabled state follows the user's ticks. Save runs the parent's callback and then
 * closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class BulkImportSummaryViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Shared import state from the navigation parameter; UnmapComponent writes
        /// AdditionalComponentsCount back to it.
        /// </summary>
        private BulkImportSparesCollectionViewModel _sharedData;
        private SpecialisedObservableCollection<VesselInventoryEquipViewModel> _mappedComponents;
        private int _totalSpareCount;
        private bool _isEditMode;
        private int _componentsCount;

        /// <summary>
        /// Callback supplied by the caller; Save does nothing while it is null.
        /// </summary>
        private Action _onSaveAction { get; set; }
        private RelayCommand _saveCommand;
        private RelayCommand _unmapComponentCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the MappedComponents
        /// </summary>
        public SpecialisedObservableCollection<VesselInventoryEquipViewModel> MappedComponents
        {
            get
            {
                return _mappedComponents;
            }
            set
            {
                Set(() => MappedComponents, ref _mappedComponents, value);
            }
        }

        /// <summary>
        /// Gets the TotalSpareCount
        /// </summary>
        public int TotalSpareCount
        {
            get
            {
                return _totalSpareCount;
            }
            set
            {
                Set(() => TotalSpareCount, ref _totalSpareCount, value);
            }
        }

        /// <summary>
        /// Gets the IsEditMode
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return _isEditMode;
            }
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        /// <summary>
        /// Gets the ComponentsCount
        /// </summary>
        public int ComponentsCount
        {
            get
            {
                return _componentsCount;
            }
            set
            {
                Set(() => ComponentsCount, ref _componentsCount, value);
            }
        }

        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and then reused; Save has no CanExecute guard.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save));
            }
        }

        /// <summary>
        /// Gets the UnmapComponentCommand for unmapping the component(s)
        /// </summary>
        public RelayCommand UnmapComponentCommand
        {
            get
            {
                // CanUnmapComponent is re-evaluated whenever RaiseCommandChanges runs, which each
                // component's SelectionChanged triggers.
                return _unmapComponentCommand ??
                    (_unmapComponentCommand = new RelayCommand(UnmapComponent, CanUnmapComponent));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BulkImportSummaryViewModel() : base("Linked Components", "Linked Components", new ResourceIcon(Constant.ImportGeometry))
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The work that should be done to navigate to a selected screen
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Any other parameter type gives null, and the screen keeps whatever it showed before.
            var param = parameter as PMSNavigationParameter;

            if (param != null)
            {
                _onSaveAction = param.SaveAction;
                IsEditMode = param.IsInEditMode;
                _sharedData = param.SharedObject as BulkImportSparesCollectionViewModel;

                if (_sharedData != null)
                {
                    TotalSpareCount = _sharedData.ItemsCount;
                    MappedComponents = _sharedData.MappedComponents;

                    if (MappedComponents != null && MappedComponents.Any())
                    {
                        // In edit mode the component being edited, matched by PtrId, stays in the
                        // list but is locked against selection. It is then left out of
                        // ComponentsCount, so 3 mapped components with one locked gives a count of
                        // 2.
                        if (IsEditMode && !string.IsNullOrWhiteSpace(param.ComponentId))
                        {
                            var currComponent = MappedComponents.FirstOrDefault(x => string.Equals(x.PtrId, param.ComponentId));
                            if (currComponent != null)
                            {
                                //allow the selected component to be shown but not selectable for editing
                                currComponent.IsComponentSelectable = false;
                            }
                        }
                        else if (MappedComponents.Any(x => !x.IsComponentSelectable))
                        {
                            // Outside that edit case, locks left over from an earlier edit visit
                            // are cleared, so every component becomes selectable again.
                            MappedComponents.Where(x => !x.IsComponentSelectable).ToList().ForEach(x => x.IsComponentSelectable = true);
                        }

                        // Every tick is cleared on entry, so the unmap command starts disabled.
                        // Each component is also wired to RaiseCommandChanges.
                        MappedComponents.ToList().ForEach(x =>
                        {
                            x.IsSelected = false;
                            x.SelectionChanged = RaiseCommandChanges;
                        });
                    }

                    // Runs even for an empty collection, so a null or empty list shows 0.
                    UpdateComponentsCount();
                }
            }
        }

        /// <summary>
        /// Raise CanExecuteChanges for commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Null-conditional because the command is created lazily. If nothing has bound to it
            // yet, there is nothing to notify.
            _unmapComponentCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Updatest the paraent with the latest values
        /// </summary>
        private void Save()
        {
            // Without a callback the screen stays open.
            if (_onSaveAction != null)
            {
                _onSaveAction();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Return true if there is at least one item to be unmapped
        /// </summary>
        /// <returns></returns>
        private bool CanUnmapComponent()
        {
            // All four conditions must hold: not busy, edit mode, a list, and at least one ticked
            // component.
            return !IsBusy && IsEditMode && MappedComponents != null && MappedComponents.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Unmap the component(s) from the bulk import and return to the mapping page
        /// </summary>
        private void UnmapComponent()
        {
            // The removal happens only in the dialog's Closed callback and never directly in this
            // method.
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to unmap selected component(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Only an explicit true (the Yes button) confirms. False, null or any other
                    // close value leaves the list untouched.
                    if (Equals(value, true))
                    {
                        // The ids are collected first and then matched, so every entry sharing a
                        // selected PtrId is removed, including an unticked duplicate.
                        var ids = MappedComponents.Where(x => x.IsSelected).Select(x=>x.PtrId).ToList();
                        MappedComponents.RemoveRange(MappedComponents.Where(x=> ids.Contains(x.PtrId)));

                        if (_sharedData != null)
                        {
                            // Only selectable components are counted. For example, 4 mapped with 1
                            // locked, minus 1 removed, gives 2.
                            _sharedData.AdditionalComponentsCount = MappedComponents.Count(x => x.IsComponentSelectable);
                        }

                        UpdateComponentsCount();
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        private void UpdateComponentsCount()
        {
            // Locked components are left out. With no collection the count is 0.
            ComponentsCount = MappedComponents != null ? MappedComponents.Count(x => x.IsComponentSelectable) : 0;
        }
        #endregion

        #region CLEANUP
        /// <summary>
        /// Perform the Cleanup 
        /// </summary>
        public override void Cleanup()
        {
            // Only this view model's own references are dropped. MappedComponents belongs to the
            // shared object and is not cleaned up here.
            _onSaveAction = null;
            _unmapComponentCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
