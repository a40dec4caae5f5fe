/*
 * Wraps a VesselInventoryEquip entity around a nullable fitted count that must be present and
 * positive. A real change to the count marks the wrapper dirty and calls OnNumberFittedChanged.
 * Validate repeats the registered rule by hand to set an error message and a warning-triangle
 * flag, then defers to the base validation. SelectionChanged and ValuesChanged are public
 * delegates that other code can assign. They are invoked through null-checked helpers.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.PlannedMaintenance;

    public partial class VesselInventoryEquipViewModel : BaseEntityWrapper<VesselInventoryEquip>
    {
        public int? NumberFitted
        {
            get => this.Entity?.NumberFitted;

            set
            {
                if (this.Entity != null)
                {
                    // Only a real change marks the wrapper dirty and runs the change hook; the
                    // notification below fires regardless.
                    if (!object.Equals(this.Entity.NumberFitted, value))
                    {
                        this.Entity.NumberFitted = value;
                        this.AddConditionalIsDirty();
                        OnNumberFittedChanged();
                    }

                    RaisePropertyChanged(() => NumberFitted);
                }
            }
        }

        public Action SelectionChanged;
        public Action ValuesChanged;
        private bool _isSelected;
        private bool _isErrorTriangleVisible;
        private string _errorMessage;

        /// <summary>
        /// Checks for null so that raising the event with no subscriber is a no-op rather than a
        /// NullReferenceException.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }

        private void RaiseValuesChanged()
        {
            if (ValuesChanged != null)
            {
                this.ValuesChanged();
            }
        }

        #region Validation

        private void CreateValidations()
        {
            // Null gives the blank message and zero or less gives the greater-than-zero message;
            // for example, 0 yields the greater-than-zero message and 3 yields an empty string,
            // which the rule treats as valid.
            AddPropertyValidation(() => NumberFitted,
                () => NumberFitted != null ?
                      NumberFitted <= 0 ?
                      "Number fitted should be greater than zero." : string.Empty : "Number fitted cannot be blank.");
        }

        /// <summary>
        /// For an int, the "&lt; 1" test matches the "&lt;= 0" in the registered rule, so the
        /// triangle message always agrees with the property error.
        /// </summary>
        public override bool Validate()
        {
            if (NumberFitted == null)
            {
                ErrorMessage = "Number fitted cannot be blank.";
                IsErrorTriangleVisible = true;
            }
            else if (NumberFitted < 1)
            {
                ErrorMessage = "Number fitted should be greater than zero.";
                IsErrorTriangleVisible = true;
            }
            else
            {
                ErrorMessage = string.Empty;
                IsErrorTriangleVisible = false;
            }

            // The triangle state is set before the base call, so it is updated even if the base
            // validation returns early or fails.
            return base.Validate();
        }

        #endregion Validation
    }
}
