/*
 * Builds a side list of ports from port-planning overview rows, where each row is one vessel
 * entry. AddNewPorts groups the rows by PortId, keeps the first row of each group, orders the
 * ports by CountryId and adds one item per port with its vessel count. When ShowHubPorts is off,
 * an "All" row comes first; when it is on, only hub ports are listed. The last input list is kept
 * so that toggling ShowHubPorts rebuilds the list. Each item calls SelectItem when clicked, and
 * every selection change is forwarded to SelectedItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{

    public class PortSideListCollection : BaseEntityCollection<PortSideItemViewModel>
    {
        public Action SelectedItemChanged;
        #region Private Properties
        /// <summary>
        /// The last list passed to AddNewPorts; OnShowHubPortsChanged rebuilds from it.
        /// </summary>
        private List<PortPlanningOverviewResponse> _vessels;


        private int _portCount;
        private bool _showHubPorts;
        #endregion

        #region Public Properties
        public int PortCount
        {
            get => _portCount;
            set => Set(() => PortCount, ref _portCount, value);
        }

        public bool ShowHubPorts
        {
            get => _showHubPorts;
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // value does not rebuild the list.
                if (Set(() => ShowHubPorts, ref _showHubPorts, value))
                {
                    OnShowHubPortsChanged();
                }
            }
        }

        #endregion
        #region Constructor

        public PortSideListCollection(INavigationContext context) : base(context)
        {
        }
        #endregion

        protected override void OnSelectedItemChanged()
        {
            RaiseSelectedItemChanged();
            base.OnSelectedItemChanged();
        }
        #region Private Methods
        private void UpdatePortCounts()
        {
            // Counts only rows with a non-blank PortId, so the "All" row is excluded. "All" plus
            // three ports gives 3.
            PortCount = Items != null && Items.Any(port => !string.IsNullOrWhiteSpace(port.PortId)) ? Items.Count(port => !string.IsNullOrWhiteSpace(port.PortId)) : 0;
        }
        #endregion
        #region Commands
        private void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }
        #endregion
        /// <summary>
        /// Appends items to the list; the hub toggle calls Reset before it calls this method. Null
        /// or empty input adds nothing, but PortCount is still recalculated.
        /// </summary>
        public void AddNewPorts(List<PortPlanningOverviewResponse> vessels)
        {
            _vessels = vessels;
            if (_vessels != null && _vessels.Any())
            {
                // GroupBy keeps rows in the order each port first appears. Rows (A, NL), (A, NL),
                // (B, DE) give the first A row and the B row, which become B, A after ordering by
                // country.
                var portList = _vessels.GroupBy(vessel => vessel.PortId)
                                        .Select(vessel => vessel.FirstOrDefault())
                                        .OrderBy(vessel => vessel.CountryId).ToList();
                // portList always holds at least one port here because the input is non-empty, so
                // the else branch runs exactly when the hub filter is off. The hub filter itself
                // can leave the list empty.
                if (_showHubPorts && portList.Any())
                {
                    portList = portList.Where(vessel => vessel.HUBPort.HasValue && vessel.HUBPort.Value).ToList();
                }
                else
                {
                    // The "All" row counts every input row and has no PortId. Selecting it calls
                    // SelectItem with null, which matches the first item whose PortId is null,
                    // namely this row.
                    Add(new PortSideItemViewModel(NavigationContext)
                    {
                        NoOfVessels = _vessels.Count(),
                        PortName = "All",
                        OnItemSelected = SelectItem
                    });
                }

                foreach (var vessel in portList)
                {
                    var port = new PortSideItemViewModel(NavigationContext)
                    {
                        CountryId = vessel.CountryId,
                        HasHub = vessel.HUBPort.HasValue && vessel.HUBPort.Value,
                        NoOfVessels = _vessels.Count(v => v.PortId == vessel.PortId),
                        PortId = vessel.PortId,
                        PortName = vessel.PortName,
                        OnItemSelected = SelectItem
                    };

                    Add(port);
                }

                // Selects "All" when the hub filter is off; otherwise it selects the first hub
                // port, or null if none are left.
                SelectedItem = this.FirstOrDefault();
            }
            UpdatePortCounts();
        }

        /// <summary>
        /// Selects the first item with a matching PortId; if none matches, SelectedItem becomes
        /// null.
        /// </summary>
        private void SelectItem(string portId)
        {
            if (Items != null)
            {
                SelectedItem = this.FirstOrDefault(port => port.PortId == portId);
            }
        }

        private void OnShowHubPortsChanged()
        {
            // Calls Reset and then rebuilds from the stored list under the new filter.
            this.Reset();
            AddNewPorts(_vessels);
        }

        public override void Cleanup()
        {
            SelectedItemChanged = null;
            base.Cleanup();
        }
    }
}
