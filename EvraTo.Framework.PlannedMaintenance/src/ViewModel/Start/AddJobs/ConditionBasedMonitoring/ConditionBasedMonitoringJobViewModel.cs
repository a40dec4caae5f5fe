/*
 * Backs the editor for a condition-based monitoring job: it keeps the selected monitoring task
 * type, the lookup lists the view binds to, and the list of components mapped to the job. The
 * constructor subscribes to interval messages and pushes the shared job's approver flag into every
 * component. It then calls GetJobTaskName, which sets the visibility flags and starts the
 * task-specific lookup loads, and then Initialise, which fills the unit list and starts the
 * department load. These loads are started without being awaited, so lists fill in after
 * construction returns. Cleanup unregisters the message handler and tears down the lookup lists.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs.ConditionBasedMonitoring
{
    public class ConditionBasedMonitoringJobViewModel : BaseViewModel
    {

        #region PrivateVariables
        /// <summary>
        /// Filled by GetFuelOilSourceList with lube-oil or fuel-oil sources, chosen by JobTaskName;
        /// the instance is created once and then cleared and refilled in place.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _fuelOilSourceList;
        /// <summary>
        /// Replaced with a new instance every time a fluid-analysis task is set up, because the
        /// offered grades depend on the task.
        /// </summary>
        private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;
        /// <summary>
        /// Fluid-analysis companies; the collection is created once and then cleared and refilled
        /// on each fluid-analysis setup.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _analyseByCompanyList;
        #endregion

        #region Properties

        public List<MaintenanceAttributeLookupViewModel> FuelOilSourceList
        {
            get { return _fuelOilSourceList; }
            set
            {
                // MvvmLight's Set assigns the field and raises PropertyChanged only when the new
                // value differs from the current one; the other properties rely on the same
                // behaviour.
                Set(() => FuelOilSourceList, ref _fuelOilSourceList, value);
            }
        }

        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get { return _oilGradeTypeLookup; }
            set
            {
                Set(() => OilGradeTypeLookup, ref _oilGradeTypeLookup, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> AnalyseByCompanyList
        {
            get { return _analyseByCompanyList; }
            set
            {
                Set(() => AnalyseByCompanyList, ref _analyseByCompanyList, value);
            }
        }

        /// <summary>
        /// Built by Initialise with exactly two entries, "1" for dB and "2" for Hz, and shown only
        /// for acoustic analysis.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _unitOfStandardsList;
        public SpecialisedObservableCollection<Lookup> UnitOfStandardsList
        {
            get { return _unitOfStandardsList; }
            set
            {
                Set(() => UnitOfStandardsList, ref _unitOfStandardsList, value);
            }
        }

        /// <summary>
        /// Reset to false on every GetJobTaskName call and set true only for the vibration analysis
        /// task.
        /// </summary>
        private bool _isVibrationStandardsVisible;

        public bool IsVibrationStandardsVisible
        {
            get { return _isVibrationStandardsVisible; }
            set { Set(() => IsVibrationStandardsVisible, ref _isVibrationStandardsVisible, value); }
        }

        /// <summary>
        /// Thresholds returned by the service for the current task, with a "User Defined" entry
        /// appended last.
        /// </summary>
        private List<Lookup> _vibrationStandards;
        public List<Lookup> VibrationStandards
        {
            get { return _vibrationStandards; }
            set { Set(() => VibrationStandards, ref _vibrationStandards, value); }
        }
        /// <summary>
        /// Parent job whose IsHeadofDepartmentYes value is copied into each component's
        /// IsApproverRequired, both at construction and whenever the parent raises
        /// ApproverRequiredChanged.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;

        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private bool _isAllSparePartSelected;

        public bool IsAllSparePartSelected
        {
            get { return _isAllSparePartSelected; }
            set { Set(() => IsAllSparePartSelected, ref _isAllSparePartSelected, value); }
        }

        /// <summary>
        /// Components mapped to the job; the constructor dereferences it immediately, so a null
        /// list passed in throws there.
        /// </summary>
        private RequiredComponentListViewModel _componentMappedList;
        public RequiredComponentListViewModel ComponentMappedList
        {
            get { return _componentMappedList; }
            set { Set(() => ComponentMappedList, ref _componentMappedList, value); }
        }

        /// <summary>
        /// Set by AddImage from the chosen file and cleared to null each time the task type
        /// changes.
        /// </summary>
        private ImageSource _componentImageSource;
        public ImageSource ComponentImageSource
        {
            get { return _componentImageSource; }
            set
            {
                Set(ref _componentImageSource, value);
            }
        }

        /// <summary>
        /// True only for acoustic analysis; it is reset to false at the start of every
        /// GetJobTaskName call.
        /// </summary>
        private bool _isUnitListVisible;
        public bool IsUnitListVisible
        {
            get { return _isUnitListVisible; }
            set { Set(() => IsUnitListVisible, ref _isUnitListVisible, value); }
        }

        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        /// <summary>
        /// Null means no task is selected; GetJobTaskName and ClearAndResetData both reset it to
        /// null before any new value is assigned.
        /// </summary>
        private ConditionBasedMonitoringParameters? _jobTaskName;

        public ConditionBasedMonitoringParameters? JobTaskName
        {
            get { return _jobTaskName; }
            set
            {
                // Any exception thrown while assigning or raising the change notification is
                // caught here and is not passed on to the caller.
                try
                {
                    Set(() => JobTaskName, ref _jobTaskName, value);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Vibration and fluid-analysis tasks leave this flag and the two flags below unchanged, so
        /// they keep whatever value the previous task set.
        /// </summary>
        private bool _isAcousticAnalysis;

        public bool IsAcousticAnalysis
        {
            get { return _isAcousticAnalysis; }
            set { Set(() => IsAcousticAnalysis, ref _isAcousticAnalysis, value); }
        }

        private bool _isEquipmentSectionColumnVisible;

        public bool IsEquipmentSectionColumnVisible
        {
            get { return _isEquipmentSectionColumnVisible; }
            set { Set(() => IsEquipmentSectionColumnVisible, ref _isEquipmentSectionColumnVisible, value); }
        }

        private bool _isUltrasonicThicknessMeasurement;

        public bool IsUltrasonicThicknessMeasurement
        {
            get { return _isUltrasonicThicknessMeasurement; }
            set { Set(() => IsUltrasonicThicknessMeasurement, ref _isUltrasonicThicknessMeasurement, value); }
        }

        private bool _isInEditMode;
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }

            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        /// <summary>
        /// Stays false until SetEditMode reads the security permission, so interval values are
        /// read-only outside edit mode.
        /// </summary>
        private bool _canUpdateIntervalValues;
        public bool CanUpdateInvervalValues
        {
            get { return _canUpdateIntervalValues; }
            set { Set(() => CanUpdateInvervalValues, ref _canUpdateIntervalValues, value); }
        }
        private RelayCommand _addImageCommand;

        /// <summary>
        /// Gets the AddImageCommand.
        /// </summary>
        public RelayCommand AddImageCommand
        {
            get
            {
                // The command is created on first access; Cleanup nulls the field, so a later
                // access builds a new command.
                return _addImageCommand
                    ?? (_addImageCommand = new RelayCommand(AddImage));
            }
        }

        #endregion

        #region Constructors
        public ConditionBasedMonitoringJobViewModel(INavigationContext context, ConditionBasedMonitoringParameters? jobClassId, RequiredComponentListViewModel componentMappedList, MaintenanceJobViewModel sharedObject)
            : base(context)
        {
            // Paired with the Unregister in Cleanup; interval selections sent under this token are
            // forwarded to the components by SetIntervalData.
            Messenger.Default.Register<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);
            ComponentMappedList = componentMappedList;
            // The list is marked as a CBM task before any task-specific setup, and
            // ClearAndResetData marks it again after a reset.
            ComponentMappedList.IsCbmTask = true;
            SharedObject = sharedObject;
            if (SharedObject != null)
            {
                // The handler is subscribed and then also called once, so components pick up the
                // current approver value without waiting for a change.
                SharedObject.ApproverRequiredChanged += SetApproverRequiredInEachComponent;
                SetApproverRequiredInEachComponent();
            }
            // The task is resolved before Initialise, so the task-specific loads start before the
            // department load.
            GetJobTaskName(jobClassId);
            Initialise();
        }


        /// <summary>
        /// Design-time constructor: it fills sample data only when IsInDesignMode is true; at
        /// runtime it leaves every list null.
        /// </summary>
        public ConditionBasedMonitoringJobViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Initialise();
                JobTaskName = ConditionBasedMonitoringParameters.FluidAnalysisLubeOil;

                IsAcousticAnalysis = true;
                GetComponents();

            }
        }

        /// <summary>
        /// Called only when SharedObject is non-null, because the lambda reads SharedObject without
        /// a null check.
        /// </summary>
        private void SetApproverRequiredInEachComponent()
        {
            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                // ToList takes a snapshot, so the flags are set on a copy of the sequence rather
                // than on the live list being enumerated.
                ComponentMappedList.ToList().ForEach(x => x.IsApproverRequired = SharedObject.IsHeadofDepartmentYes);

            }
        }
        #endregion
        #region GetValues
        /// <summary>
        /// Fetches vibration thresholds for the task key. On cancellation the property keeps its
        /// previous value; other exceptions stay inside the returned task, which the caller does
        /// not await.
        /// </summary>
        private async Task GetStandards(string jobClassId)
        {
            try
            {

                VibrationStandards = await VMService.DataService.VesselServiceCoreAPI.GetCbmThresholdByTask(jobClassId,
                               GetCurrentCancellationToken());
                if (VibrationStandards != null)
                {
                    // Added only when the service returned a list, so "User Defined" is always the
                    // final option in a loaded list.
                    VibrationStandards.Add(new Lookup() { Description = "User Defined", Identifier = "User Defined" });
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Forwards to the component list and assumes ComponentMappedList is not null.
        /// </summary>
        public void SetSave()
        {
            ComponentMappedList.SetSaveForCBM();
        }

        /// <summary>
        /// Resets the editor for reuse. The CBM marker is kept while the components are reset and
        /// removed, but the visibility flags and lookup lists are left as they are.
        /// </summary>
        public void ClearAndResetData()
        {
            if (ComponentMappedList != null)
            {
                ComponentMappedList.IsCbmTask = true;
                ComponentMappedList.SelectedItem = null;
            }

            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                // Each component resets itself before the list is cleared, because the items can
                // no longer be reached once they are removed.
                ComponentMappedList.ToList().ForEach(x => x.ClearAndReset());
                ComponentMappedList.Clear();
            }

            JobTaskName = null;
        }
        /// <summary>
        /// Lets the user pick an image and shows it as the component image. The file must have an
        /// accepted extension, a length above zero bytes, and a file name of at most 30 characters
        /// including the extension.
        /// </summary>
        private void AddImage()
        {
            OpenFileDialog openDialog = new OpenFileDialog()
            {
                Title = "Select an image.",
                Filter = "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif",
            };

            if (openDialog.ShowDialog() == true)
            {
                if (openDialog.FileName != null)
                {
                    string[] imageFilters = { "*.jpg", "*.jpeg", "*.png", "*.gif", "*.bmp" };
                    var fileExtension = Path.GetExtension(openDialog.FileName);
                    // Compared case-insensitively by lowering the extension: "Pump.JPG" gives
                    // ".JPG", then "*.jpg", which matches. A file with no extension gives "*",
                    // which matches nothing and is reported as invalid.
                    if (imageFilters.ToList().Any(s => s.Equals("*" + fileExtension.ToLower())))
                    {
                        long length = new System.IO.FileInfo(openDialog.FileName).Length;
                        if (length == 0)
                        {
                            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Logo file size has to be greater than zero byte");
                            return;
                        }
                        // Only the file name is counted, not the folder path: "a" repeated 27
                        // times plus ".png" is 31 characters and is rejected.
                        if (Path.GetFileName(openDialog.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Maximum logo file name length (with file extension) allowed is 30 characters.");
                            return;
                        }
                        ComponentImageSource = new BitmapImage(
                            new Uri(openDialog.FileName));
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Invalid file selected");

                    }


                }
            }
        }

        /// <summary>
        /// The busy indicator is raised before the load and removed in finally, so it clears even
        /// when the load fails. The previous cancellation token is released and a new one is
        /// created for this load.
        /// </summary>
        private async Task GetDropdownValues()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // WhenAll wraps a single task here; cancellation is swallowed and any other
                // exception propagates after RemoveIsBusy runs.
                await Task.WhenAll(GetDepartments(cancelToken));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Loads departments used in the marine area. On cancellation or an empty result,
        /// DepartmentList keeps its previous value, which may be null.
        /// </summary>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            DepartmentFilter deptFilter = new DepartmentFilter { IsUsedInMarine = true };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);

            }
            catch (OperationCanceledException)
            {

            }
            if (departments != null && departments.Any())
            {
                // Copied into a new list, so the view receives a new instance and a
                // property-change notification.
                DepartmentList = new List<Lookup>(departments);
            }
            
            // This runs even when the load produced nothing, so components receive the current
            // DepartmentList, which may be null.
            if(ComponentMappedList != null)
                ComponentMappedList.SetDepartmentList(DepartmentList);

        }
        #endregion

        /// <summary>
        /// Builds the fixed unit list and then starts the dropdown load; both constructors call it.
        /// </summary>
        private void Initialise()
        {
            UnitOfStandardsList = new SpecialisedObservableCollection<Lookup>();

            UnitOfStandardsList.Add(new Lookup() { Identifier = "1", Description = "dB" });
            UnitOfStandardsList.Add(new Lookup() { Identifier = "2", Description = "Hz" });

            InitialiseStaffCompletionDetails();
        }
        private void InitialiseStaffCompletionDetails()
        {
            // The task is not awaited, so construction finishes while departments are still
            // loading.
            var formLoadTask = GetDropdownValues();
        }

        /// <summary>
        /// Switches the editor to a task type and can be called again to change it. The flags are
        /// reset first, then the task key is pushed into every component, and then one branch sets
        /// the task-specific flags and loads.
        /// </summary>
        public void GetJobTaskName(ConditionBasedMonitoringParameters? jobClassId)
        {
            if (JobTaskName != null)
            {
                JobTaskName = null;
            }
            IsUnitListVisible = false;
            IsVibrationStandardsVisible = false;

            ComponentImageSource = null;

            // A null argument only resets the flags and the image and leaves JobTaskName null.
            if (jobClassId != null)
            {
                // The enum value is turned into its string key, which is used both for each
                // component's task id and for the threshold lookup.
                string jobClassID = EnumsHelper.GetKeyValue(jobClassId.Value);

                if (ComponentMappedList != null && ComponentMappedList.Any())
                    ComponentMappedList.ToList().ForEach(x => x.SetCBMTaskId(jobClassID));

                if (jobClassId == ConditionBasedMonitoringParameters.VibrationAnalysis)
                {
                    JobTaskName = ConditionBasedMonitoringParameters.VibrationAnalysis;

                    // The threshold load is not awaited, so the visibility flag turns on at once
                    // and the list arrives later.
                    var StandardLoadTask = GetStandards(jobClassID);
                    IsVibrationStandardsVisible = true;
                }
                else if (jobClassId == ConditionBasedMonitoringParameters.TemperaturePressure)
                {
                    JobTaskName = ConditionBasedMonitoringParameters.TemperaturePressure;
                    IsAcousticAnalysis = false;
                    IsEquipmentSectionColumnVisible = true;
                    IsUltrasonicThicknessMeasurement = false;
                }
                else if (jobClassId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil)
                {
                    JobTaskName = ConditionBasedMonitoringParameters.FluidAnalysisFuelOil;
                    // The fuel-oil task passes false, which selects the HFO grade list inside
                    // SetUpFliudAnalysisFuelOil.
                    var setupTask = SetUpFliudAnalysisFuelOil(false);

                }
                else if (jobClassId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil)
                {
                    JobTaskName = ConditionBasedMonitoringParameters.FluidAnalysisLubeOil;
                    // The lube-oil task passes true, which selects the Diesel, Gasoline and Jet
                    // grade list.
                    var setupTask = SetUpFliudAnalysisFuelOil(true);
                }
                else if (jobClassId == ConditionBasedMonitoringParameters.AcousticAnalysis)
                {
                    JobTaskName = ConditionBasedMonitoringParameters.AcousticAnalysis;
                    IsAcousticAnalysis = true;
                    IsEquipmentSectionColumnVisible = true;
                    IsUltrasonicThicknessMeasurement = false;
                    IsUnitListVisible = true;
                }
                else if (jobClassId == ConditionBasedMonitoringParameters.UltrasonicThicknessMeasurement)
                {
                    JobTaskName = ConditionBasedMonitoringParameters.UltrasonicThicknessMeasurement;
                    IsAcousticAnalysis = false;
                    IsEquipmentSectionColumnVisible = false;
                    IsUltrasonicThicknessMeasurement = true;
                }
            }
        }

        /// <summary>
        /// JobTaskName is already set by the caller, so GetFuelOilSourceList picks the attribute
        /// code that matches the new task. Both lookup loads run at the same time with the current
        /// cancellation token.
        /// </summary>
        private async Task SetUpFliudAnalysisFuelOil(bool isFuelOil)
        {

            // A false flag gives a one-item list (HFO); a true flag gives three items (Diesel,
            // Gasoline, Jet).
            List<OillGradeTypeSpecification> oilGradeTypes = !isFuelOil ? new List<OillGradeTypeSpecification>() { OillGradeTypeSpecification.HFO } :
                new List<OillGradeTypeSpecification>() { OillGradeTypeSpecification.Diesel, OillGradeTypeSpecification.Gasoline, OillGradeTypeSpecification.Jet };

            OilGradeTypeLookup = new OilGradeTypeLookupControlViewModel(NavigationContext, oilGradeTypes, OnSelectedOliGradeChanged);
                

            // The collections are created only when missing, so later setups reuse the same
            // instances that the view is already bound to.
            if (AnalyseByCompanyList == null)
            {
                AnalyseByCompanyList = new SpecialisedObservableCollection<Lookup>();
            }
            var token = GetCurrentCancellationToken();
            if (FuelOilSourceList == null)
            {
                FuelOilSourceList = new List<MaintenanceAttributeLookupViewModel>();
            }
            await Task.WhenAll(GetFuelOilSourceList(token), GetAnalyseByCompanyList(token));
        }

        /// <summary>
        /// A grade chosen while no component is selected is not stored anywhere.
        /// </summary>
        private void OnSelectedOliGradeChanged(BaseScrollItem<Lookup> selectedItem)
        {
            if(ComponentMappedList != null && ComponentMappedList.SelectedItem != null)
            {
                ComponentMappedList.SelectedItem.SelectedOilGrade = selectedItem;
            }
        }

        /// <summary>
        /// For any task other than the two fluid analyses, conditionData stays null and the list is
        /// only cleared.
        /// </summary>
        private async Task GetFuelOilSourceList(CancellationToken token)
        {

            List<MaintenanceAttributeLookup> conditionData = null;
            try
            {

                if (JobTaskName == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil)
                {
                    conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.LubOilSource }, token);
                }
                else if (JobTaskName == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil)
                {
                    conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.FuelOilSource }, token);

                }

            }
            catch (OperationCanceledException)
            {

            }
            // The clear runs after the await even on cancellation, so a cancelled load leaves the
            // list empty.
            FuelOilSourceList.Clear();
            if (conditionData != null && conditionData.Any())
            {
                FuelOilSourceList.AddRange(conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList());
            }
        }

        private async Task GetAnalyseByCompanyList(CancellationToken token)
        {
            List<Lookup> companyList = null;

            try
            {
                companyList = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisCompanies(token);


            }
            catch (OperationCanceledException)
            {

            }
            // As with the source list, a cancelled or empty result leaves the company list empty.
            AnalyseByCompanyList.Clear();
            if (companyList != null && companyList.Any())
            {
                AnalyseByCompanyList.AddRange(companyList);

            }
        }

        /// <summary>
        /// Design-time sample: it replaces the component list with a single hard-coded entry.
        /// </summary>
        private void GetComponents()
        {
            ComponentMappedList = new RequiredComponentListViewModel();
            var comp = new ScheduleTaskViewModel();
            comp.ComponentName = "ME Cylinder Cover No. F";
            comp.Position = "ME Cyl.5";
            comp.ClassCode = "NK";
            comp.ComponentType = "6S60MC-C";
            comp.Maker = "Mitsui Engineering & Shipbuilding Co. Ltd.";
            ComponentMappedList.Add(comp);
        }

        public void SetEditMode()
        {
            IsInEditMode = true;
            // The permission result decides whether interval values may be edited while in edit
            // mode.
            CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission;
        }

        /// <summary>
        /// Messenger handler; it passes the selected interval to the component list, if there is
        /// one.
        /// </summary>
        private void SetIntervalData(MaintenanceAttributeLookup selectedInterval)
        {
            if (ComponentMappedList != null)
            {
                ComponentMappedList.SetJobIntervalType(selectedInterval);
            }
        }
        /// <summary>
        /// Only components that are not deleted are validated. The &amp;= makes every component run
        /// Validate even after one fails, so each can report its own errors. base.Validate always
        /// runs as well: valid components plus a failing base give false.
        /// </summary>
        public override bool Validate()
        {
            bool childIsValid = true;

            if (ComponentMappedList != null && ComponentMappedList.Any(x => !x.IsDeleted))
            {
                foreach (var item in ComponentMappedList.Where(x => !x.IsDeleted))
                {

                    childIsValid &= item.Validate();
                }
            }
            var isValid = base.Validate() && childIsValid;
            return isValid;
        }

        /// <summary>
        /// Each source item is cleaned up before the list is emptied. The grade lookup and the
        /// company list are cleared, but their references are kept.
        /// </summary>
        private void ClearFliudAnalysisFuelOil()
        {
            if (FuelOilSourceList != null)
            {
                if (FuelOilSourceList.Any())
                {
                    FuelOilSourceList.ForEach(x => x.Cleanup());
                }
                FuelOilSourceList.Clear();
            }

            if (OilGradeTypeLookup != null)
            {
                OilGradeTypeLookup.Clear();
            }

            if (AnalyseByCompanyList != null)
            {
                AnalyseByCompanyList.Cleanup();
            }
        }

        public override void Cleanup()
        {
            // Unregistered first, so no interval messages reach the handler while the lists below
            // are being torn down.
            Messenger.Default.Unregister<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);

            if (_addImageCommand != null)
            {
                _addImageCommand = null;
            }

            // Item-level cleanup runs here, before the references are set to null below.
            ClearFliudAnalysisFuelOil();

            if (FuelOilSourceList != null)
            {
                FuelOilSourceList = null;
            }

            if (OilGradeTypeLookup != null)
            {
                OilGradeTypeLookup.Cleanup();
                OilGradeTypeLookup = null;
            }

            if (AnalyseByCompanyList != null)
            {
                AnalyseByCompanyList = null;
            }


            // The thresholds are emptied, but the list reference itself is kept.
            if (VibrationStandards != null)
            {
                VibrationStandards.Clear();
            }

            if (UnitOfStandardsList != null)
            {
                UnitOfStandardsList.Cleanup();
                UnitOfStandardsList = null;
            }

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }

}
