/*
 * Edits the site assigned to one user through a site lookup control. RefreshAsync reads the user
 * id and a parent-refresh callback from a dictionary parameter, loads the user and puts the stored
 * site into the lookup. Selections in the lookup flow back through
 * SiteListLookupControl_SelectedItemChanged into SiteId and SiteText. _isInitialLoad stops the
 * stored site from counting as an edit, and _isValidated turns on live validation once a save has
 * been tried. Save validates and sends the user id and SiteId to the shared API, then alerts, runs
 * the callback on success and closes the view.
 */
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Security.ViewModel.User
{
    public class EditUserSiteDetailViewModel : BaseNavigationViewModel
    {
        #region Fields
        private Action _refreshParentAfterSave;
        /// <summary>
        /// Becomes true on the first Save attempt and stays set. From then on, each change of the
        /// lookup's search text re-runs Validate, so error messages update as the user types.
        /// </summary>
        private bool _isValidated;
        /// <summary>
        /// True from the start of RefreshAsync until a user has been loaded; while it is true,
        /// SiteId changes don't mark the model dirty.
        /// </summary>
        private bool _isInitialLoad;
        private string _selectedUserId;
        private string _userDisplayName;
        private string _siteId;
        private string _siteText;
        private SiteDetailLookupControlViewModel _siteListLookupControl;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties 
        public string UserDisplayName
        {
            get
            {
                return _userDisplayName;
            }
            set
            {
                Set(() => UserDisplayName, ref _userDisplayName, value);
            }
        }

        public string SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                if (Set(() => SiteId, ref _siteId, value))
                {
                    // Keeps the site applied from the loaded user from counting as an edit, while
                    // RaiseCommandChanges still runs in both cases.
                    if (!_isInitialLoad)
                     AddIsDirty();
                    RaiseCommandChanges();
                }

            }
        }

        public string SiteText
        {
            get
            {
                return _siteText;
            }
            set
            {
                Set(() => SiteText, ref _siteText, value);
            }
        }

        public SiteDetailLookupControlViewModel SiteListLookupControl
        {
            get
            {
                return _siteListLookupControl;
            }
            set
            {
                Set(() => SiteListLookupControl, ref _siteListLookupControl, value);
            }
        }

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructors
        public EditUserSiteDetailViewModel() : base("Change Site Detail", "Change Site Detail", null)
        {
            
        }
        #endregion

        #region methods

        private void AddValidationRules()
        {
            ValidationRules.Add(nameof(SiteText), delegate () {
                // Two outcomes: if text such as "Lon" is typed but no site is picked, SiteText is
                // empty and "Please select valid site." is returned. If nothing is typed and
                // SiteId is empty, "Site is mandatory." is returned. The rule is registered under
                // SiteText but also checks SiteId.
                if (string.IsNullOrWhiteSpace(SiteText) && SiteListLookupControl != null && !string.IsNullOrWhiteSpace(SiteListLookupControl.CurrentTextSearch))
                    return "Please select valid site.";
                else if (string.IsNullOrWhiteSpace(SiteId))
                    return "Site is mandatory.";
                return null;
                 });               
        }

        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteInfoViewModel> selectedSite)
        {
            // A null selection, or one without an entity, clears both values; SiteId then becomes
            // null, which fails the mandatory-site rule on the next validation.
            if (selectedSite != null && selectedSite.Entity != null)
            {
                SiteId = selectedSite.Entity.SITID;
                SiteText = selectedSite.Entity.SITName;
            }
            else
            {
                SiteId = null;
                SiteText = "";
            }
            RaiseCommandChanges();
        }

        private void OnLookupCurrentSearchTextChanged(string text)
        {
            // Any change to the search text counts as an edit, even when no site is selected. This
            // enables SaveCommand, and Save's validation then reports text that matches no
            // selected site.
            AddIsDirty();
            if (string.IsNullOrWhiteSpace(text))
            {
                // When the text is cleared, SiteText is announced again so anything bound to it
                // refreshes.
                RaisePropertyChanged(() => SiteText);
            }
            RaiseCommandChanges();
            if (_isValidated)
            {
                Validate();
            }
        }

        private async Task GetUserDetils()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            VesselUserMain userDetail = null;
            try
            {
                userDetail = await VMService.DataService.SSSharedAPI.GetVesselUserDetailById(_selectedUserId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (userDetail != null)
            {
                UserDisplayName = userDetail.UserDisplayName;
                // Wraps the user's stored site id and name in a scroll item and selects it in the
                // lookup, so the current site appears as the initial selection.
                SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteInfoViewModel>(new SiteInfoViewModel(new Contracts.Custom.Common.SiteInfo() { SITID= userDetail.SiteId,SITName= userDetail.SiteName }, NavigationContext, false));
                // Cleared only when a user was actually loaded; if the request returns nothing or
                // is cancelled, the flag stays true.
                _isInitialLoad = false;
            }
        }

        private void UserDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return (IsDirty);
        }

        private void Save()
        {
            _isValidated = true;
            if(Validate())
            {
                // Fire-and-forget: the save runs asynchronously and reports its outcome only
                // through alerts.
                _ = SaveUserSiteDetails();
            }
        }
        #endregion

        #region Queries
        private async Task SaveUserSiteDetails()
        {
            bool? result = false;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                // Only SiteId, taken from the lookup selection, is sent; SiteText stays local to
                // the view.
                result = await (VMService.DataService.SSSharedAPI.UpdateUserSite(new UpdateUserSiteRequest { UserId = _selectedUserId, SiteId = SiteId },token)).WithCatchCancellation();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A null result leaves the view open and dirty with no alert. True and false both
            // clear dirty state and close the view after the matching alert.
            if (result.HasValue)
            {
                if (result == true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Site detail changed successfully.");
                    if (_refreshParentAfterSave != null)
                    {
                        _refreshParentAfterSave();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Site changed failed.");
                }
                ClearIsDirty();
                CloseAfterSave();
            }
        }
        #endregion

        #region override methods

        protected override void Initialise()
        {
            // The lookup reports selections through the callback given here and text edits through
            // the event subscribed below. GetUserDetils relies on this instance existing when it
            // sets SelectedItem.
            SiteListLookupControl = new SiteDetailLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            SiteListLookupControl.OnCurrentSearchTextChanged += OnLookupCurrentSearchTextChanged;
            AddValidationRules();
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Set before loading, so SiteId changes caused by applying the stored site don't mark
            // the model dirty.
            _isInitialLoad = true;
            if (parameter is Dictionary<string, object> input)
            {
                _selectedUserId = input["SelectedId"].ToString();
                _refreshParentAfterSave = input["Action"] as Action;
                if (!string.IsNullOrWhiteSpace(_selectedUserId))
                {
                    await GetUserDetils();
                }
                Refresh(parameter);
            }
        }
        public override void Cleanup()
        {
            // Clears dirty state first, then removes the search-text subscription before the
            // lookup is cleaned up and released, so the lookup's event no longer points at this
            // view model.
            ClearIsDirty();
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.OnCurrentSearchTextChanged -= OnLookupCurrentSearchTextChanged;
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }
            _refreshParentAfterSave = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
