/*
 * Pairs a vessel inspections overview request with a callback that accepts such a request. Both
 * are fixed at construction and exposed read-only, and nothing in this class invokes the callback.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AdvancedSearch
{
    public class AdvancedSearchParameters
    {
        private Action<InspectionsOverviewForVesselsRequest> _closeAction;
        private InspectionsOverviewForVesselsRequest _searchParameters;

        public Action<InspectionsOverviewForVesselsRequest> CloseAction { get { return _closeAction; } }
        public InspectionsOverviewForVesselsRequest SearchParameters { get { return _searchParameters; } }

        /// <summary>
        /// Neither argument is checked, so either may be null.
        /// </summary>
        public AdvancedSearchParameters(Action<InspectionsOverviewForVesselsRequest> closeAction, InspectionsOverviewForVesselsRequest searchParameters)
        {
            _closeAction = closeAction;
            _searchParameters = searchParameters;
        }
    }
}
