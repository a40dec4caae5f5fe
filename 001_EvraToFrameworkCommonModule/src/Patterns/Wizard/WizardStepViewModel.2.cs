using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Patterns.Wizard
{
    /// <summary>
    /// View model class for a step which takes part in wizard page.
    /// </summary>
    public class WizardStepViewModel : BaseViewModel
    {
        #region Private Declarations

        /// <summary>
        /// Lets the step ask its wizard to re-check command availability. It is set to null in
        /// Cleanup.
        /// </summary>
        private Action _raiseCommandChangesAction;

        #endregion

        #region Public Properties

        private object _sharedData;
        /// <summary>
        /// Shared Data of the owner wizard
        /// </summary>
        public object SharedData
        {
            get { return _sharedData; }
            set { Set(() => SharedData, ref _sharedData, value); }
        }

        private string _title;
        /// <summary>
        /// Title of the step
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        private bool _isSelected;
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

        /// <summary>
        /// Stays 0 when the obsolete or parameterless constructor is used.
        /// </summary>
        private int _stepNumber = 0;

        #endregion

        private bool _isVisible = true;
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        #region Constructor, Destructor, Initialisation Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"> Navigation context for this step</param>
        /// <param name="title">Title of the step</param>
        /// <param name="raiseCommandChangesAction"> Action which can be called to re-evaluate the commands in this step</param>
        /// <param name="sharedData"> Shared data of the owner wizard</param>
        /// <param name="stepNumber"> The sequence of this step in the wizard. For validations to work, this is required. Number 0 should not be used. </param>
        public WizardStepViewModel(INavigationContext context, string title, Action raiseCommandChangesAction, object sharedData, int stepNumber)
            : base(context)
        {
            _stepNumber = stepNumber;
            Title = title;
            // Written to the field directly, so no change notification is raised during
            // construction.
            _sharedData = sharedData;
            _raiseCommandChangesAction = raiseCommandChangesAction;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"> Navigation context for this step</param>
        /// <param name="title">Title of the step</param>
        /// <param name="raiseCommandChangesAction"> Action which can be called to re-evaluate the commands in this step</param>
        /// <param name="sharedData"> Shared data of the owner wizard</param>
        [Obsolete("Marked as obsolete on 06 Apr 2018 By Alex Morgan. Must use constructor with stepNumber to ensure validation works correctly.")]
        public WizardStepViewModel(INavigationContext context, string title, Action raiseCommandChangesAction, object sharedData)
            : base(context)
        {
            _stepNumber = 0;
            Title = title;
            _sharedData = sharedData;
            _raiseCommandChangesAction = raiseCommandChangesAction;
        }

        /// <summary>
        /// Parameter-less Constructor
        /// </summary>
        public WizardStepViewModel()
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raise CanExecute for commands
        /// </summary>
        protected void RaiseCommandChanges()
        {
            // Null when built by the parameterless constructor or after Cleanup, in which case
            // this does nothing.
            if (_raiseCommandChangesAction != null)
            {
                _raiseCommandChangesAction();
            }
        }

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
        /// Adds validations in the shared data which is specific to this step.
        /// </summary>
        public virtual void AddStepValidations()
        {
            // Clears this step's current validation state before the shared data registers the
            // rules for this step number.
            ResetValidation();
            // Shared data that does not implement IWizardSharedData gets no step validations, and
            // nothing is reported.
            if (SharedData != null && SharedData is IWizardSharedData)
            {
                ((IWizardSharedData) SharedData).AddValidation(_stepNumber);
            }
        }

        /// <summary>
        /// Removes validations in the shared data which is specific to this step.
        /// </summary>
        public virtual void RemoveStepValidations()
        {
            // Unlike adding, removal does not reset this step's validation state.
            if (SharedData != null && SharedData is IWizardSharedData)
            {
                ((IWizardSharedData) SharedData).RemoveValidation(_stepNumber);
            }
        }

        /// <summary>
        /// Reset IsDirty of the step.
        /// </summary>
        public virtual void ClearStepIsDirty()
        {
            ClearIsDirty();
        }

        #endregion

        /// <summary>
        /// The shared data belongs to the whole wizard. Every step that holds it calls its Cleanup
        /// here, so with several steps it is cleaned more than once.
        /// </summary>
        public override void Cleanup()
        {
            if(_sharedData!=null && _sharedData is GalaSoft.MvvmLight.ICleanup)
            {
                ((GalaSoft.MvvmLight.ICleanup)_sharedData).Cleanup();
            }
            // Drops the reference back to the owner so that RaiseCommandChanges does nothing after
            // cleanup.
            _raiseCommandChangesAction = null;
            base.Cleanup();
        }
    }
}
