/*
 * Holds a position list's filter state: a date window and a set of show/hide flags that raise
 * change notification. The window starts at the current time and ends three months later. The
 * warehouses and journey flags are read from configuration at construction, and the other flags
 * start false. Each flag setter writes to configuration only when Set reports an actual change, so
 * assigning the same value again stores nothing.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    public partial class PositionListFilter : BaseViewModel
  {
    private const string ShowWarehouseName = "PositionListShowWarehouse";
    private const string ShowJourneyName = "PositionListShowJourney";
    private const string ShowNoonReportsName = "PositionListShowNoonReports";
    private const string ShowFleetName = "PositionListShowFleet";
    private bool _showWarehouses;
    private bool _showJourney;
    private bool _showCharterParty;
    private bool _showNoonReports;
    private bool _showFleet;
    private bool _showCalculatedRoute;
    private bool _showCalculatedRouteWeather;
    private DateTime? _dateFrom;
    private DateTime? _dateTo;

    public DateTime? DateFrom
    {
      get => this._dateFrom;
      // Goes through Set so bound views are notified; the dates are never written to
      // configuration.
      set => this.Set<DateTime?>(() => this.DateFrom, ref this._dateFrom, value);
    }

    public DateTime? DateTo
    {
      get => this._dateTo;
      set => this.Set<DateTime?>(() => this.DateTo, ref this._dateTo, value);
    }

    public bool ShowWarehouses
    {
      get => this._showWarehouses;
      set
      {
        if (!this.Set<bool>(() => this.ShowWarehouses, ref this._showWarehouses, value))
          return;
        this.OnShowWarehousesChanged();
      }
    }

    public bool ShowJourney
    {
      get => this._showJourney;
      set
      {
        if (!this.Set<bool>(() => this.ShowJourney, ref this._showJourney, value))
          return;
        this.OnShowJourneyChanged();
      }
    }

    public bool ShowCharterParty
    {
      get => this._showCharterParty;
      set
      {
        if (!this.Set<bool>(() => this.ShowCharterParty, ref this._showCharterParty, value))
          return;
        this.OnShowJourneyChanged();
      }
    }

    public bool ShowNoonReports
    {
      get => this._showNoonReports;
      set
      {
        if (!this.Set<bool>(() => this.ShowNoonReports, ref this._showNoonReports, value))
          return;
        this.OnShowNoonReportsChanged();
      }
    }

    public bool ShowFleet
    {
      get => this._showFleet;
      set
      {
        if (!this.Set<bool>(() => this.ShowFleet, ref this._showFleet, value))
          return;
        this.OnShowHideChanged("PositionListShowFleet", this._showFleet.ToString());
      }
    }

    public bool ShowCalculatedRoute
    {
      get => this._showCalculatedRoute;
      set
      {
        if (!this.Set<bool>(() => this.ShowCalculatedRoute, ref this._showCalculatedRoute, value))
          return;
        this.OnShowHideChanged("PositionListShowFleet", this._showFleet.ToString());
      }
    }

    public bool ShowCalculatedRouteWeather
    {
      get => this._showCalculatedRouteWeather;
      set
      {
        if (!this.Set<bool>(() => this.ShowCalculatedRouteWeather, ref this._showCalculatedRouteWeather, value))
          return;
        this.OnShowHideChanged("PositionListShowFleet", this._showFleet.ToString());
      }
    }

    public PositionListFilter()
    {
      // Assigned through the properties, so change notifications fire during construction.
      this.DateFrom = new DateTime?(DateTime.Now);
      this.DateTo = new DateTime?(DateTime.Now.AddMonths(3));
      // Written to the fields rather than the properties, so loading stored values does not write
      // them back; the second argument is the default used by GetValue, false for warehouses and
      // true for journey.
      this._showWarehouses = this.VMService.Configuration.GetValue<bool>("PositionListShowWarehouse", false);
      this._showJourney = this.VMService.Configuration.GetValue<bool>("PositionListShowJourney", true);
    }

    private void OnShowWarehousesChanged()
    {
      // The flag is stored as bool text, e.g. true is stored as "True".
      this.VMService.Configuration.Update("PositionListShowWarehouse", this.ShowWarehouses.ToString(), true);
    }

    private void OnShowJourneyChanged()
    {
      this.VMService.Configuration.Update("PositionListShowJourney", this.ShowJourney.ToString(), true);
    }

    private void OnShowNoonReportsChanged()
    {
      this.VMService.Configuration.Update("PositionListShowNoonReports", this.ShowNoonReports.ToString(), true);
    }

    /// <summary>
    /// Shared write path that takes the key and the text value from the caller; the flag-specific
    /// methods above do the same with fixed keys.
    /// </summary>
    private void OnShowHideChanged(string settingName, string value)
    {
      this.VMService.Configuration.Update(settingName, value, true);
    }
  }
}
