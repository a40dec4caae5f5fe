using System;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.GrossPayroll.ViewModel.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts;
using EvraTo.Framework.Resource.Messages.Back.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Adds a formula bar, a selection flag and field validation to a contribution row.
    /// </summary>
    public class ContributionDetailsListResponseWrapperViewModel : ContributionDetailsListResponseViewModel
    {
        #region [Declaration]
        /// <summary>
        /// Refernce variable for the formula bar control viewmodel
        /// </summary>
        private FormulaLookupControlViewModel _formulaBar;
        private bool _isSelected;

        #endregion [Declaration]

        #region [Public Methods]

        /// <summary>
        /// Contructor 
        /// </summary>
        public ContributionDetailsListResponseWrapperViewModel(INavigationContext navigation)
            : base(navigation)
        {
            //For Adding the custom properties which are to be handled in child class            
            CallInitialiseMethod();

            // Set up validation.
            AddValidationRules();
        }

        public ContributionDetailsListResponseWrapperViewModel()
        {
            // Same setup as the other constructors but with no navigation context passed to the
            // base.
            CallInitialiseMethod();
            AddValidationRules();
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="entity">Entity for the Contribution response</param>
        /// <param name="navigationContext">The Navigation</param>
        /// <param name="isMarkDirty">To fix if the model need to be saved or not</param>
        public ContributionDetailsListResponseWrapperViewModel(ContributionDetailsListResponse entity, INavigationContext navigationContext, bool isMarkDirty)
            : base(entity, navigationContext, isMarkDirty)
        {
            //For Adding the custom properties which are to be handled in child class            
            CallInitialiseMethod();

            // Set up validation.
            AddValidationRules();
        }

        #endregion [Public Methods]

        #region [Private Methods]

        /// <summary>
        /// Action perfromed on selecting the formula from the datagrid.
        /// </summary>
        /// <param name="selectedText">The string value of the formula or the constant code.</param>
        private void SelectedFormulaTextChanged(string selectedText)
        {
            // A blank selection is ignored, so the current formula stays as it is.
            if (!string.IsNullOrWhiteSpace(selectedText))
            {
                // The bar text and PayScaleFormula are kept in step, so the formula validation
                // sees the chosen value.
                FormulaBar.FormulaText = selectedText; 
                this.PayScaleFormula = selectedText;
            }
        }

        /// <summary>
        /// Method to call the initialise
        /// </summary>
        private void CallInitialiseMethod()
        {
            //For creating of the Formula Bar control viewmodel and assigning it.
            // First parameter contains the navigation service.
            // Second parameter contains the payscale formula  if in Edit Mode
            this.FormulaBar = new FormulaLookupControlViewModel(NavigationContext, SelectedFormulaTextChanged, PayScaleFormula);
        }

        /// <summary>
        /// Event to add validation rules
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => ContributionTypeSelectedItem, () =>
            {
                return ContributionTypeSelectedItem == null ? "Please enter contribution type." : null;
            });

            // Check for the selected Nationality
            AddPropertyValidation(() => SelectedNationality, () =>
            {
                return SelectedNationality == null ? "Please enter nationality description." : null;
            });

            // Check for the Nationality
            AddPropertyValidation(() => NationalityDescription, () =>
            {
                // Null is the only case reported as missing; an empty string passes this check.
                return NationalityDescription == null ? "Please enter nationality description."
                        : IsUniqueCombination ? "Please enter unique combination of contribution type and natiionality."
                        : null;
            });

            // Check for the Formula.
            AddPropertyValidation(() => PayScaleFormula, () =>
            {
                return string.IsNullOrEmpty(PayScaleFormula) ? "Please enter formula." : null;
            });

            // Check for the Contribution value
            AddPropertyValidation(() => ContributionValue, () =>
            {
                // Zero, negative and empty values all fail; for example 0.5 passes and 0 does not.
                return !ContributionValue.HasValue || ContributionValue <= 0 ? "Value must be greater than zero." : null;
            });

            // Check for the Contribution description
            AddPropertyValidation(() => PayscaleDescription, () =>
            {
                return PayscaleDescription == null ? "Please enter contribution description." : IsUniqueCombination ? "Please enter unique combination of contribution type and natiionality." : null;
            });
        }

        #endregion [Private Methods]

        #region [Properties]
        /// <summary>
        /// Refernce variable for the formula bar control viewmodel.
        /// </summary>
        public FormulaLookupControlViewModel FormulaBar
        {
            get { return this._formulaBar; }
            set { this.Set(() => FormulaBar, ref this._formulaBar, value); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set { this.Set(() => IsSelected, ref _isSelected, value); }
        }
        #endregion [Properties]

        #region [Public Methods]

        /// <summary>
        /// The formula bar is cleaned up first and set to null, so its selection callback can no
        /// longer reach this row.
        /// </summary>
        public override void Cleanup()
        {
            if (FormulaBar != null)
            {
                FormulaBar.Cleanup();
                FormulaBar = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
