/*
 * Sets up an expander titled Environmental Waste with no info text, and stores in private fields
 * the vessel, port and from and to dates that SetParameters receives.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Resource.Resource;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.Expanders
{
    public class EnvironmentalWasteExpanderViewModel : TaskExpanderViewModel
    {
        private string _vesselId;
        private string _portId;
        private DateTime? _fromDate;
        private DateTime? _toDate;

        public EnvironmentalWasteExpanderViewModel(INavigationContext context)
            : base(context, "Environmental Waste", null)
        {
            SetInfoIconText(null);
            InitialiseEnvironmentalWastes();
        }
        

        private void InitialiseEnvironmentalWastes()
        {

        }

        /// <summary>
        /// The values are only stored. Each call overwrites all four fields, including with nulls,
        /// and nothing is reloaded here.
        /// </summary>
        public void SetParameters(string vesselId, string portId, DateTime? startDate, DateTime? endDate)
        {
            _vesselId = vesselId;
            _portId = portId;
            _fromDate = startDate;
            _toDate = endDate;
        }

        private void OnRefreshComplete()
        {

        }

        public void Refresh()
        {

        }
    }
}
