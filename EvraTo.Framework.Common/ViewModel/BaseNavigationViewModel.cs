using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Base of the view models that a view is navigated to (start views, dialogs, wizards): title, icon,
    /// the navigation lifecycle (hooked context, initialise once, refresh per parameter) and closing.
    /// </summary>
    public abstract class BaseNavigationViewModel : BaseViewModel
    {
        private BaseIconViewModel _icon;
        private bool _isInitialised;
        private bool _isDataLoaded;
        private bool _showTransparentBackground;
        private bool _isDialog;
        private ViewMode _viewMode = ViewMode.Edit;
        private string _pageSource;
        private string _pageTags;
        private EvraTo.DataServices.Shared.Contracts.Common.User _userDetail;
        private RelayCommand _backCommand;
        private RelayCommand _closeCommand;

        /// <summary>
        /// Creates a view model without title.
        /// </summary>
        protected BaseNavigationViewModel()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Creates a view model with a title.
        /// </summary>
        protected BaseNavigationViewModel(string title)
            : this(title, null, null)
        {
        }

        /// <summary>
        /// Creates a view model with a title and description.
        /// </summary>
        protected BaseNavigationViewModel(string title, string description)
            : this(title, description, null)
        {
        }

        /// <summary>
        /// Creates a view model with a title, description and icon.
        /// </summary>
        protected BaseNavigationViewModel(string title, string description, BaseIconViewModel icon)
        {
            Title = title;
            Description = description;
            _icon = icon;
        }

        /// <summary>
        /// Creates a view model with a title, long title (its description) and resource icon.
        /// </summary>
        protected BaseNavigationViewModel(string title, string long_title, EvraTo.Framework.Common.Model.Icons.ResourceIcon iconModel)
            : this(title, long_title, (BaseIconViewModel)iconModel)
        {
        }

        /// <summary>
        /// Creates a view model with a title, description and icon that says whether its dialog is drawn
        /// over a transparent background.
        /// </summary>
        protected BaseNavigationViewModel(string title, string description, bool showTransparentBackground, BaseIconViewModel icon)
            : this(title, description, icon)
        {
            _showTransparentBackground = showTransparentBackground;
        }

        /// <summary>
        /// Creates a view model with a title, description and icon, already in a navigation context.
        /// </summary>
        protected BaseNavigationViewModel(string title, string description, INavigationContext navigationContext, BaseIconViewModel icon)
            : this(title, description, icon)
        {
            NavigationContext = Services.Default.NavigationContext.From(navigationContext);
        }

        /// <summary>
        /// Raised when the view model asks its view to close.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Gets or sets the icon shown with the title.
        /// </summary>
        public BaseIconViewModel Icon
        {
            get { return _icon; }
            set { Set(() => Icon, ref _icon, value); }
        }

        /// <summary>
        /// Gets the command that leaves the view (closes it when it may close).
        /// </summary>
        public virtual RelayCommand BackCommand
        {
            get { return _backCommand ?? (_backCommand = new RelayCommand(Close, CanClose)); }
        }

        /// <summary>
        /// Gets the command that closes the view when it may close.
        /// </summary>
        public RelayCommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(Close, CanClose)); }
        }

        /// <summary>
        /// Gets the address of the page the view shows ("Module/View?name=value&amp;..." or the address the
        /// page gave), set by <see cref="SetURL"/>; the help and the chat about the page use it.
        /// </summary>
        public string PageSource
        {
            get { return _pageSource; }
            private set { Set(() => PageSource, ref _pageSource, value); }
        }

        /// <summary>
        /// Gets or sets the tags of the page the view shows, passed on to the chat about the page.
        /// </summary>
        public string PageTags
        {
            get { return _pageTags; }
            set { Set(() => PageTags, ref _pageTags, value); }
        }

        /// <summary>
        /// Gets or sets the signed-in user; filled from the user session when the view is first navigated to.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.User UserDetail
        {
            get { return _userDetail; }
            set { Set(() => UserDetail, ref _userDetail, value); }
        }

        /// <summary>
        /// Gets or sets whether the data of the view has been loaded.
        /// </summary>
        public bool IsDataLoaded
        {
            get { return _isDataLoaded; }
            set { Set(() => IsDataLoaded, ref _isDataLoaded, value); }
        }

        /// <summary>
        /// Gets or sets whether the dialog that shows the view is drawn over a transparent background.
        /// </summary>
        public bool ShowTransparentBackground
        {
            get { return _showTransparentBackground; }
            set { Set(() => ShowTransparentBackground, ref _showTransparentBackground, value); }
        }

        /// <summary>
        /// Gets or sets whether the view is shown in a dialog window; the dialog service sets it while the
        /// window is open.
        /// </summary>
        public bool IsDialog
        {
            get { return _isDialog; }
            set { Set(() => IsDialog, ref _isDialog, value); }
        }

        /// <summary>
        /// Gets or sets whether the view shows, adds or edits its record; a view opens for editing unless the
        /// one who opens it sets otherwise.
        /// </summary>
        public ViewMode ViewMode
        {
            get { return _viewMode; }
            set { Set(() => ViewMode, ref _viewMode, value); }
        }

        /// <summary>
        /// Gets whether <see cref="Initialise"/> has run.
        /// </summary>
        public bool IsInitialised
        {
            get { return _isInitialised; }
        }

        /// <summary>
        /// Called by navigation when the view is shown with a parameter: the model is initialised the first
        /// time, then navigated to with the parameter (<see cref="NavigateTo(object)"/>, which refreshes it
        /// unless overridden) and refreshed asynchronously.
        /// </summary>
        public async Task OnNavigatedTo(object parameter)
        {
            if (!_isInitialised)
            {
                _isInitialised = true;
                if (_userDetail == null && !IsInDesignMode && VMService?.UserSessionData != null)
                {
                    UserDetail = await VMService.UserSessionData.GetCurrentUser();
                }

                Initialise();
                await InitialiseAsync(parameter);
                await Initialise(parameter);
            }

            Parameter = parameter;
            NavigateTo(parameter);
            await RefreshAsync(parameter);
            IsDataLoaded = true;
        }

        /// <summary>
        /// Records the page the view shows from its page source parameters: its tags, and its address, either
        /// the one given or the one made from the navigation details.
        /// </summary>
        public void SetURL(object pageSourceParameters)
        {
            var parameters = pageSourceParameters as PageSourceParameters;
            if (parameters == null)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(parameters.PageTags))
            {
                PageTags = parameters.PageTags;
            }

            PageSource = !string.IsNullOrWhiteSpace(parameters.PageSource) ? parameters.PageSource : AddressOf(parameters.NavigationDetails);
        }

        private static string AddressOf(PageSourceNavigationDetails details)
        {
            if (details == null)
            {
                return null;
            }

            var address = details.ModuleName + "/" + details.ViewName;
            var values = details.Param as IDictionary<string, object>;
            if (values != null && values.Count > 0)
            {
                address += "?" + string.Join("&", values.Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(Convert.ToString(v.Value, CultureInfo.InvariantCulture) ?? string.Empty)));
            }

            return address;
        }

        /// <summary>
        /// Initialises the model; runs once, before the first refresh.
        /// </summary>
        protected new virtual void Initialise()
        {
        }

        /// <summary>
        /// Initialises the model from the navigation parameter; runs once, after <see cref="InitialiseAsync"/> and
        /// before the first refresh.
        /// </summary>
        protected virtual Task Initialise(object parameter)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Initialises the model asynchronously; runs once, before the first refresh. By default it takes what
        /// it needs from the parameter (<see cref="ExtractParameter"/>), then loads (<see cref="GetInitialiseAsync"/>).
        /// </summary>
        public virtual async Task InitialiseAsync(object parameter)
        {
            ExtractParameter(parameter);
            await GetInitialiseAsync();
        }

        /// <summary>
        /// Takes what the model needs from the parameter it is opened with.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected virtual void ExtractParameter(object parameter)
        {
        }

        /// <summary>
        /// Loads what the model shows, once, when it is first opened.
        /// </summary>
        protected virtual Task GetInitialiseAsync()
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Reloads the model for the parameter.
        /// </summary>
        protected new virtual void Refresh(object parameter)
        {
        }

        /// <summary>
        /// Reloads the model for its current parameter.
        /// </summary>
        public override void Refresh()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Reloads the model asynchronously for the parameter.
        /// </summary>
        public virtual Task RefreshAsync(object parameter)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Reloads the model asynchronously for its current parameter.
        /// </summary>
        public Task RefreshAsync()
        {
            return RefreshAsync(Parameter);
        }

        /// <summary>
        /// Re-evaluates the commands' CanExecute.
        /// </summary>
        public virtual void RaiseCommandChanges()
        {
            _backCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Called when a selection the view model listens to changes.
        /// </summary>
        protected virtual void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs the navigation of this view model itself: it joins the navigation context of the navigation
        /// information (at design time a design context) and is shown with the parameter.
        /// </summary>
        public void NavigateTo(NavigationInfo navigationInfo, object parameter = null)
        {
            if (navigationInfo == null)
            {
                return;
            }

            if (navigationInfo.NavigationContext != null)
            {
                HookContext(navigationInfo.NavigationContext);
            }

            var task = OnNavigatedTo(parameter ?? navigationInfo.Parameter);
        }

        /// <summary>
        /// Navigates from this view with a parameter.
        /// </summary>
        public virtual void NavigateTo(object parameter)
        {
            Refresh(parameter);
        }

        /// <summary>
        /// Gets whether the view may close now; a view with unsaved changes may not.
        /// </summary>
        public virtual bool CanClose()
        {
            return !IsBusy && (NavigationContext == null || !NavigationContext.IsDirty);
        }

        /// <summary>
        /// Prepares the model for a cancel by the user: unsaved changes are dropped.
        /// </summary>
        public virtual void PrepareCancel()
        {
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
        }

        /// <summary>
        /// Closes the view: raises <see cref="Closed"/>, then closes the view's navigation context, which
        /// closes its tab or dialog.
        /// </summary>
        public virtual void Close()
        {
            Closed?.Invoke(this, EventArgs.Empty);
            NavigationContext?.Close();
        }

        /// <summary>
        /// Closes the view after a successful save: the changes are saved, so the dirty state is cleared first.
        /// </summary>
        public void CloseAfterSave()
        {
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
            Close();
        }

        /// <summary>
        /// Records the description of the page the view shows: its address and its tags.
        /// </summary>
        public void SetURL(PageSourceParameters pageSourceParameters)
        {
            PageSource = pageSourceParameters?.PageSource;
            PageTags = pageSourceParameters?.PageTags;
        }
    }
}
