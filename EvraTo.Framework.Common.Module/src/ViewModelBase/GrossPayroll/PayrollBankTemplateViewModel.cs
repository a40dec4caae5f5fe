/*
 * Wraps a payroll bank template entity, exposing its nullable IsDefault and IsDeleted flags as
 * bindable properties. The properties write through to Entity with changing and changed hooks and
 * dirty tracking. The wrapper also registers a rule that requires a template id, and it clears the
 * selected template on cleanup.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class PayrollBankTemplateViewModel : BaseEntityWrapper<PayrollBankTemplate>
    {
        private Lookup _selectedBankTemplate;

        /// <summary>
        /// Get and set IsDefault.
        /// </summary>
        public bool? IsDefault
        {
            get
            {
                return this.Entity?.IsDefault;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnIsDefaultChanging(ref value);
                    if (!object.Equals(this.Entity.IsDefault, value))
                    {
                        this.Entity.IsDefault = value;
                        AddConditionalIsDirty();
                        OnIsDefaultChanged();
                    }
                    RaisePropertyChanged(() => this.IsDefault);
                }
            }

        }

        /// <summary>
        /// Get and set IsDeleted.
        /// </summary>
        public bool? IsDeleted
        {
            get
            {
                return this.Entity?.IsDeleted;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Setting IsDeleted from null to false counts as a change and marks the
                    // wrapper dirty.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }

        }

        private void CreateValidations()
        {
            // The rule returns an empty string when ABT_Id has text, and the error message when it
            // is null, empty or only whitespace.
            AddPropertyValidation(() => this.ABT_Id, () => string.IsNullOrWhiteSpace(this.ABT_Id) ? "Template name cannot be blank." : string.Empty);
        }

        public override void Cleanup()
        {
            // The selection is cleared through the SelectedBankTemplate property before base
            // cleanup runs, and this step is skipped when nothing is selected.
            if (SelectedBankTemplate != null)
            {
                SelectedBankTemplate = null;
            }
            base.Cleanup();
        }
    }
}
