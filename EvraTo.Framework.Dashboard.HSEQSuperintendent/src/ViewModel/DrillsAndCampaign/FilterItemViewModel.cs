/*
 * Holds the state of one legend filter entry in the drills and campaign tile: its activity
 * subtype, a count, an enabled flag, and optional delegates a host can assign for refreshing
 * details and for navigation. Every property except FilterItemType is written through the base Set
 * helper, keyed by the property name. Cleanup drops every delegate before handing over to the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign
{
  class FilterItemViewModel : TabItemViewModel
  {
    private int _count;

    private bool _isEnabled;

    /// <summary>
    /// Delegate that takes a details request and asynchronously returns the matching detail rows;
    /// it stays null unless a host assigns it.
    /// </summary>
    private Func<DrillAndCampaignDetailsRequestParameter, Task<List<DrillsAndCampaignOverviewResponseDetails>>> _refreshDetails;

    private Action _navigateDetails;

    private Action _navigateDrill;

    private Action _navigateTest;

    private Action _navigateTraining;

    private Action _navigateCampaign;

    #region Public Properties

    public int Count
    {
      get { return _count; }
      set { Set(nameof(Count), ref _count, value); }
    }

    public bool IsEnabled
    {
      get { return _isEnabled; }
      set { Set(nameof(IsEnabled), ref _isEnabled, value); }
    }

    /// <summary>
    /// Plain auto-property, so changing it raises no notification through Set; the owning tile sets
    /// it only inside its object initializers.
    /// </summary>
    public DrillAndCampaignActivitySubType FilterItemType { get; set; }

    public Func<DrillAndCampaignDetailsRequestParameter, Task<List<DrillsAndCampaignOverviewResponseDetails>>> RefreshDetails
    {
      get { return _refreshDetails; }
      set { Set(nameof(RefreshDetails), ref _refreshDetails, value); }
    }

    public Action NavigateDetails
    {
      get { return _navigateDetails; }
      set { Set(() => NavigateDetails, ref _navigateDetails, value); }
    }

    public Action NavigateDrill
    {
      get { return _navigateDrill; }
      set { Set(() => NavigateDrill, ref _navigateDrill, value); }
    }

    public Action NavigateTest
    {
      get { return _navigateTest; }
      set { Set(() => NavigateTest, ref _navigateTest, value); }
    }

    public Action NavigateTraining
    {
      get { return _navigateTraining; }
      set { Set(() => NavigateTraining, ref _navigateTraining, value); }
    }

    public Action NavigateCampaign
    {
      get { return _navigateCampaign; }
      set { Set(() => NavigateCampaign, ref _navigateCampaign, value); }
    }

    #endregion
    #region Cleanup

    /// <summary>
    /// Nulls each delegate field directly, without going through the property setters, so this item
    /// no longer references the targets those delegates captured; the base cleanup runs last.
    /// </summary>
    public override void Cleanup()
    {
      _refreshDetails = null;
      _navigateDetails = null;
      _navigateDrill = null;
      _navigateTest = null;
      _navigateTraining = null;
      _navigateCampaign = null;
      base.Cleanup();
    }

    #endregion
  }
}
