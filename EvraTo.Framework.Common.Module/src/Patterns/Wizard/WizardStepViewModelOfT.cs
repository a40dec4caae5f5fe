using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Patterns.Wizard
{
    /// <summary>
    /// View model class for a step which takes part in wizard page, with typed shared data.
    /// </summary>
    public partial class WizardStepViewModel<T> : BaseViewModel
    {

        #region Private Declarations
        #endregion
        #region Public Properties
        /// <summary>
        /// Shared Data of the owner wizard
        /// </summary>
        public T SharedData
        {
            get { return _sharedData; }
            set { Set(() => SharedData, ref _sharedData, value); }
        }
        /// <summary>
        /// Title of the step
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }
        /// <summary>
        /// Whether the page is selected presently.
        /// </summary>
        public bool IsSelected
        {
            // Always true in the designer, so every step renders there regardless of selection.
            get { return IsInDesignMode || _isSelected; }
            set
            {
                // Set returns false when the value is unchanged. Re-selecting a selected step
                // therefore neither re-adds validations nor calls OnSelected again.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (IsSelected)
                    {
                        // Step 0 means no step number was given, so no step-specific validations
                        // are added or removed for it.
                        if (_stepNumber > 0)
                        {
                            AddStepValidations();
                        }
                        // Validations are added before OnSelected runs, so an override already
                        // sees this step's rules in place.
                        OnSelected();
                    }
                    else
                    {
                        if (_stepNumber > 0)
                        {
                            // This step's validations are removed before OnUnSelected, so they no
                            // longer apply once the step is left.
                            RemoveStepValidations();
                        }
                        OnUnSelected();
                    }
                }
            }
        }

        #endregion
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        #region Protected Methods

        #endregion

        #region Public Virtual Methods

        /// <summary>
        /// Specifies whether the page can move to the next state. Default is true.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanGoNext()
        {
            // Overrides return false to block moving forward. RaiseCommandChanges makes the wizard
            // read the new answer.
            return true;
        }

        /// <summary>
        /// Move to the next state.
        /// </summary>
        public virtual void GoNext()
        {

        }

        /// <summary>
        /// Specifies whether the page can move to the previous state. Default is true.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Move to the previous state.
        /// </summary>
        public virtual void GoBack()
        {

        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Triggered Where Item Selected on Wizard
        /// </summary>
        protected virtual void OnSelected()
        {
        }

        /// <summary>
        /// Triggered when selection has been removed on this item.
        /// </summary>
        protected virtual void OnUnSelected()
        {
        }

        #endregion
        #region Validations

        /// <summary>
        /// Reset IsDirty of the step.
        /// </summary>
        public virtual void ClearStepIsDirty()
        {
            ClearIsDirty();
        }

        #endregion
    }
}
