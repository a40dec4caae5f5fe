using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// An item of a toolbar or menu: label, tooltip, icon, command and sub-items, with an optional checked state.
    /// </summary>
    public class MenuItem : ObservableObject, ICleanup
    {
        private readonly SpecialisedObservableCollection<MenuItem> _items = new SpecialisedObservableCollection<MenuItem>();
        private string _label;
        private string _toolTip;
        private object _icon;
        private ICommand _command;
        private object _commandParameter;
        private DisplaySize _displaySize;
        private double _ellipseSize;
        private bool _isVisible = true;
        private bool _isEnabled = true;
        private bool _isChecked;
        private bool _isCheckable;
        private int _count;
        private bool _showCount;
        private bool _isDirty;

        /// <summary>
        /// Creates a menu item.
        /// </summary>
        /// <param name="label">The text shown.</param>
        /// <param name="toolTip">The tooltip.</param>
        /// <param name="icon">The icon: a resource key or a <see cref="Model.Icons.BaseIconViewModel"/>.</param>
        /// <param name="command">The command run when the item is clicked.</param>
        /// <param name="items">The sub-items.</param>
        /// <param name="parameter">The parameter of the command.</param>
        /// <param name="relayCommand">The command run when the item is clicked, where no <paramref name="command"/> is given.</param>
        /// <param name="resourceKey">The key of the string resource the label stands for.</param>
        /// <param name="iconName">The resource key of the icon, where no <paramref name="icon"/> is given.</param>
        public MenuItem(string label = null, string toolTip = null, object icon = null, ICommand command = null, IEnumerable<MenuItem> items = null, object parameter = null, ICommand relayCommand = null,
            string resourceKey = null, string iconName = null)
        {
            _label = label;
            _toolTip = toolTip;
            _icon = icon ?? iconName;
            ResourceKey = resourceKey;
            _command = command ?? relayCommand;
            _commandParameter = parameter;
            if (items != null)
            {
                _items.AddRange(items.Where(item => item != null));
            }
        }

        /// <summary>
        /// Creates a menu item of a screen's menu; the item itself doesn't depend on the screen.
        /// </summary>
        public MenuItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string label, string toolTip, object icon, ICommand command = null)
            : this(label, toolTip, icon, command)
        {
        }

        /// <summary>
        /// Gets the key of the string resource the label stands for.
        /// </summary>
        public string ResourceKey { get; }

        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { Set(() => Label, ref _label, value); }
        }

        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        public string ToolTip
        {
            get { return _toolTip; }
            set { Set(() => ToolTip, ref _toolTip, value); }
        }

        /// <summary>
        /// Gets or sets the icon: a resource key or an icon view model.
        /// </summary>
        public object Icon
        {
            get { return _icon; }
            set { Set(() => Icon, ref _icon, value); }
        }

        /// <summary>
        /// Gets or sets the command run when the item is clicked.
        /// </summary>
        public ICommand Command
        {
            get { return _command; }
            set { Set(() => Command, ref _command, value); }
        }

        /// <summary>
        /// Gets or sets the parameter of the command.
        /// </summary>
        public object CommandParameter
        {
            get { return _commandParameter; }
            set { Set(() => CommandParameter, ref _commandParameter, value); }
        }

        /// <summary>
        /// Gets the sub-items.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets how large the item is shown.
        /// </summary>
        public DisplaySize DisplaySize
        {
            get { return _displaySize; }
            set { Set(() => DisplaySize, ref _displaySize, value); }
        }

        /// <summary>
        /// Gets or sets the size of the round badge drawn behind the icon.
        /// </summary>
        public double EllipseSize
        {
            get { return _ellipseSize; }
            set { Set(() => EllipseSize, ref _ellipseSize, value); }
        }

        /// <summary>
        /// Gets or sets whether the item is shown.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        /// <summary>
        /// Gets or sets whether the item can be used.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        /// <summary>
        /// Gets or sets whether the item can be checked.
        /// </summary>
        public bool IsCheckable
        {
            get { return _isCheckable; }
            set { Set(() => IsCheckable, ref _isCheckable, value); }
        }

        /// <summary>
        /// Gets or sets whether the item is checked.
        /// </summary>
        public virtual bool IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    IsDirty = true;
                    OnIsCheckedChanged(value);
                }
            }
        }

        /// <summary>
        /// Gets whether the item, or one of its sub-items, has been checked or unchecked since the last
        /// <see cref="ClearIsDirty"/>.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty || _items.Any(i => i.IsDirty); }
            private set { Set(() => IsDirty, ref _isDirty, value); }
        }

        /// <summary>
        /// Takes the current checked states of the item and its sub-items as unchanged.
        /// </summary>
        public void ClearIsDirty()
        {
            IsDirty = false;
            foreach (var item in _items)
            {
                item.ClearIsDirty();
            }
        }

        /// <summary>
        /// Gets or sets the count shown on the item.
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }

        /// <summary>
        /// Gets or sets whether the count is shown.
        /// </summary>
        public bool ShowCount
        {
            get { return _showCount; }
            set { Set(() => ShowCount, ref _showCount, value); }
        }

        /// <summary>
        /// Checks the item.
        /// </summary>
        public virtual void Check()
        {
            IsChecked = true;
        }

        /// <summary>
        /// Unchecks the item.
        /// </summary>
        public virtual void UnCheck()
        {
            IsChecked = false;
        }

        /// <summary>
        /// Re-evaluates CanExecute of the command of the item and its sub-items.
        /// </summary>
        public void RaiseCommandChanges()
        {
            (_command as RelayCommand)?.RaiseCanExecuteChanged();
            foreach (var item in _items)
            {
                item.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Called when <see cref="IsChecked"/> changes.
        /// </summary>
        protected virtual void OnIsCheckedChanged(bool isChecked)
        {
        }

        /// <summary>
        /// Cleans up the sub-items and drops the command.
        /// </summary>
        public virtual void Cleanup()
        {
            _items.Cleanup();
            _command = null;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return _label ?? string.Empty;
        }
    }
}
