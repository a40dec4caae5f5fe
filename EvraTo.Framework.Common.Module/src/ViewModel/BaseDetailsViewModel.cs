/*
 * Shows a details pane for the entity selected elsewhere. The pane listens on the default
 * Messenger for SelectionMessage<TEntity> messages carrying its own navigation context ID, stores
 * the entity and, while visible, resets and reloads through the abstract Reset and Refresh pair
 * with a new cancellation token. Visibility changes through a single menu toggle button or through
 * CloseCommand. Hiding remembers the pane's width and collapses it to zero; showing restores that
 * width and reloads. Cleanup unregisters from the messenger.
 */
namespace EvraTo.Framework.Common.Module.ViewModel
{
    using System.Collections.Generic;
    using System.Threading;
    using System;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;

    public abstract partial class BaseDetailsViewModel<TEntity> : BaseViewModel
    {
        protected BaseDetailsViewModel(INavigationContext context)
            : base(context)
        {
            // The registration uses this instance as recipient; Cleanup unregisters the same
            // handler.
            Messenger.Default.Register<SelectionMessage<TEntity>>(this, Selected);
            // The toggle is built with empty labels. OnIsVisibleChanged, called right after, gives
            // it the hide label because IsVisible starts true, sets GridWidth to 400 and calls
            // InternalRefresh, which with no entity yet only calls Reset.
            _menuItemShowDetails = new MenuItemToggleButton(string.Empty, string.Empty, new RelayCommand(ToggleShowDetails, CanToggleShowDetails))
            {
                IsChecked = IsVisible,
            };
            OnIsVisibleChanged();
        }

        protected BaseDetailsViewModel(INavigationContext context, string customShowDetailMessage, string customHideDetailsMessage)
            : base(context)
        {
            // The custom texts replace the field defaults before the toggle is built, so the first
            // OnIsVisibleChanged already uses them.
            _showDetailsMessage = customShowDetailMessage;
            _hideDetailsMessage = customHideDetailsMessage;
            Messenger.Default.Register<SelectionMessage<TEntity>>(this, Selected);
            _menuItemShowDetails = new MenuItemToggleButton(string.Empty, string.Empty, new RelayCommand(ToggleShowDetails, CanToggleShowDetails))
            {
                IsChecked = IsVisible,
            };
            OnIsVisibleChanged();
        }

        /// <summary>
        /// This constructor registers no message handler and builds no toggle; _menuItemShowDetails
        /// stays null, which OnIsVisibleChanged checks for.
        /// </summary>
        protected BaseDetailsViewModel()
        {
            if (IsInDesignMode)
            {
            }
        }

        protected abstract void Reset();

        protected abstract System.Threading.Tasks.Task Refresh(TEntity entity, CancellationToken token);

        private bool CanToggleShowDetails()
        {
            // The toggle can run only while IsEnabled is true.
            return IsEnabled;
        }

        private void ToggleShowDetails()
        {
            IsVisible = !IsVisible;
        }

        private const string _defaultShowDetailsMessage = "Show Details";

        public string ShowDetailsMessage => _showDetailsMessage;

        private string _showDetailsMessage = _defaultShowDetailsMessage;

        private const string _defaultHideDetailsMessage = "Hide Details";

        public string HideDetailsMessage => _hideDetailsMessage;

        private string _hideDetailsMessage = _defaultHideDetailsMessage;

        public IEnumerable<MenuItem> ShowDetailsMenu
        {
            // Each enumeration yields the same single toggle instance.
            get
            {
                yield return _menuItemShowDetails;
            }
        }

        private readonly MenuItemToggleButton _menuItemShowDetails;

        public TEntity Entity => _entity;

        private TEntity _entity;

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (Set(() => IsVisible, ref _isVisible, value))
                {
                    OnIsVisibleChanged();
                }
            }
        }

        private bool _isVisible = true;

        public double GridWidth
        {
            get => _gridWidth;
            set
            {
                Set(()=> GridWidth, ref _gridWidth, value);
            }
        }

        private double _gridWidth;

        /// <summary>
        /// This holds the width to restore when the pane is shown again; it starts at 400. Example:
        /// after a resize to 550, hiding stores 550 and sets GridWidth to 0, and showing restores
        /// 550.
        /// </summary>
        private double _currentWidth = 400d;

        private void OnIsVisibleChanged()
        {
            if (IsVisible)
            {
                GridWidth = _currentWidth;
                // Showing the pane reloads it even when the entity has not changed.
                InternalRefresh();
            }
            else
            {
                _currentWidth = GridWidth;
                GridWidth = 0;
            }

            if (_menuItemShowDetails != null)
            {
                _menuItemShowDetails.IsChecked = IsVisible;
                _menuItemShowDetails.Label = IsVisible ? _hideDetailsMessage : _showDetailsMessage;
                _menuItemShowDetails.IsShowHideDetailsMenuItem = true;
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (Set(() => IsEnabled, ref _isEnabled, value))
                {
                    OnIsEnabledChanged();
                }
            }
        }

        private bool _isEnabled = true;

        private void Selected(SelectionMessage<TEntity> message)
        {
            // Messages for another navigation context are ignored, and so is every message when
            // there is no navigation context.
            if (message != null
                && NavigationContext != null
                && Equals(NavigationContext.ID, message.ContextId))
            {
                // The entity is stored even while the pane is hidden, so showing the pane later
                // loads it.
                _entity = message.SelectedItem;
                if (IsVisible)
                {
                    InternalRefresh();
                }
            }
        }

        private async void InternalRefresh()
        {
            AddIsBusy();
            // Reset runs before every attempt, even when the pane is hidden or no entity is
            // stored, so the pane is cleared in those cases.
            Reset();
            try
            {
                if (IsVisible && _entity!=null)
                {
                    // Each load gets a new token after the current one is released. A cancellation
                    // arrives as OperationCanceledException and is ignored.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    await Refresh(_entity, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<TEntity>>(this, Selected);
            // The stored entity is cleared, so no later refresh can load it.
            _entity = default(TEntity);
            base.Cleanup();
        }

        public RelayCommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(Close)); }
        }

        private RelayCommand _closeCommand;

        private void Close()
        {
            // Closing only hides the pane: its width is saved and the pane collapses to zero.
            IsVisible = false;
        }

        /// <summary>
        /// If no other part of the class implements this partial method, the call to it in the
        /// IsEnabled setter is removed.
        /// </summary>
        partial void OnIsEnabledChanged();
    }
}
