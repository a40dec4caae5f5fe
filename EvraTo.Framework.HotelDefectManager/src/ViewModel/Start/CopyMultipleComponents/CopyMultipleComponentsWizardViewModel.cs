/*
 * Runs a two-step wizard that copies selected components of a vessel into chosen cabins.
 * RefreshAsync reads the navigation parameters into fields and then loads, all at once, the vessel
 * header, the breadcrumb hierarchy, the cabin list, the source component list and the copy batch
 * size. Only after that does it create a new shared request and build the steps, which receive the
 * loaded data. Finish takes SharedData.ComponentList, which the steps share, and sends it to the
 * server in batches of the configured size. It marks each item that was copied and moves a
 * progress value forward. It then shows a result alert, sends the success flag through the
 * messenger, clears dirty state and closes.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.CopyMultipleComponents
{
    public class CopyMultipleComponentsWizardViewModel : WizardViewModel<CopyComponentAcrossCabinRequest>
    {
        #region Private Members
        /// <summary>
        /// Stays 0 unless the vessel attribute parses as an integer. At 0 or below, Finish skips
        /// the copy loop and reports failure.
        /// </summary>
        private int _copyMultipleComponentsBatchSize;
        private string _vesselId;
        private string _componentId;
        private string _parentComponentId;
        private string _pgrId;
        /// <summary>
        /// Used as the messenger token when Finish broadcasts the copy result.
        /// </summary>
        private string _parentNavigationId;
        private List<HDMComponentStructureResponse> _cabinList;
        private List<HDMComponentStructureResponse> _sourceComponentList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        /// <summary>
        /// Has no setter. Finish sets the field and raises the change itself once a batched copy
        /// starts.
        /// </summary>
        private bool _showUpdateStatusColumn;
        private int _totalComponentsToCopy;
        /// <summary>
        /// Percentage from 0 to 100 of batches processed, not of components.
        /// </summary>
        private double _progressBarValue;
        #endregion

        #region Public Member

        public bool ShowUpdateStatusColumn
        {
            get
            {
                return _showUpdateStatusColumn;
            }
        }

        public int TotalComponentsToCopy
        {
            get
            {
                return _totalComponentsToCopy;
            }
        }

        public double ProgressBarValue
        {
            get
            {
                return _progressBarValue;
            }
            set
            {
                Set(() => ProgressBarValue, ref _progressBarValue, value);
            }
        }

        #endregion

        public CopyMultipleComponentsWizardViewModel()
            : base("Copy Multiple Components", "Copy Multiple Components")
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because every loader below reads the id fields it sets.
            ExtractParameters(parameter);

            ReleaseCurrentCancelationToken();
            // A new token is taken for this refresh, and the concurrent loaders share it.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The five loads run concurrently and each writes its own field, so their order
                // doesn't matter. A cancellation is swallowed, and the steps are then built from
                // whatever did load. The vessel header load takes no token.
                await Task.WhenAll(
                    GetVesselHeaderDetailAsync(),
                    GetComponentHierarchyPathAsync(token),
                    GetCabinListWithChildSystemAreaAsync(token),
                    GetSourceComponentListToCopysAsync(token),
                    GetVesselSpecificAttributes(token)
                );
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Created after loading and before InitialiseSteps, because CreateItems returns no
            // steps while SharedData is null. Any earlier selection is dropped here.
            SharedData = new CopyComponentAcrossCabinRequest();

            InitialiseSteps();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Both steps get the same SharedData instance and the RaiseCommandChanges callback. The
        /// cabins step also gets NavigateSelectedComponents so it can switch back to the component
        /// step.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<CopyComponentAcrossCabinRequest>> CreateItems(INavigationContext navigationContext)
        {
            if (SharedData != null)
            {
                return new List<WizardStepViewModel<CopyComponentAcrossCabinRequest>>
                {
                    new SelectComponentsWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges,_sourceComponentList, _vesselHeaderDetail?.VesselDetail, _componentHierarchy)
                    , new SelectCabinsWizardStepViewModel(NavigationContext, SharedData, RaiseCommandChanges, _cabinList, _vesselHeaderDetail?.VesselDetail, _componentHierarchy, NavigateSelectedComponents)
                };
            }
            else
            {
                return new List<WizardStepViewModel<CopyComponentAcrossCabinRequest>>();
            }
        }

        /// <summary>
        /// Clears dirty flags on the wizard and on the navigation context. Finish calls this just
        /// before CloseAfterSave.
        /// </summary>
        public override void PrepareCancel()
        {
            ClearAllIsDirty();
            NavigationContext?.ClearIsDirty();
        }

        /// <summary>
        /// Blocks closing while any busy count is held, for example during the batched copy.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        protected override async Task Finish()
        {
            // With nothing selected, Finish returns without an alert, a message or closing the
            // wizard.
            if (!(SharedData != null && SharedData.ComponentList != null && SharedData.ComponentList.Any()))
            {
                return;
            }

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            var index = 1;
            // Items get consecutive 1-based indexes in selection order, and each batch is chosen
            // by index range.
            var componentsList = new List<HDMComponentStructureResponseViewModel>(SharedData.ComponentList.Select(x => new HDMComponentStructureResponseViewModel(x, NavigationContext, false) { Index = index++ }));
            // Stays false if the loop never runs, throws a cancellation, or stops early.
            var allComponentsCopiedSuccessfully = false;
            try
            {
                if (_copyMultipleComponentsBatchSize > 0 && componentsList != null && componentsList.Any())
                {
                    _showUpdateStatusColumn = true;
                    RaisePropertyChanged(() => ShowUpdateStatusColumn);

                    _totalComponentsToCopy = componentsList.Count;
                    RaisePropertyChanged(() => TotalComponentsToCopy);

                    int counter = 1, fromIndex = 0, toIndex = 0, totalComponentsCopied = 0;
                    // Ceiling division. For example, 23 components with a batch size of 10 gives
                    // (23 + 9) / 10 = 3 batches.
                    int batches = (_totalComponentsToCopy + (_copyMultipleComponentsBatchSize - 1)) / _copyMultipleComponentsBatchSize;

                    // Cancellation is checked between batches. Items in skipped batches stay
                    // unmarked, so the final count falls short and failure is reported.
                    while (counter <= batches && !token.IsCancellationRequested)
                    {
                        // Consecutive windows: with size 10 the batches cover indexes 1–10, 11–20
                        // and 21–30. The last one picks only 21–23 when there are 23 items.
                        fromIndex = toIndex + 1;
                        toIndex = _copyMultipleComponentsBatchSize * counter;
                        var response = false;
                        // A deferred query. It is enumerated again when the batch is marked, which
                        // selects the same items.
                        var componentsToBeCopied = componentsList.Where(y => y.Index >= fromIndex && y.Index <= toIndex);

                        if (componentsToBeCopied != null && componentsToBeCopied.Any())
                        {
                            var listToSave = componentsToBeCopied.Select(x => x.Entity).ToList();
                            if (listToSave != null && listToSave.Any())
                            {
                                // Sends one request per batch. A false result leaves that batch
                                // unmarked, but the loop goes on to the next batch.
                                response = await VMService.DataService.SSMarineAPI.CopyMultipleComponentsAcrossCabins(new CopyComponentAcrossCabinRequest { ComponentList = listToSave }, token);
                            }
                        }

                        if (response)
                        {
                            componentsToBeCopied.ToList().ForEach(x => x.IsComponentCopied = true);
                        }

                        // Truncated to a whole percentage. Batch 2 of 3 gives 66.67, which becomes
                        // 66, and the last batch gives 100.
                        ProgressBarValue = (int)(counter / (double)batches * 100);
                        counter++;
                    }

                    totalComponentsCopied = componentsList.Count(y => y.IsComponentCopied);
                    // Counts as success only when every item was marked by a batch that returned
                    // true.
                    allComponentsCopiedSuccessfully = _totalComponentsToCopy == totalComponentsCopied;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy flag is released before the alert is shown.
                RemoveIsBusy();
            }

            if (allComponentsCopiedSuccessfully)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Components copied successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to copy components.");
            }

            // The result is sent on both success and failure, to recipients registered with the
            // parent navigation id as token.
            Messenger.Default.Send(allComponentsCopiedSuccessfully, _parentNavigationId);
            PrepareCancel();
            CloseAfterSave();
        }

        /// <summary>
        /// Keys that are missing become null. A parameter that is not a dictionary leaves the
        /// fields as the previous refresh set them.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object> parameters)
            {
                _componentId = parameters.ContainsKey("ComponentId") ? Convert.ToString(parameters["ComponentId"]) : null;
                _vesselId = parameters.ContainsKey("VesselId") ? Convert.ToString(parameters["VesselId"]) : null;
                _parentNavigationId = parameters.ContainsKey("ParentNavigationIdKey") ? Convert.ToString(parameters["ParentNavigationIdKey"]) : null;
                _parentComponentId = parameters.ContainsKey("ParentComponentIdKey") ? Convert.ToString(parameters["ParentComponentIdKey"]) : null;
                _pgrId = parameters.ContainsKey("PgrId") ? Convert.ToString(parameters["PgrId"]) : null;
            }
        }

        /// <summary>
        /// Existing steps are cleaned up and replaced, and the first new step becomes current and
        /// selected. Nothing happens if Steps is null.
        /// </summary>
        private void InitialiseSteps()
        {
            if (Steps != null)
            {
                Steps.CleanupItems();
                Steps.Clear();
                Steps.AddRange(CreateItems(NavigationContext));
                RaisePropertyChanged(() => Steps);
                CurrentStep = Steps.FirstOrDefault();
                if (CurrentStep != null)
                {
                    CurrentStep.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// Requires both vessel and component ids. It asks for the breadcrumb in the HotelPaint
        /// functional area and leaves the field null when the ids are missing or nothing comes
        /// back.
        /// </summary>
        private async Task GetComponentHierarchyPathAsync(CancellationToken cancelToken)
        {
            var componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
                {
                    var treeRequest = new ComponentCategoryTreeRequest
                    {
                        ComponentId = _componentId,
                        VesselId = _vesselId,
                        FunctionalArea = SystemAreaFunctionalType.HotelPaint
                    };

                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Drops the entry whose Index is 1, then orders the rest by descending Index.
                _componentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Where(x => x.Index != 1).Select(
                    x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));

                _componentHierarchy = _componentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                _componentHierarchy = null;
            }
        }

        /// <summary>
        /// Creates the header view model only once and reuses it on later refreshes. It holds its
        /// own busy count around the detail load.
        /// </summary>
        async Task GetVesselHeaderDetailAsync()
        {
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            _vesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads cabins for _componentId. An empty result is stored as null, so the cabins step
        /// receives null rather than an empty list.
        /// </summary>
        private async Task GetCabinListWithChildSystemAreaAsync(CancellationToken token)
        {
            List<HDMComponentStructureResponse> result = null;

            var request = new HDMComponentStructureRequest
            {
                ComponentId = _componentId,
                VesselId = _vesselId,
            };

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.ComponentId))
                {
                    result = await VMService.DataService.SSMarineAPI.GetCabinListWithChildSystemArea(request, token);
                }
            }
            catch (OperationCanceledException) { }

            if (result != null && result.Any())
            {
                _cabinList = result;
            }
            else
            {
                _cabinList = null;
            }
        }

        /// <summary>
        /// Uses the parent component id, with _pgrId as the system area. No request is made without
        /// a vessel id and a parent component id, and an empty result is stored as null.
        /// </summary>
        private async Task GetSourceComponentListToCopysAsync(CancellationToken token)
        {
            List<HDMComponentStructureResponse> result = null;

            var request = new HDMComponentStructureRequest
            {
                ComponentId = _parentComponentId,
                SystemAreaId = _pgrId,
                VesselId = _vesselId,
            };

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.ComponentId))
                {
                    result = await VMService.DataService.SSMarineAPI.GetComponentListToCopy(request, token);
                }
            }
            catch (OperationCanceledException) { }

            if (result != null && result.Any())
            {
                _sourceComponentList = result;
            }
            else
            {
                _sourceComponentList = null;
            }
        }
        /// <summary>
        /// Requests only the batch-size attribute for the vessel.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            List<VesselAttributeSpecificValue> attributes = null;
            var vlkIds = new List<string>() { EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Copymulticomponentbatchsize) };
            try
            {
                attributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest { VesselId = _vesselId, VlkIds = vlkIds }, token);
            }
            catch (OperationCanceledException) { }

            if (attributes != null)
            {
                var batchSizeAttribute = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.Copymulticomponentbatchsize));
                if (batchSizeAttribute != null)
                {
                    // The vessel-specific value wins over the global one. A value that does not
                    // parse sets the batch size to 0. If the attribute is absent, the previous
                    // value is kept.
                    int.TryParse((batchSizeAttribute.VesselSpecificValue ?? batchSizeAttribute.GlobalValue), out _copyMultipleComponentsBatchSize);
                }
            }
        }

        /// <summary>
        /// Matches the exact step type, so a subclass of SelectComponentsWizardStepViewModel would
        /// not be found. The first match becomes current and selected.
        /// </summary>
        private void NavigateSelectedComponents()
        {
            if (Steps != null && Steps.Any())
            {
                foreach (var step in Steps)
                {
                    if (step.GetType() == typeof(SelectComponentsWizardStepViewModel))
                    {
                        CurrentStep = step;
                        CurrentStep.IsSelected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the header view model and empties the loaded lists before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_cabinList != null)
            {
                _cabinList.Clear();
                _cabinList = null;
            }

            if (_sourceComponentList != null)
            {
                _sourceComponentList.Clear();
                _sourceComponentList = null;
            }

            base.Cleanup();
        }
    }
}
