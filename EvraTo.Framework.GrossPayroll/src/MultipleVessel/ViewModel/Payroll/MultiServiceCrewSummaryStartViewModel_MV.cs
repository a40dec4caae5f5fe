/*
 * Backs the crew summary page, which shows one crew member's services for one payroll period and
 * client. Refresh accepts either a string of page source parameters or a ready dictionary. A
 * string is first parsed into a dictionary against a set of typed defaults. The dictionary entries
 * are wrapped as view models for the period, crew and client, then pushed into the child
 * CrewServiceList, which is refreshed. Initialise must run before Refresh, because the child list
 * is created there and is skipped while null. Every Refresh also records the page URL from the
 * final parameter, and Cleanup releases each wrapped model and the child list.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    [SingleInstanceViewModel()]
    public class MultiServiceCrewSummaryStartViewModel_MV : BaseNavigationViewModel
    {

        #region Private Variables

        private PayrollCrewSummaryResponseViewModel _crewDetail;
        private PayrollPeriodHeaderViewModel _payRollPeriodItem;
        private ClientSetUpResponseViewModel _clientDetail;
        private CrewMultiServicesSummaryListViewModel_MV _crewServiceList;
        private bool _isDirectEmploymentClient;
        #endregion

        #region Public Properties

        public PayrollCrewSummaryResponseViewModel CrewDetail
        {
            get
            {
                return _crewDetail;
            }
            set
            {
                Set(() => CrewDetail, ref _crewDetail, value);
            }
        }

        public PayrollPeriodHeaderViewModel PayRollPeriodItem
        {
            get { return _payRollPeriodItem; }
            set
            {
                Set(() => PayRollPeriodItem, ref _payRollPeriodItem, value);
            }
        }

        public ClientSetUpResponseViewModel ClientDetail
        {
            get
            {
                return _clientDetail;
            }
            set
            {
                Set(() => ClientDetail, ref _clientDetail, value);
            }
        }

        public CrewMultiServicesSummaryListViewModel_MV CrewServiceList
        {
            get
            {
                return _crewServiceList;
            }
            set
            {
                Set(() => CrewServiceList, ref _crewServiceList, value);
            }
        }

        public bool IsDirectEmploymentClient
        {
            get { return _isDirectEmploymentClient; }
            set { Set(() => IsDirectEmploymentClient, ref _isDirectEmploymentClient, value); }
        }
     

        #endregion

        #region Constructor
        public MultiServiceCrewSummaryStartViewModel_MV()
            : base("Crew Summary", "Crew Summary", new ResourceIcon("PayrollCrewSummaryGeometry"))
        {

        }
        #endregion

        /// <summary>
        /// Pushes the current period, crew, client and employment flag into the child list and
        /// reloads it. It does nothing unless the period has a non-blank PayId, the crew has a
        /// non-blank CrewId and a client is present. In that case the list keeps whatever it last
        /// showed.
        /// </summary>
        private void InitialiseCrewServiceSummaryDetails()
        {
            if ((PayRollPeriodItem != null) && !string.IsNullOrWhiteSpace(PayRollPeriodItem.PayId) && CrewDetail != null && !string.IsNullOrWhiteSpace(CrewDetail.CrewId) && ClientDetail!=null)
            {
                if (CrewServiceList != null)
                {
                    // All four inputs are assigned before Refresh, so the reload sees the new
                    // period, crew and client together rather than a mix of old and new.
                    CrewServiceList.ClientDetail = ClientDetail;
                    CrewServiceList.PayRollPeriodItem = PayRollPeriodItem;
                    CrewServiceList.CrewDetail = CrewDetail;
                    CrewServiceList.IsDirectEmploymentClient = IsDirectEmploymentClient;
                    // Clears any remembered PPC selection before Refresh, so the reloaded list
                    // starts without restoring that earlier selection.
                    if (!string.IsNullOrEmpty(CrewServiceList.PreviouslySelectedCrewServicePPCId))
                    {
                        CrewServiceList.PreviouslySelectedCrewServicePPCId = null; 
                    }

                    CrewServiceList.Refresh();
                }
            }
        }

        /// <summary>
        /// Creates the child list on the same NavigationContext and initialises it before the base
        /// class. This is the only place CrewServiceList is created.
        /// </summary>
        protected override void Initialise()
        {
            CrewServiceList = new CrewMultiServicesSummaryListViewModel_MV(NavigationContext);
            CrewServiceList.Initialize();
             base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            // A string parameter is parsed using this defaults dictionary, whose keys and value
            // types decide which entries are read and what type each becomes. A null parameter
            // fails the type check and is not parsed.
            if (parameter != null && parameter is string)
            {
                var pageDefaultDataParameters = new Dictionary<string, object>()
                {
                    { "PayRollPeriodDate", new PayrollPeriodHeader() },
                    { "CrewDetail", new PayrollCrewSummaryResponse() },
                    { "ClientDetail", new ClientSetUpResponse() },
                    { "IsDirectEmploymentClient", false },
                };
                var pageDefaultDataParametersJson = ContextDataHelper.GetAllSourceParameters(pageDefaultDataParameters, parameter as string);
                // The parsed result replaces the string. If the helper returns something other
                // than a dictionary, parameter becomes null and the dictionary branch below is
                // skipped.
                parameter = (pageDefaultDataParametersJson as Dictionary<string, object>);
            }
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var input = parameter as Dictionary<string, object>;
                // The three keys are read with the indexer, so each must be present. A value of
                // the wrong type becomes null through "as" and is wrapped as null.
                PayRollPeriodItem = new PayrollPeriodHeaderViewModel(input["PayRollPeriodDate"] as PayrollPeriodHeader, NavigationContext);
                CrewDetail = new PayrollCrewSummaryResponseViewModel(input["CrewDetail"] as PayrollCrewSummaryResponse, NavigationContext);
                ClientDetail = new ClientSetUpResponseViewModel(input["ClientDetail"] as ClientSetUpResponse, NavigationContext);
                // This flag is optional and defaults to false when the key is absent. When the key
                // is present, its value must be a bool for the cast to succeed.
                IsDirectEmploymentClient = input.ContainsKey("IsDirectEmploymentClient") ? (bool) input["IsDirectEmploymentClient"] : false;
                InitialiseCrewServiceSummaryDetails();
            }
            // Built even when parameter is null or unrecognised, so the URL is always updated. The
            // tags and Param come from the converted dictionary, not the original string.
            var pageSourceParameters = new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "CrewSummaryStartView_MV",
                    Param = parameter
                }
            };
            SetURL(pageSourceParameters);
            // The base class receives the converted dictionary, not the original string.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Each owned model is cleaned up and then cleared through its property, which raises
        /// change notification. CrewServiceList will be null afterwards until Initialise runs
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if(CrewDetail != null)
            {
                CrewDetail.Cleanup();
                CrewDetail = null;
            }

            if (PayRollPeriodItem != null)
            {
                PayRollPeriodItem.Cleanup();
                PayRollPeriodItem = null;
            }

            if(CrewServiceList != null)
            {
                CrewServiceList.Cleanup();
                CrewServiceList = null;
            }

            if (ClientDetail != null)
            {
                ClientDetail.Cleanup();
                ClientDetail = null;
            }

            base.Cleanup();
        }
    }
}
