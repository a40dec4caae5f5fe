using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight;
using Microsoft.Practices.Prism.PubSubEvents;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Base of every view model: busy and dirty tracking shared with the navigation context, property
    /// validation (<see cref="IDataErrorInfo"/>), cancellation of the current operation and the view-model services.
    /// </summary>
    public abstract class BaseViewModel : ViewModelBase, IDataErrorInfo
    {
        private readonly string _id = Guid.NewGuid().ToString();
        private readonly Dictionary<string, Func<string>> _validationRules = new Dictionary<string, Func<string>>();
        private List<string> _propertiesToValidate;
        private NavigationContext _navigationContext;
        private IViewModelService _vmService;
        private CancellationTokenSource _cancellationTokenSource;
        private object _parameter;
        private int _busyCount;
        private bool _isDirty;
        private bool _isValidated;
        protected bool _isSelected;
        private bool _isVisible = true;
        private bool _isTabValid = true;
        private string _title;
        private string _description;
        private ViewModelPropertyMetadata _propertyMetadata;
        private HashSet<string> _raisingDependents;

        /// <summary>
        /// Creates a view model that has no navigation context yet.
        /// </summary>
        protected BaseViewModel()
        {
        }

        /// <summary>
        /// Creates a view model inside the given navigation context.
        /// </summary>
        /// <param name="navigationContext">The context of the view the model belongs to.</param>
        protected BaseViewModel(INavigationContext navigationContext)
        {
            _navigationContext = Services.Default.NavigationContext.From(navigationContext);
        }

        /// <summary>
        /// Raised when <see cref="IsDirty"/> changes.
        /// </summary>
        public event EventHandler IsDirtyChanged;

        /// <summary>
        /// Raised when <see cref="IsBusy"/> changes.
        /// </summary>
        public event EventHandler IsBusyChanged;

        /// <summary>
        /// Gets the unique identifier of this instance, used as a messaging token.
        /// </summary>
        public string ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets or sets the navigation context of the view this model belongs to. It is typed as the class, not
        /// the interface, so that subclasses can write <c>NavigationContext.DesignContext()</c> (the static
        /// member of the class of the same name) in their constructor initialisers.
        /// </summary>
        public NavigationContext NavigationContext
        {
            get { return _navigationContext; }
            set { Set(() => NavigationContext, ref _navigationContext, value); }
        }

        /// <summary>
        /// Joins the view model to the context of the view that shows it.
        /// </summary>
        public virtual void HookContext(INavigationContext navigationContext)
        {
            NavigationContext = Services.Default.NavigationContext.From(navigationContext);
        }

        /// <summary>
        /// Gets the view-model services (data, dialogs, navigation, session).
        /// </summary>
        public IViewModelService VMService
        {
            get
            {
                if (_vmService == null && !IsInDesignMode)
                {
                    _vmService = ServiceLocator.Current.GetInstance<IViewModelService>();
                }

                return _vmService;
            }
        }

        /// <summary>
        /// Gets whether the program runs on board (vessel) rather than in the office; set by the
        /// "IsVesselView" application setting.
        /// </summary>
        public bool IsVesselView
        {
            get { return InstallationSettings.IsVesselView; }
        }

        /// <summary>
        /// Gets whether the office program is used by a vessel's user (one whose user detail names a vessel site).
        /// </summary>
        public bool IsVesselOfficeUserView
        {
            get { return !IsVesselView && !string.IsNullOrWhiteSpace(VMService?.ModuleService?.VesselUserDetail?.SiteId); }
        }

        /// <summary>
        /// Gets the page addresses of the chat, from the "VChatVLinkURLReferences" application setting.
        /// </summary>
        public VChatVLinkURLReferences VChatVLinkURLReferences
        {
            get { return InstallationSettings.VChatVLinkURLReferences; }
        }

        /// <summary>
        /// Gets whether daughter craft (boats carried by a vessel) are managed: the global setting of the same name.
        /// </summary>
        public bool IsDaughterCraftApplicable
        {
            get
            {
                var settings = VMService?.ModuleService?.GlobalSettings;
                return settings != null && settings.IsDaughterCraftApplicable;
            }
        }

        /// <summary>
        /// Gets or sets the parameter the view model was opened or refreshed with.
        /// </summary>
        public object Parameter
        {
            get
            {
                return _parameter;
            }

            set
            {
                if (Set(() => Parameter, ref _parameter, value))
                {
                    OnParameterChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public virtual string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public virtual string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        /// <summary>
        /// Gets or sets whether the item is selected.
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the item is visible.
        /// </summary>
        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        /// <summary>
        /// Gets or sets whether the tab that shows this model is valid.
        /// </summary>
        public bool IsTabValid
        {
            get { return _isTabValid; }
            set { Set(() => IsTabValid, ref _isTabValid, value); }
        }

        #region Busy

        /// <summary>
        /// Gets whether an operation of this model is running.
        /// </summary>
        public bool IsBusy
        {
            get { return _busyCount > 0; }
        }

        /// <summary>
        /// Marks the start of an operation; the model and its context stay busy until every start is matched by
        /// <see cref="RemoveIsBusy"/>.
        /// </summary>
        public void AddIsBusy()
        {
            _busyCount++;
            _navigationContext?.AddIsBusy();
            if (_busyCount == 1)
            {
                RaiseIsBusyChanged();
            }
        }

        /// <summary>
        /// Marks the end of an operation.
        /// </summary>
        public void RemoveIsBusy()
        {
            if (_busyCount == 0)
            {
                return;
            }

            _busyCount--;
            _navigationContext?.RemoveIsBusy();
            if (_busyCount == 0)
            {
                RaiseIsBusyChanged();
            }
        }

        /// <summary>
        /// Keeps the model busy until the given operation has run.
        /// </summary>
        /// <param name="task">The running operation.</param>
        public async Task AddIsBusyAsync(Task task)
        {
            AddIsBusy();
            try
            {
                await task;
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Ends every running operation of this model.
        /// </summary>
        public void ClearIsBusy()
        {
            while (_busyCount > 0)
            {
                _busyCount--;
                _navigationContext?.RemoveIsBusy();
            }

            RaiseIsBusyChanged();
        }

        /// <summary>
        /// Called when <see cref="IsBusy"/> changes.
        /// </summary>
        protected virtual void OnIsBusyChanged()
        {
        }

        private void RaiseIsBusyChanged()
        {
            RaisePropertyChanged(nameof(IsBusy));
            OnIsBusyChanged();
            IsBusyChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Dirty

        /// <summary>
        /// Gets whether this model has unsaved changes.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
        }

        /// <summary>
        /// Gets how many unsaved changes this model holds: one while it is dirty, else none.
        /// </summary>
        public int IsDirtyCount
        {
            get { return _isDirty ? 1 : 0; }
        }

        /// <summary>
        /// Gets whether this model has no unsaved changes.
        /// </summary>
        public bool IsClean
        {
            get { return !_isDirty; }
        }

        /// <summary>
        /// Marks the model, and through it its navigation context, as changed.
        /// </summary>
        public void AddIsDirty()
        {
            _navigationContext?.AddIsDirty(ID);
            SetIsDirty(true);
        }

        /// <summary>
        /// Takes this model's change off its navigation context.
        /// </summary>
        public void RemoveIsDirty()
        {
            _navigationContext?.RemoveIsDirty(ID);
            SetIsDirty(false);
        }

        /// <summary>
        /// Marks the model as saved.
        /// </summary>
        public virtual void ClearIsDirty()
        {
            _navigationContext?.RemoveIsDirty(ID);
            SetIsDirty(false);
        }

        /// <summary>
        /// Called when <see cref="IsDirty"/> changes.
        /// </summary>
        protected virtual void OnIsDirtyChanged()
        {
        }

        private void SetIsDirty(bool value)
        {
            if (_isDirty == value)
            {
                return;
            }

            _isDirty = value;
            RaisePropertyChanged(nameof(IsDirty));
            RaisePropertyChanged(nameof(IsClean));
            OnIsDirtyChanged();
            IsDirtyChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Gets the validation rules by property name; a rule returns the error message, or null when valid.
        /// </summary>
        public Dictionary<string, Func<string>> ValidationRules
        {
            get { return _validationRules; }
        }

        /// <summary>
        /// Gets whether <see cref="Validate"/> has run, after which errors are shown as properties change.
        /// </summary>
        public bool IsValidated
        {
            get { return _isValidated; }
        }

        /// <summary>
        /// Gets whether every validation rule passes.
        /// </summary>
        public virtual bool IsValid
        {
            get { return _validationRules.Values.All(rule => string.IsNullOrEmpty(rule())); }
        }

        /// <summary>
        /// Gets the messages of every failing rule once the model has been validated.
        /// </summary>
        public virtual string Error
        {
            get
            {
                if (!_isValidated)
                {
                    return null;
                }

                var errors = _validationRules.Values.Select(rule => rule()).Where(e => !string.IsNullOrEmpty(e)).ToList();
                return errors.Any() ? string.Join(Environment.NewLine, errors) : null;
            }
        }

        /// <summary>
        /// Gets the error of a property once the model has been validated.
        /// </summary>
        /// <param name="columnName">The property name.</param>
        public virtual string this[string columnName]
        {
            get
            {
                Func<string> rule;
                if (!_isValidated || columnName == null || !_validationRules.TryGetValue(columnName, out rule))
                {
                    return null;
                }

                return rule();
            }
        }

        /// <summary>
        /// Adds (or replaces) the rule of a property.
        /// </summary>
        public void AddPropertyValidation<T>(Expression<Func<T>> propertyExpression, Func<string> validationFunc)
        {
            _validationRules[GetPropertyName(propertyExpression)] = validationFunc;
        }

        /// <summary>
        /// Removes the rule of a property.
        /// </summary>
        public void RemovePropertyValidation<T>(Expression<Func<T>> propertyExpression)
        {
            var name = GetPropertyName(propertyExpression);
            if (_validationRules.Remove(name))
            {
                RaisePropertyChanged(name);
            }
        }

        /// <summary>
        /// Gets the names of the properties that a partial validation checks (see <see cref="IsValidPropertyGroup"/>).
        /// </summary>
        public List<string> PropertiesToValidate
        {
            get { return _propertiesToValidate ?? (_propertiesToValidate = new List<string>()); }
        }

        /// <summary>
        /// Gets whether the rules of the given properties pass; every rule is checked when no names are given.
        /// </summary>
        /// <param name="propertyNames">The property names, or null for all.</param>
        public bool IsValidPropertyGroup(IEnumerable<string> propertyNames = null)
        {
            if (propertyNames == null)
            {
                return IsValid;
            }

            Func<string> rule;
            return propertyNames.All(name => !_validationRules.TryGetValue(name, out rule) || string.IsNullOrEmpty(rule()));
        }

        /// <summary>
        /// Runs every rule, shows the errors and returns whether all passed.
        /// </summary>
        public virtual bool Validate()
        {
            _isValidated = true;
            foreach (var name in _validationRules.Keys.ToList())
            {
                RaisePropertyChanged(name);
            }

            return IsValid;
        }

        /// <summary>
        /// Hides the errors again until the next <see cref="Validate"/>.
        /// </summary>
        public virtual void ResetValidation()
        {
            _isValidated = false;
            foreach (var name in _validationRules.Keys.ToList())
            {
                RaisePropertyChanged(name);
            }
        }

        #endregion

        #region Cancellation

        /// <summary>
        /// Cancels the running operation, if any, and starts a new one.
        /// </summary>
        public CancellationToken CreateCurrentCancelationToken()
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            return _cancellationTokenSource.Token;
        }

        /// <summary>
        /// Gets the token of the running operation, starting one when none runs.
        /// </summary>
        public CancellationToken GetCurrentCancellationToken()
        {
            if (_cancellationTokenSource == null)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }

            return _cancellationTokenSource.Token;
        }

        /// <summary>
        /// Ends the running operation without cancelling it.
        /// </summary>
        public void ReleaseCurrentCancelationToken()
        {
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }

        /// <summary>
        /// Cancels the running operation.
        /// </summary>
        public void CancelCurrentOperation()
        {
            _cancellationTokenSource?.Cancel();
        }

        #endregion

        #region Event aggregator

        /// <summary>
        /// Records an event-aggregator subscription of a view model with the navigation service, so that a later
        /// instance can find and remove it (the subscriptions outlive the view model).
        /// </summary>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="viewModelName">The name of the subscribing view model.</param>
        /// <param name="token">The subscription token.</param>
        protected void AddEventAggregatorDetails(string eventName, string viewModelName, SubscriptionToken token)
        {
            if (IsInDesignMode)
            {
                return;
            }

            ServiceLocator.Current.GetInstance<INavigationService>().AddEventData(new EventAggregatorData
            {
                EventName = eventName,
                ViewModelName = viewModelName,
                Token = token
            });
        }

        /// <summary>
        /// Stops this model receiving messenger messages.
        /// </summary>
        protected void CleanupMessageReceiever()
        {
            MessengerInstance.Unregister(this);
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Initialises the model; called once before the first refresh.
        /// </summary>
        public virtual void Initialise()
        {
        }

        /// <summary>
        /// Reloads the model for the given parameter.
        /// </summary>
        public virtual void Refresh(object parameter)
        {
        }

        /// <summary>
        /// Reloads the model for its current <see cref="Parameter"/>.
        /// </summary>
        public virtual void Refresh()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Called when <see cref="Parameter"/> changes.
        /// </summary>
        protected virtual void OnParameterChanged()
        {
        }

        /// <summary>
        /// Called when <see cref="IsSelected"/> changes.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {
        }

        /// <summary>
        /// Raises the change of a property, on the dispatcher for a property marked
        /// <see cref="Shared.Common.WpfDispatcherAttribute"/>, then the changes of the properties that depend on it
        /// (<see cref="DependsOnAttribute"/>, <see cref="PropertyDependencyAttribute"/>).
        /// </summary>
        /// <param name="propertyName">The property name; empty for every property.</param>
        public override void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (_propertyMetadata == null)
            {
                _propertyMetadata = ViewModelPropertyMetadata.For(GetType());
            }

            if (_propertyMetadata.IsEmpty || string.IsNullOrEmpty(propertyName))
            {
                base.RaisePropertyChanged(propertyName);
                return;
            }

            if (_propertyMetadata.IsDispatcherProperty(propertyName))
            {
                RaisePropertyChangedOnDispatcher(propertyName);
            }
            else
            {
                base.RaisePropertyChanged(propertyName);
            }

            var dependents = _propertyMetadata.GetDependents(propertyName);
            if (dependents.Count == 0)
            {
                return;
            }

            if (_raisingDependents == null)
            {
                _raisingDependents = new HashSet<string>(StringComparer.Ordinal);
            }

            if (!_raisingDependents.Add(propertyName))
            {
                return;
            }

            try
            {
                foreach (var dependent in dependents)
                {
                    RaisePropertyChanged(dependent);
                }
            }
            finally
            {
                _raisingDependents.Remove(propertyName);
            }
        }

        // Kept apart so that WPF is loaded only for a property that asks for the dispatcher.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaisePropertyChangedOnDispatcher(string propertyName)
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(() => base.RaisePropertyChanged(propertyName));
            }
            else
            {
                base.RaisePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Raises the change of a property given by an expression.
        /// </summary>
        protected new virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            base.RaisePropertyChanged(propertyExpression);
        }

        /// <summary>
        /// Cancels the running operation, ends busy and dirty state, drops the rules and unregisters from the messenger.
        /// </summary>
        public override void Cleanup()
        {
            _cancellationTokenSource?.Cancel();
            ReleaseCurrentCancelationToken();
            if (_busyCount > 0)
            {
                ClearIsBusy();
            }

            if (_isDirty)
            {
                _navigationContext?.RemoveIsDirty(ID);
                _isDirty = false;
            }

            _validationRules.Clear();
            base.Cleanup();
        }

        #endregion
    }
}
