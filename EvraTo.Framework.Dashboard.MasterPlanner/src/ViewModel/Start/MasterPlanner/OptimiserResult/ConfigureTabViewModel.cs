/*
 * Loads the stored request parameters of an optimiser run and exposes them as two bound lists: an
 * unplanned berth tree and one preview row per remaining top-level parameter. Refresh starts
 * GetRequestParametersDetails with the run's request id, which fetches the details from the
 * crewing data service, clears both lists, parses the RequestParameter JSON, deserialises its
 * UnplannedBerthTree node and strips it together with several list-valued keys, then turns every
 * property left into a row. The busy indicator is raised for the whole load and released in a
 * finally block. Cleanup clears the lists and then sets them to null.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    using System.Threading.Tasks;

    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The configure tab view model implementation.
    /// </summary>
    public class ConfigureTabViewModel : TabItemViewModel<OptimiserRunDetailViewModel>
	{
		#region Properties

		/// <summary>
		/// ConfigurationList property.
		/// </summary>
		private SpecialisedObservableCollection<OptimiserConfigurationPreviewViewModel> _configurationList;

		/// <summary>
		/// Gets or sets ConfigurationList.
		/// </summary>
		public SpecialisedObservableCollection<OptimiserConfigurationPreviewViewModel> ConfigurationList
		{
			get
			{
				return _configurationList;
			}

			set
			{
				this.Set(() => this.ConfigurationList, ref _configurationList, value);
			}
		}

        /// <summary>
        /// UnplannedBerthHierarchyList property.
        /// </summary>
        private SpecialisedObservableCollection<UnplannedBerthHierarchyItem> _unplannedBerthHierarchyList;

        /// <summary>
        /// Gets or sets UnplannedBerthHierarchyList.
        /// </summary>
        public SpecialisedObservableCollection<UnplannedBerthHierarchyItem> UnplannedBerthHierarchyList
        {
            get
            {
                return _unplannedBerthHierarchyList;
            }

            set
            {
                this.Set(() => this.UnplannedBerthHierarchyList, ref _unplannedBerthHierarchyList, value);
            }
        }
        #endregion

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">Navigation service.</param>
        public ConfigureTabViewModel(INavigationContext navigationContext)
			: base(navigationContext, "CONFIGURE", false)
		{
            // Only this constructor creates the lists; the parameterless one leaves both null,
            // which CleanConfigurationList tolerates.
            this.ConfigurationList = new SpecialisedObservableCollection<OptimiserConfigurationPreviewViewModel>(this.NavigationContext);
            this.UnplannedBerthHierarchyList = new SpecialisedObservableCollection<UnplannedBerthHierarchyItem>(this.NavigationContext);
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigureTabViewModel"/> class.
		/// </summary>
		public ConfigureTabViewModel()
		{
		}

		#endregion

		#region Methods
		/// <summary>
		/// Loads the request parameters of the selected optimiser run.
		/// </summary>
		/// <param name="parameter">The selected item.</param>
		public override void Refresh(OptimiserRunDetailViewModel parameter)
		{
			// The returned task is not awaited, so base.Refresh runs as soon as the load reaches
			// its first await and the lists fill in later.
			var detail = this.GetRequestParametersDetails(parameter.RequestId);
			base.Refresh(parameter);
		}
        #endregion

        #region Service Calls

        /// <summary>
        /// Get the OptimiserRequestParameterDetails.
        /// </summary>
        private async Task GetRequestParametersDetails(string requestId)
		{
			// Paired with RemoveIsBusy in the finally block so the busy indicator is released
			// once the load completes.
			this.AddIsBusy();
			try
			{
			// A cancelled request is swallowed below and leaves result null, so the lists are
			// cleared and stay empty.
			var token = this.CreateCurrentCancelationToken();
			OptimiserRequestParameterDetails result = null;

			try
			{
				result = await this.VMService.DataService.CrewingDataserviceAPI.GetRequestParametersDetailsById(requestId, token);
			}
			catch (System.OperationCanceledException)
			{
			}
            // Clearing happens after the service call, so an empty, null or cancelled result still
            // removes the previous run's rows.
            this.CleanConfigurationList();
            if (result != null && string.IsNullOrWhiteSpace(result.RequestParameter) == false)
            {
                // This parse sits outside the inner try, so malformed JSON escapes the method; the
                // finally block still releases the busy indicator.
                JObject rss = JObject.Parse(result.RequestParameter);
                try
                {
                    // If UnplannedBerthTree is absent, SelectToken returns null and ToString
                    // throws, which skips every Remove below, so those keys then show up as
                    // preview rows.
                    var UnplannedBerths = rss.SelectToken("UnplannedBerthTree");
                    var unplannedBerthHierarchyItem = JsonConvert.DeserializeObject<UnplannedBerthHierarchyItem>(UnplannedBerths.ToString());
                    this.UnplannedBerthHierarchyList.Add(unplannedBerthHierarchyItem);
                    // JObject.Remove returns false for an absent key rather than throwing, so a
                    // missing list key does not stop the later removals.
                    rss.Remove("UnplannedBerthTree");
                    rss.Remove("VesselTypeList");
                    rss.Remove("PlanningStatusList");
                    rss.Remove("CategoryIdList");
                    rss.Remove("DepartmentIdList");
                    rss.Remove("CategoryIdList");
                    rss.Remove("RankIdList");
                    rss.Remove("UnplannedBerthIds");
                }
                catch (System.Exception)
                {
                    
                }

                foreach (var item in rss)
                {
                    // Each remaining property becomes one row, for example {"MaxIterations":100}
                    // gives key "MaxIterations" with value "100"; object or array values arrive as
                    // their JSON text.
                    this.ConfigurationList.Add(new OptimiserConfigurationPreviewViewModel(this.NavigationContext, item.Key, item.Value.ToString()));
                }
			}

			}
			finally
			{
				this.RemoveIsBusy();
			}
		}
		#endregion Service Calls

		#region override implementation

		/// <summary>
		/// Cleanup method.
		/// </summary>
		public override void Cleanup()
		{
			// The items are cleaned before the references are dropped so their own cleanup still
			// runs.
			this.CleanConfigurationList();

			this.ConfigurationList = null;
            this.UnplannedBerthHierarchyList = null;

			// Call the base class method.
			base.Cleanup();
		}

		/// <summary>
		/// Clean the Configuration list.
		/// </summary>
		private void CleanConfigurationList()
		{
			// These null checks matter because Cleanup nulls both lists, so a later call does
			// nothing instead of throwing.
			if (this.ConfigurationList != null)
			{
				this.ConfigurationList.Cleanup();
				this.ConfigurationList.Clear();
			}

            if (this.UnplannedBerthHierarchyList != null)
            {
                this.UnplannedBerthHierarchyList.Cleanup();
                this.UnplannedBerthHierarchyList.Clear();
            }
		}
		#endregion
	}
}
