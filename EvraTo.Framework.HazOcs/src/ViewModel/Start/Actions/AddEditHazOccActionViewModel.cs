/*
 * Drives a dialog for adding, viewing or editing a correction action of an incident report.
 * RefreshAsync reads the navigation parameter, then loads the vessel header, sets the title and
 * builds the tabs. There is always a detail tab, plus a closure tab when the action is closed. The
 * save command is enabled by the detail tab's CanSave, checks both base and detail-tab validation,
 * and hands saving to the detail tab. The detail tab then calls back OnSaveAction, which notifies
 * the caller, clears dirty flags up to the parent context and closes the dialog.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Actions
{
    public class AddEditHazoccActionViewModel : BaseNavigationViewModel
    {
        #region Variable Declaration

        /// <summary>
        /// Caller-supplied callback taken from the navigation parameter; invoked after the detail
        /// tab reports a save.
        /// </summary>
        private Action<bool> OnSave;
        private HazOcsParameter _navigationParameter;
        private HazoccActionDetailTabViewModel _detailsTab;
        private bool _isActionClosed;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isViewMode;
        private TabCollectionViewModel _tabItems;
        private HazOccPreviewResponseViewModel _hazoccDetail;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        public TabCollectionViewModel TabItems
        {
            get => _tabItems;
            set => Set(() => TabItems, ref _tabItems, value);
        }

        public HazOccPreviewResponseViewModel HazoccDetail
        {
            get => _hazoccDetail;
            set => Set(() => HazoccDetail, ref _hazoccDetail, value);
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so a later access builds a new
                // command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructors

        public AddEditHazoccActionViewModel() : base("Correction Action", "Correction Action", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// If the parameter is not a HazOcsParameter, nothing is loaded or built. The header is
        /// awaited before the title is set and the tabs are built.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            if (_navigationParameter != null)
            {
                await GetVesselHeaderDetail();
                SetDialogTitle();
                InitialiseTab();
            }
        }

        /// <summary>
        /// Also wired as the detail tab's ExternalChange, so edits in the tab re-evaluate whether
        /// Save is enabled.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// With no detail tab, only the base validation decides the result.
        /// </summary>
        public override bool Validate()
        {
            bool isValidaTabOk = true;

            if (_detailsTab != null)
            {
                isValidaTabOk = isValidaTabOk && _detailsTab.Validate();
            }

            return base.Validate() && isValidaTabOk;
        }

        /// <summary>
        /// The `as` casts give null for other types, leaving the previous field values in place for
        /// the properties inside the if block.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            _navigationParameter = parameter as HazOcsParameter;
            if (_navigationParameter != null)
            {
                HazoccDetail = _navigationParameter.HazoccDetail as HazOccPreviewResponseViewModel;
                IsViewMode = _navigationParameter.IsInViewMode;
                _isActionClosed = _navigationParameter.IsActionClosed;
                OnSave = _navigationParameter.OnSaveAction;
            }
        }

        /// <summary>
        /// An empty or whitespace IaeId means a new action and gives "Add". Otherwise the title is
        /// "View" in view mode and "Edit" if not.
        /// </summary>
        private void SetDialogTitle()
        {
            if (string.IsNullOrWhiteSpace(_navigationParameter.IaeId))
            {
                Title = "Add Correction Action";
            }
            else
            {
                if (IsViewMode)
                {
                    Title = "View Correction Action";
                }
                else
                {
                    Title = "Edit Correction Action";
                }
            }
        }

        /// <summary>
        /// The header view model is created once and reused; only its vessel id changes per
        /// refresh. RemoveIsBusy sits in finally, so the busy state is paired even if loading
        /// throws.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID) { ShowCraftDetails = true };

            VesselHeaderDetail.VesselId = _navigationParameter.VesselId;

            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void InitialiseTab()
        {
            // The detail tab reports changes and completed saves back through these two delegates.
            _detailsTab = new HazoccActionDetailTabViewModel(NavigationContext)
            {
                ExternalChange = RaiseCommandChanges,
                OnSave = OnSaveAction
            };
            TabItems = new TabCollectionViewModel(NavigationContext, true, _detailsTab);

            // The closure tab is added after the detail tab and only for actions already marked
            // closed.
            if (_isActionClosed)
            {
                TabItems.Add(new HazoccActionClosureDetailTabViewModel(NavigationContext));
            }

            // All tabs receive the same navigation parameter that this dialog was refreshed with.
            TabItems.Refresh(_navigationParameter);
        }

        /// <summary>
        /// Returns false until InitialiseTab has created the detail tab.
        /// </summary>
        private bool CanSave()
        {
            return _detailsTab != null && _detailsTab.CanSave();
        }

        private void Save()
        {
            if (Validate())
            {
                if (_detailsTab != null)
                {
                    // The save is not awaited here; its outcome arrives through OnSaveAction.
                    Task saveTask = _detailsTab.SaveAsync();
                }
            }
        }

        /// <summary>
        /// Passes true to the caller's callback, then clears dirty flags on this view model, its
        /// context and the parent context before closing.
        /// </summary>
        private void OnSaveAction(bool saved)
        {
            if (OnSave != null)
            {
                OnSave(true);
            }

            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            CloseAfterSave();
        }

        /// <summary>
        /// Child tabs and the command are released and nulled before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_detailsTab != null)
            {
                _detailsTab.Cleanup();
                _detailsTab = null;
            }

            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
