/*
 * Presents a ComponentMain to a data-bound screen through two kinds of property. Screen-state
 * values such as visibility, rights and view-mode flags live in the view model's own backing
 * fields and go through Set. Entity-backed properties read and write Entity directly. A few
 * changes fan out further: ClassCode and IsInViewMode both end in SetClassSocietyEnability, and
 * ComponentName, IsContainingODS, IsDuelFuelTypesApplicable and EquipmentUsesLubeOil each call
 * their own change hook once the entity is updated and marked dirty. Each constructor that takes a
 * context hands its entity to the base first and only then calls OnInitialised.
 */
#region Using Directives

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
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
    public partial class ComponentMainViewModel : BaseEntityWrapper<ComponentMain>
    {

        #region Public routed events
        #endregion
        #region Private fields

        /// <summary>
        /// The same text serves as both the create and the save success message. The host may
        /// replace it through SaveMessage.
        /// </summary>
        private string _saveMessage = "Component details saved successfully.";

        #endregion
        #region INotifyData Properties
        /// <summary>
        /// A screen flag held in the view model, not on Entity. Set raises PropertyChanged only
        /// when the value differs, and nothing here marks the entity dirty, so toggling it never on
        /// its own makes the component look edited.
        /// </summary>
        public bool IsHDMComponent
        {
            get { return _isHDMComponent; }
            set
            {
                Set(() => IsHDMComponent, ref _isHDMComponent, value);
            }
        }
        /// <summary>
        /// Kept in a view model field beside the entity's AlternativeNumberId and
        /// AlternativeNumber. Assigning it writes nothing to Entity, so it does not travel with the
        /// entity when that is saved.
        /// </summary>
        public string AlternativeNumberDescription
        {
            get { return _alternativeNumberDescription; }
            set
            {
                Set(() => AlternativeNumberDescription, ref _alternativeNumberDescription, value);
            }
        }

        /// <summary>
        /// Both GetSuccessCreateMessage and GetSuccessSaveMessage return this value. Assigning it
        /// before a save therefore changes the text shown for a new component and for an edited one
        /// alike.
        /// </summary>
        public string SaveMessage
        {
            get { return _saveMessage; }
            set
            {
                Set(() => SaveMessage, ref _saveMessage, value);
            }
        }
        /// <summary>
        /// Trace: true to false makes Set return true, then WarrantyEndDate is cleared, the entity
        /// is marked dirty and the name is notified. Assigning false while the flag is already
        /// false makes Set return false, so none of the inner steps run.
        /// </summary>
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
                    // This runs in both directions of a real change, so ticking the flag marks the
                    // entity dirty even though no entity field has changed yet.
                    AddIsDirty();
                    // Set has already raised PropertyChanged for this name once. Listeners get
                    // this second notification after the date has been cleared and the dirty mark
                    // added.
                    RaisePropertyChanged("IsWarantyPresent");
                }
            }
        }
        /// <summary>
        /// Held in the view model field, not on Entity. The guard below reads
        /// _hasCounterJobsMapped, so whatever code sets that field decides whether unticking is
        /// allowed.
        /// </summary>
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
                        // The alert is shown while the backing field still holds false. The field
                        // is only put back to true after the alert call returns.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Counters cannot be removed as component has counter based job(s).");
                        // The backing field is restored to true without a fresh notification. The
                        // return that follows skips both the dirty mark and
                        // OnIsCaptureCounterReadingsChange.
                        _isCaptureCounterReadings = true;
                        return;
                    }
                    else
                    {
                        // This uses AddIsDirty, while the entity-backed properties further down
                        // use AddConditionalIsDirty. Ticking capture, or unticking it with no
                        // counter jobs mapped, always reaches this mark.
                        AddIsDirty();
                    }

                    // The hook is a delegate that a host may leave unassigned, hence the null
                    // check. It is invoked only for accepted changes, after the dirty mark,
                    // whether capture was switched on or off.
                    if (OnIsCaptureCounterReadingsChange != null)
                    {
                        OnIsCaptureCounterReadingsChange();
                    }
                }
            }
        }
        /// <summary>
        /// One of three per-counter visibility flags that sit side by side. Each is a plain Set
        /// with no dirty mark and no side effect, so it only drives what the screen shows.
        /// </summary>
        public bool IsRunningHoursLastCounterReadingVisible
        {
            get { return _isRunningHoursLastCounterReadingVisible; }
            set
            {
                Set(() => IsRunningHoursLastCounterReadingVisible, ref _isRunningHoursLastCounterReadingVisible, value);
            }
        }
        /// <summary>
        /// Independent of the running-hours flag above. Showing one counter reading does not hide
        /// or show the others.
        /// </summary>
        public bool IsRevolutionLastCounterReadingVisible
        {
            get { return _isRevolutionLastCounterReadingVisible; }
            set
            {
                Set(() => IsRevolutionLastCounterReadingVisible, ref _isRevolutionLastCounterReadingVisible, value);
            }
        }
        /// <summary>
        /// Same shape as the two counter visibility flags above. A host that wants all three in
        /// step has to assign all three.
        /// </summary>
        public bool IsEventsCounterReadingVisible
        {
            get { return _isEventsCounterReadingVisible; }
            set
            {
                Set(() => IsEventsCounterReadingVisible, ref _isEventsCounterReadingVisible, value);
            }
        }
        /// <summary>
        /// The only screen flag in this region that triggers further logic. A real change to view
        /// mode reruns the class-society enablement step that a ClassCode change also reaches.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    // Only reached when Set reports a real change. Assigning the current mode
                    // again skips the recalculation.
                    OnIsInViewModeChanged();
                }
            }
        }
        /// <summary>
        /// Rights flag held in the view model. Setting it marks nothing dirty, and nothing in these
        /// setters recalculates other flags from it.
        /// </summary>
        public bool HasGeneralTabRights
        {
            get { return _hasGeneralTabRights; }
            set
            {
                Set(() => HasGeneralTabRights, ref _hasGeneralTabRights, value);
            }
        }
        /// <summary>
        /// Plain Set with no side effect of its own. Both IsInViewMode and ClassCode changes lead
        /// to SetClassSocietyEnability, so this value may also be driven from there.
        /// </summary>
        public bool IsClassSocietyEnabled
        {
            get { return _isClassSocietyEnabled; }
            set
            {
                Set(() => IsClassSocietyEnabled, ref _isClassSocietyEnabled, value);
            }
        }
        /// <summary>
        /// Screen flag with no dirty mark. It does not alter Entity or any other property when
        /// assigned.
        /// </summary>
        public bool IsCopyComponent
        {
            get { return _isCopyComponent; }
            set
            {
                Set(() => IsCopyComponent, ref _isCopyComponent, value);
            }
        }
        /// <summary>
        /// Nullable, so a vessel with no known built date is represented by null rather than a
        /// default date.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get { return _vesselBuiltDate; }
            set
            {
                Set(() => VesselBuiltDate, ref _vesselBuiltDate, value);
            }
        }
        /// <summary>
        /// Nullable count kept alongside LastRunningHrsDate. The two are set independently, so one
        /// can hold a value while the other is null.
        /// </summary>
        public int? LastRunningHours
        {
            get { return _lastRunningHours; }
            set
            {
                Set(() => LastRunningHours, ref _lastRunningHours, value);
            }
        }
        /// <summary>
        /// Paired with LastRunningHours but not tied to it. Assigning one never updates the other.
        /// </summary>
        public DateTime? LastRunningHrsDate
        {
            get { return _lastRunningHrsDate; }
            set
            {
                Set(() => LastRunningHrsDate, ref _lastRunningHrsDate, value);
            }
        }
        /// <summary>
        /// Getter only. Whatever changes _showUpdateRunningHours raises no PropertyChanged through
        /// this property, so a bound control reflects a new value only when it re-reads.
        /// </summary>
        public bool ShowUpdateRunningHours
        {
            get { return _showUpdateRunningHours; }
        }
        /// <summary>
        /// Set compares list references. Adding or removing rows in the same list raises no
        /// notification from here; only assigning a different list instance does.
        /// </summary>
        public List<LubeOilComponentGradeDetailViewModel> LubeOilComponentGradeDetailList
        {
            get { return _lubeOilComponentGradeDetailList; }
            set
            {
                Set(() => LubeOilComponentGradeDetailList, ref _lubeOilComponentGradeDetailList, value);
            }
        }
        /// <summary>
        /// Nullable, so an unknown quantity is null rather than zero. It lives in the view model
        /// and is not written to Entity by this setter.
        /// </summary>
        public double? MainEngineSystemOil
        {
            get { return _mainEngineSystemOil; }
            set
            {
                Set(() => MainEngineSystemOil, ref _mainEngineSystemOil, value);
            }
        }
        /// <summary>
        /// Plain counter held in the view model. Assigning it never marks the entity dirty, so
        /// refreshing the count after attachments change leaves the save state alone.
        /// </summary>
        public int AttachmentAndLinksCount
        {
            get { return _attachmentAndLinksCount; }
            set
            {
                Set(() => AttachmentAndLinksCount, ref _attachmentAndLinksCount, value);
            }
        }
        /// <summary>
        /// Screen flag with no dirty mark and no side effect.
        /// </summary>
        public bool ViewInspectionFindings
        {
            get { return _viewInspectionFindings; }
            set
            {
                Set(() => ViewInspectionFindings, ref _viewInspectionFindings, value);
            }
        }
        /// <summary>
        /// Getter only, like ShowUpdateRunningHours. Changes to the backing field are not announced
        /// through this property.
        /// </summary>
        public bool ShowComponentCodeColumn
        {
            get { return _showComponentCodeColumn; }
        }
        /// <summary>
        /// Held in the view model for binding. Nothing in this setter trims or checks ComponentName
        /// against the new limit.
        /// </summary>
        public int ComponentNameMaxLength
        {
           get { return _componentNameMaxLength; }
           set
           {
               Set(() => ComponentNameMaxLength, ref _componentNameMaxLength, value);
           }
        }
        /// <summary>
        /// Visibility flag set through Set only. It does not depend on ComponentName or its length
        /// here.
        /// </summary>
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
        /// The entity argument is ignored. The text comes only from SaveMessage, so it is the same
        /// for every component created.
        /// </summary>
        protected override string GetSuccessCreateMessage(ComponentMain entity)
        {
            return SaveMessage;
        }

        /// <summary>
        /// Returns the same SaveMessage as the create case. Hosts that want different create and
        /// save texts must change SaveMessage before each operation.
        /// </summary>
        protected override string GetSuccessSaveMessage(ComponentMain entity)
        {
            return SaveMessage;
        }


        /// <summary>
        /// A fixed question that ignores the entity, so it never names the component being deleted.
        /// </summary>
        protected override string GetConfirmDeleteMessage(ComponentMain entity)
        {
            return "Do you really want to delete selected component.";
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Method called when IsInViewMode is changed
        /// </summary>
        private void OnIsInViewModeChanged()
        {
            // Same call that OnClassCodeChanged makes. A change of view mode and a change of class
            // code therefore share one recalculation path.
            SetClassSocietyEnability();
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
          // Returns null when no entity is wrapped, so a bound field shows empty rather than
          // failing.
          get { return Entity?.ClassCode; }
          set
          {
            // With no entity the assignment is dropped and no PropertyChanged is raised either.
            // The notification at the end sits inside this check.
            if (Entity != null)
            {
              // The static Equals compares strings by value and treats null and null as equal.
              // Assigning an identical code skips the dirty mark and the hook.
              if (!Equals(Entity.ClassCode, value))
              {
                Entity.ClassCode = value;
                AddConditionalIsDirty();
                // Runs after the entity holds the new code and has been marked dirty, so
                // SetClassSocietyEnability sees the updated ClassCode.
                OnClassCodeChanged();
              }
              RaisePropertyChanged(() => ClassCode);
            }
          }
        }


        /// <summary>
        /// A separate value from ClassCode. Changing it marks the entity dirty but does not trigger
        /// the class-society recalculation.
        /// </summary>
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


        /// <summary>
        /// The only text property here with its own change hook. The hook runs after
        /// Entity.ComponentName is updated, so it reads the new name.
        /// </summary>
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
                // Skipped when the same name is assigned again, so work done in
                // OnComponentNameChanged happens once per real edit.
                OnComponentNameChanged();
              }
              RaisePropertyChanged(() => ComponentName);
            }
          }
        }


        /// <summary>
        /// Straight pass-through to Entity.Designer with the shared dirty rule.
        /// </summary>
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


        /// <summary>
        /// Holds an identifier as text. The setter stores it as given and does not look up or
        /// refresh any related description.
        /// </summary>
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


        /// <summary>
        /// Boolean wrappers cannot return null, so this getter reports false when no entity is
        /// wrapped.
        /// </summary>
        public bool IsCritical
        {
          // A bound checkbox therefore shows unticked with no entity, and ticking it then is
          // dropped by the setter.
          get { return Entity != null && Entity.IsCritical; }
          set
          {
            if (Entity != null)
            {
              // The two bools are boxed for the static Equals, which still compares by value.
              // Assigning true over true causes no dirty mark.
              if (!Equals(Entity.IsCritical, value))
              {
                Entity.IsCritical = value;
                AddConditionalIsDirty();
              }
              RaisePropertyChanged(() => IsCritical);
            }
          }
        }


        /// <summary>
        /// Free-text field passed straight to Entity.Location.
        /// </summary>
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


        /// <summary>
        /// Stored as given. Nothing here links the maker name to any maker identifier.
        /// </summary>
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


        /// <summary>
        /// Identifier text stored on Entity. Nothing here validates it against a list.
        /// </summary>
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


        /// <summary>
        /// Same pass-through pattern as PgrId, writing only Entity.PptId.
        /// </summary>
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


        /// <summary>
        /// Three Ptr fields follow in turn. Each setter writes only its own entity field, so
        /// related identifiers are not kept in step here.
        /// </summary>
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


        /// <summary>
        /// Changing the parent identifier here does not move or refresh anything else. It only
        /// updates the entity and marks it dirty.
        /// </summary>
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


        /// <summary>
        /// Free-text pass-through with the shared dirty rule.
        /// </summary>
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


        /// <summary>
        /// Stored as given on Entity.SerialNumber. It is independent of ClassSerialNumber further
        /// down.
        /// </summary>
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


        /// <summary>
        /// Written on the entity like any other field. No check here stops it changing after the
        /// component exists.
        /// </summary>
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


        /// <summary>
        /// Independent of ComponentName. Changing it does not call OnComponentNameChanged.
        /// </summary>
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


        /// <summary>
        /// The identifier and AlternativeNumber are separate entity fields, and
        /// AlternativeNumberDescription lives in the view model. Callers have to assign each one
        /// that should change.
        /// </summary>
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


        /// <summary>
        /// A separate entity field from SerialNumber and ClassCode. Changing it does not trigger
        /// the class-society recalculation.
        /// </summary>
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


        /// <summary>
        /// Unlike ClassCode, changing the class name has no hook.
        /// </summary>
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


        /// <summary>
        /// Identifier stored as text. No description field is updated alongside it here.
        /// </summary>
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


        /// <summary>
        /// A plain pass-through, whereas ShowComponentCodeColumn above only decides whether a code
        /// column is shown.
        /// </summary>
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


        /// <summary>
        /// The code and its description are separate setters, and neither updates the other. A
        /// lookup that picks an account must assign both.
        /// </summary>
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


        /// <summary>
        /// Writing the description alone marks the entity dirty even if SpareAccountCode is
        /// unchanged.
        /// </summary>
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


        /// <summary>
        /// The service account pair mirrors the spare account pair above. Each field is written and
        /// dirty-marked on its own.
        /// </summary>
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


        /// <summary>
        /// Same independent pass-through as the spare account description.
        /// </summary>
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


        /// <summary>
        /// Supplier identifier and supplier name are separate setters, so a chosen supplier needs
        /// both assigned to stay consistent.
        /// </summary>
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


        /// <summary>
        /// Writes only the name, leaving SpareDefaultSupplier as it was.
        /// </summary>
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


        /// <summary>
        /// Service supplier identifier, independent of the spare default supplier above.
        /// </summary>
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


        /// <summary>
        /// Name half of the service supplier pair, with no link to ServiceDefaultSupplier.
        /// </summary>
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


        /// <summary>
        /// Identifier stored as given, with the shared dirty rule.
        /// </summary>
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


        /// <summary>
        /// Stored as text on the entity. The setter neither converts it nor checks it against
        /// anything.
        /// </summary>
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

        /// <summary>
        /// Assigning a status here only changes the entity field. It starts no workflow from this
        /// setter.
        /// </summary>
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

        /// <summary>
        /// The refrigerant type and SubstanceName are separate fields, so each needs its own
        /// assignment.
        /// </summary>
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


        /// <summary>
        /// Stored as given, independent of IsContainingODS.
        /// </summary>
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


        /// <summary>
        /// Reports false when no entity is wrapped, like the other boolean wrappers.
        /// </summary>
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
                // Called for both true and false changes, after the entity is updated and
                // dirty-marked, and skipped when the same value is assigned again.
                OnIsContainingODSChanged();
              }
              RaisePropertyChanged(() => IsContainingODS);
            }
          }
        }


        /// <summary>
        /// Plain boolean pass-through with no hook. It does not affect DisconnectParentMeter, so
        /// the two flags can both be true.
        /// </summary>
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


        /// <summary>
        /// Independent of UpdateParentMeter. Nothing here makes the two flags exclusive.
        /// </summary>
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


        /// <summary>
        /// Stored as a flag only. Setting it does not change any counter value in this view model.
        /// </summary>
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


        /// <summary>
        /// Independent of ResetCounterToZero. Both can be set at once, since neither setter clears
        /// the other.
        /// </summary>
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


        /// <summary>
        /// Identifier pass-through with the shared dirty rule.
        /// </summary>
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


        /// <summary>
        /// The landing status identifier and its text are separate setters, so changing one leaves
        /// the other as it was.
        /// </summary>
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


        /// <summary>
        /// Text half of the landing status pair, written on its own.
        /// </summary>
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


        /// <summary>
        /// One of two dual-fuel flags. Only this one has a change hook, and it runs after the
        /// entity holds the new value.
        /// </summary>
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
                // Skipped when the value is assigned again unchanged, so the hook runs once per
                // real toggle.
                OnIsDuelFuelTypesApplicableChanged();
              }
              RaisePropertyChanged(() => IsDuelFuelTypesApplicable);
            }
          }
        }


        /// <summary>
        /// Mode identifier and mode text are separate entity fields. Callers that change the mode
        /// assign both.
        /// </summary>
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


        /// <summary>
        /// Writes only the mode text, leaving MlaIdMeterMode unchanged.
        /// </summary>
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


        /// <summary>
        /// The system-area flag has no hook, unlike IsDuelFuelTypesApplicable. Toggling it only
        /// marks the entity dirty.
        /// </summary>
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


        /// <summary>
        /// Identifier and name of the linked component are separate setters. IsHDMComponent, which
        /// sits in the view model, is not changed by either.
        /// </summary>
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


        /// <summary>
        /// Name half of the linked pair, written on its own.
        /// </summary>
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


        /// <summary>
        /// Its hook runs after the entity is updated, so OnEquipmentUsesLubeOilChanged reads the
        /// new value. LubeOilComponentGradeDetailList is not touched in this setter itself.
        /// </summary>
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


        /// <summary>
        /// The condition source identifier, ConditionSourceId and ConditionName are each separate
        /// fields with no link between their setters.
        /// </summary>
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


        /// <summary>
        /// Stored as given, with the shared dirty rule.
        /// </summary>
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


        /// <summary>
        /// Identifier pass-through. No related name field is refreshed here.
        /// </summary>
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


        /// <summary>
        /// Text field written on its own, independent of ConditionSourceId.
        /// </summary>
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


        /// <summary>
        /// The last entity wrapper. It follows the same null guard, equality check and notification
        /// as all the others.
        /// </summary>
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

        #endregion

        #region Constructor

        /// <summary>
        /// Passes true for isStartMarkingDirty, so callers that supply only an entity and a context
        /// get the dirty-from-start behaviour.
        /// </summary>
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
      // Runs after the base constructor, so Entity is already in place when initialisation reads
      // it.
      OnInitialised();
    }

    /// <summary>
    /// Forwards with isStartMarkingDirty set to true, matching the entity overload's default.
    /// </summary>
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
      // Called after the base has received the new ComponentMain, so the entity-backed properties
      // are usable during initialisation.
      OnInitialised();
    }

    /// <summary>
    /// This constructor skips OnInitialised. No flags, visibilities or validations are set up.
    /// </summary>
    public ComponentMainViewModel()
    {
    }

        #endregion

        #region Private routed event methods

        /// <summary>
        /// Reached only from the ClassCode setter, and only when the code really changed.
        /// </summary>
        private void OnClassCodeChanged()
        {
            // The same step that OnIsInViewModeChanged runs, so a class code edit and a view mode
            // switch lead to one shared recalculation.
            SetClassSocietyEnability();
        }

        #endregion
    }
}
