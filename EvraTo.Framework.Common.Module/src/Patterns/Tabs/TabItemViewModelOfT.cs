using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.Patterns.Tabs
{
    /// <summary>
    /// A tab whose parameter has a known type; it refreshes through <see cref="Refresh(T)"/>.
    /// </summary>
    public abstract class TabItemViewModel<T> : TabItemViewModel
    {
        protected TabItemViewModel(INavigationContext navigationContext, string title)
            : base(navigationContext, title, false)
        {
        }

        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isSelected = false)
            : base(navigationContext, title, isSelected)
        {
        }

        /// <summary>
        /// A tab that says whether it is disposed when it is closed; the choice is kept in IsDisposable.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool? isDisposable)
            : base(navigationContext, title, false)
        {
            IsDisposable = isDisposable != false;
        }

        /// <summary>
        /// True when the tab is disposed when it is closed.
        /// </summary>
        public bool IsDisposable { get; private set; } = true;

        /// <summary>
        /// A tab that says whether it keeps its running load when it is left and whether it is a
        /// tab within another tab, and whether a details tab comes with it.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string commandTitle, bool isNotReleaseToken = false, bool isSubTab = false, bool isSelected = false, bool includeDetailsTab = true, bool isPrintable = true, bool isEditable = true, bool hasErrorChecking = true, bool isSpecial = false, bool ignoreIsBusy = false, bool isMessageBoxVisible = true)
            : base(navigationContext, commandTitle, isSelected)
        {
            IsSpecial = isSpecial;
            IsEditable = isEditable;
            HasErrorChecking = hasErrorChecking;
            IsPrintable = isPrintable;
            IsNotReleaseToken = isNotReleaseToken;
            IsSubTab = isSubTab;
            IncludeDetailsTab = includeDetailsTab;
            IgnoreIsBusy = ignoreIsBusy;
            IsMessageBoxVisible = isMessageBoxVisible;
        }

        protected TabItemViewModel(INavigationContext navigationContext, string title, bool canChangeTabOnDirty, bool isSelected = false)
            : base(navigationContext, title, canChangeTabOnDirty, isSelected)
        {
        }

        /// <summary>
        /// A tab that says whether it is shown, whether the user may close it, whether it is common to
        /// the records it shows, whether it shows a page by its address and whether it refreshes its view.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isVisible = true, bool closeable = false, bool isSelected = false, bool isCommon = false, bool isUrlNavigation = false, bool isRefreshView = true)
            : base(navigationContext, title, allowClose: closeable, isSelected: isSelected)
        {
            IsVisible = isVisible;
            IsCommon = isCommon;
            IsUrlNavigation = isUrlNavigation;
            IsRefreshView = isRefreshView;
        }

        /// <summary>
        /// A tab that says whether it is optional and whether the user may close it.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isOptional, bool canClose = false, bool isSelected = false, bool canChangeTabOnDirty = false)
            : base(navigationContext, title, allowClose: canClose, isSelected: isSelected)
        {
            IsOptional = isOptional;
        }

        /// <summary>
        /// A tab that says whether it may be collapsed, whether it is shown in a dialog, whether it
        /// initialises its child objects, whether the user may close it and whether it may open a
        /// referenced record in a new tab; the nullable flag keeps positional bool arguments on the
        /// constructors above.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool? isCollapsable = null, bool isDialog = false, bool initialiseChildObject = false,
            bool isClosable = false, bool allowOpenNewTabReference = false)
            : base(navigationContext, title, allowClose: isClosable)
        {
            IsCollapsable = isCollapsable == true;
            IsDialog = isDialog;
            InitialiseChildObject = initialiseChildObject;
            AllowOpenNewTabReference = allowOpenNewTabReference;
        }

        /// <summary>
        /// A tab that says whether it shows its busy overlay while it is the visible tab.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool showBusyOverlayWhenVisible, bool isSelected = false, bool canChangeTabOnDirty = false)
            : base(navigationContext, title, canChangeTabOnDirty, isSelected)
        {
            ShowBusyOverlayWhenVisible = showBusyOverlayWhenVisible;
        }

        /// <summary>
        /// A tab that says whether it stays in place while the user moves between the steps it
        /// belongs to.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isSticky, bool isSelected = false, bool canChangeTabOnDirty = false, bool isVisible = true, bool isCommon = false, bool isUrlNavigation = false, bool isRefreshView = true)
            : base(navigationContext, title, canChangeTabOnDirty, isSelected)
        {
            IsSticky = isSticky;
            IsVisible = isVisible;
            IsCommon = isCommon;
            IsUrlNavigation = isUrlNavigation;
            IsRefreshView = isRefreshView;
        }

        /// <summary>
        /// Gets whether the tab is optional (its content need not be filled in).
        /// </summary>
        public bool IsOptional { get; private set; }

        /// <summary>
        /// A tab that says whether its header shows only an underline, whether its content is a form that
        /// must be filled in, whether it refreshes only when its host asks, and whether it refreshes on
        /// becoming active.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isSelected = false, bool showUnderlineOnly = false, bool isFormRequired = false, bool isApplyRefreshCommandFromOutsideOnly = false, bool refreshOnIsActive = false)
            : base(navigationContext, title, isSelected)
        {
            ShowUnderlineOnly = showUnderlineOnly;
            IsFormRequired = isFormRequired;
            IsApplyRefreshCommandFromOutsideOnly = isApplyRefreshCommandFromOutsideOnly;
            RefreshOnIsActive = refreshOnIsActive;
        }

        /// <summary>
        /// A tab that says whether it refreshes on becoming active and whether its content is loaded
        /// only when it is first shown; the nullable flag keeps positional bool arguments on the
        /// constructors above.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool refreshOnIsActive, bool? isLazyLoaded)
            : this(navigationContext, title, refreshOnIsActive: refreshOnIsActive)
        {
            IsLazyLoaded = isLazyLoaded == true;
        }

        /// <summary>
        /// A tab that says whether it must be initialised before it is shown and whether its content
        /// is validated.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool? mustBeInitialised, bool? isValidationRequired)
            : base(navigationContext, title, false)
        {
            MustBeInitialised = mustBeInitialised == true;
            IsValidationRequired = isValidationRequired == true;
        }

        /// <summary>
        /// Gets whether the tab's header shows only an underline.
        /// </summary>
        public bool ShowUnderlineOnly { get; }

        /// <summary>
        /// Gets whether the tab's content is a form that must be filled in.
        /// </summary>
        public bool IsFormRequired { get; }

        /// <summary>
        /// Gets whether the tab refreshes only when its host asks it to.
        /// </summary>
        public bool IsApplyRefreshCommandFromOutsideOnly { get; }

        /// <summary>
        /// Gets whether the tab refreshes when it becomes active.
        /// </summary>
        public bool RefreshOnIsActive { get; }

        /// <summary>
        /// Gets whether the tab's content is loaded only when it is first shown.
        /// </summary>
        public bool IsLazyLoaded { get; }

        /// <summary>
        /// Gets whether the tab must be initialised before it is shown.
        /// </summary>
        public bool MustBeInitialised { get; }

        /// <summary>
        /// Gets whether the tab's content is validated.
        /// </summary>
        public bool IsValidationRequired { get; }

        protected TabItemViewModel()
        {
        }

        /// <summary>
        /// Gets whether the tab's content may be printed.
        /// </summary>
        public bool IsPrintable { get; }

        /// <summary>
        /// Whether the tab's content may be edited; given by the subclass.
        /// </summary>
        public bool IsEditable { get; }

        /// <summary>
        /// Whether the tab takes part in the error checking of its screen; given by the subclass.
        /// </summary>
        public bool HasErrorChecking { get; }

        /// <summary>
        /// Whether the tab is a special tab of its screen; given by the subclass.
        /// </summary>
        public bool IsSpecial { get; }

        /// <summary>
        /// Whether the tab's busy state is left out of its screen's; given by the subclass.
        /// </summary>
        public bool IgnoreIsBusy { get; }

        /// <summary>
        /// Whether the tab's message box is shown; given by the subclass.
        /// </summary>
        public bool IsMessageBoxVisible { get; }

        /// <summary>
        /// Whether the tab stays in place while the user moves between the steps it belongs to.
        /// </summary>
        public bool IsSticky { get; }

        /// <summary>
        /// Whether the tab may be collapsed.
        /// </summary>
        public bool IsCollapsable { get; }

        /// <summary>
        /// Whether the tab is shown in a dialog.
        /// </summary>
        public bool IsDialog { get; }

        /// <summary>
        /// Whether the tab initialises its child objects.
        /// </summary>
        public bool InitialiseChildObject { get; }

        /// <summary>
        /// Whether the tab may open a referenced record in a new tab.
        /// </summary>
        public bool AllowOpenNewTabReference { get; }

        /// <summary>
        /// Whether the tab shows its busy overlay while it is the visible tab.
        /// </summary>
        public bool ShowBusyOverlayWhenVisible { get; } = true;

        /// <summary>
        /// Whether a details tab comes with this tab.
        /// </summary>
        public bool IncludeDetailsTab { get; }

        /// <summary>
        /// Whether the tab keeps its running load when another tab is selected.
        /// </summary>
        public bool IsNotReleaseToken { get; }

        /// <summary>
        /// Whether the tab is shown within another tab.
        /// </summary>
        public bool IsSubTab { get; }

        /// <summary>
        /// Whether the tab is common to the records it shows.
        /// </summary>
        public bool IsCommon { get; }

        /// <summary>
        /// Whether the tab shows a page by its address.
        /// </summary>
        public bool IsUrlNavigation { get; }

        /// <summary>
        /// Whether the tab refreshes its view.
        /// </summary>
        public bool IsRefreshView { get; }

        /// <summary>
        /// The parameter as its type; a parameter of another type reads as the default.
        /// </summary>
        public new T Parameter
        {
            get { return base.Parameter is T parameter ? parameter : default(T); }
            set { base.Parameter = value; }
        }

        public override void Refresh(object parameter)
        {
            Refresh(parameter is T typed ? typed : default(T));
        }

        public virtual void Refresh(T parameter)
        {
        }
    }
}
