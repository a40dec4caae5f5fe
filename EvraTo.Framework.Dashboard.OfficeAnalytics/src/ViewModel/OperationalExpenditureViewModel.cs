/*
 * Fills an operational expenditure tile with rows of vessels, budgets, spending and variance, plus
 * a header sentence. Refresh clears the old rows, switches grouping on, adds two rows built inside
 * the method and sets the header from the navigation parameter's vessel count. The base busy
 * counter brackets the load, and the base Refresh runs last. The navigation parameter is supplied
 * by the second constructor and is read only by Refresh. Cleanup nulls the list, so the object is
 * not meant to be refreshed after it has been cleaned up.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.SSTechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    /// <summary>
    /// Tile listing vessels whose spending is above budget, with Variance equal to CurrentSpending
    /// minus CurrentBudget (e.g. 1,602,000 − 1,523,000 = 79,000).
    /// </summary>
    public class OperationalExpenditureViewModel : BaseTileViewModel
    {
        #region Private Fields
        /// <summary>
        /// Rows bound to the tile. The collection is created once, in the constructor, and each
        /// Refresh reuses it after cleaning its items rather than replacing it.
        /// </summary>
        private SpecialisedObservableCollection<OperationalExpenditureDetails> _operationalExpenditureList;
        private OperationalExpenditureDetails _selectedOperationalExpenditure;
        private string _header;
        /// <summary>
        /// Set only by the parameterised constructor. With the parameterless constructor it stays
        /// null, and the null-conditional in Refresh then gives an empty count, so the header
        /// begins with " Vessels with…".
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationparameter;
        /// <summary>
        /// Created lazily on the first read of NavigateToCrewDetailCommand and reused after that.
        /// </summary>
        private RelayCommand _navigateToCrewDetailCommand = null;
        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// Set raises a change notification only when a different instance is assigned. Clearing or
        /// adding items is reported by the collection itself.
        /// </summary>
        public SpecialisedObservableCollection<OperationalExpenditureDetails> OperationalExpenditureList
        {
            get
            {
                return _operationalExpenditureList;
            }
            set
            {
                Set(() => OperationalExpenditureList, ref _operationalExpenditureList, value);
            }
        }
        public OperationalExpenditureDetails SelectedOperationalExpenditure
        {
            get
            {
                return _selectedOperationalExpenditure;
            }
            set
            {
                Set(() => SelectedOperationalExpenditure, ref _selectedOperationalExpenditure, value);
            }
        }
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }
        /// <summary>
        /// The ?? keeps one command instance for the object's lifetime, so bindings that read the
        /// property more than once get the same command.
        /// </summary>
        public RelayCommand NavigateToCrewDetailCommand
        {
            get
            {
                return _navigateToCrewDetailCommand = _navigateToCrewDetailCommand ?? new RelayCommand(NavigateToCrewDetail);
            }
        }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// parameterless constructor
        /// </summary>
        public OperationalExpenditureViewModel()
        {
            // This assigns the field directly, so no property-changed notification is raised
            // during construction.
            _operationalExpenditureList = new SpecialisedObservableCollection<OperationalExpenditureDetails>();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationparameter"></param>
        public OperationalExpenditureViewModel(TechnicalManagerNavigationParameter navigationparameter)
            : this()
        {
            // Kept for Refresh, which reads only VesselCount from it when building the header.
            _navigationparameter = navigationparameter;
        }
        #endregion Constructors

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(object parameter)
        {
            // Paired with RemoveIsBusy in the finally block, so the counter is balanced even when
            // the body throws.
            base.AddIsBusy();

            try
            {
                // CleanupItems is called only when there are items, so an empty list is not
                // touched.
                if (OperationalExpenditureList != null && OperationalExpenditureList.Any())
                {
                    OperationalExpenditureList.CleanupItems();
                }

                // Turned on before the rows are added, so the grouping applies to the new rows.
                // The else branch turns it off again when nothing is added.
                OperationalExpenditureList.IsResetGroup = true;

                // The rows are built inline here rather than loaded from a service. The
                // cancellation catch below therefore has nothing to catch from this block.
                List<OperationalExpenditureDetails> crewDetailList = new List<OperationalExpenditureDetails>() {
                    new OperationalExpenditureDetails()
                    {
                        FleetCellDesc = "Fleet A",
                        OfficeName = "Glasgow",
                        VesselName = "Sample Vessel A",
                        VesselId = "GLAS00006723",
                        ClientName = "Sample Client A",
                        CurrentBudget = 1523000,
                        CurrentSpending =1602000,
                        Variance = 79000
                    },
                    new OperationalExpenditureDetails()
                    {
                        FleetCellDesc = "Fleet A",
                        OfficeName = "Glasgow",
                        VesselName = "Sample Vessel B",
                        VesselId = "GLAS00006723",
                        ClientName = "Sample Client B",
                        CurrentBudget = 1842000,
                        CurrentSpending =2012000,
                        Variance = 170000,
                    }
                };

                // Both sample rows share one VesselId, so anything keyed on VesselId treats them
                // as one vessel.
                if (crewDetailList != null && crewDetailList.Any())
                {
                    // Adds all rows in one call. For example, a VesselCount of 2 in the parameter
                    // then gives the header "2 Vessels with its OPEX 5% above its current Budget".
                    OperationalExpenditureList.AddRange(crewDetailList);
                    // The vessel count comes from the navigation parameter, not from the number of
                    // rows added.
                    Header = _navigationparameter?.VesselCount.ToString() + " Vessels with its OPEX 5% above its current Budget";
                }
                else
                {
                    OperationalExpenditureList.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException)
            {
                //Handle task Cancellation
            }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so the busy
                // indicator cannot stay on.
                base.RemoveIsBusy();
            }
            // Runs only when the try block finishes or is cancelled. Any other exception leaves
            // the method before this call.
            base.Refresh(parameter);
        }

        /// <summary>
        /// The command bound to this method does nothing when executed.
        /// </summary>
        private void NavigateToCrewDetail()
        {

        }

        /// <summary>
        /// Cleans up the owned collection first, then drops the other references, and calls the
        /// base class last.
        /// </summary>
        public override void Cleanup()
        {

            if (_operationalExpenditureList != null)
            {
                _operationalExpenditureList.Cleanup();
                _operationalExpenditureList = null;
            }

            // The selected row is only dropped, not cleaned up, unlike the list above.
            _selectedOperationalExpenditure = null;
            // Nulling these lets the parameter and the command be released with the tile.
            _navigationparameter = null;
            _navigateToCrewDetailCommand = null;
            base.Cleanup();
        }
    }
}
