using System;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Patterns.Wizard
{
    public partial class WizardStepViewModel : BaseViewModel
    {
        /// <summary>
        /// Defines the _raiseCommandChangesAction
        /// </summary>
        private Action _raiseCommandChangesAction;

        /// <summary>
        /// Defines the _sharedData
        /// </summary>
        private object _sharedData;

        /// <summary>
        /// Defines the _title
        /// </summary>
        private string _title;

        /// <summary>
        /// Defines the _stepNumber
        /// </summary>
        private int _stepNumber = 0;

        /// <summary>
        /// Defines the _isSelected
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Defines the _isVisible
        /// </summary>
        private bool _isVisible = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="title">The <see cref="string"/></param>
        /// <param name="raiseCommandChangesAction">The <see cref="Action"/></param>
        /// <param name="sharedData">The <see cref="object"/></param>
        public WizardStepViewModel(INavigationContext context, string title, Action raiseCommandChangesAction, object sharedData, int stepNumber) : base(context)
        {
            // The step number keys this step's validation rules in the shared data; steps built
            // with the obsolete constructor all share step 0.
            _stepNumber = stepNumber;
            Title = title;
            _sharedData = sharedData;
            _raiseCommandChangesAction = raiseCommandChangesAction;
        }

        /// <summary>
        /// A step with only its navigation context; title and shared data are set later.
        /// </summary>
        public WizardStepViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="title">The <see cref="string"/></param>
        /// <param name="raiseCommandChangesAction">The <see cref="Action"/></param>
        /// <param name="sharedData">The <see cref="object"/></param>
        [Obsolete("Marked as obsolete on 06 Apr 2018 By Alex Morgan. Must use constructor with stepNumber to ensure validation works correctly.")]
        public WizardStepViewModel(INavigationContext context, string title, Action raiseCommandChangesAction, object sharedData) : base(context)
        {
            // All steps built this way use step 0, so their validations add to and remove from the
            // same group.
            _stepNumber = 0;
            Title = title;
            _sharedData = sharedData;
            _raiseCommandChangesAction = raiseCommandChangesAction;
        }

        /// <summary>
        /// The RaiseCommandChanges
        /// </summary>
        protected void RaiseCommandChanges()
        {
            // The callback is optional and is cleared by Cleanup, so this becomes a no-op after
            // cleanup.
            if (_raiseCommandChangesAction != null)
            {
                _raiseCommandChangesAction();
            }
        }

        /// <summary>
        /// The AddStepValidations
        /// </summary>
        public virtual void AddStepValidations()
        {
            // Existing validation is reset first so that adding rules for a step again does not
            // stack on top of the previous ones.
            ResetValidation();
            // Shared data that does not implement IWizardSharedData carries no step validation;
            // the step then only has its reset state.
            if (SharedData != null && SharedData is IWizardSharedData)
            {
                // Add validation for step number = _stepNumber
                ((IWizardSharedData)SharedData).AddValidation(_stepNumber);
            }
        }

        /// <summary>
        /// The RemoveStepValidations
        /// </summary>
        public virtual void RemoveStepValidations()
        {
            // Removes only the rules registered under this step's number; rules of other steps
            // stay in place.
            if (SharedData != null && SharedData is IWizardSharedData)
            {
                ((IWizardSharedData)SharedData).RemoveValidation(_stepNumber);
            }
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The shared data may be passed to several steps and the wizard, so its Cleanup can
            // run more than once.
            if (_sharedData != null)
            {
                var cleanup = _sharedData as ICleanup;
                if (cleanup != null)
                {
                    cleanup.Cleanup();
                }
                cleanup = null;
            }
            // Dropping the callback stops a step that has been cleaned up from driving the
            // wizard's command refresh.
            _raiseCommandChangesAction = null;
            base.Cleanup();
        }
    }


    /// <summary>
    /// Defines the <see cref="WizardStepViewModel{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class WizardStepViewModel<T> : BaseViewModel
        where T : new()
    {
        /// <summary>
        /// Defines the _raiseCommandChangesAction
        /// </summary>
        private Action _raiseCommandChangesAction;

        /// <summary>
        /// Defines the _sharedData
        /// </summary>
        private T _sharedData;

        /// <summary>
        /// Defines the _title
        /// </summary>
        private string _title;

        /// <summary>
        /// Defines the _stepNumber
        /// </summary>
        private int _stepNumber = 0;

        /// <summary>
        /// Defines the _isSelected
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Defines the _isVisible
        /// </summary>
        private bool _isVisible = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepViewModel{T}"/> class.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="title">The <see cref="string"/></param>
        /// <param name="raiseCommandChangesAction">The <see cref="Action"/></param>
        /// <param name="sharedData">The T</param>
        public WizardStepViewModel(INavigationContext context, string title, Action raiseCommandChangesAction, T sharedData, int length) : base(context)
        {
            // Without this the step number stays 0 and the step's validation group clashes with
            // every other step created the same way.
            _stepNumber = length;
            Title = title;
            _sharedData = sharedData;
            _raiseCommandChangesAction = raiseCommandChangesAction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardStepViewModel{T}"/> class.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="title">The <see cref="string"/></param>
        /// <param name="raiseCommandChangesAction">The <see cref="Action"/></param>
        /// <param name="sharedData">The T</param>
        /// <summary>
        /// Parameter-less Constructor
        /// </summary>
        public WizardStepViewModel()
        {
        }

        /// <summary>
        /// A step with a title only, as the designer builds it.
        /// </summary>
        public WizardStepViewModel(INavigationContext context, string title) : base(context)
        {
            Title = title;
        }

        /// <summary>
        /// A step whose command states are refreshed through <paramref name="raiseCommandChangesAction"/>.
        /// </summary>
        public WizardStepViewModel(INavigationContext context, string title, Action raiseCommandChangesAction) : base(context)
        {
            Title = title;
            _raiseCommandChangesAction = raiseCommandChangesAction;
        }

        [Obsolete("Marked as obsolete on 06 Apr 2018 By Alex Morgan. Must use constructor with stepNumber to ensure validation works correctly.")]
        public WizardStepViewModel(INavigationContext context, string title, Action raiseCommandChangesAction, T sharedObject) : base(context)
        {
            // The step number keeps its initial value of 0 for steps built this way.
            Title = title;
            _sharedData = sharedObject;
            _raiseCommandChangesAction = raiseCommandChangesAction;
        }

        /// <summary>
        /// The RaiseCommandChanges
        /// </summary>
        protected void RaiseCommandChanges()
        {
            if (_raiseCommandChangesAction != null)
            {
                _raiseCommandChangesAction();
            }
        }

        /// <summary>
        /// The AddStepValidations
        /// </summary>
        public virtual void AddStepValidations()
        {
            ResetValidation();
            // A value type T is never null here, but it only gets step validation when it
            // implements IWizardSharedData.
            if (SharedData != null)
            {
                var sharedData = SharedData as IWizardSharedData;
                if (sharedData != null) ((IWizardSharedData)SharedData).AddValidation(_stepNumber);
            }
        }

        /// <summary>
        /// The RemoveStepValidations
        /// </summary>
        public virtual void RemoveStepValidations()
        {
            if (SharedData != null)
            {
                var sharedData = SharedData as IWizardSharedData;
                if (sharedData != null) ((IWizardSharedData)SharedData).RemoveValidation(_stepNumber);
            }
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The same shared data can reach several steps and the wizard itself, so its Cleanup
            // may run more than once.
            if (_sharedData != null)
            {
                var cleanup = _sharedData as ICleanup;
                if (cleanup != null)
                {
                    cleanup.Cleanup();
                }
                cleanup = null;
            }
            _raiseCommandChangesAction = null;
            base.Cleanup();
        }
    }
}
