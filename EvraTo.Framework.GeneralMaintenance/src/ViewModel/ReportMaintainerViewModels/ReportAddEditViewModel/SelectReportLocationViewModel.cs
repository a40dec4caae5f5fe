/*
 * Lets the user pick where a report lives: the Shipsure 1.0 location, the Shipsure 2.0 location,
 * or a file on their own computer. Refresh takes the caller's callback from its parameter and then
 * loads the current site info, which supplies both server locations for the labels. Each of the
 * three flags marks the dialog dirty and enables Save. Save converts the flags into a
 * ReportLocationFolderType, passes it to the callback and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Model.SharedAPI;
using SiteInfo = EvraTo.Contracts.Custom.Common.SiteInfo;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel
{
    /// <summary>
    /// Viewmodel Class responsible for getting the Report Location and path.
    /// </summary>
    public class SelectReportLocationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback that receives the chosen folder type; Refresh sets it and Cleanup clears it.
        /// </summary>
        public Action<ReportLocationFolderType> _SelectedPathAction;

        #region Properties
        private ReportLocationDetails _location;
        public ReportLocationDetails Location
        {
            get { return _location; }
            set { Set(() => Location, ref _location, value); }
        }

        private string _oldPathAddress;
        public string OldPathAddress
        {
            get { return _oldPathAddress; }
            set { Set(() => OldPathAddress, ref _oldPathAddress, value); }
        }

        private string _newPathAddress;
        public string NewPathAddress
        {
            get { return _newPathAddress; }
            set { Set(() => NewPathAddress, ref _newPathAddress, value); }
        }

        private bool _isOldPath;
        /// <summary>
        /// Set the value to true if Old shipsure is required.
        /// </summary>
        public bool IsOldPath
        {
            get { return _isOldPath; }
            set
            {
                if (Set(() => IsOldPath, ref _isOldPath, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isNewPath;
        /// <summary>
        /// Set the value to true if Shipsure 2 is required.
        /// </summary>
        public bool IsNewPath
        {
            get { return _isNewPath; }
            set
            {
                if (Set(() => IsNewPath, ref _isNewPath, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isMyComputer;
        /// <summary>
        /// Set the value to true if File on Disk selection is required.
        /// </summary>
        public bool IsMyComputer
        {
            get { return _isMyComputer; }
            set
            {
                if (Set(() => IsMyComputer, ref _isMyComputer, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        #endregion Properties

        #region Save

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Performes the task of saving selected location.
        /// </summary>
        private void Save()
        {
            if (_SelectedPathAction != null)
            {
                // IsOldPath is checked first, then IsNewPath, and any other case yields
                // MyComputer. For example, IsOldPath false and IsNewPath true gives NewShipsure,
                // and all three false still gives MyComputer.
                var selectedType = IsOldPath ? ReportLocationFolderType.OldShipsure : IsNewPath ? ReportLocationFolderType.NewShipsure : ReportLocationFolderType.MyComputer;
                _SelectedPathAction(selectedType);
            }
            // The dialog closes even when no callback was supplied, in which case the choice is
            // discarded.
            CloseAfterSave();
        }

        /// <summary>
        /// Executes based on the IsDirty condition.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }
        #endregion Save
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A direct cast, so a non-null parameter of any other type throws
                // InvalidCastException before the location is loaded.
                _SelectedPathAction = (Action<ReportLocationFolderType>)parameter;
            }
            // Starts the async load without waiting for it, so base.Refresh runs before the labels
            // are filled.
            GetLocation();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Raises Command Changes Event.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if needed, so this null check never skips
            // the refresh.
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #region GetLocation

        /// <summary>
        /// Fetches the Shipsure Path by calling the Shared API.
        /// </summary>
        private async void GetLocation()
        {
            var token = GetCurrentCancellationToken();
            SiteInfo siteInfo = null;
            AddIsBusy();
            try
            {
                // The site info supplies both report locations in one call.
                siteInfo = await VMService.DataService.SSSharedAPI.GetCurrentSiteInfo(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // In finally, so the busy flag is cleared after a cancellation or any other
                // exception.
                RemoveIsBusy();
            }
            // When no site info arrives, Location keeps its earlier value and the labels below are
            // rebuilt from it, if it exists.
            if (siteInfo != null)
            {
                Location = new ReportLocationDetails { OldShipsureLocation = siteInfo.SITRepLocation, NewShipsureLocation = siteInfo.SITShipsure2RepLocation };
            }
            if (Location != null)
            {
                // Wraps the raw location in a display label; a location of X becomes "Shipsure 2.0
                // (X)".
                NewPathAddress = "Shipsure 2.0 (" + Location.NewShipsureLocation + ")";
                OldPathAddress = "Shipsure 1.0 (" + Location.OldShipsureLocation + ")";
            }
        }

        #endregion GetLocation

        public SelectReportLocationViewModel() : base("Select Location", "Select Location",
            new ResourceIcon("FolderGeometry"))
        { }

        /// <summary>
        /// Performs cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Dirty state is cleared before the fields are reset, so a reused instance starts with
            // Save disabled.
            ClearIsDirty();
            Location = null;
            _saveCommand = null;
            _SelectedPathAction = null;
            base.Cleanup();
        }
    }
}
