using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    /// <summary>
    /// View model for one vessel module's detail view. It loads the module's sub-categories and the
    /// residual score text, keeps one sub-category selected, and opens the guidance document for
    /// the module.
    /// </summary>
    public class SentinelVesselModuleDetailViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// The _sub category id
        /// </summary>
        private string _subCategoryId;

        /// <summary>
        /// The _module child details
        /// </summary>
        private SpecialisedObservableCollection<SentinelVesselModelChildValueDetailResponseViewModel> _moduleChildDetails;

        /// <summary>
        /// The _model factor details
        /// </summary>
        private SpecialisedObservableCollection<SentinelVesselModelFactorDetailResponseViewModel> _modelFactorDetails;

        /// <summary>
        /// The _module child detail selected item
        /// </summary>
        private SentinelVesselModelChildValueDetailResponseViewModel _moduleChildDetailSelectedItem;

        /// <summary>
        /// The _selected module
        /// </summary>
        private SentinelDashboardVesselModelValueDetailViewModel _selectedModule;

        /// <summary>
        /// The _residual description
        /// </summary>
        private string _residualDescription;

        /// <summary>
        /// The _guidance document detail
        /// </summary>
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the module child details.
        /// </summary>
        /// <value>
        /// The module child details.
        /// </value>
        public SpecialisedObservableCollection<SentinelVesselModelChildValueDetailResponseViewModel> ModuleChildDetails
        {
            get { return _moduleChildDetails; }
            set { Set(() => ModuleChildDetails, ref _moduleChildDetails, value); }
        }

        /// <summary>
        /// Gets or sets the model factor details.
        /// </summary>
        /// <value>
        /// The model factor details.
        /// </value>
        public SpecialisedObservableCollection<SentinelVesselModelFactorDetailResponseViewModel> ModelFactorDetails
        {
            get { return _modelFactorDetails; }
            set { Set(() => ModelFactorDetails, ref _modelFactorDetails, value); }
        }

        /// <summary>
        /// Gets or sets the module child detail selected item.
        /// </summary>
        /// <value>
        /// The module child detail selected item.
        /// </value>
        public SentinelVesselModelChildValueDetailResponseViewModel ModuleChildDetailSelectedItem
        {
            get { return _moduleChildDetailSelectedItem; }
            set
            {
                // Set returns true only when the value actually changes, so picking the same item
                // again does not reload its factors. The load task is discarded, so the setter
                // returns before the factor details arrive.
                if (Set(() => ModuleChildDetailSelectedItem, ref _moduleChildDetailSelectedItem, value))
                    _ = OnSelectedModuleTypeChanged();
            }
        }

        /// <summary>
        /// Gets or sets the selected module.
        /// </summary>
        /// <value>
        /// The selected module.
        /// </value>
        public SentinelDashboardVesselModelValueDetailViewModel SelectedModule
        {
            get { return _selectedModule; }
            set { Set(() => SelectedModule, ref _selectedModule, value); }
        }

        /// <summary>
        /// Gets or sets the residual description.
        /// </summary>
        /// <value>
        /// The residual description.
        /// </value>
        public string ResidualDescription
        {
            get { return _residualDescription; }
            set { Set(() => ResidualDescription, ref _residualDescription, value); }
        }

        /// <summary>
        /// Gets or sets the guidance document detail.
        /// </summary>
        /// <value>
        /// The guidance document detail.
        /// </value>
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            set { Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SentinelVesselModuleDetailViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="selectedVesselModule">The selected vessel module.</param>
        /// <param name="subCategoryId">The sub category identifier.</param>
        public SentinelVesselModuleDetailViewModel(INavigationContext navigationContext, SentinelDashboardVesselModelValueDetailViewModel selectedVesselModule, string subCategoryId)
            : base(navigationContext)
        {
            // Goes through the property so the selection raises change notification. The
            // sub-category id is kept only to preselect a child after the child details load.
            SelectedModule = selectedVesselModule;
            _subCategoryId = subCategoryId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SentinelVesselModuleDetailViewModel"/> class.
        /// </summary>
        public SentinelVesselModuleDetailViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // do nothing
            }
        }
        #endregion

        #region Commmands
        /// <summary>
        /// Gets the navigate to guidance document command.
        /// </summary>
        /// <value>
        /// The navigate to guidance document command.
        /// </value>
        public RelayCommand NavigateToGuidanceDocumentCommand
        {
            get
            {
                return _navigateToGuidanceDocumentCommand
                    ?? (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument));
            }
        }
        /// <summary>
        /// The navigate to guidance document command
        /// </summary>
        private RelayCommand _navigateToGuidanceDocumentCommand;
        #endregion
        #region Methods
        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public async void Refresh()
        {
            AddIsBusy();

            // The previous token is released before a new one is created, so both loads below
            // share the token of this refresh only.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(new[] { GetSentinelVesselModelChildValueDetail(token), GetResidualScoreDescriptionAsync(token) });
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the sentinel vessel model child value detail.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetSentinelVesselModelChildValueDetail(System.Threading.CancellationToken token)
        {
            // With no selected module nothing is requested, and ModuleChildDetails keeps whatever
            // it held before.
            if (_selectedModule == null) return;
            //Calling Service
            List<SentinelVesselModelChildValueDetailResponse> response = null;
            var request = new SentinelVesselModelChildValueDetailRequest()
            {
                VesselId = _selectedModule.VesselId,
                ModelParentId = _selectedModule.ModelDimensionId
            };
            // Only cancellation is caught. The response then stays null and the list is replaced
            // by an empty one, while any other exception leaves this method.
            try
            {
                response = await VMService.DataService.SSSentinelAPI.GetSentinelVesselModelChildValueDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
            }
            // Each response row is wrapped together with the selected vessel's id, so child view
            // models can issue their own vessel-scoped calls.
            if (response != null)
                ModuleChildDetails = new SpecialisedObservableCollection<SentinelVesselModelChildValueDetailResponseViewModel>(NavigationContext, response.Select(x => new SentinelVesselModelChildValueDetailResponseViewModel(x, _selectedModule.VesselId, NavigationContext)));
            else
                ModuleChildDetails = new SpecialisedObservableCollection<SentinelVesselModelChildValueDetailResponseViewModel>();
            // Setting the selected item through the property is what starts the factor load. If no
            // child matches the given id, the selection becomes null and no factors are loaded.
            if (!string.IsNullOrWhiteSpace(_subCategoryId))
            {
                ModuleChildDetailSelectedItem = ModuleChildDetails.FirstOrDefault(x => x.ModelDimensionId == _subCategoryId);
            }
            else
            {
                ModuleChildDetailSelectedItem = ModuleChildDetails.FirstOrDefault();
            }
        }

        /// <summary>
        /// Called when [selected module type changed].
        /// </summary>
        private async Task OnSelectedModuleTypeChanged()
        {
            // Factor details are loaded before the message is sent, so receivers of
            // "OnSelectedDimensionValueChange" see the filled factors. Override details are
            // fetched only after the message has gone out.
            if (ModuleChildDetailSelectedItem == null) return;
            if (ModuleChildDetailSelectedItem.IsMachineLearningModel)
                await ModuleChildDetailSelectedItem.GetSentinelVesselMachineModelFactorDetails();
            else
                await ModuleChildDetailSelectedItem.GetSentinelVesselExpertModelFactorDetails();
            Messenger.Default.Send(ModuleChildDetailSelectedItem, "OnSelectedDimensionValueChange");
            await ModuleChildDetailSelectedItem.GetSentinelCategoryOverrideDetails();
        }

        /// <summary>
        /// Navigates to guidance document.
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            // The guidance view model is built only once. Later calls reuse it, so a module name
            // that changes afterwards is not passed again.
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new Documents.GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.ModuleDetails,
                    Category = DocumentCategory.GuidanceDocument,
                    SourceId = DocumentCategoryType.RiskGuidance.GetKeyValue(),
                    DctId = DocumentCategoryType.RiskGuidance.GetKeyValue(),
                    EtxId = "GLAS00000129"
                }, SelectedModule == null || string.IsNullOrWhiteSpace(SelectedModule.ModelDimensionName) ? null : RemoveSpecialCharacters(SelectedModule.ModelDimensionName));
            }
        }

        /// <summary>
        /// Removes the special characters.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <returns></returns>
        public string RemoveSpecialCharacters(string str)
        {
            StringBuilder sb = new StringBuilder();
            // Keeps only ASCII digits, letters, '.' and '_'. For example, "Hull & Machinery-2"
            // becomes "HullMachinery2". Empty input gives an empty string, and a null input
            // throws, which is why the caller checks for null or whitespace first.
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the residual score description asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetResidualScoreDescriptionAsync(System.Threading.CancellationToken token)
        {
            List<SentinelAttributeLookupResponse> response = null;
            var request = new SentinelAttributeLookupRequest()
            {
                LookupType = new List<string> { "ResidualScoreInfo" }
            };
            try
            {
                response = await VMService.DataService.SSSentinelAPI.GetSentinelAttributeLookup(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
            }
            // Only the first lookup row's value is used. When the result is empty or cancelled,
            // the earlier description is left in place.
            if (response != null && response.Any())
                ResidualDescription = response.FirstOrDefault().LookupValue;
        }

        /// <summary>
        /// Fields are cleared directly so no change notifications fire during teardown. The
        /// guidance document is cleared through its property.
        /// </summary>
        public override void Cleanup()
        {
            if (_moduleChildDetails != null)
            {
                _moduleChildDetails.Cleanup();
                _moduleChildDetails = null;
            }
            if (_modelFactorDetails != null)
            {
                _modelFactorDetails.Cleanup();
                _modelFactorDetails = null;
            }
            if (_moduleChildDetailSelectedItem != null)
            {
                _moduleChildDetailSelectedItem.Cleanup();
                _moduleChildDetailSelectedItem = null;
            }
            if (_selectedModule != null)
            {
                _selectedModule.Cleanup();
                _selectedModule = null;
            }
            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            _navigateToGuidanceDocumentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
