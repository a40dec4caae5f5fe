/*
 * Exposes the fields of a wrapped GenericComponentHeaderDetail entity as bindable properties and
 * opens the add/edit component screen for it. Every property reads from and writes to Entity, so
 * the entity holds all the data and this class adds no copy of it. While Entity is null, string
 * getters return null, bool getters return false and setters do nothing. A setter that changes a
 * value marks the wrapper dirty through AddConditionalIsDirty and then raises PropertyChanged.
 * OpenAddEditComponentCommand reads SystemAreaId, ComponentId, ParentComponentId and ID at the
 * moment it runs and passes them to the marine maintenance navigation service.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property setter follows the same steps, so keep that order when changing one. With no
    /// Entity the assignment is dropped without any notification. Otherwise the new value is
    /// compared with the stored one, and it is written and flagged dirty only if it differs.
    /// PropertyChanged is raised either way. For example, assigning "P-1" to ComponentId when it
    /// already holds "P-1" leaves the dirty state untouched but still notifies bindings.
    /// </summary>
    public class GenericComponentHeaderDetailViewModel : BaseEntityWrapper<GenericComponentHeaderDetail>
    {
        /// <summary>
        /// Sent as PtrId when navigating to the add/edit screen, so the value held when the command
        /// runs decides which component that screen receives.
        /// </summary>
        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and null against a string as
                    // different. So assigning null over "A" writes the value and marks the wrapper
                    // dirty, while null over null does neither.
                    if (!Equals(Entity?.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bindings refresh after every
                    // assignment that gets past the null check, but never while Entity is null.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string ComponentCode
        {
            get => Entity?.ComponentCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }
        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    // String comparison through Equals is ordinal and case-sensitive, so "pump"
                    // replacing "Pump" counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity?.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public bool IsCritical
        {
            // A missing entity reads as false, the same as an entity whose flag is false, so a
            // binding cannot tell the two apart.
            get => Entity != null ? Entity.IsCritical : default;
            set
            {
                if (Entity != null)
                {
                    // Entity?.IsCritical is a bool? and value is a bool; both box to a plain bool
                    // when non-null, so Equals compares the flag values, and true against true
                    // skips the write.
                    if (!Equals(Entity?.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public string MakerName
        {
            get => Entity?.MakerName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }
        public string Designer
        {
            get => Entity?.Designer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string Model
        {
            get => Entity?.Model;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }
        /// <summary>
        /// Sent as PgrId in the navigation parameter built by OpenAddEditComponent.
        /// </summary>
        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        public string SystemAreaName
        {
            get => Entity?.SystemAreaName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }
        public string MakerId
        {
            get => Entity?.MakerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }
        public string ModelId
        {
            get => Entity?.ModelId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ModelId, value))
                    {
                        Entity.ModelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelId);
                }
            }
        }
        public string DesignerId
        {
            get => Entity?.DesignerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }
        /// <summary>
        /// Copied unchanged into the navigation parameter's ParentComponentId.
        /// </summary>
        public string ParentComponentId
        {
            get => Entity?.ParentComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }
        public bool IsActive
        {
            get => Entity != null ? Entity.IsActive : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// The three counter flags are independent; setting one never changes the other two here.
        /// </summary>
        public bool HasRunningHoursCounter
        {
            get => Entity != null ? Entity.HasRunningHoursCounter : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.HasRunningHoursCounter, value))
                    {
                        Entity.HasRunningHoursCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRunningHoursCounter);
                }
            }
        }
        public bool HasRevolutionsCounter
        {
            get => Entity != null ? Entity.HasRevolutionsCounter : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.HasRevolutionsCounter, value))
                    {
                        Entity.HasRevolutionsCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRevolutionsCounter);
                }
            }
        }
        public bool HasEventsCounter
        {
            get => Entity != null ? Entity.HasEventsCounter : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.HasEventsCounter, value))
                    {
                        Entity.HasEventsCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasEventsCounter);
                }
            }
        }
        /// <summary>
        /// Setting this only changes the entity flag and the dirty state; nothing in this class
        /// removes the entity or hides the row.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public bool HasSpares
        {
            get => Entity != null ? Entity.HasSpares : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.HasSpares, value))
                    {
                        Entity.HasSpares = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasSpares);
                }
            }
        }
        public bool HasScheduleTasks
        {
            get => Entity != null ? Entity.HasScheduleTasks : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.HasScheduleTasks, value))
                    {
                        Entity.HasScheduleTasks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasScheduleTasks);
                }
            }
        }
        public bool HasChildComponents
        {
            get => Entity != null ? Entity.HasChildComponents : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity?.HasChildComponents, value))
                    {
                        Entity.HasChildComponents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasChildComponents);
                }
            }
        }

        private bool _hasLinkedHeader;

        /// <summary>
        /// Created on first access and then cached, so every binding shares one command instance.
        /// No CanExecute predicate is given, so the command is always enabled, even when Entity is
        /// null.
        /// </summary>
        private RelayCommand _openAddEditComponentCommand;
        public RelayCommand OpenAddEditComponentCommand
        {
            get { return _openAddEditComponentCommand ?? (_openAddEditComponentCommand = new RelayCommand(OpenAddEditComponent)); }
        }

        /// <summary>
        /// Builds the navigation parameter from the wrapper's values at execution time, not when
        /// the command was created, so edits made before the click are included.
        /// </summary>
        private void OpenAddEditComponent()
        {
            // SystemAreaId goes into PgrId and ComponentId into PtrId. ParentId takes the
            // wrapper's ID rather than any entity field. IsViewMode is always false from this
            // path. When Entity is null, every string taken from the entity here is null.
            PMSLibraryNavigationParameter call_systemAreaTreeView = new PMSLibraryNavigationParameter
            {
                PgrId = SystemAreaId,
                PtrId = ComponentId,
                ParentComponentId = ParentComponentId,
                ParentId=ID,
                IsViewMode = false
            };
            // The method returns right after this call and keeps no reference to the parameter
            // object.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateAddEditComponent(call_systemAreaTreeView);
        }

    }
}
