/*
 * Backs a page for adding or editing a support issue (support remarks) against a replication site.
 * RefreshAsync reads a dictionary parameter, loads the support categories, then takes one of three
 * paths: dashboard add (an issue type id is supplied and the site is found by searching on the
 * vessel id), plain add (the user picks a site through a lookup control), or edit (an issue id is
 * supplied and the issue arrives later through a collection view model's refresh-complete
 * callback). In every path a PropertyChanged handler is attached to SupportIssue, which
 * re-evaluates the save command on each change and reloads issue types when the selected category
 * changes. Save validates, posts the request, alerts the user, closes the page and sends a
 * messenger notification whose token depends on whether the page was opened from the dashboard.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ManageSupportIssues
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using GalaSoft.MvvmLight.Command;
  using GalaSoft.MvvmLight.Messaging;
  using Newtonsoft.Json;
  using EvraTo.Contracts.Custom.Replication;
  using EvraTo.DataServices.Shared.Contracts;
  using EvraTo.DataServices.Shared.Contracts.Common;
  using EvraTo.Framework.Common.Model.Common;
  using EvraTo.Framework.Common.Model.Icons;
  using EvraTo.Framework.Common.Module.ViewModel.Lookups;
  using EvraTo.Framework.Common.Module.ViewModelBase;
  using EvraTo.Framework.Common.ViewModel;
  using EvraTo.Framework.DatabaseReplication.Data;

  /// <summary>
  /// AddEditSupportIssueNavigationViewModel
  /// </summary>
  public class AddEditSupportIssueNavigationViewModel : BaseNavigationViewModel
  {
    /// <summary>
    /// Stores the previously selected category id.
    /// </summary>
    private int _previouslySelectedCategoryId;

    /// <summary>
    /// Stores the issue type id.
    /// </summary>
    private int _supportIssueTypeId;

    /// <summary>
    /// Store selected office Id
    /// </summary>
    private string _selectedOfficeId;


    /// <summary>
    /// Flag to check whether the page is opened from dashboard.
    /// </summary>
    private bool _isNavigationFromDashboard;

    /// <summary>
    /// Flag to check whether the page is opened in edit mode .
    /// </summary>
    private bool _isEditMode;

    /// <summary>
    /// Stores the search request.
    /// </summary>
    private SupportRemarksSearchRequestViewModel _searchRequest;

    /// <summary>
    /// Stores the Support issue list
    /// </summary>
    private SupportIssueCollectionViewModel _supportIssueList;

    /// <summary>
    /// Stores the Support Issue.
    /// </summary>
    private SupportRemarksSaveRequestViewModel _supportIssue;

    /// <summary>
    /// Stores the category type list.
    /// </summary>
    private List<Lookup> _categoryTypeList;

    /// <summary>
    /// Stores the issue type list.
    /// </summary>
    private List<Lookup> _issueTypeList;

    /// <summary>
    /// Stores the vessel list lookup.
    /// </summary>
    private ReplicationSiteDetailsWithCompanyLookupControlViewModel _siteListLookupControl;

    /// <summary>
    /// Save command.
    /// </summary>
    private RelayCommand _saveCommand;

    /// <summary>
    /// Gets or sets the Flag whether the page is opened in edit mode.
    /// </summary>
    public bool IsEditMode
    {
      get
      {
        return this._isEditMode;
      }

      set
      {
        Set(() => this.IsEditMode, ref this._isEditMode, value);
      }
    }

    /// <summary>
    /// Gets or sets the search request.
    /// </summary>
    public SupportRemarksSearchRequestViewModel SearchRequest
    {
      get
      {
        return this._searchRequest;
      }

      set
      {
        Set(() => this.SearchRequest, ref this._searchRequest, value);
      }
    }

    /// <summary>
    /// Gets or sets the support issue list.
    /// </summary>
    public SupportIssueCollectionViewModel SupportIssueList
    {
      get
      {
        return this._supportIssueList;
      }

      set
      {
        Set(() => this.SupportIssueList, ref this._supportIssueList, value);
      }
    }

    /// <summary>
    ///  Gets or sets the SupportIssue.
    /// </summary>
    public SupportRemarksSaveRequestViewModel SupportIssue
    {
      get
      {
        return this._supportIssue;
      }

      set
      {
        Set(() => this.SupportIssue, ref this._supportIssue, value);
      }
    }

    /// <summary>
    /// Gets or sets the category type list.
    /// </summary>
    public List<Lookup> CategoryTypeList
    {
      get
      {
        return this._categoryTypeList;
      }

      set
      {
        Set(() => this.CategoryTypeList, ref this._categoryTypeList, value);
      }
    }

    /// <summary>
    /// Gets or sets the issue type list.
    /// </summary>
    public List<Lookup> IssueTypeList
    {
      get
      {
        return this._issueTypeList;
      }

      set
      {
        Set(() => this.IssueTypeList, ref this._issueTypeList, value);
      }
    }

    /// <summary>
    /// Gets or sets the vessel list lookup.
    /// </summary>
    public ReplicationSiteDetailsWithCompanyLookupControlViewModel SiteListLookupControl
    {
      get
      {
        return this._siteListLookupControl;
      }

      set
      {
        // Set returns true only when the value actually changes, so the save command is
        // re-evaluated only when the lookup control is replaced, including when Cleanup sets it to
        // null.
        if (Set(() => this.SiteListLookupControl, ref this._siteListLookupControl, value))
        {
          this.RaiseCommandChanges();
        }
      }
    }

    /// <summary>
    /// Gets the save command.
    /// </summary>
    public RelayCommand SaveCommand
    {
      get
      {
        // Created lazily on first access; CanSave is consulted whenever RaiseCanExecuteChanged is
        // called through RaiseCommandChanges.
        return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
      }
    }

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="AddEditSupportIssueNavigationViewModel"/> class.
    /// </summary>
    public AddEditSupportIssueNavigationViewModel()
      : base(string.Empty, string.Empty, null)
    {
      // Only the designer gets sample data; at run time every property stays empty until
      // RefreshAsync fills it.
      if (this.IsInDesignMode)
      {
        this.HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
        this.CategoryTypeList = new List<Lookup>()
        {
          new Lookup(){Identifier = "1", Description = "Package not in sync"}
        };

        this.SupportIssue = new SupportRemarksSaveRequestViewModel(
                   new SupportRemarksSaveRequest()
                   {
                     SupportRemarks = "Sample text"
                   },
                   NavigationContext);
        this.SupportIssue.SupportRemarks = "Sample text";
        this.SupportIssue.SupportCategoryId = 1;
        this.IsEditMode = false;
      }
    }
    #endregion

    #region Load Details
    /// <summary>
    /// Responsible to load details from parameter
    /// </summary>
    /// <param name="parameter">Parameter to load</param>
    /// <returns>Asynchronous operation</returns>
    public override async Task RefreshAsync(dynamic parameter)
    {
      // The parameter is expected to be a Dictionary<string, object> holding all five keys;
      // indexing throws KeyNotFoundException when a key is absent, and the nullable casts accept a
      // boxed null.
      Dictionary<string, object> input = parameter as Dictionary<string, object>;

      int? supportIssueId = (int?)input["SupportIssueId"];
      _selectedOfficeId = (string)input["OfficeId"];
      int? supportIssueTypeId = (int?)input["SupportIssueTypeId"];
      string vesselId = (string)input["VesselId"];
      string vesselName = (string)input["VesselName"];

      // One token is shared by the category load and the dashboard site search.
      CancellationToken token = this.CreateCurrentCancelationToken();

      // Categories must be loaded before branching, because the dashboard path and the edit
      // callback both look up SelectedCategoryType in CategoryTypeList.
      await Task.WhenAll(
        this.GetCategoryList(token));

      // A supplied SupportIssueTypeId marks dashboard navigation, and this path is chosen even if
      // SupportIssueId is also present.
      _isNavigationFromDashboard = supportIssueTypeId != null;

      if (this._isNavigationFromDashboard)
      {
        this.Description = this.Title = "Add Support Issue";
        this.IsEditMode = true;
        // No SiteListLookupControl is created in this path; the site is resolved by searching with
        // the vessel id as the search text, first page of ten.
        SiteDetailsWithCompanyRequest searchRequest = new SiteDetailsWithCompanyRequest();
        searchRequest.SearchText = vesselId;
        PagedRequest request = new PagedRequest() { PageNumber = 1, PageSize = 10 };
        this.SupportIssue = new SupportRemarksSaveRequestViewModel(this.NavigationContext);
        this.SupportIssue.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SupportIssue_PropertyChanged);
        // Converts the PagedRequest into the generic CorePagedRequest by a JSON round-trip, which
        // carries PageNumber and PageSize across by matching property names.
        CorePagedRequest<SiteDetailsWithCompanyRequest> pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<SiteDetailsWithCompanyRequest>>(JsonConvert.SerializeObject(request));
        pagedRequest.RequestEntity = searchRequest;
        var response = await this.VMService.DataService.ReplicationCoreAPI.GetSiteDetailWithCompanyListPaged(pagedRequest, token);
        // Site fields are filled only when the search returns at least one site, and the first one
        // is used; with no match the issue stays blank.
        if (response != null && response.Result != null && response.Result.Any())
        {
          SupportIssue.SiteId = response.Result.FirstOrDefault().SiteId;
          SupportIssue.TypeName = response.Result.FirstOrDefault().TransportDesc;
          SupportIssue.Connectivity = response.Result.FirstOrDefault().VesselProfileName;
          SupportIssue.ShisureVersion = response.Result.FirstOrDefault().ShipsureVersion;
          SupportIssue.VesselName = vesselName;

          // The dashboard's type id is matched against category identifiers as a string, so a
          // value of 3 selects the category whose Identifier is "3". FirstOrDefault gives null
          // when none matches, leaving CategoryName null, and an empty list gives a blank Lookup
          // instead. If the issue raises PropertyChanged for SelectedCategoryType, the handler
          // attached above loads the matching issue types.
          var typeId = supportIssueTypeId.Value;
          SupportIssue.SelectedCategoryType = this.CategoryTypeList != null && this.CategoryTypeList.Any() ? this.CategoryTypeList.FirstOrDefault(x => x.Identifier == typeId.ToString())
                                : new Lookup();
          SupportIssue.CategoryName = SupportIssue.SelectedCategoryType != null ? SupportIssue.SelectedCategoryType.Description : null;
        }
      }
      else if (!supportIssueId.HasValue)
      {
        this.Description = this.Title = "Add Support Issue";
        this.SupportIssue = new SupportRemarksSaveRequestViewModel(this.NavigationContext);
        this.SupportIssue.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SupportIssue_PropertyChanged);
        this.SiteListLookupControl = new ReplicationSiteDetailsWithCompanyLookupControlViewModel(this.NavigationContext, this.SiteListLookupControl_SelectedItemChanged);
        SiteListLookupControl.SelectedOfficeId = _selectedOfficeId;
      }
      else
      {
        //// Edit Mode Navigation.
        this.IsEditMode = true; 
        // Edit path: the issue is loaded by id through a collection view model and handled in
        // OnSupportIssueRefreshComplete, so RefreshAsync can return before SupportIssue exists.
        this.Description = this.Title = "Edit Support Issue";
        this.SupportIssueList = new SupportIssueCollectionViewModel(this.NavigationContext);
        this.SearchRequest = new SupportRemarksSearchRequestViewModel(base.NavigationContext, false);
        this.SearchRequest.SupportIssueId = supportIssueId;
        this.SupportIssueList.Clear();
        this.SupportIssueList.SetRequestParameter(this.SearchRequest.Entity);
        // The completion handler is subscribed before Refresh is called so the completion event is
        // not missed.
        this.SupportIssueList.OnRefreshComplete += this.OnSupportIssueRefreshComplete;
        this.SupportIssueList.Refresh();
      }
    }
    #endregion

    /// <summary>
    /// Responsible to raise command changes
    /// </summary>
    public override void RaiseCommandChanges()
    {
      if (this.SaveCommand != null)
      {
        this.SaveCommand.RaiseCanExecuteChanged();
      }

      base.RaiseCommandChanges();
    }

    #region Site Selection

    /// <summary>
    /// Vessel selection changed.
    /// </summary>
    /// <param name="selectedSite">The selected Site</param>
    private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
    {
      // A selected site copies its id, transport, connectivity profile and version into the issue;
      // a cleared selection resets SiteId to 0 and the text fields to null.
      if (selectedSite != null && selectedSite.Entity != null)
      {
        SupportIssue.SiteId = selectedSite.Entity.SiteId;
        SupportIssue.TypeName = selectedSite.Entity.TransportDesc;
        SupportIssue.Connectivity = selectedSite.Entity.VesselProfileName;
        SupportIssue.ShisureVersion = selectedSite.Entity.ShipsureVersion;
      }
      else
      {
        SupportIssue.SiteId = 0;
        SupportIssue.TypeName = null;
        SupportIssue.Connectivity = null;
        SupportIssue.ShisureVersion = null;
      }

      // The site change may alter what the save command allows, so its state is re-evaluated.
      this.RaiseCommandChanges();
    }

    #region Read Issue Type
    /// <summary>
    /// Get Issue Type list
    /// </summary>
    /// <returns>Asynchronous Operation</returns>
    private async Task GetIssueTypeList()
    {
      CancellationToken token = this.CreateCurrentCancelationToken();
      // The category id is parsed from the selected Lookup's Identifier and is 0 when there is no
      // issue or no category; Convert.ToInt32 turns a null identifier into 0 and throws
      // FormatException on non-numeric text.
      int supportCategoryId = this.SupportIssue != null && this.SupportIssue.SelectedCategoryType != null ? Convert.ToInt32(this.SupportIssue.SelectedCategoryType.Identifier) : 0;
      // Issue types are fetched only when the category differs from the last one requested. For
      // example, choosing 2 and then 2 again sends one request, and switching to 5 sends another.
      // Because the field starts at 0, an initial state with no category sends nothing. The field
      // is updated before the await, so a second call for the same id made during the fetch is
      // skipped.
      if (_previouslySelectedCategoryId != supportCategoryId)
      {
        _previouslySelectedCategoryId = supportCategoryId;
        this.AddIsBusy();
        try
        {
          // A cancelled fetch leaves IssueTypeList as it was.
          this.IssueTypeList = await this.VMService.DataService.ReplicationCoreAPI.GetSupportIssueTypes(supportCategoryId, token);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
          this.RemoveIsBusy();
        }
        // Only an existing issue (id above 0) with no type chosen yet gets its stored type
        // preselected from _supportIssueTypeId once the list has arrived.
        if (SupportIssue != null && SupportIssue.SupportIssueId > 0 && SupportIssue.SelectedIssueType == null)
        {
          this.SupportIssue.SelectedIssueType = this.IssueTypeList != null && this.IssueTypeList.Any() ? this.IssueTypeList.FirstOrDefault(x => x.Identifier == _supportIssueTypeId.ToString())
                              : new Lookup();
          this.SupportIssue.SetStartMarkDirty();
        }
      }
    }
    #endregion

    /// <summary>
    /// Gets the category list.
    /// </summary>
    /// <param name="token">The token.</param>
    /// <returns>Asynchronous Operation</returns>
    private async Task GetCategoryList(CancellationToken token)
    {
      // AddIsBusy is matched by RemoveIsBusy in the finally block, so the pairing holds when the
      // call throws or is cancelled.
      this.AddIsBusy();
      try
      {
        // On cancellation CategoryTypeList keeps its previous value, which is null on first load;
        // the callers check for null and empty before searching it.
        this.CategoryTypeList = await this.VMService.DataService.ReplicationCoreAPI.GetSupportCategories(token);
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        this.RemoveIsBusy();
      }
    }
    #endregion

    #region Save
    /// <summary>
    /// Determines whether this instance can save.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
    /// </returns>
    private bool CanSave()
    {
      // Saving is enabled only for a dirty issue; the state is refreshed through
      // RaiseCommandChanges on every issue property change and site change.
      return this.SupportIssue != null && this.SupportIssue.IsDirty;
    }

    /// <summary>
    /// Responsible to save the details.
    /// </summary>
    private async void Save()
    {
      // Declared async void because RelayCommand takes a parameterless Action.
      if (this.SupportIssue != null)
      {
        // The request is built before validation; an issue with no selected type is sent with
        // SupportIssueTypeId 0.
        SupportRemarksSaveRequest saveObj = new SupportRemarksSaveRequest()
        {
          SiteId = this.SupportIssue.SiteId,
          SupportIssueId = this.SupportIssue.SupportIssueId,
          SupportIssueTypeId = this.SupportIssue.SelectedIssueType != null ? Convert.ToInt32(this.SupportIssue.SelectedIssueType.Identifier) : 0,
          SupportRemarks = this.SupportIssue.SupportRemarks
        };

        // When validation fails nothing is sent and the page stays open.
        if (this.SupportIssue.Validate())
        {
          ReplicationSaveResponse result = null;
          this.AddIsBusy();
          try
          {
            result = await this.VMService.DataService.ReplicationCoreAPI.SaveSupportIssue(saveObj, this.CreateCurrentCancelationToken());
          }
          catch (OperationCanceledException)
          {
          }
          finally
          {
            this.RemoveIsBusy();
          }

          // Three outcomes follow: a successful response, a response with an error message, and a
          // null result, which is also what a cancelled call leaves.
          if (result != null)
          {
            if (result.IsSuccess)
            {
              this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Support remarks saved successfully.");
              this.CloseAfterSave();
              // The messenger token depends on the entry path: dashboard listeners receive true on
              // "SupportIssueAddFromDashboard", others receive the message text on
              // "ResolveRemarkSaveToken".
              if (this._isNavigationFromDashboard)
              {
                Messenger.Default.Send(true, "SupportIssueAddFromDashboard");
              }
              else
              {
                Messenger.Default.Send("Support remarks saved successfully.", "ResolveRemarkSaveToken");
              }
              
            }
            else
            {
              // An unsuccessful response keeps the page open and shows the server's error message.
              this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, result.ErrorMessage);
            }
          }
          else
          {
            // A null result shows a warning, but still closes the page and sends the same
            // notifications as a success.
            this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Support remarks save failed.");
            this.CloseAfterSave();
            if (this._isNavigationFromDashboard)
            {
              Messenger.Default.Send(true, "SupportIssueAddFromDashboard");
            }
            else
            {
              Messenger.Default.Send("Support remarks saved successfully.", "ResolveRemarkSaveToken");
            }
          }
        }
        
      }
    }
    #endregion

    /// <summary>
    /// Responsible to perform the actions on edit complete event.
    /// </summary>
    private void OnSupportIssueRefreshComplete()
    {
      // The first item of the refreshed list is taken as the issue being edited.
      SupportRemarksSearchResponseViewModel supportIssueResult = this.SupportIssueList.FirstOrDefault();

      SupportRemarksSaveRequest saveRequest = new SupportRemarksSaveRequest()
      {
        SiteId = supportIssueResult.SiteId,
        SupportIssueId = supportIssueResult.SupportIssueId,
        SupportIssueTypeId = supportIssueResult.SupportIssueTypeId,
        SupportRemarks = supportIssueResult.SupportRemarks
      };

      // The issue's id, site, type and display fields are copied from the search result onto the
      // new save view model one by one.
      this.SupportIssue = new SupportRemarksSaveRequestViewModel(saveRequest, this.NavigationContext, false);
      SupportIssue.SiteId = supportIssueResult.SiteId;
      SupportIssue.SupportIssueId = supportIssueResult.SupportIssueId;
      SupportIssue.SupportIssueTypeId = supportIssueResult.SupportIssueTypeId;
      SupportIssue.VesselName = supportIssueResult.VesselName;
      SupportIssue.TypeName = supportIssueResult.TransportType;
      SupportIssue.Connectivity = supportIssueResult.VesselProfile;
      SupportIssue.ShisureVersion = supportIssueResult.ShipsureVersion;


      SupportIssue.CategoryName = supportIssueResult.SupportCategoryName;
      // The category is matched by id as a string. The PropertyChanged handler is attached only
      // after this assignment, so it does not trigger a reload; the issue types are loaded
      // explicitly below.
      SupportIssue.SelectedCategoryType = this.CategoryTypeList != null && this.CategoryTypeList.Any() ? this.CategoryTypeList.FirstOrDefault(x => x.Identifier == supportIssueResult.SupportCategoryId.ToString())
                             : new Lookup();

      this.SupportIssue.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SupportIssue_PropertyChanged);

      // Stored so that GetIssueTypeList can preselect this type once the issue type list arrives.
      this._supportIssueTypeId = supportIssueResult.SupportIssueTypeId;
      // The task is not awaited; the callback returns while the issue types load.
      var issueTask = this.GetIssueTypeList();
    }

    /// <summary>
    /// Responsible to refresh issue list on property change in informed support action.
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="eventOccurred">The event</param>
    private void SupportIssue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
    {
      // Every property change re-evaluates the save command, and only a change to
      // SelectedCategoryType reloads the issue types.
      this.RaiseCommandChanges();
      if (eventOccurred != null && !string.IsNullOrEmpty(eventOccurred.PropertyName) && eventOccurred.PropertyName.Equals("SelectedCategoryType"))
      {
        var issueTask = this.GetIssueTypeList();
      }
    }

    #region Cleanup
    /// <summary>
    /// Cleanup
    /// </summary>
    public override void Cleanup()
    {
      // Each child view model is cleaned up before its reference is dropped, and base.Cleanup runs
      // last.
      this._saveCommand = null;

      if (this.SearchRequest != null)
      {
        this.SearchRequest.Cleanup();
        this.SearchRequest = null;
      }

      if (this.SupportIssueList != null)
      {
        this.SupportIssueList.Cleanup();
        this.SupportIssueList = null;
      }


      if (this.SupportIssue != null)
      {
        this.SupportIssue.Cleanup();
        this.SupportIssue = null;
      }

      if (this.CategoryTypeList != null)
      {
        this.CategoryTypeList.Clear();
        this.CategoryTypeList = null;
      }

      if (this.IssueTypeList != null)
      {
        this.IssueTypeList.Clear();
        this.IssueTypeList = null;
      }

      // Setting SiteListLookupControl to null goes through its setter, which calls
      // RaiseCommandChanges when the value changes.
      if (this.SiteListLookupControl != null)
      {
        this.SiteListLookupControl.Cleanup();
        this.SiteListLookupControl = null;
      }

      base.Cleanup();
    }
    #endregion
  }
}
