/*
 * One step of an obsolete wizard that works on a wrapper item shared with the other steps.
 * Becoming selected raises SelectionChanged and, when lazy loading is on, loads the step once
 * through Refresh with a new cancellation token. The wizard that owns the step listens to
 * SelectionChanged, NavigationChanged and StepComplete, and calls the abstract CanGoNext, GoNext,
 * CanGoBack and GoBack members when it moves between steps.
 */
namespace EvraTo.Framework.Common.Module.ViewModel
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// Obsolete
    /// Use the WizardStepViewModel class instead.
    /// </summary>
    [Obsolete("Use WizardStepViewModel instead of this class")]
    public abstract partial class BaseCreateStepViewModel<TWrapper, TEntity> : BaseViewModel where TWrapper : BaseWrapper<TEntity>
    {
        #region Properties
        private string _title;

        public string Title
        {
            get => _title;
            set => Set(() => Title, ref _title, value);
        }

        private bool _isSelected;

        public bool IsSelected
        {
            // At design time every step reads as selected, whatever value was stored.
            get => IsInDesignMode || _isSelected;
            set
            {
                // OnSelected or OnUnSelected runs only when the value really changes, so setting
                // the same value twice does nothing the second time.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (value)
                    {
                        OnSelected();
                    }
                    else
                    {
                        OnUnSelected();
                    }
                }
            }
        }

        private readonly TWrapper _item;

        public TWrapper Item => _item;

        private bool _isLoaded;

        public bool IsLoaded => _isLoaded;

        private readonly bool _lazyLoad;

        public bool LazyLoad => _lazyLoad;
        #endregion

        protected BaseCreateStepViewModel(INavigationContext context, TWrapper item, string title, bool lazyLoad = false)
            : base(context)
        {
            _item = item;
            _title = title;
            _lazyLoad = lazyLoad;
        }

        protected virtual void OnSelected()
        {
            // SelectionChanged is raised on every selection and before any loading, so the wizard
            // can make this step its SelectedStep.
            SelectionChanged(this, System.EventArgs.Empty);
            // The step loads at most once: it is skipped when lazy loading is off, when it is
            // already loaded, or while busy.
            if (LazyLoad && !IsLoaded && !IsBusy)
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // The refresh runs synchronously; _isLoaded is set only if it returns without
                    // OperationCanceledException, so a cancelled load is tried again on the next
                    // selection.
                    Refresh(token);

                    _isLoaded = true;
                }
                catch (OperationCanceledException)
                {
                }

                // Whether or not the load was cancelled, the wizard is told to re-evaluate its
                // commands, and then busy is removed.
                RaiseNavigationChanged();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called when the wizard leaves this step.
        /// </summary>
        protected virtual void OnUnSelected()
        {
        }

        /// <summary>
        /// Tells the wizard to re-evaluate whether it can go next or back.
        /// </summary>
        protected void RaiseNavigationChanged()
        {
            NavigationChanged(this, System.EventArgs.Empty);
        }

        public event EventHandler<System.EventArgs> SelectionChanged = delegate { };

        public event EventHandler<System.EventArgs> NavigationChanged = delegate { };

        /// <summary>
        /// When this is the wizard's selected step, raising StepComplete makes the wizard execute
        /// its Next command if that command can run.
        /// </summary>
        public event EventHandler<System.EventArgs> StepComplete = delegate { };

        public abstract bool CanGoNext();

        public abstract void GoNext();

        public abstract bool CanGoBack();

        public abstract void GoBack();
    }
}
