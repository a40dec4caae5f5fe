/*
 * Loads and edits the event details of one incident-type hazardous occurrence, together with the
 * equipment mapped to it. The constructor stores the occurrence identifier and vessel, then calls
 * Refresh. Refresh builds the equipment hierarchy explorer and starts an asynchronous load. That
 * load first resolves the report type from a filtered lookup, then fetches the event detail and
 * wraps it in a child view model. Edits in that child or in the explorer are passed on through the
 * OnPropertyChanged callback. Save copies the explorer's components into the detail entity's
 * mapping before delegating to the child, and a successful child save runs Refresh again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    public class IncidentOverviewViewModel : BaseViewModel
    {
        /// <summary>
        /// Parameterless callback raised whenever the loaded detail reports a property change or
        /// the hierarchy explorer reports a component change, so the host learns that the overview
        /// was edited.
        /// </summary>
        public Action OnPropertyChanged;
        /// <summary>
        /// Taken from the parameter's Identifier and stays null without a parameter; in that case
        /// no detail is fetched and the explorer gets a null source id.
        /// </summary>
        private string _incidentId;
        /// <summary>
        /// Kept for its CategoryId, which picks the report type once the lookup has loaded.
        /// </summary>
        private HazOccPreviewResponseViewModel _hazoccParameter;
        private string _vesselId;
        private string _vesselName;

        public IncidentOverviewViewModel(INavigationContext navigationContext, HazOccPreviewResponseViewModel parameter, bool isReadOnly, string vesselId, string vesselName) :
            base(navigationContext)
        {
            _hazoccParameter = parameter;
            if (_hazoccParameter != null)
                _incidentId = _hazoccParameter.Identifier;
            _vesselId = vesselId;
            _vesselName = vesselName;
            IsReadOnlyMode = isReadOnly;
            // Refresh sets IsReadOnlyMode to true, so the isReadOnly value assigned just above
            // does not last.
            Refresh();
        }

        /// <summary>
        /// Design-time constructor: it leaves incident, vessel and explorer unset and loads
        /// nothing.
        /// </summary>
        public IncidentOverviewViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsReadOnlyMode = true;
            }
        }

        /// <summary>
        /// Passes only when the base checks, the loaded detail and the equipment rule all pass;
        /// with no detail loaded yet, the detail check counts as passed.
        /// </summary>
        public override bool Validate()
        {
            var mainViewModelValid = true;
            if (_incidentDetail != null)
            {
                mainViewModelValid = _incidentDetail.Validate();
            }

            var hierarchyValidated = true;
            // The equipment rule applies only when the resolved report type demands equipment; a
            // null report type skips it.
            if (SelectedReportType?.ImdEuipRequired == true)
            {
                // At least one component must remain undeleted: a list whose entries are all
                // marked IsDeleted fails, just as an empty or missing list does.
                hierarchyValidated = HierarchyExplorer != null && HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any(x => !x.IsDeleted) ;
                if (!hierarchyValidated)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Map atleast one equipment.");
                    
                }
            }

            return base.Validate() && mainViewModelValid && hierarchyValidated;
        }

        /// <summary>
        /// Resets dirty state here and on the navigation context, rebuilds the explorer and starts
        /// the load without awaiting it, so callers return before the detail is available.
        /// </summary>
        public void Refresh()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            InitialiseHierarchyExplorer();
            IsReadOnlyMode = true;
            var x = GetEventDetail();
        }
        private void InitialiseHierarchyExplorer()
        {
            // The explorer is keyed to this vessel, the incident identifier and the
            // incident-event-detail mapping source, and allows equipment selection only.
            var parameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.Equipments)
            {
                SourceId = _incidentId,
                SourceReferenceId =
                    EnumsHelper.GetKeyValue(HierarchyExplorerMappingSource.IncidentAndEventDetail),
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.HazardousOccurrences)
            };

            // Each Refresh replaces the explorer with a new one; its button stays disabled and its
            // component changes feed the same OnPropertyChanged callback.
            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, parameter)
            {
                IsButtonEnabled = false,
                OnComponentChanged = RaisePropertyChange
            };
        }

        private async Task GetEventDetail()
        {
            AddIsBusy();
            // Cancelling the previous token stops a load still running from an earlier Refresh, so
            // only the newest load continues.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            IncidentEventDetail result = null;
            try
            {
                // The lookup runs first so SelectedReportType is set before the detail arrives and
                // Validate can apply the equipment rule.
                await GetIncidentTypeLookup(cancelToken);
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    result = await VMService.DataService.VesselHazoccService.GetIncidentEventDetails(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or skipped fetch leaves result null, and the existing IncidentDetail is
            // kept unchanged.
            if (result != null)
            {
                IncidentDetail = new IncidentEventDetailViewModel(result, NavigationContext);
                // These subscriptions pass edits on to the host and reload after a successful
                // save.
                IncidentDetail.PropertyChanged += IncidentDetail_PropertyChanged;
                IncidentDetail.SaveExecuted += IncidentDetail_SaveExecuted;
                
            }
        }

        /// <summary>
        /// Resolves SelectedReportType by matching the occurrence's CategoryId against the ImdId of
        /// the types returned for a fixed filter key.
        /// </summary>
        private async Task GetIncidentTypeLookup(CancellationToken cancelToken)
        {
            // Cleared first so that a cancelled lookup or a missing match leaves no earlier type
            // behind.
            SelectedReportType = null;
            List<IncidentType> ReportTypes = null;
            try
            {
                ReportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered("INCMAN000028", cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {

            }
            // Needs both the lookup result and the parameter; when several types share the ImdId,
            // the first one wins.
            if (ReportTypes != null && _hazoccParameter != null && ReportTypes.Any(x => x.ImdId == _hazoccParameter.CategoryId))
            {
                SelectedReportType = ReportTypes.FirstOrDefault(x => x.ImdId == _hazoccParameter.CategoryId);
            }


        }

        /// <summary>
        /// Only a save whose event data is true triggers a reload; a false or missing argument
        /// leaves the view as it is.
        /// </summary>
        private void IncidentDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                Refresh();
            }
        }

        private void IncidentDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChange();
        }

        private void RaisePropertyChange()
        {
            OnPropertyChanged?.Invoke();
        }

        public async Task Save()
        {
            // Components are merged into the entity before the child saves it, so the equipment
            // mapping goes out with the same save.
            SetHierarchyExplorer();
            AddIsBusy();
            try
            {
                await IncidentDetail.Save();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Merges explorer components into the entity mapping by PtrId: a known PtrId copies the
        /// component's IsDeleted flag onto the saved mapping, and an unknown one appends the
        /// component's entity. Example: a saved mapping for A plus components A (deleted) and B
        /// gives A flagged deleted and B appended.
        /// </summary>
        private void SetHierarchyExplorer()
        {
            if (IncidentDetail.Entity.HierarchyExplorerMapping == null)
            {
                IncidentDetail.Entity.HierarchyExplorerMapping = new List<HierarchyExplorerMappingDetail>();
            }
            if (HierarchyExplorer != null && HierarchyExplorer.Parameter.SelectType == HierarchySelection.Equipments)
            {
                // Matching uses a snapshot taken before the loop, so entries appended here are not
                // compared with later components in the same pass.
                var mappingDetail = IncidentDetail.Entity.HierarchyExplorerMapping.ToList();
                if (HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
                {
                    foreach (var component in HierarchyExplorer.ComponentList)
                    {
                        if (mappingDetail.Any(savedComponent => savedComponent.PtrId == component.PtrId))
                        {
                            var savedMapping = mappingDetail.Where(savedComponent => savedComponent.PtrId == component.PtrId)
                                .Select(savedComponent => savedComponent).FirstOrDefault();
                            // Saved mappings are only flagged, never removed; a saved mapping with
                            // no matching component stays as it was.
                            savedMapping.IsDeleted = component.IsDeleted;
                        }
                        else
                        {
                            IncidentDetail.Entity.HierarchyExplorerMapping.Add(component.Entity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cleans up the child detail and the explorer before the base cleanup and drops the
        /// references, so a second call skips them.
        /// </summary>
        public override void Cleanup()
        {
            if (_incidentDetail != null)
            {
                _incidentDetail.Cleanup();
                _incidentDetail = null;
            }
            if (_hierarchyExplorer != null)
            {
                _hierarchyExplorer.Cleanup();
                _hierarchyExplorer = null;
            }
            base.Cleanup();
        }

        private IncidentEventDetailViewModel _incidentDetail;
        public IncidentEventDetailViewModel IncidentDetail
        {
            get { return _incidentDetail; }
            set
            {
                Set(() => IncidentDetail, ref _incidentDetail, value);
            }
        }


        /// <summary>
        /// Set only by the lookup; decides whether Validate requires mapped equipment.
        /// </summary>
        private IncidentType _selectedReportType;
        public IncidentType SelectedReportType
        {
            get { return _selectedReportType; }
            set
            {   
                Set(() => SelectedReportType, ref _selectedReportType, value); 
            }
        }

        private bool _isReadOnlyMode;
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        private HierarchyExplorerControlViewModel _hierarchyExplorer;
        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }
    }
}
