/*
 * View model for one emission source record that wraps an EmissionSourceDetails entity, passes
 * each property through to it, and marks the wrapper dirty when a value changes. Two multi-select
 * lists, potential fuel types and monitoring methods, are checked from integer factors stored on
 * the entity by SetAdditionalColumns, which also hooks each item's PropertyChanged so the checked
 * counts stay current. The validation rules set up at construction read those counts together with
 * the source type and uncertainty fields. Cleanup unhooks the item handlers and releases both
 * lists before the base cleanup runs, so callers should call SetAdditionalColumns after assigning
 * the lists and Cleanup when the view model is discarded.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EmissionSourceDetailsViewModel : BaseEntityWrapper<EmissionSourceDetails>
    {
        /// <summary>
        /// Backing list for the potential fuel type choices; it is assigned from outside through
        /// AdditionalColumnsPotentialFuelTypes and released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>
            _additionalColumnsPotentialFuelTypes;

        /// <summary>
        /// Number of checked fuel type items, recomputed from the list rather than tracked
        /// incrementally; the validation rule treats zero as blank.
        /// </summary>
        private int _potentialFuelTypesCount;

        /// <summary>
        /// Backing list for the monitoring method choices, handled the same way as the fuel type
        /// list.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>
            _additionalColumnsMonitoringMethods;

        /// <summary>
        /// Number of checked monitoring method items; zero fails validation.
        /// </summary>
        private int _monitoringMethodCount;

        private bool _isExistingRecord;

        /// <summary>
        /// Runs once from the constructor, after the base constructor has stored the entity.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Registers one rule for each validated property; each lambda returns a message when the
        /// value is invalid and an empty or null string when it passes.
        /// </summary>
        private void CreateValidations()
        {
            // A rule on the count rather than on the list, so it checks how many items are ticked,
            // not whether the list exists.
            AddPropertyValidation(() => PotentialFuelTypesCount, () =>
                PotentialFuelTypesCount == 0 ? "Potential fuel types cannot be blank." : string.Empty);
            AddPropertyValidation(() => MonitoringMethodCount, () =>
                MonitoringMethodCount == 0 ? "Monitoring method cannot be balnk." : string.Empty);
            // Whitespace-only identifiers count as blank as well as null or empty ones.
            AddPropertyValidation(() => SourceTypeId, () =>
                string.IsNullOrWhiteSpace(SourceTypeId) ? "Emission sources type cannot be blank." : string.Empty);
            AddPropertyValidation(() => LevelOfUncertainitySourceId, () =>
                string.IsNullOrWhiteSpace(LevelOfUncertainitySourceId)
                    ? "Level of uncertainty cannot be blank."
                    : string.Empty);
            // The uncertainty value must be present and lie within the inclusive range −999 to
            // 999: 999 and −999 pass, while 999.5 or −1000 return the range message.
            AddPropertyValidation(() => LevelOfUncertainityValue, () =>
            {
                const int maximumValue = 999;
                const int minimumValue = -999;
                if (!LevelOfUncertainityValue.HasValue)
                {
                    return "Uncertainty level value cannot be blank.";
                }

                if (LevelOfUncertainityValue > maximumValue || LevelOfUncertainityValue < minimumValue)
                {
                    return $"Uncertainty level value should be between {maximumValue} and {minimumValue}.";
                }

                return null;
            });
        }

        /// <summary>
        /// Handler attached to every fuel type item; any property change on an item triggers a full
        /// recount of the checked items, not just a change to IsChecked.
        /// </summary>
        private void PotentialFuelTypesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            PotentialFuelTypesCount = AdditionalColumnsPotentialFuelTypes.Count(y =>
                y.Entity != null && y.Entity.IsChecked);
        }

        /// <summary>
        /// Same recount for the monitoring method items, so MonitoringMethodCount follows every
        /// tick or untick made in the dropdown.
        /// </summary>
        private void MonitoringMethodPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            MonitoringMethodCount =
                AdditionalColumnsMonitoringMethod.Count(y => y.Entity != null && y.Entity.IsChecked);
        }

        /// <summary>
        /// Loads the checked state of both lists from the entity's stored factors. Each list is
        /// skipped if it has not been assigned, so the lists must be set before this is called for
        /// the ticks to appear.
        /// </summary>
        public void SetAdditionalColumns()
        {
            // A null factor converts to 0 before it is passed to the helper. An item is checked
            // only when its BitValue is among the values returned, so if the helper returns 1 and
            // 4, the items with BitValue 1 and 4 are ticked and the count becomes 2.
            var values = StaticMethods.GetBinaryValuesFromActualValue(Convert.ToInt64(PotentialFuleTypeFactor));
            if (AdditionalColumnsPotentialFuelTypes != null)
            {
                AdditionalColumnsPotentialFuelTypes.ToList().ForEach(x =>
                {
                    // IsChecked is set before the handler is attached, so loading the stored state
                    // does not fire PotentialFuelTypesPropertyChanged for this item; the count is
                    // filled in once below instead.
                    x.Entity.IsChecked = values.Contains(x.Entity.BitValue);
                    x.Entity.PropertyChanged += PotentialFuelTypesPropertyChanged;
                });
                // The collection's own selected count is updated separately from
                // PotentialFuelTypesCount; both hold the number of checked items after loading.
                AdditionalColumnsPotentialFuelTypes.SelectedItemCount =
                    AdditionalColumnsPotentialFuelTypes.Count(y => y.Entity.IsChecked);
                // Called after the checked state is applied, so the loaded ticks are not treated
                // as user edits.
                AdditionalColumnsPotentialFuelTypes.ToList().ForEach(x => x.Entity.SetStartMarkDirty());
                // Explicit recount because the handlers were attached after the ticks were set and
                // did not fire during loading.
                PotentialFuelTypesCount = AdditionalColumnsPotentialFuelTypes.Count(y =>
                    y.Entity != null && y.Entity.IsChecked);
            }

            // The monitoring method list follows the same order of steps: read the factor, set the
            // ticks, attach the handler, set the counts, then call SetStartMarkDirty.
            values =
                StaticMethods.GetBinaryValuesFromActualValue(Convert.ToInt64(MonitoringMethodsFactor));
            if (AdditionalColumnsMonitoringMethod != null)
            {
                AdditionalColumnsMonitoringMethod.ToList().ForEach(x =>
                {
                    x.Entity.IsChecked = values.Contains(x.Entity.BitValue);
                    x.Entity.PropertyChanged += MonitoringMethodPropertyChanged;
                });
                AdditionalColumnsMonitoringMethod.SelectedItemCount =
                    AdditionalColumnsMonitoringMethod.Count(y => y.Entity.IsChecked);
                AdditionalColumnsMonitoringMethod.ToList().ForEach(x => x.Entity.SetStartMarkDirty());
                MonitoringMethodCount = AdditionalColumnsMonitoringMethod.Count(y =>
                    y.Entity != null && y.Entity.IsChecked);
            }
        }

        /// <summary>
        /// Releases both lists. Handlers are removed before each item's own Cleanup so the view
        /// model's handlers are no longer attached to the items it cleans up.
        /// </summary>
        public override void Cleanup()
        {
            if (_additionalColumnsPotentialFuelTypes != null)
            {
                _additionalColumnsPotentialFuelTypes.ToList().ForEach(x =>
                    x.Entity.PropertyChanged -= PotentialFuelTypesPropertyChanged);
                _additionalColumnsPotentialFuelTypes.ToList().ForEach(x => x.Entity.Cleanup());
                _additionalColumnsPotentialFuelTypes.Cleanup();
                // Works on the backing fields directly, so clearing them raises no PropertyChanged
                // for the list properties.
                _additionalColumnsPotentialFuelTypes = null;
            }

            if (_additionalColumnsMonitoringMethods != null)
            {
                _additionalColumnsMonitoringMethods.ToList().ForEach(x =>
                    x.Entity.PropertyChanged -= MonitoringMethodPropertyChanged);
                _additionalColumnsMonitoringMethods.ToList().ForEach(x => x.Entity.Cleanup());
                _additionalColumnsMonitoringMethods.Cleanup();
                _additionalColumnsMonitoringMethods = null;
            }

            // Base cleanup runs last, after the item lists have been released.
            base.Cleanup();
        }

        /// <summary>
        /// Every entity-backed property below follows one pattern: a missing entity makes the
        /// getter return null and the setter do nothing, including raising no notification. A
        /// differing value is written and marks the wrapper dirty, while an equal value still
        /// raises PropertyChanged without changing dirty state.
        /// </summary>
        public string EasId
        {
            get => Entity?.EasId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EasId, value))
                {
                    Entity.EasId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EasId);
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesId);
            }
        }

        public string SourceTypeId
        {
            get => Entity?.SourceTypeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SourceTypeId, value))
                {
                    Entity.SourceTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SourceTypeId);
            }
        }

        public string SourceTypeDescription
        {
            get => Entity?.SourceTypeDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SourceTypeDescription, value))
                {
                    Entity.SourceTypeDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SourceTypeDescription);
            }
        }

        public string SourceName
        {
            get => Entity?.SourceName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SourceName, value))
                {
                    Entity.SourceName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SourceName);
            }
        }

        public string IdentificationNumber
        {
            get => Entity?.IdentificationNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IdentificationNumber, value))
                {
                    Entity.IdentificationNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IdentificationNumber);
            }
        }

        /// <summary>
        /// Equals on boxed decimals compares type and value, so assigning the same number again
        /// does not mark the record dirty.
        /// </summary>
        public decimal? RatingPower
        {
            get => Entity?.RatingPower;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RatingPower, value))
                {
                    Entity.RatingPower = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RatingPower);
            }
        }

        public decimal? Sfoc
        {
            get => Entity?.Sfoc;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Sfoc, value))
                {
                    Entity.Sfoc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Sfoc);
            }
        }

        public int? YearOfInstallation
        {
            get => Entity?.YearOfInstallation;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.YearOfInstallation, value))
                {
                    Entity.YearOfInstallation = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => YearOfInstallation);
            }
        }

        public string LevelOfUncertainitySourceId
        {
            get => Entity?.LevelOfUncertainitySourceId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LevelOfUncertainitySourceId, value))
                {
                    Entity.LevelOfUncertainitySourceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LevelOfUncertainitySourceId);
            }
        }

        public string LevelOfUncertainitySource
        {
            get => Entity?.LevelOfUncertainitySource;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LevelOfUncertainitySource, value))
                {
                    Entity.LevelOfUncertainitySource = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LevelOfUncertainitySource);
            }
        }

        /// <summary>
        /// Read by the range rule in CreateValidations; the setter itself accepts any value,
        /// including ones outside −999 to 999.
        /// </summary>
        public decimal? LevelOfUncertainityValue
        {
            get => Entity?.LevelOfUncertainityValue;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LevelOfUncertainityValue, value))
                {
                    Entity.LevelOfUncertainityValue = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LevelOfUncertainityValue);
            }
        }

        public string TechnicalDescription
        {
            get => Entity?.TechnicalDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TechnicalDescription, value))
                {
                    Entity.TechnicalDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TechnicalDescription);
            }
        }

        /// <summary>
        /// Stored integer that SetAdditionalColumns reads to decide which fuel type items start
        /// checked; ticking items in the list does not write back to it here.
        /// </summary>
        public int? PotentialFuleTypeFactor
        {
            get => Entity?.PotentialFuleTypeFactor;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PotentialFuleTypeFactor, value))
                {
                    Entity.PotentialFuleTypeFactor = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PotentialFuleTypeFactor);
            }
        }

        /// <summary>
        /// Stored integer that SetAdditionalColumns reads to decide which monitoring method items
        /// start checked.
        /// </summary>
        public int? MonitoringMethodsFactor
        {
            get => Entity?.MonitoringMethodsFactor;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MonitoringMethodsFactor, value))
                {
                    Entity.MonitoringMethodsFactor = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MonitoringMethodsFactor);
            }
        }

        /// <summary>
        /// The getter reports false rather than null when there is no entity, since the property is
        /// a plain bool.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// Assigning a list replaces the reference only; no handlers are attached until
        /// SetAdditionalColumns runs.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> AdditionalColumnsPotentialFuelTypes
        {
            get { return _additionalColumnsPotentialFuelTypes; }
            set
            {
                _additionalColumnsPotentialFuelTypes = value;
                RaisePropertyChanged(() => AdditionalColumnsPotentialFuelTypes);
            }
        }

        /// <summary>
        /// Written by the recount handlers and by SetAdditionalColumns; the setter always raises a
        /// notification, even when the count is unchanged.
        /// </summary>
        public int MonitoringMethodCount
        {
            get { return _monitoringMethodCount; }
            set
            {
                _monitoringMethodCount = value;
                RaisePropertyChanged(() => MonitoringMethodCount);
            }
        }

        /// <summary>
        /// Written by the recount handlers and by SetAdditionalColumns; the setter always raises a
        /// notification, even when the count is unchanged.
        /// </summary>
        public int PotentialFuelTypesCount
        {
            get { return _potentialFuelTypesCount; }
            set
            {
                _potentialFuelTypesCount = value;
                RaisePropertyChanged(() => PotentialFuelTypesCount);
            }
        }

        /// <summary>
        /// Like the fuel type list, setting this does not hook the items or refresh
        /// MonitoringMethodCount by itself.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> AdditionalColumnsMonitoringMethod
        {
            get { return _additionalColumnsMonitoringMethods; }
            set
            {
                _additionalColumnsMonitoringMethods = value;
                RaisePropertyChanged(() => AdditionalColumnsMonitoringMethod);
            }
        }
        /// <summary>
        /// Unlike the other setters, the notification is raised inside the entity check, so with no
        /// entity nothing is raised and the getter returns false.
        /// </summary>
        public bool IsExistingRecord
        {
            get { return Entity == null ? default(bool) : Entity.IsExistingRecord; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsExistingRecord, value))
                    {
                        Entity.IsExistingRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExistingRecord);
                }
            }
        }

        /// <summary>
        /// Validation rules are registered here in the constructor, so they exist before any
        /// binding reads the properties.
        /// </summary>
        public EmissionSourceDetailsViewModel(EmissionSourceDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
