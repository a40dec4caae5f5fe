using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.Patterns.Wizard
{
    public abstract partial class WizardViewModel : BaseNavigationViewModel
    {
        protected WizardViewModel()
        {
        }

        /// <summary>
        /// A wizard with the title, description and icon its tab shows.
        /// </summary>
        protected WizardViewModel(string title, string description, EvraTo.Framework.Common.Model.Icons.BaseIconViewModel icon = null)
            : base(title, description, icon)
        {
        }

        /// <summary>
        /// Defines the _sharedData
        /// </summary>
        private object _sharedData;

        /// <summary>
        /// Defines the _steps
        /// </summary>
        private SpecialisedObservableCollection<WizardStepViewModel> _steps = new SpecialisedObservableCollection<WizardStepViewModel>();

        /// <summary>
        /// Defines the _currentStep
        /// </summary>
        private WizardStepViewModel _currentStep;

        /// <summary>
        /// Defines the _nextLabel
        /// </summary>
        private string _nextLabel;

        /// <summary>
        /// Defines the _cancelCommand
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Defines the _nextCommand
        /// </summary>
        private RelayCommand _nextCommand;

        /// <summary>
        /// Defines the _backCommand
        /// </summary>
        private RelayCommand _backCommand;

        /// <summary>
        /// Builds the steps from CreateItems.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            Steps = new SpecialisedObservableCollection<WizardStepViewModel>(CreateItems(NavigationContext));
        }

        /// <summary>
        /// The CreateItems
        /// </summary>
        /// <param name="navigationContext">The <see cref="INavigationContext"/></param>
        /// <returns>The <see cref="IEnumerable{WizardStepViewModel}"/></returns>
        protected abstract IEnumerable<WizardStepViewModel> CreateItems(INavigationContext navigationContext);

        /// <summary>
        /// The Finish
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        protected abstract Task Finish();

        /// <summary>
        /// Gets the CancelCommand
        /// </summary>
        public RelayCommand CancelCommand
        {
            // Commands are created lazily on first binding and are recreated if asked for after
            // Cleanup nulls them.
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// Gets the NextCommand
        /// </summary>
        public RelayCommand NextCommand
        {
            get { return _nextCommand ?? (_nextCommand = new RelayCommand(Next, CanNext)); }
        }

        /// <summary>
        /// Gets the BackCommand
        /// </summary>
        public override RelayCommand BackCommand
        {
            get { return _backCommand ?? (_backCommand = new RelayCommand(Back, CanBack)); }
        }

        /// <summary>
        /// The CanBack
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected virtual bool CanBack()
        {
            // Back is disabled while busy, on the first step, or when the step vetoes it; a step
            // at index 0 counts as first even if it is hidden.
            return !IsBusy && CurrentStep != null && !IsFirst() && CurrentStep.CanGoBack();
        }

        /// <summary>
        /// The Back
        /// </summary>
        protected virtual void Back()
        {
            // Checked again because the command may be invoked without the UI having requested
            // CanExecute first.
            if (CanBack() && GetPreviousStep() != null)
            {
                // The current step gets its GoBack hook before the switch, while it is still the
                // current step.
                CurrentStep.GoBack();
                // Hidden steps are skipped; if all earlier steps are hidden the current step
                // stays as it is.
                CurrentStep = GetPreviousStep();
            }
        }



        /// <summary>
        /// The CanNext
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected virtual bool CanNext()
        {
            // Next stays enabled on the last visible step, where it finishes the wizard instead of
            // moving on.
            return !IsBusy && CurrentStep != null && CurrentStep.CanGoNext();
        }

        /// <summary>
        /// The Next
        /// </summary>
        protected virtual async void Next()
        {
            if (CanNext())
            {
                // An invalid step stays current and neither GoNext nor Finish runs.
                if (CurrentStep.Validate())
                {
                    CurrentStep.GoNext();
                    var next = GetNextStep();
                    // No visible step after the current one, so this step is the last and the
                    // wizard finishes; the current step stays as it is.
                    if (next == null)
                    {
                        await Finish();
                    }
                    else
                    {
                        CurrentStep = next;
                    }
                }
            }
        }

        /// <summary>
        /// The wizard can be cancelled while no step is busy.
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected virtual bool CanCancel()
        {
            return !IsBusy;
        }

        /// <summary>
        /// The Cancel
        /// </summary>
        protected void Cancel()
        {
            //if Navigation context is dirty prompt for user input
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                // The confirmation callback only cancels on an explicit yes; a no or a dismissed
                // dialog, passed as null, keeps the wizard open.
                VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", CancelConfirmed);
            }
            else
            {
                // PrepareCancel always runs before Close, so any teardown it does happens while
                // the view is still open.
                PrepareCancel();
                Close();
            }
        }

        /// <summary>
        /// The CancelConfirmed
        /// </summary>
        /// <param name="isConfirm">The <see cref="bool?"/></param>
        private void CancelConfirmed(bool? isConfirm)
        {
            // bool? compared with true so that both false and null mean the user kept the wizard
            // open.
            if (isConfirm == true)
            {
                PrepareCancel();
                Close();
            }
        }

        /// <summary>
        /// The GetNextStep
        /// </summary>
        /// <returns>The <see cref="WizardStepViewModel"/></returns>
        private WizardStepViewModel GetNextStep()
        {
            WizardStepViewModel nextStep = null;
            // If the current step is not in Steps, IndexOf gives -1, so the search starts at index
            // 0 and returns the first visible step.
            var nextStepIndex = Steps.IndexOf(CurrentStep) + 1;
            var foundNextStep = false;
            // Example: with steps [A, B(hidden), C] and A current, the index goes 1 then 2 and
            // returns C; past the end it returns null.
            while (!foundNextStep && nextStepIndex < Steps.Count && nextStepIndex >= 0)
            {
                if (Steps[nextStepIndex].IsVisible)
                {
                    foundNextStep = true;
                    nextStep = Steps[nextStepIndex];
                    break;
                }
                else
                {
                    nextStepIndex++;
                }
            }
            return nextStep;
        }

        /// <summary>
        /// The GetPreviousStep
        /// </summary>
        /// <returns>The <see cref="WizardStepViewModel"/></returns>
        private WizardStepViewModel GetPreviousStep()
        {
            WizardStepViewModel nextStep = null;
            // If the current step is not in Steps, the start index is -2 and the loop never runs,
            // so null is returned.
            var nextStepIndex = Steps.IndexOf(CurrentStep) - 1;
            var foundNextStep = false;
            while (!foundNextStep && nextStepIndex < Steps.Count && nextStepIndex >= 0)
            {
                if (Steps[nextStepIndex].IsVisible)
                {
                    foundNextStep = true;
                    nextStep = Steps[nextStepIndex];
                    break;
                }
                else
                {
                    nextStepIndex--;
                }
            }
            return nextStep;
        }

        /// <summary>
        /// The IsFirst
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsFirst()
        {
            // Checks the list position, not visibility, so a hidden first step makes the first
            // visible step look like it is not first.
            return CurrentStep != null && Steps != null && Steps.IndexOf(CurrentStep) == 0;
        }

        /// <summary>
        /// Refreshes Next, Back and Cancel, and the Next label (Finish on the last visible step).
        /// </summary>
        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            NextLabel = Steps != null && Steps.Contains(CurrentStep) && GetNextStep() == null ? "Finish" : "Next";
            NextCommand.RaiseCanExecuteChanged();
            BackCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The ClearAllIsDirty
        /// </summary>
        public void ClearAllIsDirty()
        {
            // Every step is cleared, including hidden ones, before the wizard's own dirty state.
            if (Steps != null && Steps.Any())
            {
                foreach (WizardStepViewModel nextVm in Steps)
                {
                    nextVm.ClearStepIsDirty();
                }
            }
            ClearIsDirty();
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The current step is cleaned here and then again in the loop below, because it is
            // also in Steps; step Cleanup must tolerate running twice.
            if (CurrentStep != null)
            {
                CurrentStep.Cleanup();
                CurrentStep = null;
            }

            if (_steps != null)
            {
                // The count is taken once and index 0 is always removed, so the loop removes every
                // item while the list shrinks.
                var count = _steps.Count;
                for (int i = 0; i < count; i++)
                {
                    _steps[0].Cleanup();
                    _steps.RemoveAt(0);
                }

                _steps.Cleanup();
                _steps = null;
            }
            // Commands are only dropped, not disabled; a later read of the properties builds new
            // commands.
            _nextCommand = null;
            _backCommand = null;
            _cancelCommand = null;
            // Shared data is cleaned after the steps, which may already have cleaned it through
            // the same reference.
            if (_sharedData != null)
            {
                var cleanup = _sharedData as ICleanup;
                if (cleanup != null)
                {
                    cleanup.Cleanup();
                }
                cleanup = null;
            }
            base.Cleanup();
        }

        public object SharedData
        {
            get { return _sharedData; }
            set
            {
                _sharedData = value;
                RaisePropertyChanged(() => SharedData);
            }
        }

        public SpecialisedObservableCollection<WizardStepViewModel> Steps
        {
            get { return _steps; }
            set
            {
                _steps = value;
                RaisePropertyChanged(() => Steps);
            }
        }

        public WizardStepViewModel CurrentStep
        {
            get { return _currentStep; }
            set
            {
                // The step left is deselected and the step shown selected, which runs its OnSelected.
                if (_currentStep != null && _currentStep != value)
                {
                    _currentStep.IsSelected = false;
                }

                _currentStep = value;
                if (_currentStep != null)
                {
                    _currentStep.IsSelected = true;
                }

                RaisePropertyChanged(() => CurrentStep);
                RaiseCommandChanges();
            }
        }

        public string NextLabel
        {
            get { return _nextLabel; }
            set
            {
                _nextLabel = value;
                RaisePropertyChanged(() => NextLabel);
            }
        }
    }

    /// <summary>
    /// Defines the <see cref="WizardViewModel{T}" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract partial class WizardViewModel<T> : BaseNavigationViewModel
        where T : new()
    {
        protected WizardViewModel()
        {
        }

        /// <summary>
        /// A wizard with the title, description and icon its tab shows.
        /// </summary>
        protected WizardViewModel(string title, string description, EvraTo.Framework.Common.Model.Icons.BaseIconViewModel icon)
            : base(title, description, icon)
        {
        }

        /// <summary>
        /// A wizard with the title and description its tab shows, and no icon.
        /// </summary>
        protected WizardViewModel(string title, string description)
            : this(title, description, null)
        {
        }

       /// <summary>
        /// Defines the _sharedData
        /// </summary>
        private T _sharedData;

        /// <summary>
        /// Defines the _steps
        /// </summary>
        private SpecialisedObservableCollection<WizardStepViewModel<T>> _steps = new SpecialisedObservableCollection<WizardStepViewModel<T>>();

        /// <summary>
        /// Defines the _currentStep
        /// </summary>
        private WizardStepViewModel<T> _currentStep;

        /// <summary>
        /// Defines the _nextLabel
        /// </summary>
        private string _nextLabel;

        /// <summary>
        /// Defines the _cancelCommand
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Defines the _nextCommand
        /// </summary>
        private RelayCommand _nextCommand;

        /// <summary>
        /// Defines the _backCommand
        /// </summary>
        private RelayCommand _backCommand;

        /// <summary>
        /// Builds the steps from CreateItems.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            Steps = new SpecialisedObservableCollection<WizardStepViewModel<T>>(CreateItems(NavigationContext));
        }

        /// <summary>
        /// The CreateItems
        /// </summary>
        /// <param name="navigationContext">The <see cref="INavigationContext"/></param>
        /// <returns>The <see cref="IEnumerable{WizardStepViewModel{T}}"/></returns>
        protected abstract IEnumerable<WizardStepViewModel<T>> CreateItems(INavigationContext navigationContext);

        /// <summary>
        /// The Finish
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        protected abstract Task Finish();

        /// <summary>
        /// Gets the CancelCommand
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// Gets the NextCommand
        /// </summary>
        public RelayCommand NextCommand
        {
            get { return _nextCommand ?? (_nextCommand = new RelayCommand(Next, CanNext)); }
        }

        /// <summary>
        /// Gets the BackCommand
        /// </summary>
        public override RelayCommand BackCommand
        {
            get { return _backCommand ?? (_backCommand = new RelayCommand(Back, CanBack)); }
        }

        /// <summary>
        /// The CanBack
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected virtual bool CanBack()
        {
            // Back is disabled while busy, on the first listed step, or when the step vetoes
            // leaving.
            return !IsBusy && CurrentStep != null && !IsFirst() && CurrentStep.CanGoBack();
        }

        /// <summary>
        /// The Back
        /// </summary>
        protected virtual void Back()
        {
            if (CanBack() && GetPreviousStep() != null)
            {
                CurrentStep.GoBack();
                CurrentStep = GetPreviousStep();
            }
        }
        /// <summary>
        /// The CanNext
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected virtual bool CanNext()
        {
            return !IsBusy && CurrentStep != null && CurrentStep.CanGoNext();
        }

        /// <summary>
        /// The Next
        /// </summary>
        protected virtual async void Next()
        {
            if (CanNext())
            {
                if (CurrentStep.Validate())
                {
                    CurrentStep.GoNext();
                    var next = GetNextStep();
                    // No later visible step means this was the last one, so the wizard finishes
                    // and the current step stays unchanged.
                    if (next == null)
                    {
                        await Finish();
                    }
                    else
                    {
                        CurrentStep = next;
                    }
                }
            }
        }

        /// <summary>
        /// The wizard can be cancelled while no step is busy.
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected virtual bool CanCancel()
        {
            return !IsBusy;
        }

        /// <summary>
        /// The Cancel
        /// </summary>
        protected void Cancel()
        {
            //if Navigation context is dirty prompt for user input
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", CancelConfirmed);
            }
            else
            {
                PrepareCancel();
                Close();
            }
        }

        /// <summary>
        /// The CancelConfirmed
        /// </summary>
        /// <param name="isConfirm">The <see cref="bool?"/></param>
        private void CancelConfirmed(bool? isConfirm)
        {
            if (isConfirm == true)
            {
                PrepareCancel();
                Close();
            }
        }

        /// <summary>
        /// The GetNextStep
        /// </summary>
        /// <returns>The <see cref="WizardStepViewModel"/></returns>
        private WizardStepViewModel<T> GetNextStep()
        {
            WizardStepViewModel<T> nextStep = null;
            // IndexOf returns -1 for a step not in the list, so the search then starts at the
            // first step.
            var nextStepIndex = Steps.IndexOf(CurrentStep) + 1;
            var foundNextStep = false;
            while (!foundNextStep && nextStepIndex < Steps.Count && nextStepIndex >= 0)
            {
                if (Steps[nextStepIndex].IsVisible)
                {
                    foundNextStep = true;
                    nextStep = Steps[nextStepIndex];
                    break;
                }
                else
                {
                    nextStepIndex++;
                }
            }
            return nextStep;
        }

        /// <summary>
        /// The GetPreviousStep
        /// </summary>
        /// <returns>The <see cref="WizardStepViewModel"/></returns>
        private WizardStepViewModel<T> GetPreviousStep()
        {
            WizardStepViewModel<T> nextStep = null;
            // Example: with steps [A, B(hidden), C] and C current, the index goes 1 then 0 and
            // returns A; before 0 it returns null.
            var nextStepIndex = Steps.IndexOf(CurrentStep) - 1;
            var foundNextStep = false;
            while (!foundNextStep && nextStepIndex < Steps.Count && nextStepIndex >= 0)
            {
                if (Steps[nextStepIndex].IsVisible)
                {
                    foundNextStep = true;
                    nextStep = Steps[nextStepIndex];
                    break;
                }
                else
                {
                    nextStepIndex--;
                }
            }
            return nextStep;
        }

        /// <summary>
        /// The IsFirst
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsFirst()
        {
            return CurrentStep != null && Steps != null && Steps.IndexOf(CurrentStep) == 0;
        }

        /// <summary>
        /// Refreshes Next, Back and Cancel, and the Next label (Finish on the last visible step).
        /// </summary>
        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            NextLabel = Steps != null && Steps.Contains(CurrentStep) && GetNextStep() == null ? "Finish" : "Next";
            NextCommand.RaiseCanExecuteChanged();
            BackCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The ClearAllIsDirty
        /// </summary>
        public void ClearAllIsDirty()
        {
            if (Steps != null && Steps.Any())
            {
                foreach (var nextVm in Steps)
                {
                    nextVm.ClearStepIsDirty();
                }
            }
            ClearIsDirty();
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (CurrentStep != null)
            {
                // The current step is also in Steps, so it is cleaned again in the loop below.
                CurrentStep.Cleanup();
                CurrentStep = null;
            }

            if(_steps != null)
            {
                // The count is captured first because RemoveAt(0) shrinks the list on every pass.
                var count = _steps.Count;
                for (int i = 0; i < count; i++)
                {
                    _steps[0].Cleanup();
                    _steps.RemoveAt(0);
                }

                _steps.Cleanup();
                _steps = null;
            }
            _nextCommand = null;
            _backCommand = null;
            _cancelCommand = null;
            // For a value type T this check is always true; only an ICleanup value is cleaned.
            if (_sharedData != null)
            {
                var cleanup = _sharedData as ICleanup;
                if (cleanup != null)
                {
                    cleanup.Cleanup();
                }
                cleanup = null;
            }
            base.Cleanup();
        }

        public T SharedData
        {
            get { return _sharedData; }
            set
            {
                _sharedData = value;
                RaisePropertyChanged(() => SharedData);
            }
        }

        public SpecialisedObservableCollection<WizardStepViewModel<T>> Steps
        {
            get { return _steps; }
            set
            {
                _steps = value;
                RaisePropertyChanged(() => Steps);
            }
        }

        public WizardStepViewModel<T> CurrentStep
        {
            get { return _currentStep; }
            set
            {
                // The step left is deselected and the step shown selected, which runs its OnSelected.
                if (_currentStep != null && _currentStep != value)
                {
                    _currentStep.IsSelected = false;
                }

                _currentStep = value;
                if (_currentStep != null)
                {
                    _currentStep.IsSelected = true;
                }

                RaisePropertyChanged(() => CurrentStep);
                RaiseCommandChanges();
            }
        }

        public string NextLabel
        {
            get { return _nextLabel; }
            set
            {
                _nextLabel = value;
                RaisePropertyChanged(() => NextLabel);
            }
        }
    }
}
