namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using CefSharp;
    using CefSharp.Wpf;
    using Contracts.Custom.PlannedMaintenance;
    using Framework.Common.Chromium;
    using Framework.Common.Events;
    using Framework.Common.Helpers;
    using Framework.Common.Model;
    using Framework.Common.Model.Icons;
    using Framework.Common.Model.Marine.Common;
    using Framework.Common.Model.Marine.EPermitMaintainer;
    using Framework.Common.Model.Marine.VesselEPermit;
    using Framework.Common.Model.Marine.WorkPlanning;
    using Framework.Common.Module.Bookmark;
    using Framework.Common.Module.ViewModel.Attachments;
    using Framework.Common.Module.ViewModel.Marine;
    using Framework.Common.Module.ViewModel.VesselEPermit;
    using Framework.Common.Module.ViewModel.WorkPlanning;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.ModuleNavigation.Common;
    using Framework.Common.ModuleNavigation.PlannedMaintenance;
    using Framework.Common.ViewModel;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Practices.ObjectBuilder2;
    using Newtonsoft.Json;
    using DataServices.Shared.Contracts;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Common;
    using DataServices.Shared.Enumerations.Document;
    using DataServices.Shared.Enumerations.Vessel;
    using ViewModel;
    using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

    public class AddVesselEPermitDetailViewModel : BaseNavigationViewModel
    {
        public static readonly DependencyProperty ExpanderControlProperty =
            DependencyProperty.RegisterAttached("ExpanderControl", typeof(string), typeof(AddVesselEPermitDetailViewModel),
                new FrameworkPropertyMetadata
                {
                    PropertyChangedCallback = OnExpanderControlChanged
                });

        private static string expanderControl = null;

        /// <summary>
        /// Action invoked when a permit is added or linked
        /// </summary>
        private Action<bool> _onPermitAddedOrLinked;

        /// <summary>
        /// Action used to add a linked permit item
        /// </summary>
        private Action<LinkedEPermitDetails> _addLinkedEPermitItemAction;

        /// <summary>
        /// Permit No 
        /// </summary>
        private int _permitNo;

        /// <summary>
        /// Base File Html Url
        /// </summary>
        private string _baseFileHtmlUrl;

        /// <summary>
        /// Vessel Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        ///  Permit Response
        /// </summary>
        private VesselEPermitHierarchyResponse _ePermitHierarchyResponse;

        /// <summary>
        ///  Permit Response
        /// </summary>
        private VesselEPermitResponse _ePermitResponse;

        /// <summary>
        /// StepCounter
        /// </summary>
        private int _stepCounter;

        /// <summary>
        /// Permit Id
        /// </summary>
        private string _epmId;

        /// <summary>
        /// MLA ID Status
        /// </summary>
        private string _mlaIdCurrentStatus;

        /// <summary>
        /// EPH ID
        /// </summary>
        private string _ephId;

        /// <summary>
        /// Next Section Step
        /// </summary>
        private string _nextSectionId;

        /// <summary>
        /// Section List
        /// </summary>
        private List<VesselEPermitSectionDetail> _sectionList;

        /// <summary>
        /// Save Module Association
        /// </summary>
        private bool _saveModuleAssociation;

        /// <summary>
        /// Association Detail
        /// </summary>
        private Framework.Common.Model.Marine.VesModuleAssociationDetail _moduleAssociationDetail;

        /// <summary>
        /// Tracks the navigation parameter
        /// </summary>
        private PMSNavigationParameter _navigationParameter;

        /// <summary>
        /// Parent Permit Id
        /// </summary>
        private string _epmParentId;

        /// <summary>
        /// Web Browser
        /// </summary>
        private IWpfWebBrowser _webBrowser;

        /// <summary>
        /// Is In View Mode
        /// </summary>
        private bool _isInViewMode;
        
        /// <summary>
        /// Tracks ssm id
        /// </summary>
        private string _ssmId;

        /// <summary>
        /// Tracks the value indicating if the expander should be expanded
        /// </summary>
        private bool _isExpanded = true;

        /// <summary>
        /// Vessel Header Detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Bookmarks
        /// </summary>
        private SpecialisedObservableCollection<EPermitBookmarkItem> _bookmarks;

        /// <summary>
        /// Tracks a list of work planning locations
        /// </summary>
        private SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel> _workPlanningLocations;

        /// <summary>
        /// Should Show Draft Button
        /// </summary>
        private bool _showDraftButton;

        /// <summary>
        /// Should Show Master Button
        /// </summary>
        private bool _showSubmitToMasterButton;

        /// <summary>
        /// Should Show Office Button
        /// </summary>
        private bool _showSubmitToOfficeButton;

        /// <summary>
        /// Should Show Work Check Button
        /// </summary>
        private bool _showSubmitWorkCheckButton;

        /// <summary>
        /// Should Show Acceptance Button
        /// </summary>
        private bool _showSubmitAcceptanceButton;

        /// <summary>
        /// Should Show Approve Button
        /// </summary>
        private bool _showApproveButton;

        /// <summary>
        /// Should Show Reject Button
        /// </summary>
        private bool _showRejectButton;

        /// <summary>
        /// Should Show Reopen Button
        /// </summary>
        private bool _showReopenButton;

        /// <summary>
        /// Should Show Complete Button
        /// </summary>
        private bool _showCompleteButton;

        /// <summary>
        /// EPermit
        /// </summary>
        private VesselEPermitDetailsViewModel _ePermit;

        /// <summary>
        /// Tracks a list of VesselEPermit bookmark items
        /// </summary>
        private SpecialisedObservableCollection<EPermitBookmarkItem> _bookmarksDynamicItems;

        /// <summary>
        /// Tracks a list of emergency protocol
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _emergencyProtocols;

        /// <summary>
        /// File Html Url 
        /// </summary>
        private string _fileHtmlUrl;
        
        /// <summary>
        /// Entity Maintainer Entity
        /// </summary>
        private EPermitMaintainerDetail _maintainerAttributes;

        /// <summary>
        /// Other Permits Note
        /// </summary>
        private string _otherPermitsNote;

        /// <summary>
        /// Items
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Tracks the true false value whether the cow is available or not
        /// </summary>
        private bool _isCOWAvailable;

	/// <summary>
        /// Tracks the heading text based on type of permit
        /// </summary>
        private string _headerString;

        /// <summary>
        /// Web Browser
        /// </summary>
        public IWpfWebBrowser WebBrowser
        {
            get => _webBrowser;
            set => Set(() => WebBrowser, ref _webBrowser, value);
        }

        /// <summary>
        /// Tracks the datetime for a date typr autofill 
        /// </summary>
        public System.DateTime? permitdate { get; set; }

        /// <summary>
        /// Tracks a value indicating whether the view should be in view mode
        /// </summary>
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }

        /// <summary>
        /// Tracks a value of Vessel Header Detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Tracks the value indicating whether the expanded should expend
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(() => IsExpanded, ref _isExpanded, value);
        }

        /// <summary>
        /// Tracks a list of bookmark items used in the bookmarks menus
        /// </summary>
        public SpecialisedObservableCollection<EPermitBookmarkItem> Bookmarks
        {
            get => _bookmarks;
            set => Set(() => Bookmarks, ref _bookmarks, value);
        }

        /// <summary>
        /// Tracks a list of work planning locations
        /// </summary>
        public SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel> WorkPlanningLocations
        {
            get => _workPlanningLocations;
            set => Set(() => WorkPlanningLocations, ref _workPlanningLocations, value);
        }
 
        /// <summary>
        /// Tracks the value indicating whether to show the draft button
        /// </summary>
        public bool ShowDraftButton
        {
            get => _showDraftButton;
            set => Set(() => ShowDraftButton, ref _showDraftButton, value);
        }

        /// <summary>
        /// Tracks the value indicating whether to show the master button
        /// </summary>
        public bool ShowSubmitToMasterButton
        {
            get => _showSubmitToMasterButton;
            set => Set(() => ShowSubmitToMasterButton, ref _showSubmitToMasterButton, value);
        }

        /// <summary>
        /// indicating whether to show the office button
        /// </summary>
        public bool ShowSubmitToOfficeButton
        {
            get => _showSubmitToOfficeButton;
            set => Set(() => ShowSubmitToOfficeButton, ref _showSubmitToOfficeButton, value);
        }

        /// <summary>
        /// Tracks the value indicating whether to show the work check button
        /// </summary>
        public bool ShowSubmitWorkCheckButton
        {
            get => _showSubmitWorkCheckButton;
            set => Set(() => ShowSubmitWorkCheckButton, ref _showSubmitWorkCheckButton, value);
        }

        /// <summary>
        /// Tracks the value indicating whether to show the work acceptance button
        /// </summary>
        public bool ShowSubmitAcceptanceButton
        {
            get => _showSubmitAcceptanceButton;
            set => Set(() => ShowSubmitAcceptanceButton, ref _showSubmitAcceptanceButton, value);
        }

        /// <summary>
        /// Tracks the value indicating whether to show the approve button
        /// </summary>
        public bool ShowApproveButton
        {
            get => _showApproveButton;
            set => Set(() => ShowApproveButton, ref _showApproveButton, value);
        }

        /// <summary>
        /// Tracks the value indicating whether to show the reject button
        /// </summary>
        public bool ShowRejectButton
        {
            get => _showRejectButton;
            set => Set(() => ShowRejectButton, ref _showRejectButton, value);
        }

        /// <summary>
        /// Tracks the value indicating whether to show the reopen button
        /// </summary>
        public bool ShowReopenButton
        {
            get => _showReopenButton;
            set => Set(() => ShowReopenButton, ref _showReopenButton, value);
        }
        /// <summary>
        /// Tracks the value indicating whether to show the complete button
        /// </summary>
        public bool ShowCompleteButton
        {
            get => _showCompleteButton;
            set => Set(() => ShowCompleteButton, ref _showCompleteButton, value);
        }

        /// <summary>
        /// EPermit
        /// </summary>
        public VesselEPermitDetailsViewModel EPermit
        {
            get => _ePermit;
            set => Set(() => EPermit, ref _ePermit, value);
        }

        /// <summary>
        /// Tracks a list of VesselEPermit bookmark items
        /// </summary>
        public SpecialisedObservableCollection<EPermitBookmarkItem> BookmarksDynamicItems
        {
            get => _bookmarksDynamicItems;
            set => Set(() => BookmarksDynamicItems, ref _bookmarksDynamicItems, value);
        }

        /// <summary>
        /// Tracks a list of emergency protocol
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> EmergencyProtocols
        {
            get => _emergencyProtocols;
            set => Set(() => EmergencyProtocols, ref _emergencyProtocols, value);
        }

        /// <summary>
        /// File Html Url 
        /// </summary>
        public string FileHtmlUrl
        {
            get => _fileHtmlUrl;
            set => Set(() => FileHtmlUrl, ref _fileHtmlUrl, value);
        }
        
        /// <summary>
        /// Entity Maintainer Entity
        /// </summary>
        public EPermitMaintainerDetail MaintainerAttributes
        {
            get => _maintainerAttributes;
            set => Set(() => MaintainerAttributes, ref _maintainerAttributes, value);
        }

        /// <summary>
        /// Other Permits Note
        /// </summary>
        public string OtherPermitsNote
        {
            get => _otherPermitsNote;
            set => Set(() => OtherPermitsNote, ref _otherPermitsNote, value);
        }

        /// <summary>
        /// Items
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        /// Gets the true false value whether the cow is available or not
        /// </summary>
        public bool IsCOWAvailable => _isCOWAvailable = !string.IsNullOrWhiteSpace(_ssmId) && _ssmId.Equals(EnumsHelper.GetKeyValue(SubModule.ChangesOfWork));

	/// <summary>
	/// Gets the heading text based on whether tagged ecp or epermit
        /// </summary>
        public string HeaderString => _headerString = _ePermitResponse != null ? _ePermitResponse.FormName : _ePermitHierarchyResponse != null ? _ePermitHierarchyResponse.EpmParentName : null;

        #region Epermit Control
        public static void SetExpanderControl(DependencyObject element, string value)
        {
            element.SetValue(ExpanderControlProperty, value);
        }

        public static string GetExpanderControl(DependencyObject element)
        {
            return (string)element.GetValue(ExpanderControlProperty);
        }
        #endregion

        /// <summary>
        /// This runs when the attached ExpanderControl value is set on a RadExpander, and it names
        /// the expander so bookmarks can navigate to it.
        /// </summary>
        public static void OnExpanderControlChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var EpControl = obj as Telerik.Windows.Controls.RadExpander;
            var isNewValueValid = true;
            #region Code for setting the expander name from the control value
            string tempStr;
            tempStr = args.NewValue as string;

            //This Logic is used to trim text before brackets
            var index = tempStr.IndexOf('(');
            // This keeps only the text before the first '(', so a count suffix such as "Crew(2)"
            // gives "Crew" and matches the bookmark's ControlNameToNavigate.
            tempStr = (index >= 0) ? tempStr.Remove(index) : tempStr;

            var index2 = tempStr.IndexOf(')');
            tempStr = (index2 >= 0) ? tempStr.Remove(index2) : tempStr;

            EpControl.Name = Convert.ToString(tempStr);

            #endregion
        }

        #region Commands

        /// <summary>
        /// Tracks the SaveAsDraftCommand value
        /// </summary>
        private RelayCommand _saveAsDraftCommand;

        /// <summary>
        /// Tracks the SubmitToMasterCommand value
        /// </summary>
        private RelayCommand _submitToMasterCommand;

        /// <summary>
        /// Tracks the SubmitForApproval value
        /// </summary>
        private RelayCommand _submitForApprovalCommand;

        /// <summary>
        /// Tracks the SubmitWorkCheck value
        /// </summary>
        private RelayCommand _submitWorkCheckCommand;

        /// <summary>
        /// Tracks the SubmitAcceptance value
        /// </summary>
        private RelayCommand _submitAcceptanceCommand;

        /// <summary>
        /// Tracks the Approve Command value
        /// </summary>
        private RelayCommand _approveCommand;

        /// <summary>
        /// Tracks the Complete Command value
        /// </summary>
        private RelayCommand _completeCommand;

        /// <summary>
        /// Tracks the Reject Command value
        /// </summary>
        private RelayCommand _rejectCommand;

        /// <summary>
        /// Command used to reopen a permit 
        /// </summary>
        private RelayCommand _reopenCommand;

        /// <summary>
        /// Tracks the CancelCommand value
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Tracks the Print Command value
        /// </summary>
        private RelayCommand _printCommand;

        /// <summary>
        /// Gets AddSaveAsDraftCommand
        /// </summary>
        public RelayCommand SaveAsDraftCommand => _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft, CanSaveAsDraft));

        /// <summary>
        /// Gets AddSubmitToMasterCommand
        /// </summary>
        public RelayCommand SubmitToMasterCommand => _submitToMasterCommand ?? (_submitToMasterCommand = new RelayCommand(SubmitToMaster, CanSubmitToMaster));

        /// <summary>
        /// Gets SubmitForApprovalCommand
        /// </summary>
        public RelayCommand SubmitForApprovalCommand => _submitForApprovalCommand ?? (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));

        /// <summary>
        /// Gets SubmitWorkCheckCommand
        /// </summary>
        public RelayCommand SubmitWorkCheckCommand => _submitWorkCheckCommand ?? (_submitWorkCheckCommand = new RelayCommand(SubmitWorkCheck, CanSubmitWorkCheck));

        /// <summary>
        /// Gets SubmitAcceptanceCommand
        /// </summary>
        public RelayCommand SubmitAcceptanceCommand => _submitAcceptanceCommand ?? (_submitAcceptanceCommand = new RelayCommand(SubmitAcceptance, CanSubmitAcceptance));

        /// <summary>
        /// Gets ApproveCommand
        /// </summary>
        public RelayCommand ApproveCommand => _approveCommand ?? (_approveCommand = new RelayCommand(Approve, CanApprove));

        /// <summary>
        /// Gets the CompleteCommand
        /// </summary>
        public RelayCommand CompleteCommand => _completeCommand ?? (_completeCommand = new RelayCommand(Complete, CanComplete));

        /// <summary>
        /// Gets RejectCommand
        /// </summary>
        public RelayCommand RejectCommand => _rejectCommand ?? (_rejectCommand = new RelayCommand(Reject, CanReject));

        /// <summary>
        /// Gets ReopenCommand
        /// </summary>
        public RelayCommand ReopenCommand => _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen));

        /// <summary>
        /// Gets CancelCommand
        /// </summary>
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        /// <summary>
        /// Gets PrintCommand
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        #endregion
        /// <summary>
        /// Initialises a new instance of the <see cref="AddVesselEPermitDetailViewModel"/> class.
        /// </summary>
        public AddVesselEPermitDetailViewModel() : base("Add EPermit", "Add EPermit", new ResourceIcon("NotesGeometry"))
        {
            // The base address comes from the ShipsureEPermitAPI app setting. Section and ID
            // parameters are appended in GetParametersForHTML.
            _baseFileHtmlUrl = ConfigurationManager.AppSettings["ShipsureEPermitAPI"] + "index";
            if (IsInDesignMode)
            {
                EPermit = new VesselEPermitDetailsViewModel(NavigationContext);
                FileHtmlUrl = "https://eforms.example/epermit/index?epmId=RDkwMjAwMDAwMDAx&espId=RDkwMjAwMDAwMDAx&vesselId=TUFOSTAwMDExODYy&viewOnly=RmFsc2U=";
                InitialiseDownloadHandler();
            }

            InitialiseDownloadHandler();
        }

        /// <summary>
        /// Method used to refresh data based on the passed parameters
        /// </summary>
        /// <param name="parameter">The parameter for refreshing data</param>
        public override async Task RefreshAsync(object parameter)
        {
            // The order matters. The parameters set the IDs, the data load sets the sections and
            // the permit, and both feed the title, the URL and the bookmark browsers.
            ExtractParameter(parameter);
            await GetDataAsync();
            SetTitle();
            InitialiseDownloadHandler();
            SetFileHtmlUrl();
            InitialiseFileAttachments();

            if (WebBrowser != null)
            {
                WebBrowser.Load(FileHtmlUrl);
            }

            // Each bookmark browser is reloaded with its own URL, because the sections may have
            // changed since the last refresh.
            if (BookmarksDynamicItems != null && BookmarksDynamicItems.Any())
            {
                BookmarksDynamicItems.ForEach(x =>
                {
                    x.InitialiseDownloadHandler();
                    x.SetFileHtmlUrl();
                    x.LoadHtmlUrl();
                });
            }

            SetDefaultSectionFlags();
            SetCanUpdateSectionFlags();
            // These properties are computed from fields, not stored through Set, so they have to
            // be raised by hand after a refresh.
            this.RaisePropertyChanged(() => IsCOWAvailable);
            this.RaisePropertyChanged(() => HeaderString);
        }

        /// <summary>
        /// Raises the changes for all commands
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveAsDraftCommand != null)
            {
                SaveAsDraftCommand.RaiseCanExecuteChanged();
            }

            if (SubmitToMasterCommand != null)
            {
                SubmitToMasterCommand.RaiseCanExecuteChanged();
            }

            if (SubmitForApprovalCommand != null)
            {
                SubmitForApprovalCommand.RaiseCanExecuteChanged();
            }

            if (ApproveCommand != null)
            {
                ApproveCommand.RaiseCanExecuteChanged();
            }
            
            if (CompleteCommand != null)
            {
                CompleteCommand.RaiseCanExecuteChanged();
            }

            if (RejectCommand != null)
            {
                RejectCommand.RaiseCanExecuteChanged();
            }

            if (SubmitAcceptanceCommand != null)
            {
                SubmitAcceptanceCommand.RaiseCanExecuteChanged();
            }

            if (SubmitWorkCheckCommand != null)
            {
                SubmitWorkCheckCommand.RaiseCanExecuteChanged();
            }

            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Method used to Initialise Download Handler
        /// </summary>
        private void InitialiseDownloadHandler()
        {
            if (_webBrowser == null)
            {
                _webBrowser = new ChromiumWebBrowser();
            }

            if (_webBrowser != null)
            {
                var token = VMService.SecurityService.GetCurrentJWTToken();
                // The request handler is replaced on every call so that web requests carry the
                // current JWT. A null token is passed through as null.
                WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory(token?.Token);
                // The download handler and error subscription are attached only once, on the first
                // call for a given browser, so LoadError is never subscribed twice.
                if (WebBrowser.DownloadHandler == null)
                {
                    WebBrowser.DownloadHandler = new DownloadHandler();
                    WebBrowser.LoadError += WebBrowser_LoadError;
                }
            }
        }

        /// <summary>
        /// Event on web browser load error
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Load error event args</param>
        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Aborted loads are ignored, because they occur when a load is superseded, for example
            // when a refresh calls Load again.
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                Exception ex = new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode + " , Error Message : " + e.ErrorText));
                VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex, false, "");
            }
        }

        /// <summary>
        /// Method used to set EPermit HTML Url
        /// </summary>
        private void SetFileHtmlUrl()
        {
            // The URL is built from IDs set by ExtractParameter and GetDataAsync, so it must be
            // set after the data has loaded.
            FileHtmlUrl = _baseFileHtmlUrl + GetParametersForHTML();
        }

        /// <summary>
        /// Method used to get Parameters for EPermit HTML
        /// </summary>
        /// <returns>Parameters string</returns>
        private string GetParametersForHTML()
        {
            string parameters = string.Empty;

            //Add EMP ID
            if (!string.IsNullOrWhiteSpace(_epmId))
            {
                // Every value in the query string is encrypted, and the web form receives IDs only
                // in this form.
                parameters += parameters += "?epmId=" + SecurityDecryptor.Encrypt(_epmId);
            }

            //Add ESP ID
            if (_sectionList != null && _sectionList.Any() && !string.IsNullOrWhiteSpace(_sectionList.FirstOrDefault().EspId))
            {
                // Only the first section's EspId and EsdId are passed, because the main browser
                // shows that section alone.
                parameters += "&espId=" + SecurityDecryptor.Encrypt(_sectionList.FirstOrDefault().EspId); ;
            }

            //Add ESD Id
            if (_sectionList != null && _sectionList.Any() && !string.IsNullOrWhiteSpace(_sectionList.FirstOrDefault().EsdId))
            {
                parameters += "&esdId=" + SecurityDecryptor.Encrypt(_sectionList.FirstOrDefault().EsdId);
            }

            //Add Vessel Id
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                parameters += "&vesselId=" + SecurityDecryptor.Encrypt(_vesselId);
            }

            //Add EPH Id
            if (!string.IsNullOrWhiteSpace(_ephId))
            {
                parameters += "&ephId=" + SecurityDecryptor.Encrypt(_ephId);
            }

            //Add EPH Permit No
            if (EPermit != null && !string.IsNullOrWhiteSpace(EPermit.PermitNo))
            {
                parameters += "&ephPermitNo=" + SecurityDecryptor.Encrypt(EPermit.PermitNo);
            }

            //Add Submodule Id 
            if (!string.IsNullOrWhiteSpace(_ssmId))
            {
                parameters += "&ssmId=" + SecurityDecryptor.Encrypt(_ssmId);
            }
            //Is In View Mode
            parameters += "&viewOnly=" + SecurityDecryptor.Encrypt((!IsInAddModeOrDraftMode() || IsInViewMode).ToString());

            // The viewOnly flag is sent as the text of a bool. It is true when the permit is past
            // draft or the screen was opened in view mode.
            return parameters;
        }

        /// <summary>
        /// Method used to check whether in Add Mode or Draft Mode.
        /// </summary>
        /// <returns>True or False value</returns>
        private bool IsInAddModeOrDraftMode()
        {
            // A permit with no EphId is new, so it counts as editable. A stored permit is editable
            // only while its status is InProgress.
            return string.IsNullOrWhiteSpace(_ephId) || EPermit != null && EPermit.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.InProgress);
        }

        /// <summary>
        /// Method used to get all data asynchronously
        /// </summary>
        private async Task GetDataAsync()
        {
            //EPermit Cleaning up
            EPermitCleanUp();

            //Check if EphId is empty or not
            if (string.IsNullOrWhiteSpace(_ephId))
            {
                await GetVesselEPermitSectionsByEpmId();
                //Create default
                InitialiseEPermit();
            }
            else
            {
                //Get EPermit by EPH Id.
                await GetEPermitDetailsByEphId();
            }

            //Release any previous tokens
            ReleaseCurrentCancelationToken();

            //Set Cancelation Token
            var token = CreateCurrentCancelationToken();

            // These loads run together only after EPermit exists, because they write its location,
            // emergency protocol and crew or JSA flags.
            await Task.WhenAll(GetVesselHeaderDetail(),
                                     GetWorkPlanningLocations(token),
                                     GetMaintenanceAttributes(token),
                                     GetEPermitMaintainerAttributeDetails(token));

            // Other permits are fetched only after the maintainer attributes have arrived, because
            // they decide whether the fetch is needed.
            if (MaintainerAttributes != null && MaintainerAttributes.IsOtherPermitsRequired)
            {
                await GetEPermitOtherPermits(token);
            }
        }

        /// <summary>
        /// Method used to get epermit other permits
        /// </summary>
        /// <param name="cancelToken">Cancel token for asynchronous calls</param>
        private async Task GetEPermitOtherPermits(CancellationToken cancelToken)
        {
            List<EPermitOtherPermitsResponse> response = null;
            EPermitOtherPermitsRequest request = GetEPermitOtherPermitsRequest();

            try
            {
                if (request != null)
                {
                    //Call the service
                    response = await VMService.DataService.VesselJSAService.GetEPermitOtherPermits(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            // Parent names are joined with commas, for example "Hot Work, Enclosed Space". An
            // empty or cancelled result clears the note.
            OtherPermitsNote = (response != null && response.Any()) ? string.Join(", ", response.Select(x => x.EpmParentName)) : null;
        }

        /// <summary>
        /// Method that generates the request for fetching the epermit other permits
        /// </summary>
        /// <returns>The generated request</returns>
        private EPermitOtherPermitsRequest GetEPermitOtherPermitsRequest()
        {
            // Both IDs are required. Without either one, no request is made and the note is
            // cleared.
            if (!string.IsNullOrWhiteSpace(_epmParentId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new EPermitOtherPermitsRequest
                {
                    ParentEpmId = _epmParentId,
                    VesselId = _vesselId
                };
            }

            return null;
        }

        /// <summary>
        /// Method used to get Epermit MaintainerAttribute Details
        /// </summary>
        /// <param name="cancelToken">Cancel token for asynchronous calls</param>
        private async Task GetEPermitMaintainerAttributeDetails(CancellationToken cancelToken)
        {
            try
            {
                // Without a parent ID, no attributes are fetched, and MaintainerAttributes keeps
                // any earlier value.
                if (!string.IsNullOrWhiteSpace(_epmParentId))
                    MaintainerAttributes = await VMService.DataService.MaintainerService.GetEPermitMaintainerAttributeDetails(_epmParentId, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            // The crew list and JSA requirements come from the maintainer configuration, not from
            // the stored permit.
            if (EPermit != null && MaintainerAttributes != null)
            {
                EPermit.IsCrewListRequired = MaintainerAttributes.IsCrewListRequired;
                EPermit.IsJsaRequired = MaintainerAttributes.IsJsaRequired;
            }
        }

        /// <summary>
        /// Method used to get EPermit using the Epermit H Id.
        /// </summary>
        private async Task GetEPermitDetailsByEphId()
        {
            AddIsBusy();
            //Release any previous tokens
            ReleaseCurrentCancelationToken();

            //Set Cancelation Token
            var token = CreateCurrentCancelationToken();

            VesselEPermitDetails response = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_ephId))
                    response = await VMService.DataService.SSMarineAPI.GetEPermitDetailsByEphId(_ephId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The next step is read before any sections are removed, and it decides which action
            // buttons are shown.
            _nextSectionId = GetMlaIdNextStep(response);

            // For a draft, every section except the first is dropped before the view model is
            // built. In that state only the first section can be filled in, and it is served by
            // the main browser.
            if (response != null && response.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.InProgress))
            {
                RemoveSections(response);
            }

            // In view mode, unlocked sections other than Crew are dropped. What stays is every
            // locked section plus Crew. For example, with sections Crew, A (locked) and B
            // (unlocked), only Crew and A remain.
            if (response != null && IsInViewMode)
            {
                RemoveExtraSections(response);
            }

            if (response != null)
            {
                EPermit = new VesselEPermitDetailsViewModel(response, NavigationContext, false);
                _mlaIdCurrentStatus = response.MlaIdStatus;
                _ssmId = response.SsmId;
                SetBookMark(response.SectionList);
            }
            else
            {
                // If nothing was returned, an empty permit is still created for the vessel, so the
                // rest of the screen has an object to bind to.
                EPermit = new VesselEPermitDetailsViewModel(NavigationContext, false) { VesselId = _vesselId };
            }

            if (EPermit != null)
            {
                EPermit.RaiseExternalChanges = RaiseCommandChanges;
                EPermit.PropertyChanged += EPermit_PropertyChanged;
                EPermit.FromDateChanged += EPermit_DateChanged;
                EPermit.SaveExecuted += SaveExecuted;
                EPermit.AddSections(_sectionList);
                EPermit.InitialiseJsaLookup();
                EPermit.SetStartMarkDirty();
            }

            // Crew data is always initialised, with null when the response has no crew, so the
            // crew section starts out empty, not stale.
            if (response != null && response.CrewList != null && response.CrewList.Any())
            {
                EPermit.InitialiseCrewData(response.CrewList);
            }
            else
            {
                EPermit.InitialiseCrewData(null);
            }
        }

        /// <summary>
        /// Method used to get next section
        /// </summary>
        /// <param name="response">EPermit Details</param>
        /// <returns>The next step id</returns>
        private string GetMlaIdNextStep(VesselEPermitDetails response)
        {
            return response?.MlaIdNextStep;
        }

        /// <summary>
        /// Method used to remove all sections(Tabs)
        /// </summary>
        /// <param name="response">Response Vessel EPermit Details</param>
        private void RemoveSections(VesselEPermitDetails response)
        {
            if (response != null && response.SectionList != null && response.SectionList.Any())
            {
                //Get First Section
                var firstSection = response.SectionList.FirstOrDefault();

                //Get all sections apart from the first record
                var remainingSections = response
                                            .SectionList
                                            .Where(s => s != firstSection)
                                            .ToList();

                if (remainingSections != null && remainingSections.Any())
                {
                    foreach (var section in remainingSections)
                    {
                        // Matches are collected into a separate list first, so the section list is
                        // never changed while it is being enumerated.
                        response.SectionList.Remove(section);
                    }
                }
            }
        }

        /// <summary>
        /// Method used to remove all extra locked sections
        /// </summary>
        /// <param name="response">Response Vessel EPermit Details</param>
        private void RemoveExtraSections(VesselEPermitDetails response)
        {
            if (response != null && response.SectionList != null && response.SectionList.Any())
            {
                //Get all unlocked sections apart from the crew section
                var remainingSections = response
                                            .SectionList
                                            .Where(s => !s.EsdIsLocked
                                                && s.MlaIdSection != EnumsHelper.GetKeyValue(EPermitMaintainerSection.Crew))
                                            .ToList();

                if (remainingSections != null && remainingSections.Any())
                {
                    foreach (var section in remainingSections)
                    {
                        response.SectionList.Remove(section);
                    }
                }
            }
        }

        /// <summary>
        /// Method used to create default EPermit
        /// </summary>
        private void InitialiseEPermit()
        {
            //If EPermit is not created then create
            if (EPermit == null)
            {
                EPermit = new VesselEPermitDetailsViewModel(NavigationContext, false)
                {
                    VesselId = _vesselId,
                    EpmId = _epmId,
                    SsmId = _ssmId
                };
            }

            //Initialise the EPermit in Add Mode
            if (EPermit != null)
            {
                // A new permit always starts as InProgress, and _mlaIdCurrentStatus is kept in
                // step so that the title and buttons treat it as a draft.
                EPermit.MlaIdStatus = _mlaIdCurrentStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.InProgress);
                EPermit.RaiseExternalChanges = RaiseCommandChanges;
                EPermit.PropertyChanged += EPermit_PropertyChanged;
                EPermit.FromDateChanged += EPermit_DateChanged;
                EPermit.SaveExecuted += SaveExecuted;
                EPermit.AddSections(_sectionList);
                EPermit.InitialiseCrewData(null);
                EPermit.InitialiseJsaLookup();
                // The permit number is one more than the highest count returned with the sections.
                // For example, a MaxPermitCount of 7 gives 8. If there are no sections, _permitNo
                // stays 0 and the result is 1.
                EPermit.SetPermitNumberInitial(_permitNo + 1);
                EPermit.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Method used to clean up the current EPermit
        /// </summary>
        private void EPermitCleanUp()
        {
            if (EPermit != null)
            {
                EPermit.Cleanup();
                EPermit = null;
            }
        }

        /// <summary>
        /// Gets Fired off when the date changes changes
        /// </summary>
        private void EPermit_DateChanged()
        {
            permitdate = EPermit?.PermitStartDate;
            if (permitdate != null)
            {
                // The date is sent as yyyy-MM-dd. For example, 5 March 2024 becomes "2024-03-05".
                var dateString = permitdate.Value.ToString("yyyy-MM-dd");
                EPermitToMVCObject dateObjectTest = new EPermitToMVCObject() { id = "permitdate", value = dateString };
                string dateStringJson = JsonConvert.SerializeObject(new[] { dateObjectTest });

                // The JSON goes inside a single-quoted JS string, so single quotes are escaped
                // first. The page receives it in a 'permitDetailsUpdated' event.
                var script = $@"
                        (function() {{
                            var event = new CustomEvent('permitDetailsUpdated', {{ detail: '{dateStringJson.Replace("'", "\\'")}'}});
                            document.dispatchEvent(event);
                            console.log('customWpfEvent dispatched from WPF');
                        }})();
                        ";

                // Every form browser and the main browser get the same event, so any section with
                // a permitdate field picks up the change.
                if (BookmarksDynamicItems != null && BookmarksDynamicItems.Any())
                {
                    BookmarksDynamicItems.ForEach(a =>
                    {
                        a.WebBrowser.ExecuteScriptAsync(script);
                    });
                }

                WebBrowser.ExecuteScriptAsync(script);
            }
        }

        /// <summary>
        /// Gets VesselEPermitSections by EPMId
        /// </summary>
        private async Task GetVesselEPermitSectionsByEpmId()
        {
            AddIsBusy();
            //Release any previous tokens
            ReleaseCurrentCancelationToken();

            //Set Cancelation Token
            var token = CreateCurrentCancelationToken();

            VesselEPermitDetailsRequest request = GetVesselEPermitDetailsRequest();

            try
            {
                if (request != null)
                {
                    _sectionList = await VMService.DataService.SSMarineAPI.GetVesselEPermitSectionsByEpmId(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (_sectionList != null)
            {
                // A new permit takes its next step from the first section. This value drives the
                // button flags in SetCanUpdateSectionFlags.
                _nextSectionId = _sectionList.FirstOrDefault() != null ? _sectionList.FirstOrDefault().MlaIdNextStep : null;
                // A missing first section leaves the count at 0, so a new permit starts at number
                // 1.
                _permitNo = _sectionList.FirstOrDefault() != null ? _sectionList.FirstOrDefault().MaxPermitCount : 0;
                SetBookMark(_sectionList);
            }
        }

        /// <summary>
        /// Method to generate request for epermit sections data
        /// </summary>
        /// <returns>The generated request for keeping and crew sections</returns>
        private VesselEPermitDetailsRequest GetVesselEPermitDetailsRequest()
        {
            if (!string.IsNullOrWhiteSpace(_epmId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new VesselEPermitDetailsRequest
                {
                    EpmId = _epmId,
                    VesselId = _vesselId,
                    SsmId = _ssmId
                };
            }

            return null;
        }

        /// <summary>
        /// Method to Set Bookmarks
        /// </summary>
        /// <param name="detail">Vessel EPermit Section Details</param>
        private void SetBookMark(List<VesselEPermitSectionDetail> detail)
        {
            _sectionList = detail;
            Bookmarks = new SpecialisedObservableCollection<EPermitBookmarkItem>(NavigationContext);
            // Bookmarks follow EspSequenceNo and not the order the service returned them in.
            // _sectionList keeps the unsorted list, and the URL and the draft save both use its
            // first item.
            detail = detail.OrderBy(x => x.EspSequenceNo).ToList();

            foreach (VesselEPermitSectionDetail section in detail)
            {
                EPermitBookmarkItem item = new EPermitBookmarkItem(NavigationContext, _baseFileHtmlUrl)
                {
                    HeaderName = section.SectionName,
                    PathIconName = "EPermitVesselGeometry",
                    IsTopNode = true,
                    MlaIdSection = section.MlaIdSection,
                    EsdId = section.EsdId,
                    EphId = section.EphId,
                    IsViewOnly = section.EsdIsLocked || IsInViewMode,
                    VesselId = _vesselId,
                    EpmId = _epmId,
                    EspId = section.EspId,
                    SequenceNumber = section.EspSequenceNo,
                    EphPermitNo = EPermit != null ? EPermit.PermitNo : null,
                    IsLocked = section.EsdIsLocked,
                    SsmId = _ssmId
                };

                Bookmarks.Add(item);

                // The Attachments bookmark always goes directly after the Crew section. If there
                // is no Crew section, no Attachments bookmark is created.
                if (section.MlaIdSection == EnumsHelper.GetKeyValue(EPermitMaintainerSection.Crew))
                {
                    Bookmarks.Add(CreateAttachmentsSection());
                }
            }

            // Each bookmark's navigation name has its whitespace removed and is cut at the first
            // bracket. For example, "Attachments (3)" becomes "Attachments" and "Work Location"
            // becomes "WorkLocation". This keeps the name stable while the attachment count in the
            // header changes.
            Bookmarks.ForEach(x => x.ControlNameToNavigate = RemoveWhitespace(x.HeaderName));

            // Crew and Attachments are native sections, not web forms. They are left out of the
            // dynamic items, so they are never given a browser, reloaded or asked for JSON on
            // save.
            var bmDynamicItems = Bookmarks.Where(x => x.HeaderName != EnumsHelper.GetDescription(EPermitMaintainerSection.Crew) && !x.HeaderName.Contains("Attachments"));

            BookmarksDynamicItems = new SpecialisedObservableCollection<EPermitBookmarkItem>(NavigationContext, bmDynamicItems);
        }

        /// <summary>
        /// Method used to create the Attachments Bookmark
        /// </summary>
        /// <returns>Epermit Bookmark Item</returns>
        private EPermitBookmarkItem CreateAttachmentsSection()
        {
            EPermitBookmarkItem attachmentItem = new EPermitBookmarkItem(NavigationContext, _baseFileHtmlUrl)
            {
                HeaderName = "Attachments (0)",
                PathIconName = "EPermitVesselGeometry",
                IsTopNode = true,
                IsTickHidden = true,
                EphId = _ephId,
                IsViewOnly = IsInViewMode,
                VesselId = _vesselId,
                EpmId = _epmId,
                EphPermitNo = EPermit != null ? EPermit.PermitNo : null
            };
            return attachmentItem;
        }

        /// <summary>
        /// Method used to set title
        /// </summary>
        private void SetTitle()
        {
            // With no EphId this is a new permit, and the title depends only on which response
            // started it.
            if (string.IsNullOrWhiteSpace(_ephId))
            {
                if (_ePermitHierarchyResponse != null)
                {
                    Title = $"Fill {_ePermitHierarchyResponse.EpmParentName} Permit Details";
                }
                else if (_ePermitResponse != null)
                {
                    Title = $"Edit {_ePermitResponse.FormName} E-Permit Details";
                }
                else
                {
                    Title = "";
                }
            }
            else if (!string.IsNullOrWhiteSpace(_mlaIdCurrentStatus) && !IsInViewMode)
            {
                if (CheckMlaIdStatus(VesEPermitStatus.InProgress))
                {
                    if (_ePermitHierarchyResponse != null)
                    {
                        Title = $"Fill {_ePermitHierarchyResponse.EpmParentName} Permit Details";
                    }

                    // When both responses are present, the permit response's "Edit" title replaces
                    // the "Fill" title.
                    if (_ePermitResponse != null)
                    {
                        Title = $"Edit {_ePermitResponse.FormName} E-Permit Details";
                    }
                }
                else if (CheckMlaIdStatus(VesEPermitStatus.WaitingForApproval))//Submit for approaval
                {
                    Title = "Submit for Approval";
                }
                else if (CheckMlaIdStatus(VesEPermitStatus.Approved))//Approve
                {
                    Title = "Approve";
                }
                else if (CheckMlaIdStatus(VesEPermitStatus.ReadyToClose))//Close
                {
                    Title = "Close";
                }
            }
            else if (IsInViewMode && _ePermitResponse != null)
            {
                Title = (_ePermitResponse.FormName != null ? $"View {_ePermitResponse.FormName}" : "View Epermit");
            }
        }

        /// <summary>
        /// Method used to extract the parameter
        /// </summary>
        /// <param name="parameter">Parameters passed</param>
        private void ExtractParameter(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                _navigationParameter = parameter as PMSNavigationParameter;
                if (_navigationParameter != null)
                {
                    _vesselId = _navigationParameter.VesselId;
                    _ePermitHierarchyResponse = _navigationParameter.ePermitHierarchyResponse;
                    _ephId = _navigationParameter.EPermitId;
                    _ePermitResponse = _navigationParameter.ePermitResponse;
                    IsInViewMode = _navigationParameter.IsInViewMode;
                    _moduleAssociationDetail = _navigationParameter.ModuleAssociationDetail;
                    _saveModuleAssociation = _navigationParameter.SaveModuleAssociation;
                    _onPermitAddedOrLinked = _navigationParameter.OnPermitCreatedOrLinked;
                    _addLinkedEPermitItemAction = _navigationParameter.AddLinkedEPermitItemAction;
                    _epmParentId = _navigationParameter.EpmParentId;
                    _ssmId = _navigationParameter.SsmId;
                }

                // If both responses are present, the EpmId from the permit response overrides the
                // one from the hierarchy.
                if (_ePermitHierarchyResponse != null)
                {
                    _epmId = _ePermitHierarchyResponse.EpmId;
                }

                if(_ePermitResponse != null)
                {
                    _epmId = _ePermitResponse.EpmId;
                }
            }
        }

        /// <summary>
        /// Method used to set the can update sections
        /// </summary>
        private void SetCanUpdateSectionFlags()
        {
            ShowDraftButton = CheckMlaIdStatus(VesEPermitStatus.InProgress);
            // These two buttons depend only on the next step and view mode, not on the status.
            // They can therefore appear at any status while the next step is Office or Permit.
            ShowSubmitToMasterButton = !IsInViewMode && CheckNextSection(EPermitMaintainerSection.Office);
            ShowSubmitToOfficeButton = !IsInViewMode && CheckNextSection(EPermitMaintainerSection.Permit);
            ShowSubmitWorkCheckButton = CheckMlaIdStatus(VesEPermitStatus.WaitingForWorkCheck);
            ShowSubmitAcceptanceButton = CheckMlaIdStatus(VesEPermitStatus.WaitingForWorkAcceptance);
            // Approve is hidden whenever a submit-to-master or submit-to-office button is shown,
            // so only one forward action is offered in those states.
            ShowApproveButton = (CheckMlaIdStatus(VesEPermitStatus.WaitingForApproval) || CheckMlaIdStatus(VesEPermitStatus.Approved)) && !ShowSubmitToMasterButton && !ShowSubmitToOfficeButton;
            // Reject and Reopen share one rule. They are visible while the permit is waiting for
            // approval or approved, and never in view mode.
            ShowRejectButton = ShowReopenButton = (CheckMlaIdStatus(VesEPermitStatus.WaitingForApproval) || CheckMlaIdStatus(VesEPermitStatus.Approved));
            // Complete is offered when the next step is Master, Acceptance or Offsite, or when
            // there is no next step at all. It is suppressed whenever Approve, Work Check or
            // Acceptance is already visible.
            ShowCompleteButton = !IsInViewMode
                                    && (
                                        CheckNextSection(EPermitMaintainerSection.Master)
                                        || CheckNextSection(EPermitMaintainerSection.Acceptance)
                                        || CheckNextSection(EPermitMaintainerSection.Offsite)
                                        || string.IsNullOrWhiteSpace(_nextSectionId)
                                        ) 
                                        && !ShowApproveButton
                                        && !ShowSubmitWorkCheckButton
                                        && !ShowSubmitAcceptanceButton;
        }

        /// <summary>
        /// Method used to check the next section if it meets the correct next section
        /// </summary>
        /// <param name="nextSection">Current next Section</param>
        /// <returns>True or false value</returns>
        private bool CheckNextSection(EPermitMaintainerSection nextSection)
        {
            return !string.IsNullOrWhiteSpace(_nextSectionId) && _nextSectionId == EnumsHelper.GetKeyValue(nextSection);
        }

        /// <summary>
        /// Method used to check the status if it meets the correct status
        /// </summary>
        /// <param name="status">Current Status</param>
        /// <returns>True or false value</returns>
        private bool CheckMlaIdStatus(VesEPermitStatus status)
        {
            // In view mode every status check is false, so all status-driven buttons stay hidden
            // regardless of the stored status.
            return !IsInViewMode && !string.IsNullOrWhiteSpace(_mlaIdCurrentStatus) && _mlaIdCurrentStatus == EnumsHelper.GetKeyValue(status);
        }

        /// <summary>
        /// Method used to set section flags
        /// </summary>
        private void SetDefaultSectionFlags()
        {
            // Every flag is reset before SetCanUpdateSectionFlags runs. This stops a button from a
            // previous refresh staying visible.
            ShowDraftButton = ShowSubmitToMasterButton = ShowSubmitToOfficeButton = ShowApproveButton = ShowRejectButton = ShowCompleteButton = false;
        }

        /// <summary>
        /// Method used to get and set vessel header detail
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Method used to get work planning locations
        /// </summary>
        /// <param name="cancelToken">Cancel token for asynchronous calls</param>
        private async Task GetWorkPlanningLocations(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<WorkPlanningLocationDetail> workPlanningLocations = null;

            try
            {
                workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (workPlanningLocations != null && workPlanningLocations.Any())
            {
                WorkPlanningLocations = new SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel>(NavigationContext, workPlanningLocations.Select(x => new WorkPlanningLocationDetailViewModel(x, NavigationContext)));
            }

            if (EPermit != null)
            {
                // The location is matched by PigId. If the locations failed to load, or no
                // location matches, the selection is cleared.
                EPermit.SelectedLocation = (WorkPlanningLocations != null && WorkPlanningLocations.Any(x => x.PigId == EPermit.PigId)) ? WorkPlanningLocations.FirstOrDefault(x => x.PigId == EPermit.PigId) : null;
            }
        }

        /// <summary>
        /// Method used to get maintenance attributes
        /// </summary>
        /// <param name="cancellation">Cancellation token</param>
        private async Task GetMaintenanceAttributes(CancellationToken cancellation)
        {
            AddIsBusy();
            var items = new List<MaintenanceAttributeLookup>();

            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                    new List<MaintenanceAttributeLookupCode>
                    {
                        MaintenanceAttributeLookupCode.EmergencyProtocol
                    }, cancellation);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (items != null && items.Any())
            {
                EmergencyProtocols = new SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(NavigationContext, items.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)));
                // The selected protocol is matched on MlaIdEmergencyProtocol. If the list is empty
                // or cancelled, the previous collection and selection are kept.
                EPermit.SelectedProtocol = EmergencyProtocols.FirstOrDefault(x => x.AttributeId == EPermit.MlaIdEmergencyProtocol);
            }
        }

        #region Reject

        /// <summary>
        /// Method used to check whether page can reject
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanReject()
        {
            var mainSecurityKey = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D88C46C7-7CE3-4680-9410-308164ACC7EF");
            var boolResult = mainSecurityKey.Permission;
            return boolResult;
        }

        /// <summary>
        /// Method used to reject an ePermit
        /// </summary>
        private void Reject()
        {
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to reject this permit?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnRejectConfirmationClosed
            };

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// Method Called on RejectConfirmation close  
        /// </summary>
        /// <param name="shouldReject">Tracks whether to reject or not to reject</param>
        private void OnRejectConfirmationClosed(bool? shouldReject)
        {
            if(shouldReject == true)
            {
                //Send the Permit to the rejection register.
                var status = VesEPermitStatus.RejectionRegister;
                // The status text is lower-cased for the message, and the update runs without
                // being awaited.
                var toUpdateTask = UpdateVesselEPermitStatus(status, EnumsHelper.GetDescription(status).ToLower());
            }
        }

        #endregion
        /// <summary>
        /// Method used to check whether page can reopen
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanReopen()
        {
            var mainSecurityKey = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5C83576A-7967-4BC1-9F97-7E17DC219296");
            var boolResult = mainSecurityKey.Permission;
            return boolResult;
        }

        /// <summary>
        /// Method used to reopen ePermit
        /// </summary>
        private void Reopen()
        {
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to re-open this permit?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnReOpenConfirmationClosed
            };

            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// Method Called on ReOpenConfirmation close  
        /// </summary>
        /// <param name="shouldUpdate">Tracks whether to reopen or not to reopen</param>
        private void OnReOpenConfirmationClosed(bool? shouldUpdate)
        {
            if(shouldUpdate == true)
            {
                //Send the Permit back to draft.
                var status = VesEPermitStatus.InProgress;
                // "reopen" is joined with "ed" in the message, giving "Permit is been reopened
                // successfully."
                var toUpdateTask = UpdateVesselEPermitStatus(status, "reopen");
            }
        }

        /// <summary>
        /// Method used to check whether page can Complete
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanComplete()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "ABF5BC68-81E2-4639-9EC2-C9E9435BBBE7").Permission;
        }

        /// <summary>
        /// Method used to Complete
        /// </summary>
        private void Complete()
        {
            if (EPermit != null)
            {
                // Offsite is only treated as ready to close while the permit is still a draft. At
                // any other status, a next step that matches none of Master or Acceptance closes
                // the permit.
                if (CheckMlaIdStatus(VesEPermitStatus.InProgress) && CheckNextSection(EPermitMaintainerSection.Offsite))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.ReadyToClose);
                }
                else if (CheckNextSection(EPermitMaintainerSection.Master))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForWorkCheck);
                }
                else if (CheckNextSection(EPermitMaintainerSection.Acceptance))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForWorkAcceptance);
                }
                else
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.Closed);
                }
            }

            // The save runs without being awaited. Its completion is handled through the
            // SaveExecuted event raised by the permit view model.
            var tasks = SaveAsync();
        }

        #region Approve
        /// <summary>
        /// Method used to check whether page can approve
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanApprove()
        {
            var mainSecurityKeyMaster = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "4192C6FA-19CD-4F1F-9F38-6018EAF97533");
            var mainSecurityKeyVessel = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "8A800F57-E488-4EEA-BAE3-8064A0DF3B31");

            // Either the master key or the vessel key is enough to approve.
            var boolResult = mainSecurityKeyMaster.Permission || mainSecurityKeyVessel.Permission;

            return boolResult;
        }

        /// <summary>
        /// Method used to Approve
        /// </summary>
        private void Approve()
        {

            if (EPermit != null)
            {
                // Approval moves the permit to whichever stage the next step names. When the next
                // step is neither Master nor Acceptance, the permit is ready to close.
                if (CheckNextSection(EPermitMaintainerSection.Master))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForWorkCheck);
                }
                else if (CheckNextSection(EPermitMaintainerSection.Acceptance))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForWorkAcceptance);
                }
                else
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.ReadyToClose);
                }
            }

            var tasks = SaveAsync();
        }
        #endregion

        /// <summary>
        /// Method used to check whether page can submit for approval
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanSubmitForApproval()
        {
            var mainSecurityKey = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "8A800F57-E488-4EEA-BAE3-8064A0DF3B31");

            return mainSecurityKey.Permission;
        }

        /// <summary>
        /// Method used to Submit for Approval
        /// </summary>
        private void SubmitForApproval()
        {
            if (EPermit != null)
            {
                // Submitting for approval sets the status straight to Approved.
                EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.Approved);
            }

            var tasks = SaveAsync();
        }

        #region SubmitToMaster
        /// <summary>
        /// Method used to check whether page can submit to master
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanSubmitToMaster()
        {
            var mainSecurityKey = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "403AD48D-8049-47BA-8A53-4567A13D3A19");

            return mainSecurityKey.Permission;
        }

        /// <summary>
        /// Method used to Submit to Master
        /// </summary>
        private void SubmitToMaster()
        {
            if (EPermit != null)
            {
                // Submitting to the master puts the permit in WaitingForApproval, which then
                // enables Approve, Reject and Reopen.
                EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForApproval);
            }

            var tasks = SaveAsync();
        }
        #endregion

        #region SubmitWorkCheck
        /// <summary>
        /// Method used to check whether page can submit work check
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanSubmitWorkCheck()
        {
            var mainSecurityKey = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "15D29BDF-759C-4663-A93E-C0CF1E066546");

            return mainSecurityKey.Permission;
        }

        /// <summary>
        /// Method used to Submit Work Check
        /// </summary>
        private void SubmitWorkCheck()
        {
            if (EPermit != null)
            {
                // When the next step is neither Offsite nor Acceptance, the status is left as it
                // was and the permit is saved unchanged.
                if (CheckNextSection(EPermitMaintainerSection.Offsite))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.ReadyToClose);
                }
                else if (CheckNextSection(EPermitMaintainerSection.Acceptance))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForWorkAcceptance);
                }
            }

            var tasks = SaveAsync();
        }
        #endregion

        #region SubmitAcceptance
        /// <summary>
        /// Method used to check whether page can submit acceptance
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanSubmitAcceptance()
        {
            var mainSecurityKey = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "283C17C2-AF11-4A57-9569-602F41B51A3C");

            return mainSecurityKey.Permission;
        }

        /// <summary>
        /// Method used to Submit Acceptance
        /// </summary>
        private void SubmitAcceptance()
        {
            if (EPermit != null)
            {
                // When the next step is neither Master nor Offsite, the status is left as it was
                // before saving.
                if (CheckNextSection(EPermitMaintainerSection.Master))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForWorkCheck);
                }
                else if (CheckNextSection(EPermitMaintainerSection.Offsite))
                {
                    EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.ReadyToClose);
                }
            }

            var tasks = SaveAsync();
        }
        #endregion

        #region SaveAsDraft

        /// <summary>
        /// Method used to check whether page can be saved
        /// </summary>
        /// <returns>True or false value</returns>
        private bool CanSaveAsDraft()
        {
            return true;
        }

        /// <summary>
        /// Method used to save the object
        /// </summary>
        private void SaveAsDraft()
        {
            if (EPermit != null)
            {
                EPermit.MlaIdStatus = EnumsHelper.GetKeyValue(VesEPermitStatus.InProgress);
            }

            var tasks = SaveAsync();
        }

        /// <summary>
        /// Method used to save the file asynchronously
        /// </summary>
        private async Task SaveAsync()
        {
            // Nothing is saved, and the status already set by the caller stays on the view model,
            // unless both this view model and the permit pass validation.
            if (EPermit != null && Validate() && EPermit.Validate())
            {
                AddIsBusy();
                await SetSaveAsync();
                await EPermit.Save();
                RemoveIsBusy();
            }
        }
        #endregion

        /// <summary>
        /// Method used to set section and save
        /// </summary>
        private async Task SetSaveAsync()
        {
            if (_ePermit == null)
            {
                return;
            }

            // The form data that gets saved depends on the stage. A new permit, a draft or one
            // waiting for approval is read from the main browser and stored under the first
            // section's EspId. Every later stage is read from each editable bookmark browser and
            // stored under that bookmark's own EspId.
            if (string.IsNullOrWhiteSpace(_ephId) || _ePermit.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.InProgress)
                || _ePermit.MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.WaitingForApproval))
            {
                if (_webBrowser != null)
                {
                    //Get Json String from HTML
                    JavascriptResponse jsonData = await GetJsonData();

                    if (jsonData != null && _sectionList != null && _sectionList.Any())
                    {
                        //Set Section Result
                        _ePermit.SetJsonData(_sectionList.FirstOrDefault().EspId, ConvertToJson(jsonData.Result));
                    }
                }
            }
            else
            {
                if (_bookmarksDynamicItems != null && _bookmarksDynamicItems.Any(bm => !bm.IsViewOnly))
                {
                    foreach (EPermitBookmarkItem bookmark in _bookmarksDynamicItems.Where(bm => !bm.IsViewOnly))
                    {
                        //Get Json String from HTML
                        JavascriptResponse jsonData = await bookmark.GetJsonData();

                        if (jsonData != null)
                        {
                            //Set Section Result
                            _ePermit.SetJsonData(bookmark.EspId, ConvertToJson(jsonData.Result));
                        }
                    }
                }
            }

            _ePermit.SetSave();
        }

        /// <summary>
        /// Method used to convert json object into a string
        /// </summary>
        /// <param name="source">Source object</param>
        /// <returns>Json string</returns>
        private string ConvertToJson(object source)
        {
            if (source != null && source is System.Dynamic.ExpandoObject)
            {
                IDictionary<string, object> expObject = (IDictionary<string, object>)source;

                if (expObject != null && expObject.Any())
                {
                    // Only the first entry of the returned ExpandoObject is used, and its value is
                    // stored as text. Any other result type gives null.
                    return expObject.FirstOrDefault().Value.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Method used to get Json Data
        /// </summary>
        /// <returns>Awaitable task object</returns>
        public async Task<JavascriptResponse> GetJsonData()
        {
            JavascriptResponse response = null;
            try
            {
                if (_webBrowser != null)
                {
                    // This calls formDataToObject from the loaded page on the element with id
                    // 'profile'. If the page has not finished loading, or the script throws, the
                    // catch returns null, and SetSaveAsync then stores nothing for that section.
                    response = await _webBrowser.EvaluateScriptAsync("formDataToObject(document.getElementById('profile'))");
                }
            }
            catch (Exception)
            {
            }

            return response;
        }

        /// <summary>
        /// Event fired off when specific properties change
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void EPermit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method called when save has been executed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            // This keeps the EphId assigned by the first save. The association, attachment upload
            // and linked-permit lookup that follow all need it.
            _ephId = EPermit != null && !string.IsNullOrWhiteSpace(EPermit.EphId) ? EPermit.Entity.EphId : null;
            var task = SaveExecutedAsync();
        }

        /// <summary>
        /// Executes after a successfull save
        /// </summary>
        /// <returns>Awaitable task</returns>
        private async Task SaveExecutedAsync()
        {
            // The association and attachments are saved before callers are notified. Callers then
            // see a permit with its links and files already in place.
            if (_saveModuleAssociation)
            {
                //Save the ModuleAssociation
                await SaveVesModuleAssociation();
            }

            await UploadAttachments();

            if (_onPermitAddedOrLinked != null)
            {
                _onPermitAddedOrLinked.Invoke(true);
            }

            if (_addLinkedEPermitItemAction != null)
            {
                LinkedEPermitDetails permitDetails = await GetLinkedEPermitDetailsByEphIdAsync();
                _addLinkedEPermitItemAction.Invoke(permitDetails);
            }

            base.RemoveIsBusy();
            ClearIsDirty();
            
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            CloseAfterSave();

            // Permit lists that listen for "RefreshVesselEPermit" reload after the screen closes.
            Messenger.Default.Send(true, "RefreshVesselEPermit");

        }

        /// <summary>
        /// Method that returns a string with no white space
        /// </summary>
        /// <param name="argument">The arguemnt to trim</param>
        /// <returns>A trimmed string</returns>
        public string RemoveWhitespace(string argument)
        {
            if (!string.IsNullOrWhiteSpace(argument))
            {
                argument = new string(argument.ToCharArray().Where(c => !Char.IsWhiteSpace(c)).ToArray());
                //This Logic is used to trim text before brackets
                var index = argument.IndexOf('(');
                argument = (index >= 0) ? argument.Remove(index) : argument;

                var index2 = argument.IndexOf(')');
                argument = (index2 >= 0) ? argument.Remove(index2) : argument;
            }

            return argument;

        }

        /// <summary>
        /// Method that saves records to the VesModuleAssociatin table
        /// </summary>
        /// <returns>Awaitbal Task</returns>
        private async Task SaveVesModuleAssociation()
        {
            // No association is written unless the type is known and the permit has been saved and
            // has an EphId.
            if (_moduleAssociationDetail == null || string.IsNullOrWhiteSpace(_moduleAssociationDetail.AssociationTypeId) || string.IsNullOrWhiteSpace(_ephId))
            {
                return;
            }

            AddIsBusy();
            //Release any previous tokens
            ReleaseCurrentCancelationToken();

            //Set Cancelation Token
            var token = CreateCurrentCancelationToken();

            var request = new VesselModuleAssociationRequest
            {
                SourcePkId = _moduleAssociationDetail.SourceId,
                ModuleAssociations = new List<Framework.Common.Model.Marine.VesModuleAssociationDetail>
                    {
                        new Framework.Common.Model.Marine.VesModuleAssociationDetail
                        {
                            VesId = _vesselId,
                            AssociationTypeId = _moduleAssociationDetail.AssociationTypeId,
                            RelatedId = _ephId,
                            SourceName = _moduleAssociationDetail.SourceName,
                            RelatedTo = _moduleAssociationDetail.RelatedTo,
                            IsDeleted = false
                        }
                    }
            };

            UpdateResponse<bool> response;
            
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method that gets the details of the created permit
        /// </summary>
        /// <returns>The details of the EPermit selected</returns>
        private async Task<LinkedEPermitDetails> GetLinkedEPermitDetailsByEphIdAsync()
        {
            LinkedEPermitDetails linkedEPermitDetails = null;
            //Release any previous tokens
            ReleaseCurrentCancelationToken();

            //Set Cancelation Token
            var cancelToken = GetCurrentCancellationToken();
            
            AddIsBusy();
            try
            {
                // Linked details need both the vessel and a saved EphId. Otherwise the action is
                // invoked with null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && EPermit != null && EPermit.Entity != null && !string.IsNullOrWhiteSpace(EPermit.Entity.EphId))
                {
                    //Get the EphDetails
                    linkedEPermitDetails = await VMService.DataService.SSMarineAPI.GetLinkedEPermitDetailsByEphId(EPermit.Entity.EphId, _vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            return linkedEPermitDetails;
        }

        #region Cancel

        /// <summary>
        /// Method used to Cancel
        /// </summary>
        private void Cancel()
        {
            VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", CancelConfirmed);
        }

        /// <summary>
        /// Cancel Confirmed
        /// </summary>
        /// <param name="isConfirm">Is Confirmed</param>
        private void CancelConfirmed(bool? isConfirm)
        {
            // Dirty flags are cleared before closing so that the close does not ask again about
            // unsaved data.
            if (isConfirm == true)
            {
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                Close();
            }
        }

        /// <summary>
        /// Method used to check whether to cancel
        /// </summary>
        /// <returns>True or false value</returns>
        public bool CanCancel()
        {
            // Cancel is enabled only when there are unsaved changes in the navigation context.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        #endregion

        /// <summary>
        /// Method that updates the ephStatus of the vesselEPermits
        /// </summary>
        /// <param name="status">Action called on the permit</param>
        /// <param name="message">Message the user gets after the action has been executed</param>
        /// <returns>Awaitable Task</returns>
        private async Task UpdateVesselEPermitStatus(VesEPermitStatus status, string message)
        {
            AddIsBusy();
            //Release any previous tokens
            ReleaseCurrentCancelationToken();

            //Set Cancelation Token
            var token = CreateCurrentCancelationToken();

            VesselEPermitStatusUpdateRequest request = GetVesselEPermitStatusUpdateRequest(status);

            UpdateResponse<bool> response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.UpdateVesselEPermitStatus(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The screen closes and the lists refresh only when the service confirms the update. A
            // cancelled or failed call leaves the screen open and shows an error.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Permit is been {message}ed successfully.");
                RemoveIsBusy();
                CloseAfterSave();
                Messenger.Default.Send(true, "RefreshVesselEPermit");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Failed to {message} permit.");
            }
        }

        /// <summary>
        /// Method used to get the vessel eprmit stattus update request
        /// </summary>
        /// <param name="status">Current status</param>
        /// <returns>The status update request</returns>
        private VesselEPermitStatusUpdateRequest GetVesselEPermitStatusUpdateRequest(VesEPermitStatus status)
        {
            // A status change needs a saved permit. With no EphId, no request is made and the
            // failure message is shown.
            if (EPermit != null && !string.IsNullOrWhiteSpace(EPermit.EphId))
            {
                return new VesselEPermitStatusUpdateRequest
                {
                    EphId = EPermit.EphId,
                    MlaIdStatus = EnumsHelper.GetKeyValue(status)
                };
            }

            return null;
        }

        /// <summary>
        /// Method used to initialise file attachments
        /// </summary>
        private void InitialiseFileAttachments()
        {
            // The attachment collection is created once. For a new permit its SourceId is null
            // until the permit is saved.
            if (Items == null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, parameters:  new AttachmentParameters
                {
                    SourceId = !string.IsNullOrWhiteSpace(_ephId) ? _ephId : null,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.EPermit,
                    Category = DocumentCategory.Created,
                    EtxId = "GLAS00000245"
                });

                Items.OnDocumentCollectionChanged += OnDocumentCollectionChanged;
            }

            Items.Refresh();
        }

        /// <summary>
        /// Method used to call when the document changes
        /// </summary>
        private void OnDocumentCollectionChanged()
        {
            UpdateAttachmentsCount();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method used to update the attachments count in the attachments bookmark
        /// </summary>
        private void UpdateAttachmentsCount()
        {
            // An empty or missing collection shows "Attachments (0)".
            var attachmentsCount = (Items != null && Items.Any()) ? Items.AttachmentCount : 0;
            if (Bookmarks != null && Bookmarks.Any(x => x.HeaderName.Contains("Attachments")))
            {
                EPermitBookmarkItem attachmentTab = Bookmarks.FirstOrDefault(x => x.HeaderName.Contains("Attachments"));
                if (attachmentTab != null)
                {
                    // The header keeps the "Attachments" prefix, because both the lookup here and
                    // the dynamic-item filter depend on it.
                    attachmentTab.HeaderName = "Attachments (" + attachmentsCount.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Method that uploads attachments to EphId
        /// </summary>
        /// <returns>Awaitable Task</returns>
        private async Task UploadAttachments()
        {
            // Only new attachments (no EttId) or changed ones are uploaded, and only once the
            // permit has an EphId.
            if (Items != null && Items.Any() && Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty) && !string.IsNullOrWhiteSpace(_ephId))
            {
                if (!string.IsNullOrWhiteSpace(_ephId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, _ephId, DocumentCategory.Created,null);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Method used to print
        /// </summary>
        private void Print()
        {
            PMSNavigationParameter navParameter = null;
            if (EPermit != null)
            {
                navParameter = new PMSNavigationParameter
                {
                    VesselId = EPermit.VesselId,
                    EPermitId = EPermit.EphId,
                    PermitName = _ePermitResponse != null ? _ePermitResponse.FormName : null
                };
            }

            if (navParameter != null)
            {
                // Printing needs a permit, and it passes the form name only when the screen was
                // opened from a permit response.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPrintVesselEPermitDialogView(NavigationContext, navParameter);
            }
        }

        /// <summary>
        /// Performs the Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_bookmarks != null)
            {
                _bookmarks.Cleanup();
                _bookmarks = null;
            }

            if (_workPlanningLocations != null)
            {
                _workPlanningLocations.Cleanup();
                _workPlanningLocations = null;
            }

            if (_ePermit != null)
            {
                EPermit.PropertyChanged -= EPermit_PropertyChanged;
                EPermit.SaveExecuted -= SaveExecuted;
                EPermit.Cleanup();
                _ePermit = null;
            }

            if (_moduleAssociationDetail != null)
            {
                _moduleAssociationDetail = null;
            }

            if (_maintainerAttributes != null)
            {
                _maintainerAttributes = null;
            }

            if (_webBrowser != null)
            {
                // Only the reference is dropped here; the browser control itself is left as it is.
                _webBrowser = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            // The commands are released here. If they are read again, their getters create new
            // ones.
            _saveAsDraftCommand = null;
            _submitForApprovalCommand = null;
            _submitToMasterCommand = null;
            _approveCommand = null;
            _completeCommand = null;
            _submitAcceptanceCommand = null;
            _submitWorkCheckCommand = null;
            _rejectCommand = null;
            _cancelCommand = null;
            _printCommand = null;
            base.Cleanup();
        }
    }
}
