/*
 * Lists the spare rows from a bulk import that were passed in as invalid, together with the vessel
 * header, the component hierarchy and the mapped component for context. Refresh copies these
 * values from a BulkImportSparesNavigationParameters object and then re-evaluates the commands, so
 * their enabled state reflects the new list. Both commands are enabled only while the list has at
 * least one row. Proceed reports back through the caller's ExcludeInvalidSpares callback with true
 * and closes the screen.
 */
using GalaSoft.MvvmLight.Command;

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class BulkSpareImportBeyondMaxLengthViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Callback taken from the navigation parameter. Proceed calls it with true before closing.
        /// </summary>
        private Action<bool> ExcludeInvalidSpares;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private VesselInventoryEquipViewModel _mappedComponent;
        /// <summary>
        /// Built from the parameter's InvalidSparesList and owned here, so Cleanup disposes of it.
        /// </summary>
        private SpecialisedObservableCollection<EvraTo.Framework.PlannedMaintenance.ViewModel.Data.BulkImportVesselInventoryViewModel> _sparesList;

        private RelayCommand _proceedCommand;
        private RelayCommand _exportToExcelCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the VesselHeaderDetail
        /// </summary>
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
        /// Gets the ComponentAreaHierarchyList
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get
            {
                return _componentAreaHierarchyList;
            }
            set
            {
                Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }

        /// <summary>
        /// Gets the MappedComponent
        /// </summary>
        public VesselInventoryEquipViewModel MappedComponent
        {
            get
            {
                return _mappedComponent;
            }
            set
            {
                Set(() => MappedComponent, ref _mappedComponent, value);
            }
        }

        /// <summary>
        /// Gets the SparesList
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Framework.PlannedMaintenance.ViewModel.Data.BulkImportVesselInventoryViewModel> SparesList
        {
            get
            {
                return _sparesList;
            }
            set
            {
                Set(() => SparesList, ref _sparesList, value);
            }
        }

        /// <summary>
        /// Gets the ProceedCommand
        /// </summary>
        public RelayCommand ProceedCommand
        {
            get
            {
                // Lazily created. CanProceed depends on SparesList, so RaiseCommandChanges must
                // run after the list changes.
                return _proceedCommand ??
                    (_proceedCommand = new RelayCommand(Proceed, CanProceed));
            }
        }
        /// <summary>
        /// Gets the ExportToExcelCommand
        /// </summary>
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ??
                    (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BulkSpareImportBeyondMaxLengthViewModel() : base("Invalid Spare Parts for Import", "Invalid Spare Parts for Import", null)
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
            // Parameters are extracted before the commands are re-evaluated, so CanExecute sees
            // the new SparesList.
            ExtractNavigationParameters(parameter);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raise CanExecuteChanges for commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading the properties creates the commands on first use, so this also instantiates
            // them.
            if (ProceedCommand != null)
            {
                ProceedCommand.RaiseCanExecuteChanged();
            }

            if (ExportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Extract the values from navigation parameter object
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractNavigationParameters(object parameter)
        {
            // A parameter of any other type changes nothing, but the commands are still
            // re-evaluated afterwards.
            var viewModel = parameter as BulkImportSparesNavigationParameters;

            if (viewModel != null)
            {
                // Each context value is replaced only when the parameter supplies it, so a missing
                // value keeps the previous one.
                if (viewModel.VesselHeaderDetail != null)
                {
                    VesselHeaderDetail = viewModel.VesselHeaderDetail as VesselHeaderDetailViewModel;
                }

                if (viewModel.ComponentAreaHierarchyList != null)
                {
                    // Each hierarchy entry is wrapped in a view model bound to this screen's
                    // NavigationContext.
                    ComponentAreaHierarchyList = viewModel.ComponentAreaHierarchyList.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)).ToList();
                }

                if (viewModel.MappedComponent != null)
                {
                    MappedComponent = new VesselInventoryEquipViewModel(viewModel.MappedComponent, NavigationContext);
                }

                if(viewModel.InvalidSparesList != null)
                {
                    // The list is taken only when it is a List of
                    // BulkImportVesselInventoryViewModel. For any other type, SparesList keeps its
                    // earlier value. When it matches, a new collection is built each time and the
                    // rows are copied in.
                    if (viewModel.InvalidSparesList is List<EvraTo.Framework.PlannedMaintenance.ViewModel.Data.BulkImportVesselInventoryViewModel> currList)
                    {
                        SparesList = new SpecialisedObservableCollection<EvraTo.Framework.PlannedMaintenance.ViewModel.Data.BulkImportVesselInventoryViewModel>(NavigationContext);
                        SparesList.AddRange(currList);
                    }
                }
                // Assigned unconditionally, so a parameter without a callback clears it. Proceed
                // then just closes.
                ExcludeInvalidSpares = viewModel.ExcludeInvalidSpares;
            }
        }

        /// <summary>
        /// Reurns true there is at list one row in the grid
        /// </summary>
        /// <returns></returns>
        private bool CanProceed()
        {
            // An empty or missing list disables Proceed, so there is always at least one row to
            // act on.
            return SparesList != null && SparesList.Any();
        }

        /// <summary>
        /// Proceed with valid spares where invalid spares are ignored
        /// </summary>
        private void Proceed()
        {
            // With no callback the screen still closes.
            if (ExcludeInvalidSpares != null)
            {
                ExcludeInvalidSpares(true);
            }
            CloseAfterSave();
        }

        /// <summary>
        /// Returns true if there is at least one item in the grid
        /// </summary>
        /// <returns></returns>
        private bool CanExportToExcel()
        {
            // Same rule as CanProceed: at least one row must exist.
            return SparesList != null && SparesList.Any();
        }

        /// <summary>
        /// Export the grid contents to an excel file
        /// </summary>
        private void ExportToExcel()
        {
        }
        #endregion

        #region CLEANUP
        /// <summary>
        /// Perform the Cleanup 
        /// </summary>
        public override void Cleanup()
        {
            // Only the list is cleaned up, because this class created it. The commands are dropped
            // so they are rebuilt on next access.
            if (_sparesList != null)
            {
                _sparesList.Cleanup();
                _sparesList = null;
            }
            _proceedCommand = null;
            _exportToExcelCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
