/*
 * Drives the cylinder tab of a generator performance trial, which shows up to five load-point
 * group boxes that each hold a per-cylinder reading list. The constructor builds the five hidden
 * slots and, when the trial already has load-point details, fills them from the saved entity.
 * After that, messenger tokens steer the tab. Load-point messages copy settings onto the matching
 * slot and build or reuse its cylinder list, another token stores the selected generator's
 * details, and reset tokens clear slots. Edits to any cylinder raise RaiseCommandChanged, and
 * Cleanup unregisters the same tokens before it releases state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class MainGeneratorCylinderSubTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        /// <summary>
        /// Optional owner callback, invoked on every PropertyChanged of a subscribed cylinder.
        /// </summary>
        public Action RaiseCommandChanged;
        private VesselEngineDetailResponseViewModel _generatorParameterDetails;
        private VesselPerformanceTrialViewModel _sharedObject;
        /// <summary>
        /// Five fixed slots with LoadPointIndex 1 to 5, looked up by that index rather than by
        /// position.
        /// </summary>
        private SpecialisedObservableCollection<GeneratorLoadPointViewModel> _groupBoxLoadPoints;
        /// <summary>
        /// The most recent load point received by message; its CylinderList is pointed at the
        /// matching slot's list, so both show the same collection.
        /// </summary>
        private GeneratorLoadPointViewModel _loadPointDetail;

        public VesselEngineDetailResponseViewModel GeneratorParameterDetails
        {
            get
            {
                return _generatorParameterDetails;
            }
            set
            {
                Set(() => GeneratorParameterDetails, ref _generatorParameterDetails, value);
            }
        }
        public VesselPerformanceTrialViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        public SpecialisedObservableCollection<GeneratorLoadPointViewModel> GroupBoxLoadPoints
        {
            get
            {
                return _groupBoxLoadPoints;
            }
            set
            {
                Set(() => GroupBoxLoadPoints, ref _groupBoxLoadPoints, value);
            }
        }

        public GeneratorLoadPointViewModel LoadPointDetail
        {
            get
            { return _loadPointDetail; }
            set
            {
                Set(() => LoadPointDetail, ref _loadPointDetail, value);
            }
        }
        public MainGeneratorCylinderSubTabViewModel(INavigationContext context, VesselPerformanceTrialViewModel sharedObject)
            : base(context, "CYLINDERS", true, false)
        {
            Messenger.Default.Register<GeneratorLoadPointViewModel>(this, "GeneratorLoadPointToken", LoadPointDetailsChanged);
            Messenger.Default.Register<VesselEngineDetailResponseViewModel>(this, "SetCylinderTabGeneratorDetails", SetGeneratorDetails);
            // This handler is registered with an empty-string recipient instead of this; Cleanup
            // unregisters with the same recipient and token, and the two must stay paired.
            Messenger.Default.Register<string>(string.Empty, "ResetCylinderGroupBoxLoadPoint", ResetGroupBoxLoadPoints);
            Messenger.Default.Register<GeneratorLoadPointViewModel>(this, "ResetCylinderList", ResetCylinderList);
            SharedObject = sharedObject;
            // Both branches create the blank slots. The else branch also runs when the trial or
            // its entity is null; it broadcasts the edit-details token, and SetEditDetails then
            // fills slots only if saved load-point details exist.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.VesselPerformanceTrialLoadPointDetails == null)
            {
                SetGroupBoxLoadPoints();
            }
            else
            {
                SetGroupBoxLoadPoints();
                Messenger.Default.Send(string.Empty, "SetGeneratorEditDetailsToken");
                SetEditDetails();
            }
        }

        /// <summary>
        /// True when the slot collection itself is dirty or when any slot reports that its cylinder
        /// list changed.
        /// </summary>
        public bool CylinderListValueChanged()
        {
            return (GroupBoxLoadPoints != null && GroupBoxLoadPoints.IsDirty) || GroupBoxLoadPoints.Any(x => x.CylinderListChanged());
        }
        /// <summary>
        /// Applies a load point sent on the reset token to the slot with the same LoadPointIndex,
        /// and shows the box only if IsLoadPointEnable is set. A non-empty cylinder list is then
        /// dropped, so the next LoadPointDetailsChanged for this slot sees a null list and rebuilds
        /// it from CylinderCount.
        /// </summary>
        private void ResetCylinderList(GeneratorLoadPointViewModel cylinderList)
        {
            if (cylinderList != null)
            {
                LoadPointDetail = cylinderList;
                if (GroupBoxLoadPoints != null)
                {
                    var loadPoint = GroupBoxLoadPoints.ToList().Where(x => x.LoadPointIndex == cylinderList.LoadPointIndex).FirstOrDefault();
                    loadPoint.CylinderCount = cylinderList.CylinderCount;
                    loadPoint.GeneratorOutputLimit = cylinderList.GeneratorOutputLimit;
                    loadPoint.GroupBoxVisibility = cylinderList.IsLoadPointEnable ? Visibility.Visible : Visibility.Collapsed;
                    loadPoint.GeneratorOutputLimit = cylinderList.GeneratorOutputLimit;
                    loadPoint.GeneratorSpeedLimit = cylinderList.GeneratorSpeedLimit;
                    loadPoint.LoadPointIndex = cylinderList.LoadPointIndex;
                    loadPoint.GroupBoxLoadPointPercentage = cylinderList.LoadPointPercentage;
                    if (loadPoint != null && loadPoint.CylinderList != null && loadPoint.CylinderList.Any())
                    {
                        loadPoint.CylinderList = null;
                    }
                }
            }
        }
        /// <summary>
        /// Calls CleanupItems on the slots; the message payload is not read.
        /// </summary>
        private void ResetGroupBoxLoadPoints(string resetGroupBox)
        {
            if (GroupBoxLoadPoints != null)
            {
                GroupBoxLoadPoints.CleanupItems();
            }
        }
        private void SetGeneratorDetails(VesselEngineDetailResponseViewModel selectedGeneratorDetails)
        {
            GeneratorParameterDetails = selectedGeneratorDetails;
        }
        private void SetEditDetails()
        {
            // Does nothing unless saved load-point details exist; slots are matched by comparing
            // LoadNumber with LoadPointIndex.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.VesselPerformanceTrialLoadPointDetails != null)
            {
                foreach (var item in SharedObject.Entity.VesselPerformanceTrialLoadPointDetails)
                {
                    IEnumerable<GeneratorLoadPointViewModel> loadPoint = GroupBoxLoadPoints.Where(x => x.LoadPointIndex == item.LoadNumber);
                    if (loadPoint != null && loadPoint.Any())
                    {
                        // The counter sits outside the ForEach, so Index keeps increasing across
                        // every slot matched for this detail.
                        var cylinderNumber = 1;
                        loadPoint.ToList().ForEach(x =>
                        {
                            x.GroupBoxVisibility = Visibility.Visible;
                            x.GroupBoxLoadPointPercentage = item.LoadPercentage;
                            // Cylinders are ordered by CylinderNumber, with null counted as 0, and
                            // given sequential Index values; saved numbers 3, 1, 2 become Index 1,
                            // 2, 3 in that order.
                            x.CylinderList = new SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel>(NavigationContext, item.VesPerformanceTrialCylinders.OrderBy(y => y.CylinderNumber.GetValueOrDefault()).Select(y => new VesPerformanceTrialCylinderViewModel(y, NavigationContext) { Index = cylinderNumber++ }).ToList());
                            // After this, each cylinder edit raises RaiseCommandChanged.
                            x.CylinderList.ToList().ForEach(y => y.PropertyChanged += MainGeneratorCylinderSubTabViewModel_PropertyChanged);
                        });
                    }
                }
            }
        }

        private void MainGeneratorCylinderSubTabViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void SetGroupBoxLoadPoints()
        {
            GroupBoxLoadPoints = new SpecialisedObservableCollection<GeneratorLoadPointViewModel>();
            // The count of five slots is fixed; each is created hidden with LoadPointIndex 1 to 5,
            // and visibility is switched on later by messages or saved data.
            for (int i = 0; i < 5; i++)
            {
                // View mode comes from the trial, so SharedObject must be set before this runs.
                GroupBoxLoadPoints.Add(new GeneratorLoadPointViewModel(NavigationContext, null, SharedObject.IsViewMode) { LoadPointIndex = i + 1, GroupBoxVisibility = Visibility.Collapsed });
            }
        }
        private void SetCylinderList(GeneratorLoadPointViewModel selectedLoadPoint)
        {
            // Builds CylinderCount fresh cylinders with all readings zeroed; a count of 4 yields
            // Index and CylinderNumber 1 to 4.
            selectedLoadPoint.CylinderList = new SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel>();
            var cylinders = selectedLoadPoint.CylinderCount;
            for (int i = 0; i < cylinders; i++)
            {
                selectedLoadPoint.CylinderList.Add(new VesPerformanceTrialCylinderViewModel(NavigationContext) { Index = i + 1, CylinderNumber = i + 1, CylinderHeadOutletFwtemp = 0, MaxPressure = 0, CompPressure = 0, ExhaustGasTemperature = 0, FuelRack = 0, MFIOffset = 0, PFIOffset = 0 });
                selectedLoadPoint.CylinderList.ToList().ForEach(x => x.PropertyChanged += MainGeneratorCylinderSubTabViewModel_PropertyChanged);
            }
            // LoadPointDetail must already be set, as LoadPointDetailsChanged does before calling
            // this.
            LoadPointDetail.CylinderList = selectedLoadPoint.CylinderList;
        }
        private void RaiseCommandChanges()
        {
            RaiseCommandChanged?.Invoke();
        }

        /// <summary>
        /// Handles the main load-point token: copies the sender's settings onto the slot with the
        /// same LoadPointIndex, and shows that slot only if IsLoadPointEnable is set.
        /// </summary>
        private void LoadPointDetailsChanged(GeneratorLoadPointViewModel loadPoint)
        {
            if (loadPoint != null)
            {
                LoadPointDetail = loadPoint;
                if (GroupBoxLoadPoints != null)
                {
                    var viewLoadPoint = GroupBoxLoadPoints.ToList().Where(x => x.LoadPointIndex == loadPoint.LoadPointIndex).FirstOrDefault();
                    viewLoadPoint.CylinderCount = loadPoint.CylinderCount;
                    viewLoadPoint.GeneratorOutputLimit = loadPoint.GeneratorOutputLimit;
                    viewLoadPoint.GroupBoxVisibility = loadPoint.IsLoadPointEnable ? Visibility.Visible : Visibility.Collapsed;
                    viewLoadPoint.GeneratorOutputLimit = loadPoint.GeneratorOutputLimit;
                    viewLoadPoint.GeneratorSpeedLimit = loadPoint.GeneratorSpeedLimit;
                    viewLoadPoint.LoadPointIndex = loadPoint.LoadPointIndex;
                    viewLoadPoint.GroupBoxLoadPointPercentage = loadPoint.LoadPointPercentage;
                    // A list is built only when CylinderCount is positive and no list exists, so
                    // existing readings survive repeated messages. Otherwise LoadPointDetail
                    // shares the slot's current list, which stays null for a count of 0.
                    if (viewLoadPoint != null && viewLoadPoint.CylinderCount > 0 && viewLoadPoint.CylinderList == null)
                    {
                        SetCylinderList(viewLoadPoint);
                    }
                    else
                    {
                        LoadPointDetail.CylinderList = viewLoadPoint.CylinderList;
                    }
                }
            }
        }
        public override void Cleanup()
        {
            // Tokens and recipients mirror the constructor registrations exactly, so none of the
            // four handlers fires after cleanup.
            Messenger.Default.Unregister<GeneratorLoadPointViewModel>(this, "GeneratorLoadPointToken");
            Messenger.Default.Unregister<VesselEngineDetailResponseViewModel>(this, "SetCylinderTabGeneratorDetails");
            Messenger.Default.Unregister<string>(string.Empty, "ResetCylinderGroupBoxLoadPoint");
            Messenger.Default.Unregister<GeneratorLoadPointViewModel>(this, "ResetCylinderList");

            if (LoadPointDetail != null)
            {
                LoadPointDetail.Cleanup();
                LoadPointDetail = null;
            }
            if (RaiseCommandChanged != null) { RaiseCommandChanged = null; }
            if (SharedObject != null)
            {
                // The trial view model passed to the constructor is cleaned up here as well, not
                // only released.
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (GeneratorParameterDetails != null)
            {
                GeneratorParameterDetails.Cleanup();
                GeneratorParameterDetails = null;
            }
            if (GroupBoxLoadPoints != null)
            {
                GroupBoxLoadPoints.Cleanup();
                GroupBoxLoadPoints = null;
            }
            base.Cleanup();
        }
    }
}
