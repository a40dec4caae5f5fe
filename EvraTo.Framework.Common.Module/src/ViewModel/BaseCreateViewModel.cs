/*
 * Hosts an obsolete wizard that builds a wrapper item and its steps on each Refresh through
 * abstract factories, then selects the first step that is already selected, or else the first
 * step. Next and Back call the current step's GoNext or GoBack and then move by one index in
 * Steps. Next on the last step runs Finish, after an optional confirm dialog, and then calls
 * OnSuccess or OnFailure. The state of the commands is raised again whenever the selected step
 * changes, a step raises NavigationChanged, or the navigation context's busy or dirty state
 * changes. Cleanup releases these subscriptions and the steps.
 */
namespace EvraTo.Framework.Common.Module.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Obsolete
    /// Use the WizardViewModel class instead.
    /// </summary>
    [System.Obsolete("Use WizardViewModel instead of this class")]
    public abstract partial class BaseCreateViewModel<TWrapper, TEntity> : BaseNavigationViewModel where TWrapper : BaseWrapper<TEntity>
    {
        #region Properties

        private SpecialisedObservableCollection<BaseCreateStepViewModel<TWrapper, TEntity>> _steps;

        public SpecialisedObservableCollection<BaseCreateStepViewModel<TWrapper, TEntity>> Steps
        {
            get => _steps;
            private set => Set(() => Steps, ref _steps, value);
        }

        private BaseCreateStepViewModel<TWrapper, TEntity> _selectedStep;

        public BaseCreateStepViewModel<TWrapper, TEntity> SelectedStep
        {
            get => _selectedStep;
            set
            {
                // The old step is captured before Set replaces the field, so that it can be
                // unselected after the change.
                var previous = _selectedStep;
                if (Set(() => SelectedStep, ref _selectedStep, value))
                {
                    if (previous != null)
                    {
                        // Unselecting the old step runs its OnUnSelected. The new step is selected
                        // afterwards in OnSelectedStepChanged.
                        previous.IsSelected = false;
                    }
                    OnSelectedStepChanged(value);
                }
            }
        }

        private TWrapper _item;

        public TWrapper Item
        {
            get => _item;
            private set => Set(() => Item, ref _item, value);
        }

        private object _parameter;

        public object Parameter => _parameter;

        private string _nextLabel;

        public string NextLabel
        {
            get => _nextLabel;
            private set => Set(() => NextLabel, ref _nextLabel, value);
        }
        #endregion

        protected BaseCreateViewModel(string title, string description, EvraTo.Framework.Common.Model.Icons.BaseIconViewModel icon)
            : base(title, description, icon)
        {
            // The label starts as "Next"; UpdateNextLabel turns it into "Finish" when the last
            // step is selected.
            _nextLabel = "Next";
        }

        protected override void Initialise()
        {
            base.Initialise();

            // NavigationContext is used here without a null check. Cleanup removes both
            // subscriptions.
            NavigationContext.IsDirtyChanged += NavigationContextOnIsDirtyChanged;
            NavigationContext.IsBusyChanged += NavigationContextOnIsBusyChanged;
        }

        protected override void Refresh(object parameter)
        {
            base.Refresh(parameter);

            // Kept for Parameter; Cleanup sets it back to null.
            _parameter = parameter;

            // The item is created first, because CreateItems receives it to share among the steps.
            Item = CreateItem(NavigationContext);
            Steps = new SpecialisedObservableCollection<BaseCreateStepViewModel<TWrapper, TEntity>>(CreateItems(NavigationContext, Item));

            // Example: with three steps where only the second reports IsSelected, the second is
            // selected; if none does, the first is. With no steps, SelectedStep is null and both
            // Next and Back are disabled.
            SelectedStep = Steps.FirstOrDefault(x => x.IsSelected) ?? Steps.FirstOrDefault();
            // The handlers are attached after the first selection. The SelectionChanged raised
            // while that step was being selected therefore reaches no handler in this class.
            AddHandlers();
            RaiseCommandChanges();
        }

        #region Commands

        public RelayCommand NextCommand
        {
            get { return _nextCommand ?? (_nextCommand = new RelayCommand(Next, CanNext)); }
        }

        private RelayCommand _nextCommand;

        public override RelayCommand BackCommand
        {
            get { return _backCommand ?? (_backCommand = new RelayCommand(Back, CanBack)); }
        }

        private RelayCommand _backCommand;

        protected virtual bool CanBack()
        {
            // Back is disabled on the first step, and the current step must also allow it through
            // CanGoBack.
            return !IsBusy && SelectedStep != null && !IsFirst() && SelectedStep.CanGoBack();
        }

        protected virtual void Back()
        {
            if (CanBack())
            {
                // GoBack runs on the current step before the selection moves. Index minus one
                // cannot be negative, because CanBack excludes the step at index 0. Example: from
                // index 2 the wizard moves to index 1.
                SelectedStep.GoBack();
                var index = Steps.IndexOf(SelectedStep) - 1;
                var item = Steps[index];
                SelectedStep = item;
            }
        }

        protected virtual bool CanNext()
        {
            // There is no last-step check here, because Next on the last step finishes the wizard
            // instead of moving.
            return !IsBusy && SelectedStep != null && SelectedStep.CanGoNext();
        }

        protected virtual async void Next()
        {
            if (CanNext())
            {
                // GoNext runs on the current step in every case, the last step included.
                SelectedStep.GoNext();
                if (IsLast())
                {
                    // ValidateShowConfirmBeforeFinish returns false unless it is overridden, so
                    // Finish normally runs at once.
                    if (ValidateShowConfirmBeforeFinish())
                    {
                        ShowConfirmBeforeFinish();
                    }
                    else
                    {
                        await OnFinishClick();
                    }
                }
                else
                {
                    // Example: with four steps and index 1 selected, the wizard moves to index 2.
                    // IsLast has already excluded index 3, so the index stays in range.
                    var nextIndex = Steps.IndexOf(SelectedStep) + 1;
                    var next = Steps[nextIndex];
                    SelectedStep = next;
                }
            }
        }
        protected virtual void ShowConfirmBeforeFinish()
        {
            // Finish runs only when the dialog closes with exactly true. "No" or closing without
            // an answer does nothing.
            var parameters = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = "Are you sure you want to continue?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (value) =>
                {
                    if (Equals(value, true))
                    {
                        await OnFinishClick();
                    }
                }
            };
            VMService.DialogService.Confirm(parameters);
        }
        protected async Task OnFinishClick()
        {
            // While busy, CanNext and CanBack return false, so the wizard cannot move while Finish
            // is running.
            AddIsBusy();
            bool result;
            try
            {
                result = await Finish();
            }
            catch (System.Exception)
            {
                result = false;
            }
            finally
            {
                // Busy is removed before the success or failure callbacks run, including when
                // Finish throws, which is treated as a failure.
                RemoveIsBusy();
            }
            if (result)
            {
                OnSuccess();
            }
            else
            {
                OnFailure();
            }
        }

        protected virtual bool CanCancel()
        {
            // Cancel is available whenever there is a navigation context, even while the wizard is
            // busy.
            return NavigationContext != null;
        }

        private void CancelConfirmed(bool? isConfirm)
        {
            // Only an explicit "Yes" closes the wizard. The context's dirty and busy state is
            // cleared first, and then the view closes.
            if (isConfirm == true)
            {
                NavigationContext.ClearIsDirty();
                NavigationContext.ClearIsBusy();
                Close();
            }
        }

        protected virtual void Cancel()
        {
            if (CanCancel())
            {
                VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", CancelConfirmed);
            }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        private RelayCommand _cancelCommand;

        /// <summary>
        /// Reading each command property creates that command if it does not exist yet, so all
        /// three are re-evaluated.
        /// </summary>
        protected void RaiseCommandChanges()
        {
            NextCommand.RaiseCanExecuteChanged();
            BackCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
        }
        #endregion

        protected abstract TWrapper CreateItem(INavigationContext navigationContext);

        protected abstract IEnumerable<BaseCreateStepViewModel<TWrapper, TEntity>> CreateItems(INavigationContext navigationContext, TWrapper item);

        /// <summary>
        /// True is a success; false, or an exception, is a failure. See OnFinishClick.
        /// </summary>
        protected abstract Task<bool> Finish();

        protected abstract void OnSuccess();

        protected abstract void OnFailure();

        private void AddHandlers()
        {
            if (Steps != null)
            {
                // A copy of the steps is iterated, so the list is not enumerated while handlers
                // change.
                var steps = Steps.ToList();
                foreach (var step in steps)
                {
                    step.SelectionChanged += StepOnSelectionChanged;
                    step.NavigationChanged += StepOnNavigationChanged;
                    step.StepComplete += StepOnStepComplete;
                }
            }
        }

        private void RemoveHandlers()
        {
            if (Steps != null)
            {
                var steps = Steps.ToList();
                foreach (var step in steps)
                {
                    step.SelectionChanged -= StepOnSelectionChanged;
                    step.NavigationChanged -= StepOnNavigationChanged;
                    step.StepComplete -= StepOnStepComplete;
                }
            }
        }

        private void StepOnSelectionChanged(object sender, System.EventArgs e)
        {
            // Setting SelectedStep to the step that is already selected does nothing, because Set
            // sees no change. This keeps the round trip through OnSelectedStepChanged from
            // looping.
            BaseCreateStepViewModel<TWrapper, TEntity> stepViewModel = (BaseCreateStepViewModel<TWrapper, TEntity>)sender;
            if (stepViewModel.IsSelected)
            {
                SelectedStep = stepViewModel;
            }
        }

        private void StepOnNavigationChanged(object sender, System.EventArgs e)
        {
            RaiseCommandChanges();
        }

        private void NavigationContextOnIsDirtyChanged(object sender, System.EventArgs e)
        {
            RaiseCommandChanges();
        }

        private void NavigationContextOnIsBusyChanged(object sender, System.EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// True if the user is asked to confirm before the wizard finishes.
        /// </summary>
        protected virtual bool ValidateShowConfirmBeforeFinish()
        {
            return false;
        }

        private void StepOnStepComplete(object sender, System.EventArgs e)
        {
            // Only the completion of the current step advances the wizard. Next may also finish it
            // when that step is the last.
            if (Equals(SelectedStep, sender))
            {
                if (NextCommand.CanExecute(null))
                {
                    NextCommand.Execute(null);
                }
            }
        }

        private void UpdateNextLabel()
        {
            // This is recomputed on every change of selection.
            NextLabel = IsLast() ? "Finish" : "Next";
        }

        private bool IsFirst()
        {
            // IndexOf returns -1 for a step that is not in Steps, so such a step is neither first
            // nor last.
            return SelectedStep != null
                   && Steps != null
                   && Steps.IndexOf(SelectedStep) == 0;
        }

        private bool IsLast()
        {
            // With a single step, IsFirst and IsLast are both true: Back is disabled and Next
            // finishes.
            return SelectedStep != null
                   && Steps != null
                   && Steps.IndexOf(SelectedStep) == Steps.Count - 1;
        }

        protected virtual void OnSelectedStepChanged(BaseCreateStepViewModel<TWrapper, TEntity> selectedStep)
        {
            if (selectedStep != null)
            {
                // Selecting the new step runs its OnSelected, which may lazily load it, and raises
                // SelectionChanged back into this class.
                selectedStep.IsSelected = true;
            }

            UpdateNextLabel();
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContextOnIsDirtyChanged;
                NavigationContext.IsBusyChanged -= NavigationContextOnIsBusyChanged;
            }
            Item?.Cleanup();

            if (Steps != null)
            {
                // The step handlers are removed before the steps are cleaned up. _steps is then
                // cleared directly, without going through the Steps setter.
                RemoveHandlers();
                Steps.CleanupItems();
                Steps.Cleanup();
                _steps = null;
            }
            if (_nextCommand != null)
            {
                _nextCommand = null;
            }
            if (_backCommand != null)
            {
                _backCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }

            if (SelectedStep != null)
            {
                SelectedStep.Cleanup();
                // Going through the setter marks the old step as unselected and runs
                // OnSelectedStepChanged with null.
                SelectedStep = null;
            }

            _parameter = null;

            base.Cleanup();
        }
    }
}
