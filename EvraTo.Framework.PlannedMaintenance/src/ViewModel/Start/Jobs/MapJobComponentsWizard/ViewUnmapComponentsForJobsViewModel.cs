/*
 * Dialog view model that lists the components mapped to one vessel entry, lets the user select and
 * unmap them after a confirmation, and writes the remaining set back on save. Refresh reads a
 * parameter dictionary, copies the vessel's mapped components into a local observable collection
 * and hooks each item's selection event so command availability is re-evaluated. Unmapping only
 * moves items from the local collection to a pending list and marks the view model dirty. The
 * vessel itself is untouched until Save clears its mappings, remaps what is left, cleans up the
 * pending items and closes. The vessel header is loaded alongside without being awaited.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MapJobComponentsWizard
{
    public class ViewUnmapComponentsForJobsViewModel : BaseNavigationViewModel
    {

        #region Fields

        private string _vesselId;
        private bool _isUnmapDialog;
        private SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> _mappedComponents;
        private JobComponentMappingDetailViewModel _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private RelayCommand _unmapComponentsCommand;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Components removed in this dialog but still referenced by the vessel until Save; cleared
        /// at the start of every Refresh.
        /// </summary>
        private readonly List<SearchJobMapComponentResponseViewModel> _unmappedComponents = new List<SearchJobMapComponentResponseViewModel>();

        #endregion Fields

        #region Properties

        public bool IsUnmapDialog
        {
            get
            {
                return _isUnmapDialog;
            }

            set
            {
                Set(() => IsUnmapDialog, ref _isUnmapDialog, value);
            }
        }

        public SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> MappedComponents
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

        public JobComponentMappingDetailViewModel SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Created on first access; can execute only while at least one listed component is
        /// selected.
        /// </summary>
        public RelayCommand UnmapComponentsCommand
        {
            get
            {
                return _unmapComponentsCommand
                    ?? (_unmapComponentsCommand = new RelayCommand(
                        () => UnmapComponents(), () => CanUnmapComponents()));
            }
        }

        /// <summary>
        /// Enabled only while IsDirty, which each confirmed unmap raises.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                        () => Save(), () => CanSave()));
            }
        }

        #endregion Properties

        #region Constructor

        public ViewUnmapComponentsForJobsViewModel()
            : base("View Mapped Components", "Dialog to view mapped components")
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region BaseNavigationViewModel Methods

        /// <summary>
        /// ExtractParameters must run first, because the title reads IsUnmapDialog and the header
        /// load reads _vesselId. The header task is not awaited, so Refresh returns while it is
        /// still loading.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogTitle();

            var vesselHeaderDetailTask = GetVesselHeaderDetail();
        }

        /// <summary>
        /// The null checks avoid creating commands through their getters just to notify them.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_unmapComponentsCommand != null)
            {
                UnmapComponentsCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion BaseNavigationViewModel Methods

        #region Methods
        /// <summary>
        /// A dictionary must contain both keys, or the indexer throws. If the vessel has no mapped
        /// components, MappedComponents keeps whatever it held before.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            _unmappedComponents.Clear();

            if (parameter is Dictionary<string, object>)
            {
                var parameterDictionary = parameter as Dictionary<string, object>;

                if (parameterDictionary != null)
                {
                    IsUnmapDialog = Convert.ToBoolean(parameterDictionary["IsUnmapDialog"]);
                    SelectedVessel = parameterDictionary["SelectedVessel"] as JobComponentMappingDetailViewModel;
                    _vesselId = _selectedVessel?.VesselId;

                    if (_selectedVessel != null && _selectedVessel.MappedComponents != null &&
                        _selectedVessel.MappedComponents.Any())
                    {
                        // The new collection holds the same item instances as the vessel's list.
                        // Removing items here leaves the vessel's list unchanged, but changes to
                        // an item's own state are shared.
                        MappedComponents = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>(
                            NavigationContext, _selectedVessel.MappedComponents.Select(c => c).ToList());

                        MappedComponents.ToList().ForEach(c =>
                        {
                            // No item starts selected, so the unmap command starts disabled.
                            c.IsSelected = false;
                            c.SelectionChanged += OnSelectedComponentChanged;
                        });
                    }
                }

            }
        }

        /// <summary>
        /// Outside unmap mode the title from the base constructor stays.
        /// </summary>
        private void SetDialogTitle()
        {
            if (IsUnmapDialog)
            {
                Description = Title = "Unmap Components";
            }
        }

        public void OnSelectedComponentChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return IsDirty;
        }

        private void Save()
        {
            // If the vessel or its list is null, nothing is saved and the dialog stays open.
            if (_selectedVessel != null && _selectedVessel.MappedComponents != null)
            {
                // The vessel's mapping is replaced with the local collection. For example, a
                // vessel with A, B and C where B was unmapped ends with A and C.
                _selectedVessel.RemoveAllMappedComponents();

                if (_mappedComponents != null)
                {
                    _selectedVessel.MapComponents(_mappedComponents.ToList());
                }

                // Cleanup runs only now, once the vessel no longer holds these items.
                _unmappedComponents.ForEach(c => c.Cleanup());
                _unmappedComponents.Clear();

                CloseAfterSave();
            }
        }

        private bool CanUnmapComponents()
        {
            return _mappedComponents != null && _mappedComponents.Any(c => c.IsSelected);
        }

        private void UnmapComponents()
        {
            // The condition is checked again because the method can run without going through the
            // command's CanExecute.
            if (CanUnmapComponents())
            {
                DialogParameters dialogParam = new DialogParameters()
                {
                    Closed = OnUnmapComponentsConfirmed,
                    Content = "Are you sure you want to unmap selected components?"
                };
                VMService.DialogService.Confirm(dialogParam);
            }
        }

        private void OnUnmapComponentsConfirmed(bool? shouldUnmap)
        {
            // A false or null result, such as a dismissed dialog, does nothing. The selection is
            // checked again because it may have changed while the dialog was open.
            if (shouldUnmap == true && CanUnmapComponents())
            {
                // The ToList snapshot is needed because removing from the collection while
                // enumerating the Where query would invalidate it.
                var mappedComponentsToRemove = _mappedComponents.Where(c => c.IsSelected).ToList();

                foreach (var mappedVessel in mappedComponentsToRemove)
                {
                    // Each item is unhooked before removal, so a removed component no longer
                    // triggers command refreshes; its cleanup waits for Save, as the vessel still
                    // holds it until then.
                    mappedVessel.SelectionChanged -= OnSelectedComponentChanged;
                    _unmappedComponents.Add(mappedVessel);
                    MappedComponents.Remove(mappedVessel);

                    // Runs once per removed item. After the last removal no selected item remains,
                    // so unmap is disabled and save is enabled.
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The header view model is reused across refreshes, with only its vessel id updated. The
        /// busy counter brackets the await.
        /// </summary>
        private async System.Threading.Tasks.Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #endregion Methods

        #region Cleanup

        /// <summary>
        /// Owned child view models are cleaned up and released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_mappedComponents != null)
            {
                _mappedComponents.Cleanup();
                _mappedComponents = null;
            }

            base.Cleanup();
        }
        
        #endregion Cleanup
    }
}
