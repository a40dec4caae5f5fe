using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ValidationAttributes;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A view model that wraps an entity (a data contract) with change tracking, validation and the save, delete
    /// and edit workflow. Property setters of subclasses call <see cref="AddConditionalIsDirty"/>, which marks the
    /// wrapper dirty once marking has started (from construction, or from <see cref="SetStartMarkDirty"/>).
    /// </summary>
    /// <typeparam name="T">The type of the wrapped entity.</typeparam>
    public abstract class BaseEntityWrapper<T> : BaseWrapper<T>, IScrollItem
    {
        private static readonly ConcurrentDictionary<Type, KeyValuePair<PropertyInfo, Attribute>[]> AttributeRules =
            new ConcurrentDictionary<Type, KeyValuePair<PropertyInfo, Attribute>[]>();

        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly bool _validateOnPropertyChanged;
        private readonly bool _startMarkingDirty;
        private T _original;
        private T _entity;
        private bool _isNew;
        private bool _isMarkingDirty;
        private bool _isRevalidating;
        private int _index;
        private ScrollGroup _group;
        private bool _isDummy;
        private RelayCommand _saveCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _editCommand;

        /// <summary>
        /// Creates a wrapper for a new entity of type <typeparamref name="T"/> (when it has a parameterless constructor).
        /// </summary>
        protected BaseEntityWrapper()
            : this(CreateEntity(), null, true, true, true)
        {
        }

        /// <summary>
        /// Creates a wrapper for an entity.
        /// </summary>
        /// <param name="entity">The wrapped entity.</param>
        /// <param name="context">The navigation context of the view.</param>
        /// <param name="isNew">Whether the entity has not been saved yet.</param>
        /// <param name="isStartMarkingDirty">Whether changes mark the wrapper dirty from now on; otherwise marking
        /// starts with <see cref="SetStartMarkDirty"/>.</param>
        /// <param name="validateOnPropertyChanged">Whether, once validated, a change to a property with a rule
        /// validates again.</param>
        protected BaseEntityWrapper(T entity, INavigationContext context = null, bool isNew = false, bool isStartMarkingDirty = true, bool validateOnPropertyChanged = true)
            : base(context)
        {
            _entity = entity;
            _isNew = isNew;
            _isMarkingDirty = isStartMarkingDirty;
            _validateOnPropertyChanged = validateOnPropertyChanged;
            _startMarkingDirty = isStartMarkingDirty;
            _original = Snapshot(entity);
            AddAttributeValidationRules();
            PropertyChanged += OnWrapperPropertyChanged;
            RunInitialisers(InitType.OnEntityAssignment);
        }

        /// <summary>
        /// Raised after a save; the argument tells whether it succeeded.
        /// </summary>
        public event EventHandler<EventArgs<bool>> SaveExecuted;

        /// <summary>
        /// Raised after a delete; the argument tells whether it succeeded.
        /// </summary>
        public event EventHandler<EventArgs<bool>> DeleteExecuted;

        /// <summary>
        /// Gets or sets the wrapped entity; setting it raises a change of every property.
        /// </summary>
        public override T Entity
        {
            get
            {
                return _entity;
            }

            set
            {
                _entity = value;
                _original = Snapshot(value);
                OnEntityChanged();
                RunInitialisers(InitType.OnEntityAssignment);
                RaisePropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets whether the entity has not been saved yet.
        /// </summary>
        public bool IsNew
        {
            get { return _isNew; }
            set { Set(() => IsNew, ref _isNew, value); }
        }

        /// <summary>
        /// Raised when the view of the wrapper has loaded (a placeholder row then asks for its page).
        /// </summary>
        public event EventHandler ViewLoaded;

        /// <summary>
        /// Gets or sets the group of the wrapper in a grouped, scrolling list.
        /// </summary>
        public ScrollGroup Group
        {
            get { return _group; }
            set { Set(() => Group, ref _group, value); }
        }

        /// <summary>
        /// Gets or sets whether the wrapper is a placeholder row for an item not loaded yet.
        /// </summary>
        public bool IsDummy
        {
            get { return _isDummy; }
            set { Set(() => IsDummy, ref _isDummy, value); }
        }

        /// <summary>
        /// Tells that the view of the wrapper has loaded.
        /// </summary>
        public void OnViewLoaded()
        {
            ViewLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets the position of the wrapper in its list.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { Set(() => Index, ref _index, value); }
        }

        /// <summary>
        /// Gets whether changes mark the wrapper dirty.
        /// </summary>
        public bool IsMarkDirty
        {
            get { return _isMarkingDirty; }
        }

        /// <summary>
        /// Gets the message of the last save or delete, which is shown as a success alert.
        /// </summary>
        public string LastOperationMessage { get; private set; }

        /// <summary>
        /// Gets the command that saves the entity.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave)); }
        }

        /// <summary>
        /// Gets the command that deletes the entity.
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(async () => await Delete(), CanDelete)); }
        }

        /// <summary>
        /// Gets the command that edits the entity.
        /// </summary>
        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(() => ExecuteEdit(Entity), CanEdit)); }
        }

        #region Change tracking

        /// <summary>
        /// Starts marking the wrapper dirty on changes (used after loading, so that loading is not a change).
        /// </summary>
        public void SetStartMarkDirty()
        {
            _isMarkingDirty = true;
        }

        /// <summary>
        /// Stops marking the wrapper dirty on changes.
        /// </summary>
        public void SetStopMarkDirty()
        {
            _isMarkingDirty = false;
        }

        /// <summary>
        /// Marks the wrapper dirty when marking has started; property setters call it after a change.
        /// </summary>
        public void AddConditionalIsDirty()
        {
            if (_isMarkingDirty)
            {
                AddIsDirty();
            }
        }

        /// <inheritdoc />
        protected override void OnIsDirtyChanged()
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Save, delete, edit

        /// <summary>
        /// Gets whether the entity can be saved: it has changes or is new, and nothing runs.
        /// </summary>
        public virtual bool CanSave()
        {
            return !IsBusy && (IsDirty || IsNew);
        }

        /// <summary>
        /// Gets whether the entity can be deleted: it has been saved and nothing runs.
        /// </summary>
        public virtual bool CanDelete()
        {
            return !IsBusy && !IsNew;
        }

        /// <summary>
        /// Gets whether the entity can be edited.
        /// </summary>
        public virtual bool CanEdit()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Validates and saves the entity: on success the saved entity replaces the wrapped one, the wrapper is no
        /// longer new nor dirty, and the lists that show it hear an <see cref="EntityChangedMessage{TEntity}"/>
        /// (<see cref="ChangeTypes.Add"/> when it was new, <see cref="ChangeTypes.Update"/> otherwise); <see cref="SaveExecuted"/> tells the outcome.
        /// </summary>
        public async Task Save()
        {
            ValidateInternal(ValidationLayer.Entity);
            if (!Validate())
            {
                SaveExecuted?.Invoke(this, new EventArgs<bool>(false));
                return;
            }

            var wasNew = IsNew;
            var success = false;
            AddIsBusy();
            try
            {
                var response = await ExecuteSave(Entity, CreateCurrentCancelationToken());
                success = response != null && response.OperationSuccess;
                if (success)
                {
                    if (response.Result != null)
                    {
                        _entity = response.Result;
                        RaisePropertyChanged(string.Empty);
                    }

                    _original = Snapshot(_entity);

                    IsNew = false;
                    ClearIsDirty();
                    LastOperationMessage = wasNew ? GetSuccessCreateMessage(Entity) : GetSuccessSaveMessage(Entity);
                    AlertLastOperationMessage();
                    Messenger.Default.Send(new EntityChangedMessage<T>(Entity, wasNew ? ChangeTypes.Add : ChangeTypes.Update, NavigationContext?.ID));
                }
            }
            catch (OperationCanceledException)
            {
                success = false;
            }
            finally
            {
                ReleaseCurrentCancelationToken();
                RemoveIsBusy();
            }

            SaveExecuted?.Invoke(this, new EventArgs<bool>(success));
        }

        /// <summary>
        /// Deletes the entity; on success the lists that show it hear an <see cref="EntityChangedMessage{TEntity}"/> with
        /// <see cref="ChangeTypes.Delete"/>, and <see cref="DeleteExecuted"/> tells the outcome.
        /// </summary>
        public async Task Delete()
        {
            var success = false;
            AddIsBusy();
            try
            {
                var response = await ExecuteDelete(Entity, CreateCurrentCancelationToken());
                success = response != null && response.OperationSuccess;
                if (success)
                {
                    ClearIsDirty();
                    LastOperationMessage = GetSuccessDeleteMessage(Entity);
                    AlertLastOperationMessage();
                    Messenger.Default.Send(new EntityChangedMessage<T>(Entity, ChangeTypes.Delete, NavigationContext?.ID));
                }
            }
            catch (OperationCanceledException)
            {
                success = false;
            }
            finally
            {
                ReleaseCurrentCancelationToken();
                RemoveIsBusy();
            }

            DeleteExecuted?.Invoke(this, new EventArgs<bool>(success));
        }

        /// <summary>
        /// Saves the entity through the data service; the default keeps it as it is.
        /// </summary>
        protected virtual Task<UpdateResponse<T>> ExecuteSave(T entity, CancellationToken token)
        {
            return Task.FromResult(new UpdateResponse<T> { Result = entity });
        }

        /// <summary>
        /// Deletes the entity through the data service; the default deletes nothing remote.
        /// </summary>
        protected virtual Task<UpdateResponse<T>> ExecuteDelete(T entity, CancellationToken token)
        {
            return Task.FromResult(new UpdateResponse<T> { Result = entity });
        }

        /// <summary>
        /// Opens the entity for editing.
        /// </summary>
        protected virtual void ExecuteEdit(T entity)
        {
        }

        /// <summary>
        /// Gets the message shown after a new entity is saved.
        /// </summary>
        protected virtual string GetSuccessCreateMessage(T entity)
        {
            return "The record has been created.";
        }

        /// <summary>
        /// Gets the message shown after an entity is saved.
        /// </summary>
        protected virtual string GetSuccessSaveMessage(T entity)
        {
            return "The record has been saved.";
        }

        /// <summary>
        /// Gets the message shown after an entity is deleted.
        /// </summary>
        protected virtual string GetSuccessDeleteMessage(T entity)
        {
            return "The record has been deleted.";
        }

        /// <summary>
        /// Gets the question asked before an entity is deleted.
        /// </summary>
        protected virtual string GetConfirmDeleteMessage(T entity)
        {
            return "Are you sure you want to delete this record?";
        }

        /// <summary>
        /// Re-evaluates the commands' CanExecute.
        /// </summary>
        protected virtual void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _deleteCommand?.RaiseCanExecuteChanged();
            _editCommand?.RaiseCanExecuteChanged();
            CommandsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised after the commands' CanExecute has been re-evaluated, so an owner can follow.
        /// </summary>
        public event EventHandler<EventArgs> CommandsChanged;

        #endregion

        #region Lifecycle hooks

        /// <summary>
        /// Called when a subclass has created its entity.
        /// </summary>
        protected virtual void OnCreated()
        {
        }

        /// <summary>
        /// Called when a subclass has initialised itself from its entity; runs <see cref="AfterInitialised"/>.
        /// </summary>
        protected virtual void OnInitialised()
        {
            AfterInitialised();
        }

        /// <summary>
        /// Called after the initialisation has finished (by <see cref="OnInitialised"/>).
        /// </summary>
        protected virtual void AfterInitialised()
        {
        }

        /// <summary>
        /// Gets the navigation context the wrapper was created in.
        /// </summary>
        protected INavigationContext Context
        {
            get { return NavigationContext; }
        }

        /// <summary>
        /// Gets whether the wrapper was created marking changes dirty.
        /// </summary>
        protected bool StartMarkingDirty
        {
            get { return _startMarkingDirty; }
        }

        /// <summary>
        /// Adds the rules that the properties' attributes declare (<see cref="ValidationAttribute"/>: a value is
        /// required; <see cref="NumberValidationAttribute"/>: sign, maximum and decimal places). Subclasses add their
        /// own rules, or override it with nothing to validate nothing.
        /// </summary>
        public virtual void AddValidationRule()
        {
            AddAttributeValidationRules();
        }

        /// <summary>
        /// Runs the wrapper's own checks of the given layer, beside its property rules; <see cref="Save"/> runs the
        /// entity layer before validating.
        /// </summary>
        /// <param name="validationLayer">The checks to run.</param>
        protected virtual void ValidateInternal(ValidationLayer validationLayer)
        {
        }

        /// <summary>
        /// Puts the values the entity had when it was loaded or last saved back into it and marks the wrapper clean.
        /// </summary>
        protected virtual void RevertChanges()
        {
            if (_original == null || _entity == null)
            {
                return;
            }

            CopyFields(_original, _entity);
            RaisePropertyChanged(string.Empty);
            ClearIsDirty();
        }

        /// <summary>
        /// Copies the entity values of another wrapper of the same type into this wrapper's entity.
        /// </summary>
        /// <param name="source">The wrapper to copy from.</param>
        protected void CopyValuesFrom(BaseEntityWrapper<T> source)
        {
            if (source == null || source.Entity == null || _entity == null)
            {
                return;
            }

            CopyFields(source.Entity, _entity);
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Wraps the given data: an entity of type <typeparamref name="T"/> becomes the wrapped entity; subclasses
        /// map other objects.
        /// </summary>
        /// <param name="dataDetail">The data to wrap.</param>
        protected virtual void SetClassObject(object dataDetail)
        {
            if (dataDetail is T)
            {
                SetEntity((T)dataDetail);
            }
        }

        /// <summary>
        /// Replaces the wrapped entity.
        /// </summary>
        /// <param name="entity">The new entity.</param>
        protected void SetEntity(T entity)
        {
            Entity = entity;
        }

        /// <summary>
        /// Called when <see cref="Entity"/> is replaced.
        /// </summary>
        protected virtual void OnEntityChanged()
        {
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            PropertyChanged -= OnWrapperPropertyChanged;
            SaveExecuted = null;
            DeleteExecuted = null;
            ViewLoaded = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Runs the methods that the class's <see cref="InitialiserAttribute"/>s name for the given time, once an
        /// entity is there.
        /// </summary>
        /// <param name="initType">The time that has come.</param>
        private void RunInitialisers(InitType initType)
        {
            if (_entity == null)
            {
                return;
            }

            foreach (InitialiserAttribute initialiser in GetType().GetCustomAttributes(typeof(InitialiserAttribute), true))
            {
                if (initialiser.InitType != initType)
                {
                    continue;
                }

                MethodInfo method = null;
                for (var type = GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethod(initialiser.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }

                if (method == null)
                {
                    throw new MissingMethodException(GetType().FullName, initialiser.MethodName);
                }

                method.Invoke(this, null);
            }
        }

        /// <summary>
        /// Shows the message of the last save or delete as a success alert; an empty message shows nothing.
        /// </summary>
        private void AlertLastOperationMessage()
        {
            if (!string.IsNullOrEmpty(LastOperationMessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, LastOperationMessage);
            }
        }

        private void OnWrapperPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isRevalidating || !_validateOnPropertyChanged || !IsValidated || string.IsNullOrEmpty(e.PropertyName)
                || !ValidationRules.ContainsKey(e.PropertyName))
            {
                return;
            }

            _isRevalidating = true;
            try
            {
                Validate();
            }
            finally
            {
                _isRevalidating = false;
            }
        }

        private void AddAttributeValidationRules()
        {
            var rules = AttributeRules.GetOrAdd(GetType(), type => type
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .SelectMany(p => p.GetCustomAttributes(true).OfType<Attribute>()
                    .Where(a => a is ValidationAttribute || a is NumberValidationAttribute || a is DateValidationAttribute)
                    .Select(a => new KeyValuePair<PropertyInfo, Attribute>(p, a)))
                .ToArray());
            foreach (var group in rules.GroupBy(r => r.Key, r => r.Value))
            {
                var property = group.Key;
                var attributes = group.ToArray();
                ValidationRules[property.Name] = () =>
                {
                    var value = property.GetValue(this);
                    return attributes.Select(a => GetAttributeError(a, value, property.Name)).FirstOrDefault(e => e != null);
                };
            }
        }

        private static string GetAttributeError(Attribute attribute, object value, string propertyName)
        {
            var required = attribute as ValidationAttribute;
            if (required != null)
            {
                return required.GetError(value);
            }

            var number = attribute as NumberValidationAttribute;
            if (number != null)
            {
                return number.GetError(value, propertyName);
            }

            return ((DateValidationAttribute)attribute).GetError(value, propertyName);
        }

        private static T Snapshot(T entity)
        {
            if (entity == null || typeof(T).IsValueType)
            {
                return entity;
            }

            return (T)MemberwiseCloneMethod.Invoke(entity, null);
        }

        private static void CopyFields(object source, object target)
        {
            for (var type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (!type.IsInstanceOfType(source))
                {
                    continue;
                }

                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(target, field.GetValue(source));
                    }
                }
            }
        }

        private static T CreateEntity()
        {
            var type = typeof(T);
            if (type.IsAbstract || type.IsInterface || (type.IsClass && type.GetConstructor(Type.EmptyTypes) == null))
            {
                return default(T);
            }

            return (T)Activator.CreateInstance(type);
        }
    }
}
