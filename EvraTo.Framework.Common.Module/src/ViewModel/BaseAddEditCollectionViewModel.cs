/*
 * Base collection of wrapper view models over entities, supplying add, edit and delete commands, a
 * context menu and the IEditableCollection hooks. Subclasses provide RefreshItems and the wrapper
 * factories. Refresh reinitialises properties, clears the rows and reloads them under a new
 * cancellation token. The collection listens on the default Messenger for EntityChangedMessage of
 * its entity type and then either reloads everything or patches the single affected row, depending
 * on refreshOnUpdate. A change of selection re-evaluates the commands and can broadcast a
 * SelectionMessage scoped to the navigation context's ID.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel
{
    [Obsolete( "This class is deprecated, please implement IEditableCollection instead." )]
    public abstract partial class BaseAddEditCollectionViewModel<TWrapper, TEntity> : SpecialisedObservableCollection<TWrapper>, IEditableCollection
        where TWrapper : BaseAddEditViewModel<TEntity>
        where TEntity : new()
    {
        #region Properties

        /// <summary>
        /// When true, every selection change is broadcast as a SelectionMessage.
        /// </summary>
        private readonly bool _raiseSelectionMessage;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        private List<MenuItem> _contextMenu;

        private TWrapper _selectedItem;
        /// <summary>
        /// The setter raises the change and runs OnSelectedItemChanged even when the same value is
        /// assigned again.
        /// </summary>
        public TWrapper SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged( new PropertyChangedEventArgs( "SelectedItem" ) );
                OnSelectedItemChanged();
            }
        }
        private IEnumerable _selectedItems;
        public IEnumerable SelectedItems { get { return _selectedItems; } }

        private bool _refreshOnUpdate;
        /// <summary>
        /// When true, each created, updated or deleted entity message triggers a full Refresh
        /// instead of patching rows.
        /// </summary>
        public bool RefreshOnUpdate { get { return _refreshOnUpdate; } }

        private Action _addMethodAction;
        public Action AddMethodAction { get { return _addMethodAction; } }

        #endregion

        #region Commands

        /// <summary>
        /// Add and Delete are created lazily; their CanExecute predicates are re-evaluated only
        /// when RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand( Add, CanAdd )); } }
        /// <summary>
        /// Unlike the other commands, Edit is created in the constructor and can be replaced or
        /// cleared through the setter.
        /// </summary>
        public RelayCommand EditCommand
        {
            get { return _editCommand; }
            set { _editCommand = value; }
        }
        public RelayCommand DeleteCommand { get { return _deleteCommand ?? (_deleteCommand = new RelayCommand( Delete, CanDelete )); } }

        /// <summary>
        /// Menu built on first access, so it binds whichever command instances exist at that
        /// moment.
        /// </summary>
        public List<MenuItem> ContextMenu { get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); } }

        #endregion

        #region Constructors

        /// <summary>
        /// Registers this instance for entity change messages until Cleanup unregisters it;
        /// refreshOnUpdate defaults to true.
        /// </summary>
        protected BaseAddEditCollectionViewModel( INavigationContext navigationContext, IEnumerable<TWrapper> items, bool raiseSelectionMessage = false, bool refreshOnUpdate = true )
            : base( navigationContext, items )
        {
            _refreshOnUpdate = refreshOnUpdate;
            _raiseSelectionMessage = raiseSelectionMessage;
            Messenger.Default.Register<EntityChangedMessage<TEntity>>( this, EntityUpdated );

            _editCommand = new RelayCommand( Edit, CanEdit );
        }

        #endregion

        #region Methods

        #region Wrapper & Refresh

        public abstract Task RefreshItems( CancellationToken token );

        /// <summary>
        /// Both factories return null for reference-type wrappers unless overridden; Create,
        /// ShowAdd and the non-refreshing message handlers use whatever these return.
        /// </summary>
        protected virtual TWrapper CreateAddWrapper()
        {
            return default( TWrapper );
        }

        protected virtual TWrapper CreateEditWrapper( TEntity entity )
        {
            return default( TWrapper );
        }

        /// <summary>
        /// Old wrappers go through CleanupItems before they are removed, and clearing SelectedItem
        /// also re-evaluates the commands.
        /// </summary>
        protected virtual void ResetItems()
        {
            CleanupItems();
            Clear();
            SelectedItem = null;
        }

        /// <summary>
        /// async void: callers cannot await it. The token is replaced first so an overlapping
        /// refresh is cancelled. On any exception other than cancellation the busy state is
        /// cleared before the exception is rethrown.
        /// </summary>
        public override async void Refresh()
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // Runs before ResetItems, so the old rows stay in place until subclass setup
                // finishes; a cancellation here leaves the rows untouched.
                await InitialiseProperties( token );

                ResetItems();

                // Rows are reloaded with the same token, so a newer Refresh cancels this load.
                await RefreshItems( token );
            }
            catch ( OperationCanceledException )
            {
            }
            catch ( Exception )
            {
                RemoveIsBusy();
                throw;
            }
            RemoveIsBusy();
        }

        #endregion

        #region ContextMenu

        /// <summary>
        /// Three entries bound to the Add, Edit and Delete commands, each with its own icon and
        /// ellipse size.
        /// </summary>
        protected virtual List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
                   {
                       new MenuItem()
                       {
                           Label = "Add",
                           Command = AddCommand,
                           Icon = new ResourceIcon("PlusGeometry"),
                           EllipseSize = 17
                       },
                       new MenuItem()
                       {
                           Label = "Edit",
                           Command = EditCommand,
                           Icon = new ResourceIcon("EditGeometry"),
                           EllipseSize = 15
                       },
                       new MenuItem()
                       {
                           Label = "Delete",
                           Command = DeleteCommand,
                           Icon = new ResourceIcon("DeleteGeometry"),
                           EllipseSize = 16
                       }
                   };
        }

        #endregion

        #region Callibrations

        /// <summary>
        /// The default does nothing, but because it goes through Task.Run, an already cancelled
        /// token makes it throw OperationCanceledException, which Refresh swallows.
        /// </summary>
        protected virtual Task InitialiseProperties( CancellationToken token )
        {
            return Task.Run( () =>
                             {
                             }, token );
        }

        /// <summary>
        /// With nothing selected the message carries default(TEntity); no message is sent without a
        /// navigation context.
        /// </summary>
        protected virtual void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            if ( _raiseSelectionMessage && NavigationContext != null )
            {
                Messenger.Default.Send( new SelectionMessage<TEntity>( SelectedItem != null ? SelectedItem.Entity : default( TEntity ), NavigationContext.ID ) );
            }
        }

        #endregion

        #region Event Handlers

        #region Listener

        /// <summary>
        /// Any change type other than Created, Updated or Deleted throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected virtual void EntityUpdated( EntityChangedMessage<TEntity> message )
        {
            switch ( message.ChangeType )
            {
                case ChangeTypes.Created:
                    Created( message.Entity );
                    break;
                case ChangeTypes.Updated:
                    Updated( message.Entity );
                    break;
                case ChangeTypes.Deleted:
                    Deleted( message.Entity );
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Without a full refresh, a wrapper for the new entity is appended and selected.
        /// </summary>
        protected virtual void Created( TEntity entity )
        {
            if ( RefreshOnUpdate )
            {
                Refresh();
            }
            else
            {
                TWrapper wrapper = CreateEditWrapper( entity );
                Add( wrapper );
                SelectedItem = wrapper;
            }
        }

        /// <summary>
        /// When not reloading, the row of the entity gets a new wrapper over the updated entity.
        /// </summary>
        protected virtual void Updated( TEntity entity )
        {
            if ( RefreshOnUpdate )
            {
                Refresh();
            }
            else
            {
                // Rows are matched through the entity's Equals; if none matches, nothing changes.
                // A match at index 2 is replaced at index 2, so the row keeps its position.
                TWrapper wrapper = Items.FirstOrDefault( x => Equals( x.Entity, entity ) );
                if ( wrapper != null )
                {
                    var index = IndexOf( wrapper );
                    TWrapper updated = CreateEditWrapper( entity );
                    this[index] = updated;
                    SelectedItem = updated;
                }
            }
        }

        protected virtual void Deleted( TEntity entity )
        {
            if ( RefreshOnUpdate )
            {
                Refresh();
            }
            else
            {
                // Looks up the row whose entity Equals the deleted one and removes it.
                TWrapper wrapper = Items.FirstOrDefault( x => Equals( x.Entity, entity ) );
                if ( entity != null )
                {
                    Remove( wrapper );
                }
            }
        }

        #endregion

        #region Show Details

        /// <summary>
        /// Details need an idle collection and a selection.
        /// </summary>
        protected virtual bool CanShowDetails()
        {
            return !IsBusy && SelectedItem != null;
        }

        private void ShowDetails()
        {
            if ( CanShowDetails() )
                ShowDetails( SelectedItem );
        }

        protected virtual void ShowDetails( TWrapper item )
        {
            Messenger.Default.Send( new ShowDetailsMessage<TEntity>( item.Entity, NavigationContext.ID, "" ) );
        }

        #endregion

        #region Delete

        protected virtual bool CanDelete()
        {
            return !IsBusy && SelectedItem != null && SelectedItem.CanDelete();
        }

        private void Delete()
        {
            // CanDelete is checked again here because the command can run with a stale CanExecute
            // result.
            if ( CanDelete() )
                Delete( SelectedItem );
        }
        public virtual void Delete( TWrapper item )
        {
            // Busy is held around the synchronous delete on the wrapper.
            if ( item != null )
            {
                AddIsBusy();
                item.Delete();
                RemoveIsBusy();
            }
        }

        #endregion

        #region Edit

        protected virtual bool CanEdit()
        {
            // Edit also needs the selected wrapper to hold an entity.
            return !IsBusy && SelectedItem != null && SelectedItem.Entity != null;
        }

        private void Edit()
        {
            if ( CanEdit() )
            {
                // Busy is held only while the edit request is sent, not while the edit is shown.
                AddIsBusy();
                Edit( SelectedItem );
                RemoveIsBusy();
            }
        }

        protected virtual void Edit( TWrapper item )
        {
            if ( item != null )
            {
                ShowEdit( item.Entity );
            }
        }

        /// <summary>
        /// Shows the entity for editing: the details of the entity are requested for this context.
        /// </summary>
        protected virtual void ShowEdit( TEntity entity )
        {
            Messenger.Default.Send( new ShowDetailsMessage<TEntity>( entity, NavigationContext.ID, "" ) );
        }

        #endregion

        #region Add

        protected virtual bool CanAdd()
        {
            // Adding is blocked only while busy.
            return !IsBusy;
        }

        private void Add()
        {
            if ( CanAdd() )
            {
                ShowAdd();
            }
        }

        /// <summary>
        /// Runs the add action when one is set; otherwise a new wrapper is added in place and selected.
        /// </summary>
        protected virtual void ShowAdd()
        {
            // A set AddMethodAction replaces the in-place add entirely.
            if ( AddMethodAction != null )
            {
                AddMethodAction();
            }
            else
            {
                TWrapper wrapper = CreateAddWrapper();
                Add( wrapper );
                SelectedItem = wrapper;
            }
        }

        /// <summary>
        /// Saves the edited item.
        /// </summary>
        public virtual void Update( TWrapper item )
        {
            // Busy is held around the synchronous save on the wrapper.
            if ( item != null )
            {
                AddIsBusy();
                item.Save();
                RemoveIsBusy();
            }
        }

        #endregion

        #region Validate

        /// <summary>
        /// Delegates to the wrapper's own validation.
        /// </summary>
        protected virtual bool Validate( TWrapper item )
        {
            return item.Validate();
        }

        #endregion

        #region RaiseCommandCanExecute
        /// <summary>
        /// Only commands already created are raised, so this never forces lazy creation of Add or
        /// Delete.
        /// </summary>
        protected virtual void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
            if (_editCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion
        #endregion

        #region IEditableCollectionImplementation

        /// <summary>
        /// The IEditableCollection overloads below ignore items that are not TWrapper.
        /// </summary>
        public void Delete( object item )
        {
            TWrapper wrapper = item as TWrapper;
            if ( wrapper != null )
            {
                Delete( wrapper );
            }
        }

        /// <summary>
        /// cancel is never set, so every edit may begin; only the command state is refreshed.
        /// </summary>
        public void BeginEdit( object item, ref bool cancel )
        {
            TWrapper wrapper = item as TWrapper;
            if (wrapper != null)
            {
                RaiseCommandChanges();
            }
        }

        public void EndEdit( object item )
        {
            if (item is TWrapper)
            {
                RaiseCommandChanges();
            }
        }

        public void Update( object item )
        {
            TWrapper wrapper = item as TWrapper;
            if ( wrapper != null )
            {
                Update( wrapper );
            }
        }

        /// <summary>
        /// Anything that is not a TWrapper fails validation.
        /// </summary>
        public bool Validate( object item, IDictionary<string, object> oldValues )
        {
            TWrapper wrapper = item as TWrapper;
            if ( wrapper != null )
            {
                return Validate( wrapper );
            }
            return false;
        }

        /// <summary>
        /// Returns a new add wrapper without inserting it into this collection.
        /// </summary>
        public object Create()
        {
            return CreateAddWrapper();
        }

        #endregion
        public override void Cleanup()
        {
            // Unregisters the same handler registered in the constructor, so entity messages stop
            // reaching this instance.
            Messenger.Default.Unregister<EntityChangedMessage<TEntity>>(this, EntityUpdated);
            CleanupItems();

            // Edit stays null after this, while AddCommand and DeleteCommand would be created
            // again if accessed.
            EditCommand = null;
            _addCommand = null;
            _deleteCommand = null;
            _selectedItem = null;
            _selectedItems = null;
            _addMethodAction = null;
            base.Cleanup();
        }
        #endregion
    }
}
