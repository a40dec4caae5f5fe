/*
 * Wraps a measuring-equipment entity for data binding: each property reads from and writes to the
 * entity, marks the wrapper dirty only when a value really changes, and raises a change
 * notification. The "applied to" choice is stored as one integer, AppliedToFactor, and shown as
 * the checkable items in AdditionalColumns. SetAdditionalColumns decodes the integer into those
 * items and subscribes to each one. From then on, AppliedToFactorPropertyChanged keeps
 * AppliedToTypeCount, IsOtherType and OtherAppliedToSource in step. AdditionalColumns must be
 * assigned before SetAdditionalColumns runs, or that call does nothing. Cleanup removes the
 * subscriptions and releases the items.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MeasuringEquipmentViewModel : BaseEntityWrapper<MeasuringEquipment>
    {
        private bool _isChecked;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _additionalColumns;
        /// <summary>
        /// Held only in the wrapper, not on the entity; it is updated only by SetAdditionalColumns
        /// and AppliedToFactorPropertyChanged, so it stays 0 until one of them runs.
        /// </summary>
        private int _appliedToTypeCount;
        private bool _isExistingRecord;

        /// <summary>
        /// True only when the list exists and an item whose AttributeName is exactly "Other" is
        /// checked; items with a null Entity are skipped, and a null list gives false.
        /// </summary>
        public bool IsOtherType 
        {
            get { return AdditionalColumns != null && AdditionalColumns.Any(x => x.Entity != null && x.Entity.IsChecked && x.Entity.AttributeName == "Other"); }
        }

        /// <summary>
        /// Called by both constructors, so the validation rules are registered whether the wrapper
        /// is for a new or an existing record.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        void CreateValidations()
        {
            // Each rule returns an error text, or an empty string when the value passes.
            AddPropertyValidation(() => EquipmentName, () => string.IsNullOrWhiteSpace(EquipmentName) ? "Equipment name cannot be blank" : string.Empty);
            // Before SetAdditionalColumns has run, the count is 0, so this rule reports "Applied
            // to" as blank.
            AddPropertyValidation(() => AppliedToTypeCount, () => AppliedToTypeCount == 0 ? "Applied to cannot be blank." : string.Empty);
            // The other-source text is required only while the "Other" item is checked; otherwise
            // any value, including blank, passes.
            AddPropertyValidation(() => OtherAppliedToSource, () => IsOtherType && string.IsNullOrWhiteSpace(OtherAppliedToSource) ? "OtherType cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Runs on any property change of any subscribed item, not only on check changes, and
        /// recounts the checked items from scratch each time.
        /// </summary>
        void AppliedToFactorPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            AppliedToTypeCount = AdditionalColumns.Count(y => y.Entity != null && y.Entity.IsChecked);
            // IsOtherType is computed, so bindings must be told explicitly that it may have
            // changed.
            RaisePropertyChanged(() => IsOtherType);
            // Unchecking "Other" clears the free-text source so that no stale value stays on the
            // entity; while "Other" stays checked, the value is written back unchanged, and the
            // setter then does not mark the record dirty.
            OtherAppliedToSource = IsOtherType ? OtherAppliedToSource : string.Empty;
        }

        /// <summary>
        /// Example: if the helper returns [1, 4] for the stored factor, the items whose BitValue is
        /// 1 or 4 are checked, every other item is cleared, and both counts become 2.
        /// </summary>
        public void SetAdditionalColumns()
        {
            // Convert.ToInt64 turns a null AppliedToFactor into 0.
            List<long> values = EvraTo.DataServices.Shared.Helpers.StaticMethods.GetBinaryValuesFromActualValue(Convert.ToInt64(AppliedToFactor));

            if (AdditionalColumns != null)
            {
                AdditionalColumns.ToList().ForEach(x => { 
                    x.Entity.IsChecked = values.Contains(x.Entity.BitValue); 
                    // Subscribes each item so that later check changes flow into
                    // AppliedToFactorPropertyChanged.
                    x.Entity.PropertyChanged += AppliedToFactorPropertyChanged; 
                });

                // The collection keeps its own selected-item count, separate from
                // AppliedToTypeCount, and both are set here from the same checks.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Count(y => y.Entity.IsChecked);

                AppliedToTypeCount = AdditionalColumns.Count(y => y.Entity != null && y.Entity.IsChecked);

                // Runs only after the check states from the stored factor have been applied to
                // every item.
                AdditionalColumns.ToList().ForEach(x => x.Entity.SetStartMarkDirty());

                // Repeats the handler's refresh, because check states set here before the loop
                // subscribed to an item do not reach the handler.
                RaisePropertyChanged(() => IsOtherType);
                OtherAppliedToSource = IsOtherType ? OtherAppliedToSource : string.Empty;
            }
        }

        /// <summary>
        /// Handlers are removed before each item is cleaned up. The field is then nulled, so
        /// AdditionalColumns reads null and IsOtherType reads false, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {            
            if (_additionalColumns != null)
            {             
                _additionalColumns.ToList().ForEach(x => x.Entity.PropertyChanged -= AppliedToFactorPropertyChanged);
                _additionalColumns.ToList().ForEach(x => x.Entity.Cleanup());
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }
            base.Cleanup();
        }

        #region Properties

        /// <summary>
        /// As with every entity-backed property here, a setter called while Entity is null is
        /// ignored and raises no notification, and a setter given an equal value still raises the
        /// notification without marking the record dirty.
        /// </summary>
        public string EmeId
        {
            get { return this.Entity != null ? this.Entity.EmeId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EmeId, value))
                    {
                        this.Entity.EmeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EmeId);
                }
            }
        }
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }
        public string EquipmentName
        {
            get { return this.Entity != null ? this.Entity.EquipmentName : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EquipmentName, value))
                    {
                        this.Entity.EquipmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }
        public string TechnicalDescription
        {
            get { return this.Entity != null ? this.Entity.TechnicalDescription : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TechnicalDescription, value))
                    {
                        this.Entity.TechnicalDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TechnicalDescription);
                }
            }
        }
        /// <summary>
        /// Setting this value does not refresh the check items; SetAdditionalColumns must be called
        /// again to show a new factor.
        /// </summary>
        public int? AppliedToFactor
        {
            get { return this.Entity == null ? default : this.Entity.AppliedToFactor; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AppliedToFactor, value))
                    {
                        this.Entity.AppliedToFactor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AppliedToFactor);
                }
            }
        }
        public string OtherAppliedToSource
        {
            get { return this.Entity != null ? this.Entity.OtherAppliedToSource : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OtherAppliedToSource, value))
                    {
                        this.Entity.OtherAppliedToSource = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OtherAppliedToSource);
                }
            }
        }
        public bool IsDeleted
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        #endregion

        /// <summary>
        /// Assigning a list neither subscribes its items nor recounts them; SetAdditionalColumns
        /// does both.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set
            {
                _additionalColumns = value;
                RaisePropertyChanged(() => AdditionalColumns);
            }
        }
        /// <summary>
        /// Raises a notification on every set, even when the value is unchanged, so the "Applied
        /// to" validation rule is re-run.
        /// </summary>
        public int AppliedToTypeCount
        {
            get { return _appliedToTypeCount; }
            set
            {
                _appliedToTypeCount = value;
                RaisePropertyChanged(() => AppliedToTypeCount);
            }
        }

        public bool IsChecked
        {
            get { return Entity != null ? Entity.IsChecked : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsChecked);
                }
            }
        }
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

        public MeasuringEquipmentViewModel(MeasuringEquipment entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// The isNew flag goes only to the base wrapper; validation setup is the same as for the
        /// other constructor.
        /// </summary>
        public MeasuringEquipmentViewModel(MeasuringEquipment entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
