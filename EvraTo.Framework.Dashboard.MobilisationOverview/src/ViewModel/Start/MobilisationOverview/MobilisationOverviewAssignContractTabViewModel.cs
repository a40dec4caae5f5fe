/*
 * Manages the tab listing crew awaiting a contract, filtered by an optional mobilisation cell and
 * a wage-scale flag. Refresh takes the cell from its parameter, then RefreshData puts the cell
 * identifier and the flag into the collection's request and reloads it. Changing either property
 * through its setter triggers the same reload. Initialise must run before any refresh has an
 * effect, because RefreshData does nothing while the collection is null, and Cleanup sets it back
 * to null.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Resource;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    /// <summary>
    /// The view model for the mobilisation overview assign contract tab.
    /// </summary>
    /// <seealso cref="TabItemViewModel{TabRefreshParameter}" />
    public class MobilisationOverviewAssignContractTabViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        private AssignCrewContractCollectionViewModel _crewAssignContractList;
        private DataServices.Shared.Contracts.Common.Lookup _selectedMobilisationCell;
        /// <summary>
        /// Starts true, so the first request is sent with true as its wage-scale argument until the
        /// user changes it.
        /// </summary>
        private bool _isWageScaleUnassigned = true;

        /// <summary>
        /// Gets or sets the crew assign contract list.
        /// </summary>
        /// <value>
        /// The crew assign contract list.
        /// </value>
        public AssignCrewContractCollectionViewModel CrewAssignContractList
        {
            get
            {
                return _crewAssignContractList;
            }
            set
            {
                Set(() => CrewAssignContractList, ref _crewAssignContractList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected mobilisation cell.
        /// </summary>
        /// <value>
        /// The selected mobilisation cell.
        /// </value>
        public DataServices.Shared.Contracts.Common.Lookup SelectedMobilisationCell
        {
            get
            {
                return _selectedMobilisationCell;
            }
            set
            {
                // Set returns true only when the value differs, so choosing the same cell again
                // does not trigger a second reload.
                if (Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value))
                {
                    OnSelectedMobilisationCellChanged();
                }
            }
        }

        public bool IsWageScaleUnassigned
        {
            get
            {
                return _isWageScaleUnassigned;
            }
            set
            {
                // As with the cell, only a real change of the flag reloads the list.
                if (Set(() => IsWageScaleUnassigned, ref _isWageScaleUnassigned, value))
                {
                    OnIsWageUnassignedChanged();
                }
            }
        }

        public bool CanContractAddEdit
        {
            get
            {
                // Looked up again on every read, so a permission change takes effect the next time
                // the binding asks for it.
                var securityKeyJson = VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "78289105-DE67-45DC-958C-7A89C00927A5");
                return securityKeyJson.Permission;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MobilisationOverviewAssignContractTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public MobilisationOverviewAssignContractTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "CREW CONTRACT", false)
        {
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public override void Initialise()
        {
            CrewAssignContractList = new AssignCrewContractCollectionViewModel(NavigationContext);
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            // A null parameter keeps the previously selected cell rather than clearing it.
            if (parameter != null)
            {
                // Writes the field directly instead of the property, so the setter's change
                // handler does not run and RefreshData below is the only reload.
                _selectedMobilisationCell = (parameter.MobilisationCell != null) ? parameter.MobilisationCell : null;
            }

            RefreshData();
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        private void RefreshData()
        {
            if (_crewAssignContractList != null)
            {
                // The request must be set before Refresh so that the reload uses the current cell
                // and flag; the third argument is always null here.
                _crewAssignContractList.SetRequest(CrewPoolType.AwaitingContract, GetSelectedCellId(), null, _isWageScaleUnassigned);
                _crewAssignContractList.Refresh();
            }
        }

        private string GetSelectedCellId()
        {
            // Returns null when no cell is selected, so the request can be built without first
            // checking the selection.
            return _selectedMobilisationCell != null ? _selectedMobilisationCell.Identifier : null;
        }

        /// <summary>
        /// Called when [selected mobilisation cell changed].
        /// </summary>
        private void OnSelectedMobilisationCellChanged()
        {
            RefreshData();
        }

        private void OnIsWageUnassignedChanged()
        {
            RefreshData();
        }

        public override void Cleanup()
        {
            if (_crewAssignContractList != null)
            {
                _crewAssignContractList.Cleanup();
                // Assigning the field rather than the property raises no change notification
                // during teardown.
                _crewAssignContractList = null;
            }

            _selectedMobilisationCell = null;

            base.Cleanup();
        }
    }
}
