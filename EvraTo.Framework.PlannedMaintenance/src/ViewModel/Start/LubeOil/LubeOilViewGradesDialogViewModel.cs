/*
 * Backs a read-only dialog that lists the lube oil grade details of one component on a vessel.
 * RefreshAsync reads the vessel and component ids from a PMSNavigationParameter. It then loads the
 * component hierarchy, the component details and the grade list in parallel under one cancellation
 * token, and refreshes the vessel header only after all three finish. Each loader ignores
 * cancellation and falls back to an empty or null result, so the view always has something to bind
 * to. Two commands open the component editor or the mapped consumables dialog in view mode,
 * passing on the stored ids.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Extension;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil
{
    public class LubeOilViewGradesDialogViewModel : BaseNavigationViewModel
    {
        #region "Field(s)"

        /// <summary>
        /// Written only by ExtractParameter. Later loads and both navigation commands read them, so
        /// they keep the values from the last refresh that supplied a parameter.
        /// </summary>
        private string _ptrId, _vesselId;
        private SpecialisedObservableCollection<LubeOilComponentGradeDetailViewModel> _lubeOilComponentGradeDetailList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentMainViewModel _componentDetails;
        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand<LubeOilComponentGradeDetailViewModel> _navigateToMappedConsumablesDialogCommand;

        #endregion

        #region "Property(ies)"
        public SpecialisedObservableCollection<LubeOilComponentGradeDetailViewModel> LubeOilComponentGradeDetailList
        {
            get { return _lubeOilComponentGradeDetailList; }
            set { Set(() => LubeOilComponentGradeDetailList, ref _lubeOilComponentGradeDetailList, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentMainViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            // Created on first access and reused after that; Cleanup clears it, so the next access
            // builds a new one.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetails)); }
        }

        public RelayCommand<LubeOilComponentGradeDetailViewModel> NavigateToMappedConsumablesDialogCommand
        {
            get { return _navigateToMappedConsumablesDialogCommand ?? (_navigateToMappedConsumablesDialogCommand = new RelayCommand<LubeOilComponentGradeDetailViewModel>(NavigateToMappedConsumablesDialog)); }
        }
        #endregion

        public LubeOilViewGradesDialogViewModel()
           : base("View Grades", "View Grades", null)
        {
        }

        public async override Task RefreshAsync(object parameter)
        {
            // A null parameter skips the whole refresh: nothing is loaded and no busy indicator is
            // shown.
            if (parameter != null)
            {
                // The as cast yields null for any other parameter type, and ExtractParameter then
                // keeps the previous ids.
                ExtractParameter(parameter as PMSNavigationParameter);
                AddIsBusy();

                try
                {
                    ReleaseCurrentCancelationToken();
                    // All three parallel loaders share this token.
                    var token = GetCurrentCancellationToken();

                    // The three loads run concurrently, and each catches its own cancellation. The
                    // header load starts only after all three complete, and it is not given the
                    // token.
                    await Task.WhenAll(GetComponentHierarchyPath(token)
                        , GetComponentDetails(token)
                        , GetLubeOilDetailsAsync(token));
                    await GetVesselHeaderDetail();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Balances the AddIsBusy above even when an exception other than cancellation
                    // escapes to the caller.
                    RemoveIsBusy();
                }
            }
        }

        private void ExtractParameter(PMSNavigationParameter parameter)
        {
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _ptrId = parameter.PtrId;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id changes before each reload.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // Both ids are required. Without them the list stays empty, and ComponentHierarchy
                // ends up null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_ptrId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _ptrId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A null or empty service result, including one caused by cancellation, clears the
            // hierarchy to null rather than leaving an empty list.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Reverses the order by Index, so entries with indexes 0, 1, 2 are shown as 2, 1,
                // 0.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(
                                         from sya in componentHierarchy.OrderByDescending(sya => sya.Index)
                                         select new ComponentHierarchyResponseViewModel(sya, NavigationContext));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentMain componentDetail = null;
            // Adds a second busy count on top of the one held by RefreshAsync. The finally block
            // removes it before the view model is built.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_ptrId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailForEdit(_ptrId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentMainViewModel(componentDetail, NavigationContext);
            }
            else
            {
                // A blank id or a cancelled load still yields an empty component view model, not
                // null, so bindings keep a target.
                ComponentDetails = new ComponentMainViewModel(NavigationContext);
            }
        }

        private async Task GetLubeOilDetailsAsync(CancellationToken token)
        {
            List<LubeOilComponentGradeDetail> response = null;
            try
            {
                response = await VMService.DataService.VesselPMSService.GetLubeOilComponentGradeDetails(_ptrId, _vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled call leaves response null, which produces an empty collection rather
            // than a null list.
            if (response != null)
            {
                LubeOilComponentGradeDetailList = new SpecialisedObservableCollection<LubeOilComponentGradeDetailViewModel>
                    (from x in response select new LubeOilComponentGradeDetailViewModel(x, NavigationContext));
            }
            else
            {
                LubeOilComponentGradeDetailList = new SpecialisedObservableCollection<LubeOilComponentGradeDetailViewModel>();
            }
        }

        private void NavigateComponentDetails()
        {
            // Vessel identity and name come from the header. If the header has not loaded yet,
            // both are null. The component opens in view mode.
            VMService.ModuleNavigationService.PlannedMaintenance.
                NavigateAddOrEditComponent(ID, null, _ptrId, null, new UserMenuItem { Identifier = (VesselHeaderDetail != null) ? VesselHeaderDetail.VesselId : null, DisplayText = (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null) ? VesselHeaderDetail.VesselDetail.Name : null }, null
                , isViewMode: true
                );
        }

        private void NavigateToMappedConsumablesDialog(LubeOilComponentGradeDetailViewModel selectedItem)
        {
            // Does nothing unless a row with an entity is given. The entity travels as
            // SharedObject together with the ids from the last refresh.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.LubeOilMappedConsumablesDialog(
                    NavigationContext,
                    new PMSNavigationParameter
                    {
                        SharedObject = selectedItem.Entity,
                        IsInViewMode = true,
                        VesselId = _vesselId,
                        PtrId = _ptrId
                    });
            }
        }

        public override void Cleanup()
        {
            // Each child view model is cleaned up before its reference is dropped. The hierarchy
            // list is only dereferenced, because its items are not cleaned here.
            if (_lubeOilComponentGradeDetailList != null)
            {
                _lubeOilComponentGradeDetailList.Cleanup();
                _lubeOilComponentGradeDetailList = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            _navigateComponentDetailCommand = null;
            // The base cleanup runs last, after this class's own state is released.
            base.Cleanup();
        }
    }
}
