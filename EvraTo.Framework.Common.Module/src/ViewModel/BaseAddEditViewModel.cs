namespace EvraTo.Framework.Common.Module.ViewModel
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Events;

    public abstract partial class BaseAddEditViewModel<TEntity> : BaseWrapper<TEntity>
        where TEntity : new()
    {
        /// <summary>
        /// The kind of change: Create for a new entity, Edit for an existing one
        /// </summary>
        private ChangeTypes _changeType;

        /// <summary>
        /// True if the viewmodel should retrieve the entity after a save operation
        /// </summary>
        private readonly bool _refreshOnSave;

        /// <summary>
        /// True if the entity has changed
        /// </summary>
        private bool _isDirty;

        /// <summary>
        /// Command for saving the entity
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Command for deleting the entity
        /// </summary>
        private RelayCommand _delteCommand;

        /// <summary>
        /// The kind of change: Create for a new entity, Edit for an existing one
        /// </summary>
        public ChangeTypes ChangeType => _changeType;

        /// <summary>
        /// True if the viewmodel should retrieve the entity after a save operation
        /// </summary>
        public bool RefreshOnSave => _refreshOnSave;

        /// <summary>
        /// True if the entity has changed
        /// </summary>
        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                // Set returns false when the value is unchanged, so the busy-style dirty count is
                // only adjusted on a real transition; otherwise repeated true assignments would
                // add the dirty marker more than once.
                if (Set(() => IsDirty, ref _isDirty, value))
                {
                    OnIsDirtyChanged();
                }
            }
        }

        /// <summary>
        /// Command for saving the entity
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                ?? (_saveCommand = new RelayCommand(
                     Save,
                        CanSave));
            }
        }

        /// <summary>
        /// Command for deleting the entity
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get
            {
                return _delteCommand
                ?? (_delteCommand = new RelayCommand(
                     Delete,
                        CanDelete));
            }
        }

        /// <summary>
        /// Initialised with an empty delegate so the event can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler<System.EventArgs> CommandsChanged = delegate { };

        public event EventHandler<EventArgs<bool>> SaveExecuted = delegate { };

        public event EventHandler<EventArgs<bool>> DeleteExecuted = delegate { };

        #region Constructors

        protected BaseAddEditViewModel(INavigationContext navigationContext, TEntity entity, bool refreshOnSave = false)
            : base(entity, navigationContext)
        {
            _changeType = ChangeTypes.Edit;
            _refreshOnSave = refreshOnSave;
        }

        protected BaseAddEditViewModel(INavigationContext navigationContext, bool refreshOnSave = false)
            : base(navigationContext)
        {
            _changeType = ChangeTypes.Create;
            _refreshOnSave = refreshOnSave;
            // A new entity is created here because this constructor receives none; the edit
            // constructor takes the caller's entity instead.
            InitialiseEntity();
        }

        protected BaseAddEditViewModel()
            : base(Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion Constructors

        #region Methods

        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// True if the entity can be saved
        /// </summary>
        public virtual bool CanSave()
        {
            return !IsBusy
                && Entity != null;
        }

        /// <summary>
        /// Save the entity
        /// </summary>
        public virtual async void Save()
        {
            // success stays false on validation failure, cancellation or a null result, and
            // SaveExecuted reports that value.
            var success = false;
            // The entity is captured before awaiting so the save works on the instance current at
            // click time even if Entity is replaced meanwhile.
            var entity = Entity;
            if (CanSave() && Validate())
            {
                AddIsBusy();
                try
                {
                    // Any earlier operation's token is released first, so a newer save or delete
                    // cancels the previous one, which then ends quietly through the
                    // OperationCanceledException catch.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    var result = await ExecuteSave(entity, RefreshOnSave, token);

                    // The dirty flag is cleared even when the save returns null, so a null result
                    // leaves the screen not dirty but still reports failure.
                    ClearIsDirty();
                    if (result != null)
                    {
                        if (RefreshOnSave)
                        {
                            Entity = result.Result;
                        }
                        // The message is sent with the change type before it is switched to Edit,
                        // so listeners see Create for the first save of a new entity.
                        RaiseEntityChangeMessage(ChangeType);
                        _changeType = ChangeTypes.Edit;
                        RaisePropertyChanged(() => ChangeType);
                        success = true;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                    // Raised in finally so listeners hear about every attempted save, including
                    // cancelled ones, after the busy state is removed.
                    SaveExecuted(this, new EventArgs<bool>(success));
                }
            }
        }

        /// <summary>
        /// Called after the value of <see cref="IsDirty"/> has changed
        /// </summary>
        protected virtual void OnIsDirtyChanged()
        {
            if (IsDirty)
            {
                AddIsDirty();
            }
            else
            {
                RemoveIsDirty();
            }
        }

        protected virtual void RaiseCommandChanges()
        {
            // The commands are created lazily; checking the fields avoids creating them just to
            // raise CanExecuteChanged.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_delteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            CommandsChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// True if the entity can be deleted
        /// </summary>
        public virtual bool CanDelete()
        {
            return !IsBusy
                && Entity != null;
        }

        public virtual void Delete()
        {
            if (CanDelete())
            {
                var confirmMessage = GetConfirmDeleteMessage(Entity);
                // An empty or whitespace confirmation message skips the dialog and deletes
                // straight away.
                if (!string.IsNullOrWhiteSpace(confirmMessage))
                {
                    // Entity is read again when the dialog closes, so the entity deleted is the
                    // one current at that moment.
                    VMService.DialogService.Confirm(confirmMessage, (result) => DeleteEntity(result, Entity));
                }
                else
                {
                    DeleteEntity(true, Entity);
                }
            }
        }

        private async void DeleteEntity(bool? result, TEntity entity)
        {
            var success = false;
            // Only an explicit true confirms; false and null (dialog dismissed) both skip the
            // delete but still raise DeleteExecuted with false.
            var doDelete = (Equals(result, true));
            try
            {
                // Busy is added even when the delete is declined, and removed again in finally.
                AddIsBusy();
                if (doDelete)
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    var deleteResult = await ExecuteDelete(entity, token);

                    if (deleteResult != null)
                    {
                        ClearIsDirty();
                        RaiseEntityChangeMessage(ChangeTypes.Delete, entity);
                        success = true;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                DeleteExecuted(this, new EventArgs<bool>(success));
            }
        }

        /// <summary>
        /// Creates the new entity of a view model that adds one.
        /// </summary>
        protected virtual void InitialiseEntity()
        {
            Entity = new TEntity();
        }

        /// <summary>
        /// Saves the entity through the data service; the default keeps it as it is.
        /// </summary>
        protected virtual Task<UpdateResponse<TEntity>> ExecuteSave(TEntity entity, bool refreshOnSave, CancellationToken token)
        {
            return Task.FromResult(new UpdateResponse<TEntity> { Result = entity });
        }

        /// <summary>
        /// Deletes the entity through the data service; the default deletes nothing remote.
        /// </summary>
        protected virtual Task<UpdateResponse<TEntity>> ExecuteDelete(TEntity entity, CancellationToken token)
        {
            return Task.FromResult(new UpdateResponse<TEntity> { Result = entity });
        }

        /// <summary>
        /// Gets the question asked before the entity is deleted; blank deletes without asking.
        /// </summary>
        protected virtual string GetConfirmDeleteMessage(TEntity entity)
        {
            return "Are you sure you want to delete this record?";
        }

        /// <summary>
        /// Tells the lists that show the entity that it has changed.
        /// </summary>
        protected void RaiseEntityChangeMessage(ChangeTypes changeType)
        {
            RaiseEntityChangeMessage(changeType, Entity);
        }

        /// <summary>
        /// Tells the lists that show the entity that it has changed, naming this view's navigation context.
        /// </summary>
        protected virtual void RaiseEntityChangeMessage(ChangeTypes changeType, TEntity entity)
        {
            Messenger.Default.Send(new EntityChangedMessage<TEntity>(entity, changeType, NavigationContext?.ID));
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            _delteCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
