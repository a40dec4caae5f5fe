/*
 * Loads the overdue technical and inspection defects for a dashboard tile and lets the user open
 * one of them in the defect manager. Refresh builds a request from the navigation parameter given
 * at construction, refills the bound collection with the service result and sets a header from the
 * row count and the parameter's vessel count. The navigate command takes a clicked row, makes it
 * the selection and builds a vessel menu item plus an overdue defect filter for that row's vessel
 * before handing both to the defect manager navigation. Cleanup tears down the collection, the
 * selection and the parameter before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class PMSTechAndInspOverdueDefectsViewModel : BaseTileViewModel
    {
        #region Private Members

        /// <summary>
        /// Created on the first read of NavigateDefectCommand and cached; Cleanup nulls it, so a
        /// later read builds a new one.
        /// </summary>
        private RelayCommand<object> _navigateDefectsCommand;
        private PMSTechAndInspOverdueDefectsDetails _selectedDefect;
        private String _header;
        /// <summary>
        /// Bound row collection, created once in the constructor and refilled in place by Refresh,
        /// so bindings keep the same instance.
        /// </summary>
        private SpecialisedObservableCollection<PMSTechAndInspOverdueDefectsDetails> _PMSandOverdue;
        /// <summary>
        /// Supplies display type, office, user and vessel count; Refresh dereferences it without a
        /// null check, so a tile that will be refreshed must be built with the parameter
        /// constructor.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationparameter;

        #endregion

        #region Public Properties

        public RelayCommand<object> NavigateDefectCommand
        {
            get
            {
                return _navigateDefectsCommand ?? (_navigateDefectsCommand = new RelayCommand<object>(NavigateDefects));
            }
        }

        public PMSTechAndInspOverdueDefectsDetails SelectedDefect
        {
            get => _selectedDefect;

            set => Set(() => SelectedDefect, ref _selectedDefect, value);
        }

        public String Header
        {
            get => _header;

            set => Set(() => Header, ref _header, value);
        }

        public SpecialisedObservableCollection<PMSTechAndInspOverdueDefectsDetails> PMSandOverdue
        {
            get => _PMSandOverdue;

            set => Set(() => PMSandOverdue, ref _PMSandOverdue, value);
        }

        #region Constructors

        public PMSTechAndInspOverdueDefectsViewModel() : base()
        {
            _PMSandOverdue = new SpecialisedObservableCollection<PMSTechAndInspOverdueDefectsDetails>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the collection exists before the
        /// parameter is stored.
        /// </summary>
        public PMSTechAndInspOverdueDefectsViewModel(TechnicalManagerNavigationParameter navigationparameter)
            : this()
        {
            _navigationparameter = navigationparameter;
        }

        #endregion

        #endregion

        #region Override Methods

        /// <summary>
        /// Runs as async void, so callers cannot await it; the busy marker is added before any work
        /// and removed in finally, and base.Refresh then runs after either a completed or a
        /// cancelled load.
        /// </summary>
        public override async void Refresh(Object parameter)
        {
            AddIsBusy();
            try
            {
                // ------------------------------------------------------------
                //Cleanup Existing Results
                // ------------------------------------------------------------
                if (PMSandOverdue != null && PMSandOverdue.Any())
                {
                    //Clears our operation list prior to a new search being
                    //started.
                    PMSandOverdue.CleanupItems();
                }

                //Resets the Group Collection ready for more data:
                this.PMSandOverdue.IsResetGroup = true;

                // The request is rebuilt from the stored parameter on each call, so every refresh
                // queries the same type, office and user.
                var requestpmsAndOverdueDetails = new TMDBPMSTechnicalAndInspectionOverdueDefectsRequest()
                {
                    Type = _navigationparameter.DisplayType,
                    OfficeId = _navigationparameter.OfficeId,
                    UserId = _navigationparameter.UserId
                };

                // If this call throws OperationCanceledException it is swallowed below, leaving
                // the cleared collection empty and the header unchanged.
                List<PMSTechAndInspOverdueDefectsDetails> pmsAndOverdueDetails = await VMService.DataService.VesselServiceCoreAPI.GetTMDBPmstechnicalAndInspectionOverdueDefects(requestpmsAndOverdueDetails, GetCurrentCancellationToken());

                if (pmsAndOverdueDetails != null && pmsAndOverdueDetails.Any())
                {
                    PMSandOverdue.AddRange(pmsAndOverdueDetails);
                    // The defect figure is the number of rows loaded, while the vessel figure
                    // comes from the navigation parameter, not from the rows: 12 rows and a
                    // VesselCount of 5 give "12 Defect(s) are currently overdue on 5 vessel(s)".
                    Header = PMSandOverdue.Count().ToString() + " Defect(s) are currently overdue on " + _navigationparameter.VesselCount.ToString() + " vessel(s)";
                }

                else
                {
                    // With no rows the reset flag is turned back off, so it stays on only after
                    // AddRange has run; Header is not rewritten here and keeps its earlier text.
                    PMSandOverdue.IsResetGroup = false;
                }
            }

            catch (OperationCanceledException)
            { }

            finally
            {
                RemoveIsBusy();
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Handler for NavigateDefectCommand; null and anything that is not a defect row are
        /// ignored.
        /// </summary>
        private void NavigateDefects(object item)
        {
            if (item != null && item is PMSTechAndInspOverdueDefectsDetails)
            {
                // The setter is only called when a different object arrives, so a repeat click on
                // the selected row leaves SelectedDefect as it is.
                if (SelectedDefect != item)
                {
                    SelectedDefect = item as PMSTechAndInspOverdueDefectsDetails;
                }

                #region Filter
                var newUser = SelectedDefect;
                // The menu item scopes the defect manager to the row's vessel; the filter below
                // starts on the 1st of the row's due month (the current month when DueDate is
                // null) and ends one day before today's day-of-month next month, so a row due on
                // the 17th, opened on the 10th, covers the 1st of its due month through the 9th of
                // next month.
                UserMenuItem _menuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = newUser.VesselName,
                    Identifier = newUser.VesselId,
                };

                // Add Filter

                var workbasketRequest = new DefectWorkBasketResquest()
                {
                    FromDate = new DateTime(newUser.DueDate?.Year ?? DateTime.Now.Year, newUser.DueDate?.Month ?? DateTime.Now.Month, 1),
                    ToDate = DateTime.Now.AddMonths(1).AddDays(-1),
                    VesselId = newUser.VesselId,
                };

                //for Status
                if (workbasketRequest.Status == null)
                {
                    // Status only gets a list here when the request has none, which the AddRange
                    // further down relies on.
                    workbasketRequest.Status = new List<string>();
                }

                if (workbasketRequest.Category == null)
                {
                    workbasketRequest.Category = new List<string>();
                }

                // Asks for overdue defects on top of the date window and vessel.
                workbasketRequest.IsOverdue = true;

                #region Status

                // Open and Overdue are collected in their key form and appended to Status just
                // before navigating.
                List<string> clues = new List<string>();
                clues.Add(DefectWorkOrderStatus.Open.GetKeyValue());
                clues.Add(DefectWorkOrderStatus.Overdue.GetKeyValue());

                #endregion

                // Category

                #region Category

                workbasketRequest.Type = new List<string>();
                // These three type keys replace any Type list the request had and are passed
                // through unchanged.
                workbasketRequest.Type.Add("GLAS00000009");
                workbasketRequest.Type.Add("GLAS00000036");
                workbasketRequest.Type.Add("GLAS00000037");
                #endregion
                workbasketRequest.Status.AddRange(clues);

                // Opens the defect manager for the row's vessel with this filter and the row's
                // DefectId.
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(_menuItem, workbasketRequest, newUser.DefectId, false, true, false);
                #endregion
            }
        }

        /// <summary>
        /// The null checks let Cleanup run on an instance whose fields are already cleared; the
        /// collection and selected row are cleaned before their references are dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_PMSandOverdue != null)
            {
                _PMSandOverdue.Cleanup();
                _PMSandOverdue = null;
            }

            if (_selectedDefect != null)
            {
                _selectedDefect.Cleanup();
                _selectedDefect = null;
            }

            _navigateDefectsCommand = null;
            _navigationparameter = null;

            base.Cleanup();
        }

        #endregion
    }
}
