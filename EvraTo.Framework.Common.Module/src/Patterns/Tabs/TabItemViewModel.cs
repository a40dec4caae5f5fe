using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModel.Chat;
using EvraTo.Framework.Common.ViewModel.Chat;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Common.Module.Patterns.Tabs
{
    public abstract partial class TabItemViewModel : BaseViewModel, INavigationChild
    {
        /// <summary>
        /// Selecting the tab runs OnSelected; leaving it runs OnUnSelected.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();
            if (IsSelected)
            {
                OnSelected();
            }
            else
            {
                OnUnSelected();
            }
        }

        protected virtual void OnUnSelected()
        {
        }

        /// <summary>
        /// Hiding or showing a tab tells its collection, which moves the selection off a hidden tab.
        /// </summary>
        public override bool IsVisible
        {
            get { return base.IsVisible; }
            set
            {
                if (base.IsVisible != value)
                {
                    base.IsVisible = value;
                    VisiblityChanged(this, EventArgs.Empty);
                }
            }
        }

        public VChatViewModel ChatDetails
        {
            get { return _chatDetails; }
            set { Set(() => ChatDetails, ref _chatDetails, value); }
        }

        public RecordLevelChatViewModel RecordLevelNavigation
        {
            get { return _recordLevelNavigation; }
            set { Set(() => RecordLevelNavigation, ref _recordLevelNavigation, value); }
        }

        /// <summary>
        /// Hands the tab a new parameter; a selected tab reloads now, the others when next selected.
        /// The same parameter again still counts as a refresh.
        /// </summary>
        public virtual void NavigateRefresh(object parameter)
        {
            if (Equals(Parameter, parameter))
            {
                OnParameterChanged();
            }
            else
            {
                Parameter = parameter;
            }
        }

        #region Fields

        private bool _requiresRefresh;

        private bool _isInitialised;

        private List<string> _propertiesToValidate;

        private bool _canChangeTabOnDirty;
        private VChatViewModel _chatDetails;
        private RecordLevelChatViewModel _recordLevelNavigation;

        #endregion Fields

        #region Constructors

        public event EventHandler VisiblityChanged = (a, b) => { };

        /// <summary>
        /// A tab can be selected while the context has no unsaved changes, or at any time when the
        /// tab allows changing on dirty.
        /// </summary>
        public bool CanSelect
        {
            get
            {
                return (NavigationContext == null || !NavigationContext.IsDirty) || _canChangeTabOnDirty;
            }
        }

        public event EventHandler SelectedChanged = (a, b) => { };

        /// <summary>
        /// Chains to the four-argument constructor, which already subscribes to IsDirtyChanged, so
        /// this constructor adds a second subscription. Cleanup removes only one of them.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isSelected = false)
            : this(navigationContext,title,false,isSelected)
        {
            Title = title;
            IsSelected = isSelected;
            IsVisible = true;
            IsTabValid = true;
            navigationContext.IsDirtyChanged += NavigationContextOnIsDirtyChanged;
        }

        protected TabItemViewModel(INavigationContext navigationContext, string title, bool canChangeTabOnDirty, bool isSelected = false)
            : base(navigationContext)
        {
            _propertiesToValidate = new List<string>();
            Title = title;
            IsSelected = isSelected;
            IsVisible = true;
            IsTabValid = true;
            _canChangeTabOnDirty = canChangeTabOnDirty;
            navigationContext.IsDirtyChanged += NavigationContextOnIsDirtyChanged;
        }

        /// <summary>
        /// A tab that says whether the user may close it and whether its content is kept while
        /// another tab is shown; it never changes on dirty.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool allowClose, bool cacheContent = false, bool isSelected = false)
            : this(navigationContext, title, false, isSelected)
        {
            AllowClose = allowClose;
            CacheContent = cacheContent;
        }

        /// <summary>
        /// A tab that says whether the user may close it and whether it shows its busy ring; the
        /// nullable flag keeps positional bool arguments on the constructors above.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool? isCloseable, bool isRingEnabled = true)
            : this(navigationContext, title, allowClose: isCloseable == true)
        {
            IsRingEnabled = isRingEnabled;
        }

        /// <summary>
        /// A tab that says whether the user may close it and whether it shows its save button.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool? closeable, bool? isSaveVisible)
            : this(navigationContext, title, allowClose: closeable == true)
        {
            IsSaveVisible = isSaveVisible != false;
        }

        /// <summary>
        /// A tab that is shown in a popup.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool? isPopupTab)
            : this(navigationContext, title)
        {
            IsPopupTab = isPopupTab == true;
        }

        /// <summary>
        /// A tab that says whether it is enabled and whether it offers the advanced search; the
        /// nullable flag keeps positional bool arguments on the constructors above.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isEnabled, bool? isAdvancedSearch)
            : this(navigationContext, title)
        {
            EnableTab = isEnabled;
            IsAdvancedSearch = isAdvancedSearch == true;
        }

        /// <summary>
        /// A tab that says whether it may be configured per client and whether it is enabled; it
        /// never changes on dirty.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool enableClientConfigurableTab, bool enableTab, bool isSelected = false, bool allowClose = false, bool cacheContent = false)
            : this(navigationContext, title, false, isSelected)
        {
            EnableClientConfigurableTab = enableClientConfigurableTab;
            EnableTab = enableTab;
            AllowClose = allowClose;
            CacheContent = cacheContent;
        }

        /// <summary>
        /// A tab that says whether its host may offer saving, and editing and resetting, while it
        /// is shown.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool canEnableSave, bool canEnableEditReset = false, bool isSelected = false, bool canChangeTabOnDirty = false)
            : this(navigationContext, title, canChangeTabOnDirty: canChangeTabOnDirty, isSelected: isSelected)
        {
            CanEnableSave = canEnableSave;
            CanEnableEditReset = canEnableEditReset;
        }

        /// <summary>
        /// A tab that says whether it is built for the designer: such a tab shows its title but does
        /// not follow the dirty state of its context.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool isDesignMode, bool isSelected = false, bool allowClose = false, bool cacheContent = false, bool enableTab = true, bool canChangeTabOnDirty = false)
            : base(navigationContext)
        {
            _propertiesToValidate = new List<string>();
            Title = title;
            IsSelected = isSelected;
            IsVisible = true;
            IsTabValid = true;
            AllowClose = allowClose;
            CacheContent = cacheContent;
            EnableTab = enableTab;
            _canChangeTabOnDirty = canChangeTabOnDirty;
            if (!isDesignMode)
            {
                navigationContext.IsDirtyChanged += NavigationContextOnIsDirtyChanged;
            }
        }

        /// <summary>
        /// A tab section that may be removed by the user and may show that it holds mandatory fields.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool canRemove, bool hasRequiredLabel = false, bool canSave = false, bool isExpandable = false, bool bolHasMinimizeButton = false, bool isSelected = false, bool canChangeTabOnDirty = false)
            : this(navigationContext, title, canChangeTabOnDirty, isSelected)
        {
            CanRemoveSection = canRemove;
            HasRequiredLabel = hasRequiredLabel;
            CanSaveSection = canSave;
            IsExpandable = isExpandable;
            HasMinimizeButton = bolHasMinimizeButton;
        }

        /// <summary>
        /// A tab section that saves on its own and may be expanded and collapsed.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool canSave, bool isExpandable = false, bool canRemove = false, bool hasRequiredLabel = false, bool bolHasMinimizeButton = false, bool isSelected = false, bool canChangeTabOnDirty = false, bool cacheContent = false)
            : this(navigationContext, title, canRemove, hasRequiredLabel, canSave, isExpandable, bolHasMinimizeButton, isSelected, canChangeTabOnDirty)
        {
            CacheContent = cacheContent;
        }

        /// <summary>
        /// A tab section with a button that minimises it.
        /// </summary>
        protected TabItemViewModel(INavigationContext navigationContext, string title, bool bolHasMinimizeButton, bool isExpandable = false, bool canSave = false, bool canRemove = false, bool hasRequiredLabel = false, bool isSelected = false, bool canChangeTabOnDirty = false, bool cacheContent = false, bool allowClose = false)
            : this(navigationContext, title, canRemove, hasRequiredLabel, canSave, isExpandable, bolHasMinimizeButton, isSelected, canChangeTabOnDirty)
        {
            CacheContent = cacheContent;
            AllowClose = allowClose;
        }

        /// <summary>
        /// Whether the user may remove the section.
        /// </summary>
        public bool CanRemoveSection { get; }

        /// <summary>
        /// Whether the section shows that it holds mandatory fields.
        /// </summary>
        public bool HasRequiredLabel { get; }

        /// <summary>
        /// Whether the section saves on its own.
        /// </summary>
        public bool CanSaveSection { get; }

        /// <summary>
        /// Whether the section may be expanded and collapsed.
        /// </summary>
        public bool IsExpandable { get; }

        /// <summary>
        /// Whether the section has a button that minimises it.
        /// </summary>
        public bool HasMinimizeButton { get; }

        /// <summary>
        /// Whether the host may offer saving while this tab is shown.
        /// </summary>
        public bool CanEnableSave { get; }

        /// <summary>
        /// Whether the host may offer editing and resetting while this tab is shown.
        /// </summary>
        public bool CanEnableEditReset { get; }

        /// <summary>
        /// Whether the tab may be closed by the user.
        /// </summary>
        public bool AllowClose { get; }

        /// <summary>
        /// Whether the tab's content is kept while another tab is shown.
        /// </summary>
        public bool CacheContent { get; }

        /// <summary>
        /// Whether the tab may be configured per client.
        /// </summary>
        public bool EnableClientConfigurableTab { get; }

        /// <summary>
        /// Whether the tab was created enabled.
        /// </summary>
        public bool EnableTab { get; }

        /// <summary>
        /// Whether the tab offers the advanced search; given by the subclass.
        /// </summary>
        public bool IsAdvancedSearch { get; }

        /// <summary>
        /// Whether the tab shows its busy ring.
        /// </summary>
        public bool IsRingEnabled { get; }

        /// <summary>
        /// Whether the tab is shown in a popup.
        /// </summary>
        public bool IsPopupTab { get; }

        /// <summary>
        /// Whether the tab shows its save button.
        /// </summary>
        public bool IsSaveVisible { get; }

        /// <summary>
        /// Design-time constructor; it uses a design context and never subscribes to
        /// IsDirtyChanged.
        /// </summary>
        protected TabItemViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            _propertiesToValidate = new List<string>();
            Title = "Design";
            IsVisible = true;
            IsTabValid = true;
        }

        #endregion Constructors

        public virtual async Task InitialiseAsync()
        {
            await Task.FromResult<object>(null);
        }

        #region Navigation


        /// <summary>
        /// A parameter that arrived while the tab was hidden is applied on first selection, and the
        /// flag is cleared first so it is used only once.
        /// </summary>
        protected virtual void OnSelected()
        {
            if (_requiresRefresh)
            {
                _requiresRefresh = false;
                InternalRefresh();
                SelectedChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IsDirty

        /// <summary>
        /// CanSelect and IsEnabled depend on the context's dirty state, so bindings must re-read
        /// them whenever it changes.
        /// </summary>
        protected virtual void NavigationContextOnIsDirtyChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => CanSelect);
            RaisePropertyChanged(() => IsEnabled);
        }

        #endregion

        #region Events / Messages

        #endregion Events / Messages

        #region Helper Methods

        /// <summary>
        /// Once validation is active, changing a property that has a rule re-runs every rule before
        /// the change notification goes out.
        /// </summary>
        protected override void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            if (IsValidated)
            {
                if (propertyExpression != null
                    && ValidationRules != null
                    && ValidationRules.ContainsKey(GetPropertyName(propertyExpression)))
                {
                    Validate();
                }
            }

            base.RaisePropertyChanged(propertyExpression);
        }

        #endregion Helper Methods

        /// <summary>
        /// Initialisation runs only once, on the first selection, so tabs that are never opened
        /// never load their data. A tab that is not selected does nothing here.
        /// </summary>
        private async Task InternalRefresh()
        {
            if (IsSelected)
            {
                if (!_isInitialised)
                {
                    Initialise();
                    await InitialiseAsync();
                    _isInitialised = true;
                }

                Refresh(Parameter);
            }
        }

        /// <summary>
        /// A selected tab reloads right away; otherwise the reload waits until OnSelected.
        /// </summary>
        protected override void OnParameterChanged()
        {
            if (IsSelected)
            {
                InternalRefresh();
            }
            else
            {
                _requiresRefresh = true;
            }
        }

        /// <summary>
        /// Chat is set up only when the chat security key grants permission; without it,
        /// ChatDetails and RecordLevelNavigation stay unchanged.
        /// </summary>
        public void InitializeChatDetails(MessageCategoryEnum category, string recordIdentifiers,INavigationContext navigationContext)
        {
            if (VMService.ModuleService.GetSecurityKey(null, "33FCEC99-1DC4-4C0A-94C4-FCC59123C116").Permission)
            {
                ChatDetails = new VChatViewModel();
                ChatDetails.Category = category;
                ChatDetails.ReferenceIds = recordIdentifiers;
                ChatDetails.OnLoad();
                
                // An existing navigation view model is reused but hidden, not recreated.
                if (RecordLevelNavigation == null)
                    RecordLevelNavigation = new RecordLevelChatViewModel(navigationContext) { IsEnabled = true };
                else
                    RecordLevelNavigation.IsVisible = false;

                RecordLevelNavigation.SetNavigationRequestDetails(recordIdentifiers);
            }
        }

        #region IDisaposable

        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContextOnIsDirtyChanged;
            }

            Parameter = null;
            base.Cleanup();
        }

        #endregion IDisaposable

        /// <summary>
        /// Points the page address of the tab's screen at the company of the parameter and the tab
        /// shown, so the page can be opened again on the same company and tab. Nothing is set
        /// without a company or without a screen to hold the address.
        /// </summary>
        protected void CallSetURL(CompanyMaintainerParameterWrapper parameter)
        {
            if (parameter == null || parameter.Entity == null || NavigationContext == null || NavigationContext.PageSourceDetails == null)
            {
                return;
            }

            var data = new Dictionary<string, object>
            {
                { "CompanyId", parameter.Entity.CmpId },
                { "SubTabSelected", Title }
            };
            var current = (NavigationContext.PageSourceDetails.PageSource ?? string.Empty).Split('?')[0].Split('/');
            NavigationContext.PageSourceDetails.SetURL(new PageSourceParameters
            {
                Title = Title,
                PageTags = ContextDataHelper.GenerateSourceTags(new { CompanyId = parameter.Entity.CmpId, SubTabSelected = Title }),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = current[0],
                    ViewName = current.Length > 1 ? current[1] : null,
                    Param = data
                }
            });
        }

        /// <summary>
        /// A tab is enabled while it can be selected, as CanSelect tells.
        /// </summary>
        public bool IsEnabled
        {
            get { return CanSelect; }
        }
    }
}
