/*
 * Backs a dialog for editing per-cylinder readings of one trial load point, taking everything from
 * a TrialReportParameter and returning the edited cylinder entries through that parameter's
 * callback. RefreshAsync must run first: it stores the parameter, copies its fields and builds one
 * row per cylinder, each row holding one cylinder entry per run. Every cylinder entry calls back
 * into RaiseCommandChanges, so edits re-evaluate whether Add is enabled. Add validates every row,
 * passes all entries flattened into one list to the callback, clears dirty state and closes.
 * Cleanup releases the command, the rows, the callback and the parameter.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class EditCylinderLoadPointDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the parameter's OnAddComplete; receives the flattened cylinder list, and
        /// while it is null Add does nothing.
        /// </summary>
        private Action<List<VesPerformanceTrialCylinderViewModel>> AddCylidnerLoadPointDetailsAction;
        TrialReportParameter _parameter;
        #region Public Properties
        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        private int? _loadPointPercentage;
        public int? LoadPointPercentage
        {
            get { return _loadPointPercentage; }
            set { Set(() => LoadPointPercentage, ref _loadPointPercentage, value); }
        }

        private int _loadPointIndex;
        public int LoadPointIndex
        {
            get { return _loadPointIndex; }
            set { Set(() => LoadPointIndex, ref _loadPointIndex, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselPerformanceTrialViewModel _trialParameter;
        public VesselPerformanceTrialViewModel TrialParameter
        {
            get { return _trialParameter; }
            set { Set(() => TrialParameter, ref _trialParameter, value); }
        }

        private SpecialisedObservableCollection<VesPerformanceTrialCylinderLoadPointViewModel> _loadPoint;
        public SpecialisedObservableCollection<VesPerformanceTrialCylinderLoadPointViewModel> LoadPoint
        {
            get { return _loadPoint; }
            set { Set(() => LoadPoint, ref _loadPoint, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            // Created on first access; its enabled state comes from CanAddCylinderLoadPointDetails
            // and is re-queried through RaiseCommandChanges.
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddCylidnerLoadPointDetails, CanAddCylinderLoadPointDetails)); }
        }

        #endregion
        #region Initialisation

        public EditCylinderLoadPointDialogViewModel()
            : base("Edit Cylinder Load Point", "Edit Cylinder Load Point", new ResourceIcon("ComparePerformanceGeometry") as BaseIconViewModel)
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter or one of any other type is ignored, leaving the current state as
            // it was.
            if (parameter != null && parameter is TrialReportParameter)
            {
                _parameter = parameter as TrialReportParameter;
                IsViewMode = _parameter.IsViewMode;
                TrialParameter = _parameter.Parameter;
                AddCylidnerLoadPointDetailsAction = _parameter.OnAddComplete;
                LoadPointIndex = _parameter.LoadPointIndex;
                LoadPointPercentage = _parameter.LoadPointPercentage;
                VesselHeaderDetail = _parameter.VesselHeaderDetail;
                // Runs last because it reads CylinderCount and RunsList from the stored
                // _parameter.
                SetCylinderList();
            }
        }



        /// <summary>
        /// Assigned as each cylinder entry's RaiseCommandChangeAction, so editing a value refreshes
        /// whether Add can run.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void SetCylinderList()
        {
            // Created only when absent, so an existing collection is kept and new rows are
            // appended to it.
            if (LoadPoint == null)
            {
                LoadPoint = new SpecialisedObservableCollection<VesPerformanceTrialCylinderLoadPointViewModel>(NavigationContext);
            }

            // With no runs, no rows are built and Add stays disabled because no entry can be
            // dirty.
            if (_parameter.RunsList != null && _parameter.RunsList.Any())
            {
                // Cylinder-major grouping: with CylinderCount 6 and 3 runs this yields 6 rows of 3
                // entries each. Indexing CylinderList by position requires every non-empty run
                // list to hold at least CylinderCount items.
                for (int cylinder = 0; cylinder < _parameter.CylinderCount; cylinder++)
                {
                    List<VesPerformanceTrialCylinderViewModel> cylNumber = new List<VesPerformanceTrialCylinderViewModel>();
                    foreach (var runListing in _parameter.RunsList)
                    {
                        if (runListing.CylinderList != null && runListing.CylinderList.Any())
                        {
                            // Copies the run's existing cylinder entity together with its run
                            // index, identifier, applicability and cylinder number into a new
                            // entry.
                            cylNumber.Add(new VesPerformanceTrialCylinderViewModel(runListing.CylinderList[cylinder].Entity, NavigationContext)
                            {
                                RunIndex = runListing.CylinderList[cylinder].RunIndex,
                                RunIdentifier = runListing.CylinderList[cylinder].RunIdentifier,
                                IsRunApplicable = runListing.CylinderList[cylinder].IsRunApplicable,
                                CylinderNumber = runListing.CylinderList[cylinder].CylinderNumber
                            });
                        }
                        else
                        {

                            // A run with no cylinder data gets a blank entry carrying the run's
                            // own identifiers and a 1-based cylinder number.
                            cylNumber.Add(new VesPerformanceTrialCylinderViewModel(NavigationContext, false)
                            {
                                RunIndex = runListing.RunIndex,
                                RunIdentifier = runListing.RunIdentifier,
                                IsRunApplicable = runListing.IsRunApplicable,
                                CylinderNumber = cylinder + 1
                            });
                        }
                    }
                    // Hooks every entry to RaiseCommandChanges so its changes reach the Add
                    // command.
                    cylNumber.ForEach(cylinderItem => { cylinderItem.SetStartMarkDirty(); cylinderItem.RaiseCommandChangeAction = RaiseCommandChanges; });
                    LoadPoint.Add(new VesPerformanceTrialCylinderLoadPointViewModel(NavigationContext, cylNumber)
                    {
                        CylinderNumber = cylinder + 1
                    });
                }
            }
        }
        #endregion

        #region Commands
        private void AddCylidnerLoadPointDetails()
        {
            if (AddCylidnerLoadPointDetailsAction != null)
            {
                if (ValidateCylinders())
                {
                    List<VesPerformanceTrialCylinderViewModel> cylinders = new List<VesPerformanceTrialCylinderViewModel>();
                    // Flattening keeps row order, so the callback gets cylinder 1 for every run,
                    // then cylinder 2, and so on.
                    LoadPoint.ForEach(x => x.CylinderList.ForEach(y => cylinders.Add(y)));
                    AddCylidnerLoadPointDetailsAction.Invoke(cylinders);
                    // Dirty state is cleared only after the callback has taken the data and before
                    // the dialog closes.
                    ClearIsDirty();
                    CloseAfterSave();
                }
            }
        }

        private bool CanAddCylinderLoadPointDetails()
        {
            // Enabled only when editing is allowed and at least one cylinder entry in any row is
            // dirty.
            return !IsViewMode &&
                LoadPoint != null &&
                LoadPoint.Any(x => x.CylinderList != null && x.CylinderList.Any(y => y.IsDirty));
        }
        #endregion

        private bool ValidateCylinders()
        {
            bool isValid = true;

            // The non-short-circuit &= reads IsValid on every row, even after one has failed.
            LoadPoint.ForEach(loadPoint =>
            {
                isValid &= loadPoint.IsValid;
            });

            return isValid;
        }
        /// <summary>
        /// Also drops the callback so the caller's handler is not held after the dialog closes.
        /// </summary>
        public override void Cleanup()
        {
            _addCommand = null;

            if (_loadPoint != null)
            {
                _loadPoint.Cleanup();
                _loadPoint = null;
            }

            if (AddCylidnerLoadPointDetailsAction != null)
            {
                AddCylidnerLoadPointDetailsAction = null;
            }

            if (_parameter != null)
            {
                _parameter = null;
            }

            base.Cleanup();
        }
    }
}
