/*
 * Wraps a parts-and-consumables library entity for editing and validation. Its nullable stock
 * thresholds pass straight through to the entity, and a set of property rules checks part name,
 * measurement unit, part type, maker reference and the stock levels. The rule on MinimumStock,
 * which the messages call the technical minimum, depends on IsCritical. OnIsCriticalChanged
 * removes that rule when the part stops being critical and adds it back when it becomes critical.
 * Validate also updates an error-triangle flag before running the base validation. Cleanup drops
 * the lookup selections before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Localization;
using System.Reflection;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    public partial class PMSLibraryPartsConsumablesViewModel : BaseEntityWrapper<PMSLibraryPartsConsumables>
    {
        /// <summary>
        /// With no entity, the getter returns null and the setter ignores the write. A write marks
        /// the entity dirty and calls the changed hook only when the stored value actually differs.
        /// </summary>
        public int? TechnicalMinimumStock
        {
            get { return Entity == null ? default(int?) : Entity.TechnicalMinimumStock; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                // The hook gets the value by ref, so it can replace what is compared and stored.
                OnTechnicalMinimumStockChanging(ref value);
                if (!object.Equals(Entity.TechnicalMinimumStock, value))
                {
                    Entity.TechnicalMinimumStock = value;
                    AddConditionalIsDirty();
                    OnTechnicalMinimumStockChanged();
                }
                // The notification is raised even when nothing changed, so bindings refresh on
                // every assignment.
                RaisePropertyChanged(() => TechnicalMinimumStock);
            }
        }
        /// <summary>
        /// Same pass-through pattern as TechnicalMinimumStock. This is the value the
        /// technical-minimum validation checks.
        /// </summary>
        public int? MinimumStock
        {
            get { return Entity == null ? default(int?) : Entity.MinimumStock; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnMinimumStockChanging(ref value);
                if (!object.Equals(Entity.MinimumStock, value))
                {
                    Entity.MinimumStock = value;
                    AddConditionalIsDirty();
                    OnMinimumStockChanged();
                }
                RaisePropertyChanged(() => MinimumStock);
            }
        }
        /// <summary>
        /// Same pass-through pattern as TechnicalMinimumStock, with no validation rule attached.
        /// </summary>
        public int? MinimumReorderLevel
        {
            get { return Entity == null ? default(int?) : Entity.MinimumReorderLevel; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnMinimumReorderLevelChanging(ref value);
                if (!object.Equals(Entity.MinimumReorderLevel, value))
                {
                    Entity.MinimumReorderLevel = value;
                    AddConditionalIsDirty();
                    OnMinimumReorderLevelChanged();
                }
                RaisePropertyChanged(() => MinimumReorderLevel);
            }
        }
        /// <summary>
        /// Same pass-through pattern; its rule compares this value against MinimumStock.
        /// </summary>
        public int? OperationalMinimumStock
        {
            get { return Entity == null ? default(int?) : Entity.OperationalMinimumStock; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnOperationalMinimumStockChanging(ref value);
                if (!object.Equals(Entity.OperationalMinimumStock, value))
                {
                    Entity.OperationalMinimumStock = value;
                    AddConditionalIsDirty();
                    OnOperationalMinimumStockChanged();
                }
                RaisePropertyChanged(() => OperationalMinimumStock);
            }
        }
        /// <summary>
        /// The rule key is the member name "MinimumStock", taken from the expression. A
        /// non-critical part clears TechnicalMinimumStock and drops the rule, so a blank minimum is
        /// no longer an error. A critical part re-adds the rule only if it is missing, which avoids
        /// adding the same key twice.
        /// </summary>
        private void OnIsCriticalChanged()
        {
            string name = PropertyName<PMSLibraryPartsConsumablesViewModel>(x => x.MinimumStock);
            if (!IsCritical)
            {
                TechnicalMinimumStock = null;
                if (ValidationRules.ContainsKey(name))
                {
                    ValidationRules.Remove(name);
                }
            }
            else
            {
                if (!ValidationRules.ContainsKey(name))
                {
                    AddPropertyValidation(() => MinimumStock, () =>
                    {
                        // A blank value is an error only outside vessel view, but a value of zero
                        // or less is an error in every view. For example, a critical part in
                        // vessel view with a null minimum passes, while a minimum of 0 gets
                        // "should be greater than zero".
                        return (!IsVesselView && IsCritical && !MinimumStock.HasValue)
                        || (IsCritical && MinimumStock.HasValue && MinimumStock <= 0) ? 
                            (!IsVesselView && IsCritical && !MinimumStock.HasValue) ? "Technical minimum cannot be blank." :
                            "Technical minimum should be greater than zero." : string.Empty;
                    });
                }
            }
            // Raised after the rule set changes, so the MinimumStock binding is re-read against
            // the current rules.
            RaisePropertyChanged(() => MinimumStock);
        }
        /// <summary>
        /// The triangle flag follows only whether the maker reference is blank, whatever the base
        /// validation returns.
        /// </summary>
        public override bool Validate()
        {
            IsErrorTraingleVisible = string.IsNullOrWhiteSpace(this.MakerReferenceNumber);
            return base.Validate();
        }
        private void CreateValidations()
        {
            
            // Unlike the rule re-added in OnIsCriticalChanged, this first version ignores vessel
            // view. A critical part with a null minimum gets "cannot be blank", and one with -1
            // gets "greater than zero". A non-critical part always passes.
            AddPropertyValidation(() => MinimumStock, () =>
            {
                return (IsCritical && !MinimumStock.HasValue) || (IsCritical && MinimumStock <= 0) ? 
                    (IsCritical && !MinimumStock.HasValue) ? "Technical minimum cannot be blank." :
                    (IsCritical && MinimumStock <= 0) ? "Technical minimum should be greater than zero." :
                    string.Empty : string.Empty;
                
            });
            AddPropertyValidation(() => PartName, () =>
            {
                return string.IsNullOrWhiteSpace(PartName) ? "Part name cannot be blank." : string.Empty;
            });
            AddPropertyValidation(() => MakerReferenceNumber, () =>
            {
                // Length is measured after trimming, so 50 characters plus surrounding spaces pass
                // and 51 trimmed characters fail.
                if (string.IsNullOrWhiteSpace(MakerReferenceNumber)) return "Maker reference number cannot be blank.";
                else if (!string.IsNullOrWhiteSpace(MakerReferenceNumber)
                       && MakerReferenceNumber.Trim().Length > 50) return "Maker reference number max length should be less than 50";
                else return string.Empty;
            });
            AddPropertyValidation(() => MeasurementUnit, () =>
            {
                return string.IsNullOrWhiteSpace(MeasurementUnit) ? "Measurement unit cannot be blank." : string.Empty;
            });
            AddPropertyValidation(() => OperationalMinimumStock, () =>
            {
                // This fails only when both values are positive and the operational value is
                // lower. For example, 5 against 10 is an error. A null or zero operational minimum
                // always passes, because lifted comparisons with null are false.
                return OperationalMinimumStock > 0 && MinimumStock > 0 && (OperationalMinimumStock < MinimumStock)? "Operational minimum should be zero or greater than or equal to technical minimum.": string.Empty;
            });
            AddPropertyValidation(() => PartTypeId, () =>
            {
                return string.IsNullOrWhiteSpace(PartTypeId) ? "Part type cannot be blank." : string.Empty;
            });
        }
        /// <summary>
        /// Backing fields for the lookup selections and the UI flags. Cleanup clears the
        /// selections.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedMeasurementUnit;
        private EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup _selectedPartTypeId;
        private bool _isErrorTraingleVisible;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedCriticality;
        private bool _isSelected;
        private bool _isInvalid;
        private bool _showDuplicateAlert;
        private bool _duplicateInImportedList;
        /// <summary>
        /// Value-type members such as int? are wrapped in a conversion to object, so the member
        /// access is taken from the operand. For example, x =&gt; x.MinimumStock yields
        /// "MinimumStock". An expression that is not a member access, with or without that wrapper,
        /// throws instead of returning a name.
        /// </summary>
        public static new string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body as MemberExpression;

            if (body == null)
            {
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }

            return body.Member.Name;
        }
        /// <summary>
        /// Measurement unit and part type are cleared through their fields, but criticality is
        /// cleared through its property.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedMeasurementUnit != null)
            {
                _selectedMeasurementUnit = null;
            }
            if (_selectedPartTypeId != null)
            {
                _selectedPartTypeId = null;
            }
            if (SelectedCriticality != null)
            {
                SelectedCriticality = null;
            }

            base.Cleanup();
        }
    }
}
