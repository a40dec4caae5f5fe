#region Using Directives

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model wrapping a ComponentMain. It exposes the entity's fields for binding and guards
    /// counter removal against mapped jobs. It also clears dependent fields such as ODS details and
    /// warranty date when their flag is switched off.
    /// </summary>
    public class ComponentMainViewModel : BaseEntityWrapper<ComponentMain>
    {
        #region Public routed events

        /// <summary>
        /// Each of these single-handler callbacks is invoked only after a null check. A host that
        /// never assigns one simply gets no notification.
        /// </summary>
        public Action OnIsCaptureCounterReadingsChange;
        public Action OnRunningHoursSelectionChanged;
        public Action OnRevolutionSelectionChanged;
        public Action OnEventsSelectionChanged;
        public Action OnODSContainingSelectionChanged;
        public Action OnIsDuelFuelApplicableChanged;
        public Action OnEquipmentUsesLubeOilChangedAction;

        #endregion

        #region Private fields

        /// <summary>
        /// These flags are cached results of CheckCounterJobsMapped. They are refreshed at load for
        /// saved components and before each counter change.
        /// </summary>
        private bool _hasCounterJobsMapped;
        private bool _hasRunningHoursJobsMapped;
        private bool _hasEventsJobsMapped;
        private bool _hasRevolutionsJobsMapped;

        /// <summary>
        /// Holds the installation date as loaded for a saved component, and null for a new one.
        /// </summary>
        private DateTime? _previousDateOfInstallation;

        /// <summary>
        /// The same text serves as both the create and the save success message. The host may
        /// replace it through SaveMessage.
        /// </summary>
        private string _saveMessage = "Component details saved successfully.";

        #endregion

        #region INotifyData Properties

        /// <summary>
        /// Property for managing binding of 'IsHDMComponent' do not use else where
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isHDMComponent;
        public bool IsHDMComponent
        {
            get { return _isHDMComponent; }
            set
            {
                Set(() => IsHDMComponent, ref _isHDMComponent, value);
            }
        }

        private string _alternativeNumberDescription;
        public string AlternativeNumberDescription
        {
            get { return _alternativeNumberDescription; }
            set
            {
                Set(() => AlternativeNumberDescription, ref _alternativeNumberDescription, value);
            }
        }

        public string SaveMessage
        {
            get { return _saveMessage; }
            set
            {
                Set(() => SaveMessage, ref _saveMessage, value);
            }
        }


        /// <summary>
        /// Property for managing binding of 'IsWarantyPresent' do not use else where
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isWarrantyPresent;
        public bool IsWarantyPresent
        {
            get { return _isWarrantyPresent; }
            set
            {
                // Clearing the flag also clears WarrantyEndDate, which marks the entity dirty
                // through that setter. Ticking it again leaves the date empty, and the warranty
                // validation then asks for one.
                if (Set(() => IsWarantyPresent, ref _isWarrantyPresent, value))
                {
                    if (!value)
                    {
                        WarrantyEndDate = null;
                    }
                    AddIsDirty();
                    RaisePropertyChanged("IsWarantyPresent");
                }
            }
        }

        /// <summary>
        /// Property for detecting whether any counter is selected while adding component.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isCaptureCounterReadings;
        public bool IsCaptureCounterReadings
        {
            get { return _isCaptureCounterReadings; }
            set
            {
                // Set returns true only when the value differs, so everything below runs once per
                // real change.
                if (Set(() => IsCaptureCounterReadings, ref _isCaptureCounterReadings, value))
                {
                    // Unticking capture is refused while any counter based job is mapped.
                    if (!value && _hasCounterJobsMapped)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Counters cannot be removed as component has counter based job(s).");
                        // The backing field is restored to true without a fresh notification. The
                        // return that follows skips both the dirty mark and
                        // OnIsCaptureCounterReadingsChange.
                        _isCaptureCounterReadings = true;
                        return;
                    }
                    else
                    {
                        AddIsDirty();
                    }

                    if (OnIsCaptureCounterReadingsChange != null)
                    {
                        OnIsCaptureCounterReadingsChange();
                    }
                }
            }
        }

        /// <summary>
        /// Property for detecting whether CurrentCumulativeRunningHours is to be visible while adding component.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isRunningHoursLastCounterReadingVisible;
        public bool IsRunningHoursLastCounterReadingVisible
        {
            get { return _isRunningHoursLastCounterReadingVisible; }
            set
            {
                Set(() => IsRunningHoursLastCounterReadingVisible, ref _isRunningHoursLastCounterReadingVisible, value);
            }
        }

        /// <summary>
        /// Property for detecting whether CurrentCumulativeRevolutionCount is to be visible while adding component.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isRevolutionLastCounterReadingVisible;
        public bool IsRevolutionLastCounterReadingVisible
        {
            get { return _isRevolutionLastCounterReadingVisible; }
            set
            {
                Set(() => IsRevolutionLastCounterReadingVisible, ref _isRevolutionLastCounterReadingVisible, value);
            }
        }

        /// <summary>
        /// Property for detecting whether 'LastCounterReading' is to be visible while adding component.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isEventsCounterReadingVisible;
        public bool IsEventsCounterReadingVisible
        {
            get { return _isEventsCounterReadingVisible; }
            set
            {
                Set(() => IsEventsCounterReadingVisible, ref _isEventsCounterReadingVisible, value);
            }
        }

        /// <summary>
        /// Property for managing binding of 'IsInViewMode' do not use else where
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    OnIsInViewModeChanged();
                }
            }
        }

        /// <summary>
        /// Property for managing binding of 'HasGeneralTabRights' do not use else where
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _hasGeneralTabRights;
        public bool HasGeneralTabRights
        {
            get { return _hasGeneralTabRights; }
            set
            {
                Set(() => HasGeneralTabRights, ref _hasGeneralTabRights, value);
            }
        }

        /// <summary>
        /// Property for managing binding of 'IsClassSocietyEnabled' do not use else where
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isClassSocietyEnabled;
        public bool IsClassSocietyEnabled
        {
            get { return _isClassSocietyEnabled; }
            set
            {
                Set(() => IsClassSocietyEnabled, ref _isClassSocietyEnabled, value);
            }
        }

        /// <summary>
        /// Property for managing binding of 'IsCopyComponent' do not use else where
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        private bool _isCopyComponent;
        public bool IsCopyComponent
        {
            get { return _isCopyComponent; }
            set
            {
                Set(() => IsCopyComponent, ref _isCopyComponent, value);
            }
        }

        private DateTime? _vesselBuiltDate;
        public DateTime? VesselBuiltDate
        {
            get { return _vesselBuiltDate; }
            set
            {
                Set(() => VesselBuiltDate, ref _vesselBuiltDate, value);
            }
        }

        private int? _lastRunningHours;
        public int? LastRunningHours
        {
            get { return _lastRunningHours; }
            set
            {
                Set(() => LastRunningHours, ref _lastRunningHours, value);
            }
        }

        private DateTime? _lastRunningHrsDate;
        public DateTime? LastRunningHrsDate
        {
            get { return _lastRunningHrsDate; }
            set
            {
                Set(() => LastRunningHrsDate, ref _lastRunningHrsDate, value);
            }
        }

        /// <summary>
        /// Read-only for bindings. The value is set only in OnIsActiveChanged.
        /// </summary>
        private bool _showUpdateRunningHours;
        public bool ShowUpdateRunningHours
        {
            get { return _showUpdateRunningHours; }
        }

        /// <summary>
        /// Property for manging component's fuel types.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        public List<ComponentAttributeDetail> SelectedFuelModes;

        private List<LubeOilComponentGradeDetailViewModel> _lubeOilComponentGradeDetailList;
        public List<LubeOilComponentGradeDetailViewModel> LubeOilComponentGradeDetailList
        {
            get { return _lubeOilComponentGradeDetailList; }
            set
            {
                Set(() => LubeOilComponentGradeDetailList, ref _lubeOilComponentGradeDetailList, value);
            }
        }

        private double? _mainEngineSystemOil;
        public double? MainEngineSystemOil
        {
            get { return _mainEngineSystemOil; }
            set
            {
                Set(() => MainEngineSystemOil, ref _mainEngineSystemOil, value);
            }
        }

        private int _attachmentAndLinksCount;
        public int AttachmentAndLinksCount
        {
            get { return _attachmentAndLinksCount; }
            set
            {
                Set(() => AttachmentAndLinksCount, ref _attachmentAndLinksCount, value);
            }
        }

        private bool _viewInspectionFindings;
        public bool ViewInspectionFindings
        {
            get { return _viewInspectionFindings; }
            set
            {
                Set(() => ViewInspectionFindings, ref _viewInspectionFindings, value);
            }
        }
        
        /// <summary>
        /// Read-only for bindings. The value is set once during initialisation, and only for a
        /// saved component.
        /// </summary>
        private bool _showComponentCodeColumn;
        public bool ShowComponentCodeColumn
        {
            get { return _showComponentCodeColumn; }
        }

        private int _componentNameMaxLength;
        public int ComponentNameMaxLength
        {
           get { return _componentNameMaxLength; }
           set
           {
               Set(() => ComponentNameMaxLength, ref _componentNameMaxLength, value);
           }
        }

        private bool _isComponentNameIbuttonVisible;
        public bool IsComponentNameIbuttonVisible
        {
            get { return _isComponentNameIbuttonVisible; }
            set
            {
                Set(() => IsComponentNameIbuttonVisible, ref _isComponentNameIbuttonVisible, value);
            }
        }
        #endregion


        #region Protected overrides

        /// <summary>
        /// Sends the entity to the vessel service and, on a non-null result, copies only the
        /// server's PtrId back onto Entity. Reassigning the entity parameter does not replace
        /// Entity, so no other field returned by the server reaches this view model.
        /// </summary>
        protected override async Task<UpdateResponse<ComponentMain>> ExecuteSave(ComponentMain entity, CancellationToken token)
        {
            var result = await VMService.DataService.VesselServiceCoreAPI.SaveComponentDetail(entity,
                                                                               true,
                                                                               token);

            if (result != null && result.Result != null)
            {
                entity = result.Result;

                // This writes Entity directly rather than going through the PtrId setter, so no
                // dirty mark or PropertyChanged is raised before ClearIsDirty runs. A component
                // created by this save then counts as existing wherever PtrId is checked, such as
                // UnmapGrades and the lube oil prompt.
                Entity.PtrId = result.Result.PtrId;

                // Only a non-null response with a non-null Result clears the dirty state. Any
                // other outcome leaves the view model dirty and returns the response unchanged to
                // the caller.
                ClearIsDirty();
            }
            return result;
        }

        protected override string GetSuccessCreateMessage(ComponentMain entity)
        {
            return SaveMessage;
        }

        protected override string GetSuccessSaveMessage(ComponentMain entity)
        {
            return SaveMessage;
        }


        protected override string GetConfirmDeleteMessage(ComponentMain entity)
        {
            return "Do you really want to delete selected component.";
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Method for checking mapping of jobs on component.
        /// </summary>
        private void CheckCounterJobsMapped()
        {
            // With a null Entity none of the per-counter flags change, and the aggregate below is
            // rebuilt from their previous values.
            if (Entity != null)
            {
                // Tasks marked IsDeleted are ignored here. When no live task remains, all three
                // flags are cleared in the else branch. A task whose TaskIntervalValue is null is
                // skipped and does not change any flag.
                if (Entity.ScheduleTask != null && Entity.ScheduleTask.Any(task => !task.IsDeleted))
                {
                    foreach (var task in Entity.ScheduleTask.Where(task => !task.IsDeleted))
                    {
                        if (task.TaskIntervalValue == null) continue;

                        // Running hours is the only type where an interval with a blank PjiId
                        // counts. The revolution and events lines below require a non-blank PjiId
                        // that matches their type.
                        _hasRunningHoursJobsMapped = IsRunningHoursCounter.GetValueOrDefault() && task.TaskIntervalValue.Any(x => !x.IsDeleted && (string.IsNullOrWhiteSpace(x.PjiId) || x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours)));
                        _hasRevolutionsJobsMapped = IsRevolutionCounter.GetValueOrDefault() && task.TaskIntervalValue.Any(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Revolution));
                        _hasEventsJobsMapped = IsEventCounter.GetValueOrDefault() && task.TaskIntervalValue.Any(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events));

                    }
                }
                else
                {
                    _hasRunningHoursJobsMapped = _hasRevolutionsJobsMapped = _hasEventsJobsMapped = false;
                }
            }

            // Aggregate flag read by IsCaptureCounterReadings. It is true when any enabled counter
            // type has a live job interval mapped to it.
            _hasCounterJobsMapped = _hasRunningHoursJobsMapped || _hasRevolutionsJobsMapped || _hasEventsJobsMapped;
        }

        /// <summary>
        /// Method for updating warranty details
        /// </summary>
        public void UpdateWarrantyDetailsEnability()
        {
            // Applies only to copied components. The flag is derived from whether an end date was
            // copied. The backing field is set directly so the setter cannot clear the date or
            // mark the entity dirty.
            if (_isCopyComponent)
            {
                _isWarrantyPresent = WarrantyEndDate.HasValue;

                RaisePropertyChanged(() => IsWarantyPresent);
            }
        }

        /// <summary>
        /// Method called when IsInViewMode is changed
        /// </summary>
        private void OnIsInViewModeChanged()
        {
            SetClassSocietyEnability();
        }

        /// <summary>
        /// Method to set the ClassSociety editable
        /// </summary>
        public void SetClassSocietyEnability()
        {
            // Class society fields are editable only with general tab rights, a non-blank
            // ClassCode, and outside view mode. Changing HasGeneralTabRights alone does not
            // recompute this, so callers run this method afterwards.
            IsClassSocietyEnabled = HasGeneralTabRights && !string.IsNullOrWhiteSpace(ClassCode) && !IsInViewMode;
            // A blank class code also wipes the class serial number and class name.
            if (string.IsNullOrWhiteSpace(ClassCode))
            {
                EmptyClassSocietyString();
            }
        }

        /// <summary>
        /// Method to empty string classsociety fields
        /// </summary>
        private void EmptyClassSocietyString()
        {
            if (Entity != null)
            {
                // These are written to Entity directly, bypassing the property setters, so
                // clearing them adds no dirty mark of its own.
                Entity.ClassSerialNumber = null;
                Entity.ClassName = null;
                RaisePropertyChanged(() => ClassSerialNumber);
                RaisePropertyChanged(() => ClassName);
            }
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => ComponentName, new Func<string>(() =>
            {
                if (string.IsNullOrWhiteSpace(ComponentName))
                {
                    return "Name cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(ComponentName) && ComponentNameMaxLength > 0 && ComponentName.Length > ComponentNameMaxLength)
                {
                    return $"The component name has a maximum character limit of {ComponentNameMaxLength}.";
                }
                return string.Empty;
            }));

            AddPropertyValidation(() => WarrantyEndDate, new Func<string>(() =>
             {
                 // The end date is required only while the warranty flag is set.
                 if (!WarrantyEndDate.HasValue && IsWarantyPresent)
                 {
                     return "Warranty end date cannot be blank";
                 }
                 return string.Empty;
             }));

            AddPropertyValidation(() => PtrManufacturerId, new Func<string>(() =>
            {
                if (string.IsNullOrWhiteSpace(PtrManufacturerId)) return "Maker cannot be blank.";

                return string.Empty;
            }));

            AddPropertyValidation(() => EncIdRefrigerantType, new Func<string>(() =>
            {
                if (IsContainingODS && string.IsNullOrWhiteSpace(EncIdRefrigerantType)) return "Type cannot be blank.";

                return string.Empty;
            }));

            AddPropertyValidation(() => SubstanceName, new Func<string>(() =>
            {
                // Substance name is required only for a component containing ODS whose refrigerant
                // type is the one code compared here. Other types may leave it blank.
                if (IsContainingODS && string.IsNullOrWhiteSpace(SubstanceName) && !string.IsNullOrWhiteSpace(EncIdRefrigerantType) && EncIdRefrigerantType == "ENV_MAN00039") return "Substance name cannot be blank.";

                return string.Empty;
            }));

            AddPropertyValidation(() => Mass, new Func<string>(() =>
            {
                // While ODS is set, mass must be present and strictly positive. Both 0 and -1 are
                // rejected with the second message.
                if (IsContainingODS && !Mass.HasValue) return "Mass cannot be blank";
                else if (IsContainingODS && Mass != null && (Mass == 0 || Mass < 0)) return "Mass cannot be less than or equal to zero";

                return string.Empty;
            }));
        }

        /// <summary>
        /// Does nothing for an unsaved component, because a blank PtrId has no mapping to remove on
        /// the server.
        /// </summary>
        private async Task UnmapGrades()
        {
            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                UpdateResponse<bool> response = null;
                var request = new RemoveComponenLubeOilMappingRequest()
                {
                    PtrId = PtrId
                };

                AddIsBusy();

                try
                {
                    // The current token is released and a new one is taken, so this call runs with
                    // its own token.
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();

                    response = await VMService.DataService.VesselPMSService.RemoveComponentLubeOilMapping(request, token);

                }
                catch (OperationCanceledException)
                {
                    //Tolerate
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Only a true result clears the local grade list and the system oil figure. On
                // failure both are left as they were.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Grades unmapped successfully.");
                    LubeOilComponentGradeDetailList = null;
                    MainEngineSystemOil = null;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Grades unmapping failed.");
                }
            }
        }


        public override void Cleanup()
        {
            if (_lubeOilComponentGradeDetailList != null)
            {
                _lubeOilComponentGradeDetailList.Clear();
                _lubeOilComponentGradeDetailList = null;
            }
            // Only the lube oil callback is detached here, and the grade list is emptied before
            // its reference is dropped.
            OnEquipmentUsesLubeOilChangedAction = null;

            base.Cleanup();
        }
 
        #endregion
        #region Properties for ComponentMain

        /// <summary>
        /// Every wrapper property below follows one pattern. It reads and writes straight through
        /// to Entity and ignores the assignment when Entity is null. It marks the entity dirty only
        /// when the value really differs, and it raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public string ClassCode
        {
          get { return Entity?.ClassCode; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ClassCode, value))
              {
                Entity.ClassCode = value;
                AddConditionalIsDirty();
                OnClassCodeChanged();
              }
              RaisePropertyChanged(() => ClassCode);
            }
          }
        }


        public string ClassificationCode
        {
          get { return Entity?.ClassificationCode; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ClassificationCode, value))
              {
                Entity.ClassificationCode = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ClassificationCode);
            }
          }
        }


        public string ComponentName
        {
          get { return Entity?.ComponentName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ComponentName, value))
              {
                Entity.ComponentName = value;
                AddConditionalIsDirty();
                OnComponentNameChanged();
              }
              RaisePropertyChanged(() => ComponentName);
            }
          }
        }


        public bool? Deleted
        {
          get { return Entity?.Deleted; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.Deleted, value))
              {
                Entity.Deleted = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => Deleted);
            }
          }
        }


        public string Designer
        {
          get { return Entity?.Designer; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.Designer, value))
              {
                Entity.Designer = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => Designer);
            }
          }
        }


        public string EdtId
        {
          get { return Entity?.EdtId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.EdtId, value))
              {
                Entity.EdtId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => EdtId);
            }
          }
        }


        public bool? IsActive
        {
          get { return Entity?.IsActive; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.IsActive, value))
              {
                Entity.IsActive = value;
                AddConditionalIsDirty();
                OnIsActiveChanged();
              }
              RaisePropertyChanged(() => IsActive);
            }
          }
        }


        public bool IsCritical
        {
          get { return Entity != null && Entity.IsCritical; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.IsCritical, value))
              {
                Entity.IsCritical = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => IsCritical);
            }
          }
        }


        public bool? IsEventCounter
        {
          get { return Entity?.IsEventCounter; }
          set
          {
            if (Entity != null)
            {
              // This hook may overwrite value with the current IsEventCounter to veto the change.
              // The Equals test below then sees no change, so nothing is stored and no dirty mark
              // is added. PropertyChanged is still raised, which makes the bound control reread
              // the kept value.
              OnIsEventCounterChanging(ref value);

              if (!Equals(Entity.IsEventCounter, value))
              {
                Entity.IsEventCounter = value;
                AddConditionalIsDirty();
                OnIsEventCounterChanged();
              }
              RaisePropertyChanged(() => IsEventCounter);
            }
          }
        }


        public bool? IsRevolutionCounter
        {
          get { return Entity?.IsRevolutionCounter; }
          set
          {
            if (Entity != null)
            {
              OnIsRevolutionCounterChanging(ref value);

              if (!Equals(Entity.IsRevolutionCounter, value))
              {
                Entity.IsRevolutionCounter = value;
                AddConditionalIsDirty();
                OnIsRevolutionCounterChanged();
              }
              RaisePropertyChanged(() => IsRevolutionCounter);
            }
          }
        }


        public bool? IsRunningHoursCounter
        {
          get { return Entity?.IsRunningHoursCounter; }
          set
          {
            if (Entity != null)
            {
              OnIsRunningHoursCounterChanging(ref value);

              if (!Equals(Entity.IsRunningHoursCounter, value))
              {
                Entity.IsRunningHoursCounter = value;
                AddConditionalIsDirty();
                OnIsRunningHoursCounterChanged();
              }
              RaisePropertyChanged(() => IsRunningHoursCounter);
            }
          }
        }


        public string Location
        {
          get { return Entity?.Location; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.Location, value))
              {
                Entity.Location = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => Location);
            }
          }
        }


        public string MakerName
        {
          get { return Entity?.MakerName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.MakerName, value))
              {
                Entity.MakerName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => MakerName);
            }
          }
        }


        public string ModelType
        {
          get { return Entity?.ModelType; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ModelType, value))
              {
                Entity.ModelType = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ModelType);
            }
          }
        }


        public string PgrId
        {
          get { return Entity?.PgrId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.PgrId, value))
              {
                Entity.PgrId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => PgrId);
            }
          }
        }


        public string Position
        {
          get { return Entity?.Position; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.Position, value))
              {
                Entity.Position = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => Position);
            }
          }
        }


        public string PptId
        {
          get { return Entity?.PptId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.PptId, value))
              {
                Entity.PptId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => PptId);
            }
          }
        }


        public string PtrId
        {
          get { return Entity?.PtrId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.PtrId, value))
              {
                Entity.PtrId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => PtrId);
            }
          }
        }


        public string PtrManufacturerId
        {
          get { return Entity?.PtrManufacturerId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.PtrManufacturerId, value))
              {
                Entity.PtrManufacturerId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => PtrManufacturerId);
            }
          }
        }


        public string PtrParentId
        {
          get { return Entity?.PtrParentId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.PtrParentId, value))
              {
                Entity.PtrParentId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => PtrParentId);
            }
          }
        }


        public string Remarks
        {
          get { return Entity?.Remarks; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.Remarks, value))
              {
                Entity.Remarks = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => Remarks);
            }
          }
        }


        public string SerialNumber
        {
          get { return Entity?.SerialNumber; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.SerialNumber, value))
              {
                Entity.SerialNumber = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => SerialNumber);
            }
          }
        }


        public string VesId
        {
          get { return Entity?.VesId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.VesId, value))
              {
                Entity.VesId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => VesId);
            }
          }
        }


        public string AlternateName
        {
          get { return Entity?.AlternateName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.AlternateName, value))
              {
                Entity.AlternateName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => AlternateName);
            }
          }
        }


        public string AlternativeNumberId
        {
          get { return Entity?.AlternativeNumberId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.AlternativeNumberId, value))
              {
                Entity.AlternativeNumberId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => AlternativeNumberId);
            }
          }
        }


        public string AlternativeNumber
        {
          get { return Entity?.AlternativeNumber; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.AlternativeNumber, value))
              {
                Entity.AlternativeNumber = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => AlternativeNumber);
            }
          }
        }


        public string ClassSerialNumber
        {
          get { return Entity?.ClassSerialNumber; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ClassSerialNumber, value))
              {
                Entity.ClassSerialNumber = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ClassSerialNumber);
            }
          }
        }


        public string ClassName
        {
          get { return Entity?.ClassName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ClassName, value))
              {
                Entity.ClassName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ClassName);
            }
          }
        }


        public string DepartmentId
        {
          get { return Entity?.DepartmentId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.DepartmentId, value))
              {
                Entity.DepartmentId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => DepartmentId);
            }
          }
        }


        public DateTime? WarrantyEndDate
        {
          get { return Entity?.WarrantyEndDate; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.WarrantyEndDate, value))
              {
                Entity.WarrantyEndDate = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => WarrantyEndDate);
            }
          }
        }


        public string ComponentCode
        {
          get { return Entity?.ComponentCode; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ComponentCode, value))
              {
                Entity.ComponentCode = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ComponentCode);
            }
          }
        }


        public string SpareAccountCode
        {
          get { return Entity?.SpareAccountCode; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.SpareAccountCode, value))
              {
                Entity.SpareAccountCode = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => SpareAccountCode);
            }
          }
        }


        public string SpareAccountCodeDescription
        {
          get { return Entity?.SpareAccountCodeDescription; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.SpareAccountCodeDescription, value))
              {
                Entity.SpareAccountCodeDescription = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => SpareAccountCodeDescription);
            }
          }
        }


        public string ServiceAccountCode
        {
          get { return Entity?.ServiceAccountCode; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ServiceAccountCode, value))
              {
                Entity.ServiceAccountCode = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ServiceAccountCode);
            }
          }
        }


        public string ServiceAccountCodeDescription
        {
          get { return Entity?.ServiceAccountCodeDescription; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ServiceAccountCodeDescription, value))
              {
                Entity.ServiceAccountCodeDescription = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ServiceAccountCodeDescription);
            }
          }
        }


        public string SpareDefaultSupplier
        {
          get { return Entity?.SpareDefaultSupplier; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.SpareDefaultSupplier, value))
              {
                Entity.SpareDefaultSupplier = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => SpareDefaultSupplier);
            }
          }
        }


        public string SpareDefaultSupplierName
        {
          get { return Entity?.SpareDefaultSupplierName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.SpareDefaultSupplierName, value))
              {
                Entity.SpareDefaultSupplierName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => SpareDefaultSupplierName);
            }
          }
        }


        public string ServiceDefaultSupplier
        {
          get { return Entity?.ServiceDefaultSupplier; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ServiceDefaultSupplier, value))
              {
                Entity.ServiceDefaultSupplier = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ServiceDefaultSupplier);
            }
          }
        }


        public string ServiceDefaultSupplierName
        {
          get { return Entity?.ServiceDefaultSupplierName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ServiceDefaultSupplierName, value))
              {
                Entity.ServiceDefaultSupplierName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ServiceDefaultSupplierName);
            }
          }
        }


        public string COYId
        {
          get { return Entity?.COYId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.COYId, value))
              {
                Entity.COYId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => COYId);
            }
          }
        }


        public string MlaIdIconType
        {
          get { return Entity?.MlaIdIconType; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.MlaIdIconType, value))
              {
                Entity.MlaIdIconType = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => MlaIdIconType);
            }
          }
        }

        public string RequestStatus
        {
          get { return Entity?.RequestStatus; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.RequestStatus, value))
              {
                Entity.RequestStatus = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => RequestStatus);
            }
          }
        }

        public string EncIdRefrigerantType
        {
          get { return Entity?.EncIdRefrigerantType; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.EncIdRefrigerantType, value))
              {
                Entity.EncIdRefrigerantType = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => EncIdRefrigerantType);
            }
          }
        }


        public string SubstanceName
        {
          get { return Entity?.SubstanceName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.SubstanceName, value))
              {
                Entity.SubstanceName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => SubstanceName);
            }
          }
        }


        public decimal? Mass
        {
          get { return Entity?.Mass; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.Mass, value))
              {
                Entity.Mass = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => Mass);
            }
          }
        }


        public bool IsContainingODS
        {
          get { return Entity != null && Entity.IsContainingODS; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.IsContainingODS, value))
              {
                Entity.IsContainingODS = value;
                AddConditionalIsDirty();
                OnIsContainingODSChanged();
              }
              RaisePropertyChanged(() => IsContainingODS);
            }
          }
        }


        public DateTime? DateOfInstallation
        {
          get { return Entity?.DateOfInstallation; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.DateOfInstallation, value))
              {
                Entity.DateOfInstallation = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => DateOfInstallation);
            }
          }
        }


        public bool UpdateParentMeter
        {
          get { return Entity != null && Entity.UpdateParentMeter; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.UpdateParentMeter, value))
              {
                Entity.UpdateParentMeter = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => UpdateParentMeter);
            }
          }
        }


        public bool DisconnectParentMeter
        {
          get { return Entity != null && Entity.DisconnectParentMeter; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.DisconnectParentMeter, value))
              {
                Entity.DisconnectParentMeter = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => DisconnectParentMeter);
            }
          }
        }


        public bool ResetCounterToZero
        {
          get { return Entity != null && Entity.ResetCounterToZero; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ResetCounterToZero, value))
              {
                Entity.ResetCounterToZero = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ResetCounterToZero);
            }
          }
        }


        public bool RetainLastCounterReading
        {
          get { return Entity != null && Entity.RetainLastCounterReading; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.RetainLastCounterReading, value))
              {
                Entity.RetainLastCounterReading = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => RetainLastCounterReading);
            }
          }
        }


        public string LfiId
        {
          get { return Entity?.LfiId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.LfiId, value))
              {
                Entity.LfiId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => LfiId);
            }
          }
        }


        public string ComponentLandingStatusId
        {
          get { return Entity?.ComponentLandingStatusId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ComponentLandingStatusId, value))
              {
                Entity.ComponentLandingStatusId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ComponentLandingStatusId);
            }
          }
        }


        public string ComponentLandingStatus
        {
          get { return Entity?.ComponentLandingStatus; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ComponentLandingStatus, value))
              {
                Entity.ComponentLandingStatus = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ComponentLandingStatus);
            }
          }
        }


        public bool IsDuelFuelTypesApplicable
        {
          get { return Entity != null && Entity.IsDuelFuelTypesApplicable; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.IsDuelFuelTypesApplicable, value))
              {
                Entity.IsDuelFuelTypesApplicable = value;
                AddConditionalIsDirty();
                OnIsDuelFuelTypesApplicableChanged();
              }
              RaisePropertyChanged(() => IsDuelFuelTypesApplicable);
            }
          }
        }


        public string MlaIdMeterMode
        {
          get { return Entity?.MlaIdMeterMode; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.MlaIdMeterMode, value))
              {
                Entity.MlaIdMeterMode = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => MlaIdMeterMode);
            }
          }
        }


        public string MeterMode
        {
          get { return Entity?.MeterMode; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.MeterMode, value))
              {
                Entity.MeterMode = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => MeterMode);
            }
          }
        }


        public bool IsDuelFuelTypesApplicableForSystemArea
        {
          get { return Entity != null && Entity.IsDuelFuelTypesApplicableForSystemArea; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.IsDuelFuelTypesApplicableForSystemArea, value))
              {
                Entity.IsDuelFuelTypesApplicableForSystemArea = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => IsDuelFuelTypesApplicableForSystemArea);
            }
          }
        }


        public string LinkedHDMComponentId
        {
          get { return Entity?.LinkedHDMComponentId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.LinkedHDMComponentId, value))
              {
                Entity.LinkedHDMComponentId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => LinkedHDMComponentId);
            }
          }
        }


        public string LinkedHDMComponentName
        {
          get { return Entity?.LinkedHDMComponentName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.LinkedHDMComponentName, value))
              {
                Entity.LinkedHDMComponentName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => LinkedHDMComponentName);
            }
          }
        }


        public bool EquipmentUsesLubeOil
        {
          get { return Entity != null && Entity.EquipmentUsesLubeOil; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.EquipmentUsesLubeOil, value))
              {
                Entity.EquipmentUsesLubeOil = value;
                AddConditionalIsDirty();
                OnEquipmentUsesLubeOilChanged();
              }
              RaisePropertyChanged(() => EquipmentUsesLubeOil);
            }
          }
        }


        public string MlaIdConditionSource
        {
          get { return Entity?.MlaIdConditionSource; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.MlaIdConditionSource, value))
              {
                Entity.MlaIdConditionSource = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => MlaIdConditionSource);
            }
          }
        }


        public string ConditionSourceId
        {
          get { return Entity?.ConditionSourceId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ConditionSourceId, value))
              {
                Entity.ConditionSourceId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ConditionSourceId);
            }
          }
        }


        public string PwcId
        {
          get { return Entity?.PwcId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.PwcId, value))
              {
                Entity.PwcId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => PwcId);
            }
          }
        }


        public string ConditionName
        {
          get { return Entity?.ConditionName; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.ConditionName, value))
              {
                Entity.ConditionName = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => ConditionName);
            }
          }
        }


        public string VprId
        {
          get { return Entity?.VprId; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.VprId, value))
              {
                Entity.VprId = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => VprId);
            }
          }
        }


        public bool? EquipmentUsesSystemOil
        {
          get { return Entity?.EquipmentUsesSystemOil; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.EquipmentUsesSystemOil, value))
              {
                Entity.EquipmentUsesSystemOil = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => EquipmentUsesSystemOil);
            }
          }
        }


        public bool? IsCLOFeedRateApplicable
        {
          get { return Entity?.IsCLOFeedRateApplicable; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.IsCLOFeedRateApplicable, value))
              {
                Entity.IsCLOFeedRateApplicable = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => IsCLOFeedRateApplicable);
            }
          }
        }


        public bool? IsAvgBHPApplicable
        {
          get { return Entity?.IsAvgBHPApplicable; }
          set
          {
            if (Entity != null)
            {
              if (!Equals(Entity.IsAvgBHPApplicable, value))
              {
                Entity.IsAvgBHPApplicable = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => IsAvgBHPApplicable);
            }
          }
        }

        #endregion

        #region Constructor

        public ComponentMainViewModel(ComponentMain entity, INavigationContext context)
      : this(entity, context, true)
    {
    }

    /// <summary>
    /// An existing entity is wrapped as it is. By default it is marked dirty from the start,
    /// through the two-argument overload.
    /// </summary>
    public ComponentMainViewModel(ComponentMain entity, INavigationContext context, bool isStartMarkingDirty)
      : base(entity, context, false, isStartMarkingDirty, true)
    {
      OnInitialised();
    }

    public ComponentMainViewModel(INavigationContext context)
      : this(context, true)
    {
    }

    /// <summary>
    /// A new ComponentMain is created here. The third base argument is true here and false for the
    /// entity overload above.
    /// </summary>
    public ComponentMainViewModel(INavigationContext context, bool isStartMarkingDirty)
      : base(new ComponentMain(), context, true, isStartMarkingDirty, true)
    {
      OnInitialised();
    }

    /// <summary>
    /// This constructor skips OnInitialised. No flags, visibilities or validations are set up.
    /// </summary>
    public ComponentMainViewModel()
    {
    }

    private void OnInitialised()
    {
        // The backing field is set directly so loading does not mark the entity dirty or run the
        // counter job check in the setter. Capture is on when any of the three counter flags is
        // true, and a null flag counts as false.
        _isCaptureCounterReadings = Convert.ToBoolean(IsRunningHoursCounter) || Convert.ToBoolean(IsRevolutionCounter) || Convert.ToBoolean(IsEventCounter);

        RaisePropertyChanged(() => IsCaptureCounterReadings);

        SetClassSocietyEnability();

        // Last reading fields are shown at load only when PgrId is set. After load, the counter
        // handlers base the same visibility on PtrId instead.
        if (!string.IsNullOrWhiteSpace(PgrId))
        {
            IsRunningHoursLastCounterReadingVisible = IsRunningHoursCounter.GetValueOrDefault();
            IsRevolutionLastCounterReadingVisible = IsRevolutionCounter.GetValueOrDefault();
            IsEventsCounterReadingVisible = IsEventCounter.GetValueOrDefault();
        }

        // Warranty state and counter job mapping are worked out only for a component that already
        // has a PtrId.
        if (!string.IsNullOrWhiteSpace(PtrId))
        {
            _isWarrantyPresent = WarrantyEndDate != null;
            RaisePropertyChanged(() => IsWarantyPresent);
            CheckCounterJobsMapped();
        }

        // A new component has no previous installation date, so this stays null until a saved one
        // is loaded.
        _previousDateOfInstallation = string.IsNullOrWhiteSpace(PtrId) ? (DateTime?)null : DateOfInstallation;

        if (Entity.ComponentRunTimeDetail != null && Entity.ComponentRunTimeDetail.Any())
        {
            // Takes the first run-time row whose PjiId is blank or equals the running hours key. A
            // blank PjiId is treated as running hours here as well.
            var componentRunTimeDetail = Entity.ComponentRunTimeDetail.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.PjiId) || x.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours));
            if (componentRunTimeDetail != null)
            {
                LastRunningHours = componentRunTimeDetail.CumulativeRunningHours;
                LastRunningHrsDate = componentRunTimeDetail.ReadingDate;
            }
        }

        _showComponentCodeColumn = !string.IsNullOrWhiteSpace(PtrId) && VMService.ModuleService.GlobalSettings.ShowComponentCodeColumn;
        RaisePropertyChanged(() => ShowComponentCodeColumn);
        // Without global settings the limit is 0, and 0 turns the name length validation off.
        ComponentNameMaxLength = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.ComponentNameMaxLength : 0;
        // Sets the name info button state for the name that was loaded, since the name setter has
        // not run yet.
        OnComponentNameChanged();
        // Validations are registered only through OnInitialised, so the parameterless constructor
        // leaves the view model without any.
        CreateValidations();
    }

        #endregion

        #region Private routed event methods

        private void OnClassCodeChanged()
        {
            SetClassSocietyEnability();
        }

        private void OnComponentNameChanged()
        {
            // The info button shows only for names longer than 60 characters. Example: 61
            // characters shows it and 60 does not. This is separate from ComponentNameMaxLength.
            IsComponentNameIbuttonVisible = !string.IsNullOrWhiteSpace(ComponentName) && ComponentName.Length > 60;
        }

        private void OnIsActiveChanged()
        {
            // The update running hours option requires all of the following. IsActive must be
            // true, counters must be captured, LfiId must be set, and the landing status must be
            // Assigned. It is recomputed only when IsActive changes.
            _showUpdateRunningHours = IsActive == true && IsCaptureCounterReadings && !string.IsNullOrWhiteSpace(LfiId) &&
                                      !string.IsNullOrWhiteSpace(ComponentLandingStatusId) &&
                                      ComponentLandingStatusId == EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.ComponentLandingStatus>((EvraTo.DataServices.Shared.Enumerations.Vessel.ComponentLandingStatus.Assigned));

            RaisePropertyChanged(() => ShowUpdateRunningHours);
        }

        /// <summary>
        /// Runs before the event counter value is stored. The job mapping is recomputed against the
        /// current entity state first, so a job added or removed since loading is taken into
        /// account.
        /// </summary>
        private void OnIsEventCounterChanging(ref bool? value)
        {
            CheckCounterJobsMapped();

            if (!Convert.ToBoolean(value) && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Events counter cannot be removed as component has event based job(s).");
                // Replacing the incoming value with the current one is what rejects the change in
                // the setter. Example: the user clears the box, value arrives as false, and the
                // stored true is kept.
                value = IsEventCounter;
            }
        }

        /// <summary>
        /// Runs only after a real change has been stored. If the counter ended up false while event
        /// jobs are mapped, it is forced back to true. That goes through the setter again, so the
        /// changing hook and this handler both run a second time.
        /// </summary>
        private void OnIsEventCounterChanged()
        {
            if (!Convert.ToBoolean(IsEventCounter) && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Events counter cannot be removed as component has event based job(s).");
                IsEventCounter = true;
            }
            else
            {
                // Once a change is accepted, the last reading field is shown only for a saved
                // component with events enabled.
                IsEventsCounterReadingVisible = IsEventCounter.GetValueOrDefault() && !string.IsNullOrWhiteSpace(PtrId);

                if (OnEventsSelectionChanged != null)
                {
                    OnEventsSelectionChanged();
                }
            }

            // Sent on every stored change with the resulting value, including one that was forced
            // back to true. Listeners on this token therefore always receive the final state.
            Messenger.Default.Send(IsEventCounter, "IsEventsChangedToken");
        }

        /// <summary>
        /// Same veto rule as the event counter, applied to revolution based jobs.
        /// </summary>
        private void OnIsRevolutionCounterChanging(ref bool? value)
        {
            CheckCounterJobsMapped();

            if (!Convert.ToBoolean(value) && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Revolution counter cannot be removed as component has revolution based job(s).");
                value = IsRevolutionCounter;
                return;
            }
        }

        private void OnIsRevolutionCounterChanged()
        {
            if (!Convert.ToBoolean(IsRevolutionCounter) && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Revolution counter cannot be removed as component has revolution based job(s).");
                IsRevolutionCounter = true;
            }
            else
            {
                // Once a change is accepted, the last reading field is shown only for a saved
                // component with revolutions enabled.
                IsRevolutionLastCounterReadingVisible = IsRevolutionCounter.GetValueOrDefault() && !string.IsNullOrWhiteSpace(PtrId);

                if (OnRevolutionSelectionChanged != null)
                {
                    OnRevolutionSelectionChanged();
                }
            }

            Messenger.Default.Send(IsRevolutionCounter, "IsRevolutionsChangedToken");
        }

        /// <summary>
        /// Same veto rule as the event counter, applied to running hour based jobs. Here an
        /// interval with a blank PjiId also counts as running hours.
        /// </summary>
        private void OnIsRunningHoursCounterChanging(ref bool? value)
        {
            CheckCounterJobsMapped();

            if (!Convert.ToBoolean(value) && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Running hours counter cannot be removed as component has running hour based job(s).");
                value = IsRunningHoursCounter;
                return;
            }
        }

        private void OnIsRunningHoursCounterChanged()
        {
            if (!Convert.ToBoolean(IsRunningHoursCounter) && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Running hours counter cannot be removed as component has running hour based job(s).");
                IsRunningHoursCounter = true;
            }
            else
            {
                // Once a change is accepted, the last reading field is shown only for a saved
                // component with running hours enabled.
                IsRunningHoursLastCounterReadingVisible = IsRunningHoursCounter.GetValueOrDefault() && !string.IsNullOrWhiteSpace(PtrId);

                if (OnRunningHoursSelectionChanged != null)
                {
                    OnRunningHoursSelectionChanged();
                }
            }

            Messenger.Default.Send(IsRunningHoursCounter, "IsRunningHoursChangedToken");
        }

        private void OnIsContainingODSChanged()
        {
            // Switching ODS off clears type, substance and mass through their setters, so each
            // clear marks the entity dirty and notifies the view. The ODS validations then pass
            // with empty values.
            if (!IsContainingODS)
            {
                EncIdRefrigerantType = null;
                SubstanceName = null;
                Mass = null;
            }

            if (OnODSContainingSelectionChanged != null)
            {
                OnODSContainingSelectionChanged();
            }
        }

        private void OnIsDuelFuelTypesApplicableChanged()
        {
            if (OnIsDuelFuelApplicableChanged != null)
            {
                OnIsDuelFuelApplicableChanged();
            }
        }

        /// <summary>
        /// The unmap prompt appears only for a saved component whose lube oil use was just switched
        /// off while at least one grade row has a GrdId. A new component or a list without grades
        /// gets no prompt.
        /// </summary>
        private void OnEquipmentUsesLubeOilChanged()
        {
            if (!string.IsNullOrWhiteSpace(PtrId) && Entity != null && !Entity.EquipmentUsesLubeOil && LubeOilComponentGradeDetailList != null && LubeOilComponentGradeDetailList.Any(x => !string.IsNullOrWhiteSpace(x.GrdId)))
            {
                VMService.DialogService.Confirm("You have grades mapped do you want to unmap all?", obj =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        // The unmap call is started and not awaited. Its own alerts report the
                        // outcome, and on success it clears the grade list and
                        // MainEngineSystemOil.
                        _ = UnmapGrades();
                    }
                    else
                    {
                        // Declining restores the flag through the setter. That run sees
                        // EquipmentUsesLubeOil as true, so it does not prompt again, though it
                        // does invoke the action below once more.
                        EquipmentUsesLubeOil = true;
                    }
                });
            }

            // This is invoked right after Confirm is called, without waiting for the user's
            // answer.
            if (OnEquipmentUsesLubeOilChangedAction != null)
            {
                OnEquipmentUsesLubeOilChangedAction();
            }
        }

        #endregion
    }
}
