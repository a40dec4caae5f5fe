/*
 * Backs a dashboard tile that lists overdue defects across vessels and opens the defect manager
 * for a chosen row. Refresh reads the display type, office, user and vessel count from a
 * TechnicalManagerNavigationParameter, so the tile needs the parameterized constructor. Refresh
 * cleans the shared collection, asks the vessel service for rows and rebuilds the header from
 * them. The navigate command makes the clicked row the SelectedDefect and builds a filtered defect
 * request from it. Cleanup releases the collection, the selection, the command and the parameter,
 * and leaves the collection null.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    /// <summary>
    /// ViewModel for the PMSTechAndInspOverdueDefects tile
    /// </summary>
    public class PMSTechAndInspOverdueDefectsViewModel : BaseTileViewModel
    {
        #region Private Fields
        /// <summary>
        /// Created lazily by NavigateDefectCommand and dropped in Cleanup.
        /// </summary>
        RelayCommand<object> _navigateDefectsCommand;
        PMSTechAndInspOverdueDefectsDetails _selectedDefect;
        string _header;
        /// <summary>
        /// Created once in the default constructor. Refresh fills this same instance in place
        /// rather than replacing it, so bindings keep the same collection.
        /// </summary>
        SpecialisedObservableCollection<PMSTechAndInspOverdueDefectsDetails> _PMSandOverdue;
        /// <summary>
        /// Refresh takes every request field and the header's vessel count from this, so it must
        /// come through the parameterized constructor.
        /// </summary>
        TechnicalManagerNavigationParameter _navigationparameter;

        #endregion Pirvate Fields

        #region Public Properties

        /// <summary>
        /// Command to navigate to the defect module
        /// </summary>
        public RelayCommand<object> NavigateDefectCommand
        {
            get
            {
                // Built on first access and cached, so every binding shares one command instance.
                return _navigateDefectsCommand ?? (_navigateDefectsCommand = new RelayCommand<object>(NavigateDefects));
            }
        }
        /// <summary>
        /// Property to hold selected item in the defects list
        /// </summary>
        public PMSTechAndInspOverdueDefectsDetails SelectedDefect
        {
            get
            {
                return this._selectedDefect;
            }
            set
            {
                // MVVM Light's Set raises a change notification only when the new value differs
                // from the stored one.
                Set(() => this.SelectedDefect, ref this._selectedDefect, value);
            }
        }

        /// <summary>
        /// Property to hold header for defects tile.
        /// </summary>
        public string Header
        {
            get
            {
                return this._header;
            }
            set
            {
                Set(() => this.Header, ref this._header, value);
            }
        }
        /// <summary>
        /// Collection to hold the overdue defects
        /// </summary>
        public SpecialisedObservableCollection<PMSTechAndInspOverdueDefectsDetails> PMSandOverdue
        {
            get
            {
                return this._PMSandOverdue;
            }
            set
            {
                Set(() => this.PMSandOverdue, ref this._PMSandOverdue, value);
            }
        }

        #endregion Public Properties
        /// <summary>
        /// Default Constructor
        /// </summary>
        public PMSTechAndInspOverdueDefectsViewModel()
        {
            _PMSandOverdue = new SpecialisedObservableCollection<PMSTechAndInspOverdueDefectsDetails>();
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="navigationparameter"></param>
        public PMSTechAndInspOverdueDefectsViewModel(TechnicalManagerNavigationParameter navigationparameter) : this()
        {
            // The default constructor runs first, so the collection exists before the parameter is
            // stored.
            _navigationparameter = navigationparameter;
        }

        /// <summary>
        /// Overriden public refresh method for refreshing the specific tile
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(object parameter)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy marker is released on
            // success, on cancellation and on error.
            this.AddIsBusy();
            try
            {

                // Existing rows are cleaned up before the reload, so the tile shows only the
                // latest response.
                if (PMSandOverdue != null && PMSandOverdue.Any())
                {
                    PMSandOverdue.CleanupItems();
                }

                // The reset flag is raised before loading and lowered only when the response is
                // empty, so it stays set after a non-empty load.
                PMSandOverdue.IsResetGroup = true;

                // The request carries the display type, office and user, and the call takes the
                // current cancellation token. A resulting OperationCanceledException is swallowed
                // below.
                var pmsAndOverdueDetails = await VMService.DataService.VesselServiceCoreAPI
                    .GetTMDBPmstechnicalAndInspectionOverdueDefects(
                        new TMDBPMSTechnicalAndInspectionOverdueDefectsRequest()
                        {
                            Type = _navigationparameter.DisplayType,
                            OfficeId = _navigationparameter.OfficeId,
                            UserId = _navigationparameter.UserId
                        }, GetCurrentCancellationToken());

                // The header counts rows in the collection, while the vessel figure comes from the
                // parameter. For example, 12 rows with VesselCount 4 give "12 Defect(s) are
                // currently overdue on 4 vessel(s)".
                if (pmsAndOverdueDetails != null && pmsAndOverdueDetails.Any())
                {
                    // Add the defect details to the property.
                    PMSandOverdue.AddRange(pmsAndOverdueDetails);

                    //set the header  property
                    Header = PMSandOverdue.Count() + " Defect(s) are currently overdue on " + _navigationparameter.VesselCount + " vessel(s)";
                }
                else
                {
                    PMSandOverdue.IsResetGroup = false;
                    // On an empty result the header is set to null, which clears text left from an
                    // earlier refresh.
                    Header = null;
                }
            }
            catch (OperationCanceledException)
            {
                // Not Required Atm 
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Runs after the busy marker is removed, including after a caught cancellation.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Method to navigate to defects module 
        /// </summary>
        private void NavigateDefects(object item)
        {
			// Null and any other item type are ignored.
			if (item != null && item is PMSTechAndInspOverdueDefectsDetails)
			{
                // The clicked item becomes the selection, and the code below reads everything
                // through SelectedDefect.
                if (SelectedDefect != item)
				{
					SelectedDefect = item as PMSTechAndInspOverdueDefectsDetails;
				}
				var param = this.SelectedDefect;
				// When there is no due date, the current time is the starting point.
				var fromDate = (this.SelectedDefect.DueDate == null) ? DateTime.Now : param.DueDate.GetValueOrDefault();
				// The start is moved to the first day of that month. For example, a due date on
				// the 20th becomes the 1st of the same month.
				var accessor = new DateTime(fromDate.Year, fromDate.Month, 1);
				// The end is one month from now less a day, whatever the due date is. For example,
				// a click on the 15th gives the 14th of the next month.
				var toDate = DateTime.Now.AddMonths(1).AddDays(-1);
				// Identifies the vessel under which the defect manager opens.
				var userDetails = new UserMenuItem
				{
					UserMenuItemType = UserMenuItemType.Vessel,
					DisplayText = param.VesselName,
					Identifier = param.VesselId
				};
                // The date window, the vessel and IsOverdue form the defect manager filter.
                var defectManagerViewViewModel = new DefectWorkBasketResquest()
                {
                    FromDate = accessor,
                    ToDate = toDate,
					VesselId = param.VesselId,
					IsOverdue=true
                };
                // Status is made non-null here because the AddRange on Status below would
                // otherwise run on a null list. Category gets the same guard.
                if (defectManagerViewViewModel.Status == null)
                {
                    defectManagerViewViewModel.Status = new List<string>();
                }
                if (defectManagerViewViewModel.Category == null)
                {
                    defectManagerViewViewModel.Category = new List<string>();
                }
                // The statuses come from DefectWorkOrderStatus through EnumsHelper: Open and
                // CallbackCompleted.
                List<string> defectStatus = new List<string>();
                defectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Open));
                defectStatus.Add(EnumsHelper.GetKeyValue(DefectWorkOrderStatus.CallbackCompleted));
                // The type filter is a fixed list of three identifiers. The statuses are then
                // appended to the now non-null Status list.
                defectManagerViewViewModel.Type = new List<string>() { "GLAS00000009", "GLAS00000036","GLAS00000037" };
                defectManagerViewViewModel.Status.AddRange(defectStatus);
				// The defect's id is passed along with the vessel and the filter.
				VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(userDetails, defectManagerViewViewModel, param.DefectId, false, true, false);
			}
		}

		#region IDisposable Implementation

		/// <summary>
		/// Releases the collection, then the selection, then drops the command and the parameter
		/// before the base cleanup. After this the collection is null.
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
        #endregion IDisposable Implementation
    }
}
