/*
 * Wraps a ScheduleTask record for the schedule task editing screen as bindable properties,
 * alongside screen state for images, condition-based maintenance lists, oil analysis selections
 * and commands. Two property families share one class. View-state properties keep their value in a
 * private field through Set, and some of them run a follow-up handler only when the value really
 * changes. Entity-backed properties read from and write to Entity, and every setter runs the same
 * steps in order: its Changing hook, a comparison, the write, AddIsDirty, its Changed hook, and
 * finally the change notification. Commands are built on first read and then reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Unity;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Resource.PlannedMaintenance;
using EvraTo.Framework.Resource.Document;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region Variable declaration

        /// <summary>
        /// Set stores the value in the backing field, raises PropertyChanged and returns true only
        /// when the new value differs from the stored one. The view-state properties from here down
        /// to SelectedDepartment use it and never write to Entity, so on their own they do not mark
        /// the record dirty.
        /// </summary>
        public bool IsCbmEdit
        {
            get { return _isCbmEdit; }
            set { Set(() => IsCbmEdit, ref _isCbmEdit, value); }
        }

        /// <summary>
        /// Holds the condition-triggered job editor as a replaceable object; swapping in a new
        /// instance notifies bindings, but changes made inside the existing instance do not pass
        /// through this setter.
        /// </summary>
        public ConditionalJobAddEditViewModel ConditionJobList
        {
            get { return _conditionJobList; }
            set { Set(() => ConditionJobList, ref _conditionJobList, value); }
        }

        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get { return _cBMStandardList; }
            set { Set(() => CBMStandardList, ref _cBMStandardList, value); }
        }

        public bool IsLoaded
        {
            get => _isLoaded;
            set { Set(() => IsLoaded, ref _isLoaded, value); }
        }

        /// <summary>
        /// Progress is stored and announced like any other view-state value; nothing here starts or
        /// stops it.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// PreviousImageEttId and PreviousImageId are plain stored values; setting them does not
        /// set IsImageChanged or mark the record dirty, unlike ComponentImageSource and ImagePath
        /// below.
        /// </summary>
        public string PreviousImageEttId
        {
            get => _previousImageEttId;
            set { Set(() => PreviousImageEttId, ref _previousImageEttId, value); }
        }

        public string PreviousImageId
        {
            get => _previousImageId;
            set { Set(() => PreviousImageId, ref _previousImageId, value); }
        }

        /// <summary>
        /// IsImageChanged is only ever set to true by the two image setters below; nothing in these
        /// properties sets it back to false.
        /// </summary>
        public bool IsImageChanged
        {
            get { return _isImageChanged; }
            set { Set(() => IsImageChanged, ref _isImageChanged, value); }
        }

        public ImageSource ComponentImageSource
        {
            get { return _componentImageSource; }
            set
            {
                // The body runs only when a different ImageSource is assigned, so assigning the
                // same object again leaves the dirty state and IsImageChanged untouched. A new
                // image marks the record dirty, raises RaiseValuesChanged and then sets
                // IsImageChanged, in that order.
                if (Set(() => ComponentImageSource, ref _componentImageSource, value))
                {
                    AddIsDirty();
                    RaiseValuesChanged();
                    IsImageChanged = true;
                }
            }
        }

        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                // A changed path sets IsImageChanged but, unlike ComponentImageSource, calls
                // neither AddIsDirty nor RaiseValuesChanged, so changing only the path does not
                // flag the record dirty through this setter.
                if (Set(() => ImagePath, ref _imagePath, value))
                {
                    IsImageChanged = true;
                }
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// The command is built on the first read and cached, so every binding shares one instance;
        /// CanViewComponent decides whether the view action can run.
        /// </summary>
        public RelayCommand ViewComponentCommand =>
            _viewComponentCommand ?? (_viewComponentCommand = new RelayCommand(ViewComponent, CanViewComponent));

        public DocumentDetail PreviousComponentImage
        {
            get { return _previousComponentImage; }
            set { Set(() => PreviousComponentImage, ref _previousComponentImage, value); }
        }

        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobList
        {
            get { return _jobList; }
            set { Set(() => JobList, ref _jobList, value); }
        }

      public string SelectedStandardId
        {
            get { return _selectedStandardId; }
            set
            {
                if (Set(() => SelectedStandardId, ref _selectedStandardId, value))
                {
                    // The handler receives the new id and runs only on a real change, including a
                    // change to null; assigning the id that is already selected does not run it
                    // again.
                    OnSelectedStandareIdChanged(value);
                }
            }
        }

        public VibrationParamterAddEditCollection VibrationList
        {
            get { return _vibrationList; }
            set { Set(() => VibrationList, ref _vibrationList, value); }
        }

        public FuelOilSourceCollectionViewModel OilParameterList
        {
            get { return _oilParameterList; }
            set { Set(() => OilParameterList, ref _oilParameterList, value); }
        }

        /// <summary>
        /// OilSourceList is a plain List, so adding or removing items in place raises no collection
        /// notification; only replacing the whole list notifies bindings.
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> OilSourceList
        {
            get { return _oilSourceList; }
            set { Set(() => OilSourceList, ref _oilSourceList, value); }
        }
        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get { return _oilGradeTypeLookup; }
            set { Set(() => OilGradeTypeLookup, ref _oilGradeTypeLookup, value); }
        }

        public SpecialisedObservableCollection<Lookup> AnalyseByCompanyList
        {
            get { return _analyseByCompanyList; }
            set { Set(() => AnalyseByCompanyList, ref _analyseByCompanyList, value); }
        }
        public string SelectedOilSourceId
        {
            get { return _selectedOilSourceId; }
            set
            {
                if (Set(() => SelectedOilSourceId, ref _selectedOilSourceId, value))
                {
                    // OnSelectedOilSourceIdChanged runs only when the id differs from the stored
                    // one, so reselecting the same source does not repeat its work.
                    OnSelectedOilSourceIdChanged();
                }
            }
        }

        public string SelectedAnalyseCompanyId
        {
            get { return _selectedAnalyseCompanyId; }
            set
            {
                if (Set(() => SelectedAnalyseCompanyId, ref _selectedAnalyseCompanyId, value))
                {
                    // Same rule as the oil source: the handler runs only on a real change of the
                    // selected company id.
                    OnSelectedAnalyseCompanyIdChanged();
                }
            }
        }


        public BaseScrollItem<Lookup> SelectedOilGrade
        {
            get { return _selectedOilGrade; }
            set
            {
                if (Set(() => SelectedOilGrade, ref _selectedOilGrade, value))
                {
                    // The selected grade is compared by reference through Set, so assigning a
                    // different BaseScrollItem object runs OnSelectedOilGradeChanged even if it
                    // wraps the same lookup.
                    OnSelectedOilGradeChanged();
                }
            }
        }


        /// <summary>
        /// HasExtraInfoChanged is a stored flag only; setting it does not call AddIsDirty.
        /// </summary>
        public bool HasExtraInfoChanged
        {
            get { return _hasExtraInfoChanged; }
            set { Set(() => HasExtraInfoChanged, ref _hasExtraInfoChanged, value); }
        }
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get { return _standardThresholdList; }
            set { Set(() => StandardThresholdList, ref _standardThresholdList, value); }
        }

        public RelayCommand ShowThirdPartyListCommand
        {
            get
            {
                // Built without a can-execute predicate, so the third-party list command is always
                // enabled; the staff list command below follows the same rule.
                return _showThirdPartyListCommand ?? (_showThirdPartyListCommand = new RelayCommand(ShowThirdPartyList));
            }
        }

        public RelayCommand ShowStaffListCommand
        {
            get
            {
                return _showStaffListCommand ?? (_showStaffListCommand = new RelayCommand(ShowStaffList));
            }
        }

        public FuelOilSourceCollectionViewModel ParameterList
        {
            get { return _parameterList; }
            set { Set(() => ParameterList, ref _parameterList, value); }
        }

        public string SelectedParameterAnalysisTaskTemplateId
        {
            get { return _selectedParameterAnalysisTaskTemplateId; }
            set
            {
                // OnSelectedTemplateChanged runs only when the template id really changes; it
                // takes no argument and has to read the new id from the property.
                if (Set(() => SelectedParameterAnalysisTaskTemplateId, ref _selectedParameterAnalysisTaskTemplateId, value))
                    OnSelectedTemplateChanged();
            }
        }
        public SpecialisedObservableCollection<ParameterGenericColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                // A new selection is copied into the two entity-backed department properties, so
                // the selection itself lives in a private field while the record holds only its
                // text and id.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (value != null)
                    {
                        // Description is written before Identifier. Each assignment goes through
                        // its own entity setter, so each one marks the record dirty and runs its
                        // hooks independently. When Entity is null both writes are dropped while
                        // the selection is still kept.
                        ResponsibleDepartment = value.Description;
                        ResponsibleDepartmentId = value.Identifier;
                    }
                    else
                    {
                        // Clearing the selection clears both record fields. Setting
                        // ResponsibleDepartmentId directly does not update SelectedDepartment, so
                        // the two can drift apart.
                        ResponsibleDepartment = null;
                        ResponsibleDepartmentId = null;
                    }
                }
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Selecting or deselecting raises RaiseValuesChanged, but the setter does not
                    // call AddIsDirty.
                    RaiseValuesChanged();
                }
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        public RelayCommand EditImageCommand
        {
            get
            {
                // EditImage, AddImage, AddResourceMapping and AddThirdPartyDetails commands have
                // no predicate and are always enabled; only the download, view component and
                // reschedule history commands can be disabled.
                return _editImageCommand ?? (_editImageCommand = new RelayCommand(EditImage));
            }
        }

        public RelayCommand DownloadImageCommand
        {
            // CanDownloadImage gates the download. RelayCommand re-queries it only when command
            // state is refreshed, not on every image change here.
            get { return _downloadImageCommand ?? (_downloadImageCommand = new RelayCommand(DownloadImage, CanDownloadImage)); }
        }

        public RelayCommand AddImageCommand
        {
            get { return _addImageCommand ?? (_addImageCommand = new RelayCommand(AddImage)); }
        }


        public RelayCommand AddResourceMappingCommand
        {
            get { return _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand(AddResourceMapping)); }
        }

        public RelayCommand AddThirdPartyDetailsCommand
        {
            get { return _addThirdPartyDetailsCommand ?? (_addThirdPartyDetailsCommand = new RelayCommand(AddThirdPartyDetails)); }
        }

        /// <summary>
        /// The reschedule history command is cached like the others and gated by
        /// CanNavigateRescheduleHistory.
        /// </summary>
        public RelayCommand NavigateRescheduleHistoryCommand
        => _navigateRescheduleHistoryCommand ?? (_navigateRescheduleHistoryCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));

        /// <summary>
        /// From here on each property reads from and writes to the wrapped ScheduleTask instead of
        /// a backing field, and each setter follows the same steps described on the setter below.
        /// </summary>
        public string PstId
        {
            // Returns null when no entity is wrapped yet, so bindings show an empty value rather
            // than failing.
            get { return Entity?.PstId; }
            set
            {
                // Without an entity the assignment is dropped completely and no change
                // notification is raised.
                if (Entity != null)
                {
                    // The Changing hook gets the incoming value by ref and may replace it; the
                    // comparison, the write and the Changed hook all use the replaced value.
                    OnPstIdChanging(ref value);
                    // Static object.Equals handles null on either side. An equal value skips the
                    // write, AddIsDirty and OnPstIdChanged, so reassigning the current id leaves
                    // the record clean.
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddIsDirty();
                        OnPstIdChanged();
                    }
                    // The notification is raised whether or not the value changed, so bindings
                    // re-read the stored value, for example after the Changing hook rewrote the
                    // input.
                    RaisePropertyChanged(() => PstId);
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
                    OnPtrIdChanging(ref value);
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        
        /// <summary>
        /// ComponentName, Position, ClassCode, ComponentType and Maker each write their own field
        /// only; setting one does not update any other property.
        /// </summary>
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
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
                    OnPositionChanging(ref value);
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        
        public string ClassCode
        {
            get { return Entity?.ClassCode; }
            set
            {
                if (Entity != null)
                {
                    OnClassCodeChanging(ref value);
                    if (!Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddIsDirty();
                        OnClassCodeChanged();
                    }
                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }
        
        public string ComponentType
        {
            get { return Entity?.ComponentType; }
            set
            {
                if (Entity != null)
                {
                    OnComponentTypeChanging(ref value);
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddIsDirty();
                        OnComponentTypeChanged();
                    }
                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }
        
        public string Maker
        {
            get { return Entity?.Maker; }
            set
            {
                if (Entity != null)
                {
                    OnMakerChanging(ref value);
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddIsDirty();
                        OnMakerChanged();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        
        /// <summary>
        /// Equals compares the boxed nullable values, so null, false and true are three distinct
        /// states. Changing null to false counts as a change and marks the record dirty.
        /// </summary>
        public bool? IsCritical
        {
            get { return Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// The three counter flags are stored independently; nothing in these setters clears the
        /// others when one is set, so a record can carry several counter types at once.
        /// </summary>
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
                        AddIsDirty();
                        OnIsRunningHoursCounterChanged();
                    }
                    RaisePropertyChanged(() => IsRunningHoursCounter);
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
                        AddIsDirty();
                        OnIsRevolutionCounterChanged();
                    }
                    RaisePropertyChanged(() => IsRevolutionCounter);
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
                    OnIsEventCounterChanging(ref value);
                    if (!Equals(Entity.IsEventCounter, value))
                    {
                        Entity.IsEventCounter = value;
                        AddIsDirty();
                        OnIsEventCounterChanged();
                    }
                    RaisePropertyChanged(() => IsEventCounter);
                }
            }
        }
        
        /// <summary>
        /// This id is also written by SelectedDepartment; a direct assignment here changes only the
        /// record and leaves the selected lookup as it was.
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get { return Entity?.ResponsibleDepartmentId; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleDepartmentIdChanging(ref value);
                    if (!Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddIsDirty();
                        OnResponsibleDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }
        
        /// <summary>
        /// Department text and id are separate fields. Setting the text alone leaves the id
        /// unchanged, and each write calls AddIsDirty on its own.
        /// </summary>
        public string ResponsibleDepartment
        {
            get { return Entity?.ResponsibleDepartment; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleDepartmentChanging(ref value);
                    if (!Equals(Entity.ResponsibleDepartment, value))
                    {
                        Entity.ResponsibleDepartment = value;
                        AddIsDirty();
                        OnResponsibleDepartmentChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartment);
                }
            }
        }
        
        /// <summary>
        /// Rank id and rank text, like staff type id and text below, are kept in step only by
        /// whatever assigns both; neither setter updates its partner.
        /// </summary>
        public string ResponsibleRankId
        {
            get { return Entity?.ResponsibleRankId; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankIdChanging(ref value);
                    if (!Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddIsDirty();
                        OnResponsibleRankIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }
        
        public string ResponsibleRank
        {
            get { return Entity?.ResponsibleRank; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankChanging(ref value);
                    if (!Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddIsDirty();
                        OnResponsibleRankChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }
        
        public string StaffTypeId
        {
            get { return Entity?.StaffTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnStaffTypeIdChanging(ref value);
                    if (!Equals(Entity.StaffTypeId, value))
                    {
                        Entity.StaffTypeId = value;
                        AddIsDirty();
                        OnStaffTypeIdChanged();
                    }
                    RaisePropertyChanged(() => StaffTypeId);
                }
            }
        }
        
        public string StaffType
        {
            get { return Entity?.StaffType; }
            set
            {
                if (Entity != null)
                {
                    OnStaffTypeChanging(ref value);
                    if (!Equals(Entity.StaffType, value))
                    {
                        Entity.StaffType = value;
                        AddIsDirty();
                        OnStaffTypeChanged();
                    }
                    RaisePropertyChanged(() => StaffType);
                }
            }
        }
        
        public DateTime LastCompleteDate
        {
            // With no entity, or a null value in a nullable record field, the getter falls back to
            // default(DateTime), which is DateTime.MinValue.
            get { return Entity?.LastCompleteDate ?? default; }
            // The incoming value is a non-nullable DateTime, so this property cannot write null
            // into the record.
            set
            {
                if (Entity != null)
                {
                    OnLastCompleteDateChanging(ref value);
                    // Boxed DateTime values are compared with Equals on their ticks, so assigning
                    // the same instant is a no-op apart from the notification.
                    if (!Equals(Entity.LastCompleteDate, value))
                    {
                        Entity.LastCompleteDate = value;
                        AddIsDirty();
                        OnLastCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => LastCompleteDate);
                }
            }
        }

        /// <summary>
        /// Null and 0 are different values here: replacing a null reading with 0 marks the record
        /// dirty and runs OnLastRunningHoursChanged.
        /// </summary>
        public int? LastRunningHours
        {
            get { return Entity?.LastRunningHours; }
            set
            {
                if (Entity != null)
                {
                    OnLastRunningHoursChanging(ref value);
                    if (!Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        AddIsDirty();
                        OnLastRunningHoursChanged();
                    }
                    RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }

        /// <summary>
        /// LastRevolution and LastEvent follow the same nullable rule as LastRunningHours and are
        /// stored without any link to the counter flags above.
        /// </summary>
        public int? LastRevolution
        {
            get { return Entity?.LastRevolution; }
            set
            {
                if (Entity != null)
                {
                    OnLastRevolutionChanging(ref value);
                    if (!Equals(Entity.LastRevolution, value))
                    {
                        Entity.LastRevolution = value;
                        AddIsDirty();
                        OnLastRevolutionChanged();
                    }
                    RaisePropertyChanged(() => LastRevolution);
                }
            }
        }

        public int? LastEvent
        {
            get { return Entity?.LastEvent; }
            set
            {
                if (Entity != null)
                {
                    OnLastEventChanging(ref value);
                    if (!Equals(Entity.LastEvent, value))
                    {
                        Entity.LastEvent = value;
                        AddIsDirty();
                        OnLastEventChanged();
                    }
                    RaisePropertyChanged(() => LastEvent);
                }
            }
        }
        
        /// <summary>
        /// Tolerance type id and text are stored separately like the department and rank pairs;
        /// updating one leaves the other as it was.
        /// </summary>
        public string ToleranceTypeId
        {
            get { return Entity?.ToleranceTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnToleranceTypeIdChanging(ref value);
                    if (!Equals(Entity.ToleranceTypeId, value))
                    {
                        Entity.ToleranceTypeId = value;
                        AddIsDirty();
                        OnToleranceTypeIdChanged();
                    }
                    RaisePropertyChanged(() => ToleranceTypeId);
                }
            }
        }
        
        public string ToleranceType
        {
            get { return Entity?.ToleranceType; }
            set
            {
                if (Entity != null)
                {
                    OnToleranceTypeChanging(ref value);
                    if (!Equals(Entity.ToleranceType, value))
                    {
                        Entity.ToleranceType = value;
                        AddIsDirty();
                        OnToleranceTypeChanged();
                    }
                    RaisePropertyChanged(() => ToleranceType);
                }
            }
        }

        /// <summary>
        /// The tolerance value is stored as given after OnToleranceValueChanging runs; this setter
        /// does not check it against ToleranceToValue.
        /// </summary>
        public int? ToleranceValue
        {
            get { return Entity?.ToleranceValue; }
            set
            {
                if (Entity != null)
                {
                    OnToleranceValueChanging(ref value);
                    if (!Equals(Entity.ToleranceValue, value))
                    {
                        Entity.ToleranceValue = value;
                        AddIsDirty();
                        OnToleranceValueChanged();
                    }
                    RaisePropertyChanged(() => ToleranceValue);
                }
            }
        }

        /// <summary>
        /// Apart from what OnToleranceToValueChanging does to the value, a ToleranceToValue below
        /// ToleranceValue is stored as it is, and null clears the upper value without affecting
        /// ToleranceValue.
        /// </summary>
        public int? ToleranceToValue
        {
            get { return Entity?.ToleranceToValue; }
            set
            {
                if (Entity != null)
                {
                    OnToleranceToValueChanging(ref value);
                    if (!Equals(Entity.ToleranceToValue, value))
                    {
                        Entity.ToleranceToValue = value;
                        AddIsDirty();
                        OnToleranceToValueChanged();
                    }
                    RaisePropertyChanged(() => ToleranceToValue);
                }
            }
        }

        #endregion
    }
}
