/*
 * Loads the vessel inspection side list and keeps its selection in step with navigation.
 * OnLoadAsync turns the incoming parameter into _startParameters, a vessel id and a
 * _searchParameters request. It fetches the vessel header and fleet mapping, rebuilds the filter
 * menus, and may open the planning or add-inspection dialog. QueryAsync then pages inspections
 * through the vessel service using that same _searchParameters. From each page it picks the
 * selected item and the OMA, OMV and PSC items. The _isAdvanceSearchAppliedOrAddInspection flag
 * carries from one load to the next and decides whether the filters are fetched again.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Resource;
using InspectionOMVActionType = EvraTo.DataServices.Shared.Enumerations.Common.InspectionOMVActionType;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Ons the load asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async void OnLoadAsync(object parameter)
        {
            // Restores a side filter view kept from earlier so the vessel filter calls below work
            // on it.
            if (this._sideFilterDetails != null)
            {
                this.DashboardSideView = this._sideFilterDetails;
            }

            // Both this view model and its navigation context start each load clean.
            this.ClearIsDirty();
            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }

            // After this line _startParameters is never null; a parameter of any other type, or
            // null, gives default parameters.
            this._startParameters = parameter as InspectionsStartParameters ?? new InspectionsStartParameters();
            this._currentToken = this.GetCurrentCancellationToken();
            // With a null parameter the vessel id and search request from the last load stay as
            // they were.
            if (parameter != null)
            {
                // Thi change is to handle the reinitializing cases, like clicking row upon the side list selection and then add new inspection when new inspection are added the side list gets initialized and goes to always pending inspection setting vessel always the first item
                this._inspectionId = (this._startParameters != null && !string.IsNullOrWhiteSpace(this._startParameters.InspectionId))
                    ? this._startParameters.InspectionId
                    : this._inspectionId;
                // Vessel view with daughter craft takes filter and vessel from the parameters;
                // otherwise a vessel known to the module service overrides the parameters'
                // VesselId.
                if (this.IsVesselView && this.IsDaughterCraftApplicable)
                {
                    if (this._startParameters != null)
                    {
                        if (this._startParameters.Filter != null)
                        {
                            this.DashboardSideView.SelectedVesselFilter = this._startParameters.Filter;
                        }

                        this.DashboardSideView.SetSelectedVesselName();
                        this._vesselId = this._startParameters.VesselId;
                    }
                }
                else if (this.VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.VesselDetails.VesselId))
                {
                    this._startParameters.VesselId = this.VMService.ModuleService.VesselDetails.VesselId;
                    this._vesselId = this.VMService.ModuleService.VesselDetails.VesselId;
                }
                else
                {
                    this.DashboardSideView.SelectedVesselFilter = this._startParameters.Filter;
                    this._vesselId = this._startParameters.VesselId;
                }

                // An inspection type builds a fresh request with its dates; without one the
                // existing request is kept and only its type is cleared.
                if (!string.IsNullOrWhiteSpace(this._startParameters.InspectionTypeId))
                {
                    this._searchParameters = new InspectionsOverviewForVesselsRequest();
                    this._searchParameters.StartDate = this._startParameters.FromDate;
                    this._searchParameters.EndDate = this._startParameters.ToDate;
                    this._searchParameters.InspectiontypeId = this._startParameters.InspectionTypeId;
                }
                else
                {
                    if (this._searchParameters != null)
                    {
                        this._searchParameters.InspectiontypeId = null;
                    }
                }

                // Header and fleet mapping load in parallel; a blank _vesselId falls back to
                // GetVesselId().
                await Task.WhenAll(this.GetVesselHeaderDetail(!string.IsNullOrWhiteSpace(this._vesselId) ? this._vesselId : this.GetVesselId(), this._currentToken), this.GetCurrentMappedFleetByVesId(this._currentToken));
            }

            // The flag is set when the add dialog opens further down, so the next load skips
            // fetching the filters again.
            if (!this._isAdvanceSearchAppliedOrAddInspection)
            {
                await Task.WhenAll(this.GetInspectionTypeFilter(this._currentToken), this.GetInspectionMaintainerAttribute(this._currentToken));
                this.CreateAdditionalFilters();
                // A missing InDays gives a due count of 0.
                this._selectedDueCount = (this._startParameters != null && this._startParameters.InDays.HasValue)
                    ? this._startParameters.InDays.Value
                    : 0;

                // Date selection is turned off whenever the parameters carry an InspectionFilter.
                this.IsDateSelectEnabled = this._startParameters == null || !this._startParameters.InspectionFilter.HasValue;
                // The old detention menus are cleaned up before they are replaced.
                if(this.DetentionFilters != null) { this.DetentionFilters.Cleanup(); }
                this._detentionFilters = this.GetDetentionFiltersMenus();
                // The backing field was set directly, so the binding must be told the property
                // changed.
                this.RaisePropertyChanged(() => this.DetentionFilters);
            }

            this.RaiseCommandChange();
            // Reset on every load, so a set flag affects only the load that follows.
            this._isAdvanceSearchAppliedOrAddInspection = false;
            this._isInitialLoad = false;
            // Planning wins: when both flags are set, only the planning dialog opens.
            if (this._startParameters.OpenPanningDialog)
            {
                this.ViewPlanning();
            }
            else if (this._startParameters.OpenAddInspectionDialog && this.CanAddInspection())
            {
                // Cleared first so that passing the same parameters object again does not reopen
                // the dialog.
                this._startParameters.OpenAddInspectionDialog = false;
                Contracts.DtoClasses.Inspection inspection = new Contracts.DtoClasses.Inspection();
                this._isAdvanceSearchAppliedOrAddInspection = true;
                inspection.VesselId = this._startParameters.VesselId;
                inspection.InspectionTypeId = this._startParameters.InspectionTypeId;
                // RefreshSideList is handed to the dialog as its callback.
                var inspectionParameters = new AddInspectionParameters(inspection, this.RefreshSideList, false);
                this.VMService.ModuleNavigationService.Inspection.NavigateAddEditInspectionDialog(this.NavigationContext, inspectionParameters);
                inspection = null;
                inspectionParameters = null;
            }

            // Messaging is registered last, with the parameters as this load left them.
            this.RegisterModuleMessaging(this._startParameters);
        }

        /// <summary>
        /// Queries the asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public override async Task<ScrollResult<List<VesselInspectionItemViewModel>>> QueryAsync(PagedRequest request, object parameter, CancellationToken token)
        {
            InspectionsStartParameters inspectionsStartParameters = parameter as InspectionsStartParameters ?? new InspectionsStartParameters();
            // The page and size come from the scroller's request; the filters come from
            // _searchParameters, built in OnLoadAsync.
            var pageRequest = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselInspectionDetailList(new CorePagedRequest<InspectionsOverviewForVesselsRequest>(request, this._searchParameters), token);
            List<VesselInspectionMenuItem> result = pageRequest.Result;
            var items = new List<VesselInspectionItemViewModel>();
            if (result != null)
            {
                items = result.Select(x => new VesselInspectionItemViewModel(x, this._searchParameters.InspectionsFilter, this.NavigationContext)
                {
                    OnSelectedCraftChanged = this.OnSelectedCraftChanged,
                    VesselMappingEnabled = this._vesselMappingEnabled
                }).ToList();
                // Restores the selection to the inspection named in the start parameters, if it is
                // on this page.
                var matchingItems = items.Where(x => x.Entity.InspectionId == this._startParameters.InspectionId);
                if (matchingItems.Any())
                {
                    var matchingItem = matchingItems.First();
                    this.SelectedItem = matchingItem;
                    this.InspectionItem = this.SelectedItem.Entity;
                }
                else
                {
                    // The fallback uses the same predicate, so when nothing matches SelectedItem
                    // ends up null.
                    this.SelectedItem = items.FirstOrDefault(x => x.Entity.InspectionId == this._startParameters.InspectionId);
                }

                // Ties InspectionItem to SelectedItem, so it is null whenever no item matched.
                this.InspectionItem = this.SelectedItem?.Entity;
                // Only runs when the service returned a list; otherwise OMAItem keeps its earlier
                // value.
                this.OMAItem = items.Where(x => (x.Entity != null) && (x.Entity.OMAId != null) && (x.Entity.OMAId.Equals(EnumsHelper.GetKeyValue(InspectionOMVActionType.OMACode)))).FirstOrDefault();
            }

            // Takes the first item with this fixed action code, or null; with an empty page both
            // this and PscItem become null.
            this.OMVItem = items.Where(x => (x.Entity != null) && (x.Entity.ActionCode != null) && (x.Entity.ActionCode.Equals("INCMAN000357"))).FirstOrDefault();
            // Takes the first item whose inspection type id is the literal shown, or null.
            PscItem = items.Where(x => !string.IsNullOrWhiteSpace(x.InspectionTypeId) && x.InspectionTypeId.Equals("9A")).FirstOrDefault();

            if (this.OMAItem != null)
            {
                // Only the chosen OMA item is marked to show the extra details.
                OMAItem.ShowOMSDetails = true;
            }

            // The count is the server's total, not this page's length, so the scroller can keep
            // paging.
            return new ScrollResult<List<VesselInspectionItemViewModel>>(items, pageRequest.TotalCount);
        }
    }
}
