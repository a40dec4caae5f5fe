/*
 * Loads a parent hazardous-occurrence report, its child reports and a vessel header, then sends
 * the children the user marked to the copy-to-child service. Refresh reads identifiers from a
 * HazOcsParameter, swaps in a new cancellation token, and starts the parent-then-children load and
 * the vessel header load together. Each child row gets a CopyChildReportDetailViewModel seeded
 * with the parent's type and category. A change on any of those rows re-evaluates
 * CopyChildCommand, which is enabled only while some child detail is dirty. After a successful
 * copy the view shows an alert, then closes and clears dirty flags up the navigation chain.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.Summary
{
    public class CopyToChildViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// The three identifiers come from the last HazOcsParameter received. A parameter of any
        /// other type leaves them unchanged.
        /// </summary>
        private string _incidentID;
        private string _parentID;
        private string _vesselId;
        private HazoccLinkResponseViewModel _parentReport;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<HazoccLinkResponseViewModel> _childHazoccReports;
        private RelayCommand _copyChildCommand;
        #endregion

        #region Properties
        public HazoccLinkResponseViewModel ParentReport
        {
            get { return _parentReport; }
            set { Set(() => ParentReport, ref _parentReport, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SpecialisedObservableCollection<HazoccLinkResponseViewModel> ChildHazoccReports
        {
            get { return _childHazoccReports; }
            set { Set(() => ChildHazoccReports, ref _childHazoccReports, value); }
        }

        public RelayCommand CopyChildCommand
        {
            // The command is created on first access and the same instance is returned afterwards.
            // RaiseCanExecuteChanged therefore reaches whichever binding took it.
            get { return _copyChildCommand ?? (_copyChildCommand = new RelayCommand(CopyChild, CanCopyChild)); }
        }

        #endregion

        #region Constructors
        public CopyToChildViewModel()
            : base("Copy To Child", "Copy To Child", null)
        {
        }
        #endregion

        #region Refresh
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // The current cancellation token is replaced before loading, and the new token is
            // passed to each service call of this refresh.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Runs the loads without awaiting them; the children still wait for the parent so each
            // child row carries the parent's type and category.
            Task.WhenAll(new[] {
                GetParentThenChildren(token),
                GetVesselHeaderDetail()
            });
        }

        /// <summary>
        /// The parent must load first, because GetIncidentPreviewsChildren copies ParentReport's
        /// TypeId and CategoryId into every child row. Starting the children earlier would seed
        /// them from the previous parent, or with null if none was loaded.
        /// </summary>
        private async Task GetParentThenChildren(CancellationToken token)
        {
            await GetParentDetails(token);
            await GetIncidentPreviewsChildren(token);
        }

        /// <summary>
        /// Only the parent load is awaited. The vessel header and child loads are started together
        /// but not awaited, so the returned task can finish while they still run.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await GetParentDetails(token);
            Task task = Task.WhenAll(new[] {
                GetVesselHeaderDetail(),
                GetIncidentPreviewsChildren(token)});
        }

        public override void RaiseCommandChanges()
        {
            if (CopyChildCommand != null)
            {
                CopyChildCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Closing clears this view's dirty flag and its navigation context's flag, then walks up
        /// the parent contexts. This way a copy that has already been saved leaves no ancestor
        /// marked dirty.
        /// </summary>
        public override void Close()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(NavigationContext.ParentNavigationContext);
            }
            base.Close();
        }

        private void ExtractParameters(object parameter)
        {
            // Only a HazOcsParameter updates the identifiers, and the command state is re-raised
            // because CanCopyChild may now see different rows.
            if (parameter is HazOcsParameter)
            {
                var param = parameter as HazOcsParameter;
                if (param != null)
                {
                    _parentID = param.ParentId;
                    _incidentID = param.SelectedIncidentId;
                    _vesselId = param.VesselId;
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The header view model is created once and reused across refreshes. Before each refresh
        /// it is pointed at the current vessel id.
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

        #endregion

        #region Get Data

        /// <summary>
        /// The service is asked for a single link row (page size 1) for the current vessel and
        /// incident, and the first row becomes the parent. A cancelled call leaves reponse null,
        /// and an empty result likewise falls to an empty HazoccLinkResponseViewModel instead of
        /// null.
        /// </summary>
        private async Task GetParentDetails(CancellationToken token)
        {
            PagedResponse<List<HazoccLinkResponse>> reponse = null;
            HazoccLinkRequest request = new HazoccLinkRequest
            {
                VesselId = _vesselId,
                IncidentReportId = _incidentID
            };

            PagedRequest pageRequest = new PagedRequest
            {
                PageSize = 1
            };

            AddIsBusy();
            try
            {
                reponse = await VMService.DataService.VesselHazoccService.GetHazOccLinkPaged(new CorePagedRequest<HazoccLinkRequest>(pageRequest, request), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reponse != null && reponse.Result.Any())
            {

                ParentReport = new HazoccLinkResponseViewModel(reponse.Result.FirstOrDefault(), NavigationContext);
            }
            else
            {
                ParentReport = new HazoccLinkResponseViewModel();
            }
        }

        /// <summary>
        /// This fetches the current incident's children and wraps each one in a row whose
        /// ChildCopyObj pairs the child's id, type and category with the parent's. For example, a
        /// parent of type A with a child of type B gives ParentTypeId A and ChildTypeId B. If
        /// ParentReport is null, the ?. operators yield null parent ids.
        /// </summary>
        private async Task GetIncidentPreviewsChildren(CancellationToken token)
        {
            List<HazoccLinkResponse> reponse = null;
            AddIsBusy();
            try
            {
                reponse = await VMService.DataService.VesselHazoccService.GetIncidentPreviewsChildren(_incidentID, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reponse != null && reponse.Any())
            {

                ChildHazoccReports = new SpecialisedObservableCollection<HazoccLinkResponseViewModel>(reponse.Select(x => new HazoccLinkResponseViewModel(x, NavigationContext)
                {
                    ChildCopyObj = new CopyChildReportDetailViewModel(NavigationContext, false)
                    {
                        ChildReportId = x.Identifier,
                        ParentTypeId = ParentReport?.TypeId,
                        ParentCategoryId = ParentReport?.CategoryId,
                        ChildCategoryId = x.CategoryId,
                        ChildTypeId = x.TypeId
                    }
                }));

                // The three passes run in order: checkbox visibility is set, then this view
                // subscribes to each row's PropertyChanged, then SetStartMarkDirty is called. Any
                // change notification that SetStartMarkDirty raises therefore already reaches
                // OnPropertyChanged.
                if (ChildHazoccReports != null && ChildHazoccReports.Any())
                {
                    ChildHazoccReports.ToList().ForEach(x => x.ChildCopyObj.SetCheckboxVisibility());
                    ChildHazoccReports.ToList().ForEach(x => x.ChildCopyObj.PropertyChanged += OnPropertyChanged);
                    ChildHazoccReports.ToList().ForEach(x => x.ChildCopyObj.SetStartMarkDirty());
                }

            }
            else
            {
                // A cancelled or empty result gives an empty collection, so bindings and
                // CanCopyChild see no rows rather than a stale list.
                ChildHazoccReports = new SpecialisedObservableCollection<HazoccLinkResponseViewModel>();
            }
        }

        /// <summary>
        /// Clearing recurses into each parent context in turn. It stops at the first context that
        /// is null or already clean, so ancestors above a clean context keep their flags.
        /// </summary>
        private void ClearParentNavigationContextDirty(INavigationContext navigationContext)
        {
            while (navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }
        }

        #endregion

        #region Copy To Child Check enable

        /// <summary>
        /// This returns false when the collection is null or empty, or when no row's copy detail is
        /// dirty, and that disables CopyChildCommand.
        /// </summary>
        private bool CanCopyChild()
        {
            if (ChildHazoccReports != null && ChildHazoccReports.Any(x => x.ChildCopyObj.IsDirty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every property change on any child's copy detail re-queries CanCopyChild, whichever
        /// property it was.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Copy To Child Action

        /// <summary>
        /// The method is async void so it can serve as the RelayCommand action. It rechecks
        /// CanCopyChild because rows may have changed since the last CanExecute query.
        /// </summary>
        private async void CopyChild()
        {
            if (CanCopyChild())
            {
                await ExecuteCopyChild();
            }
        }

        private async Task ExecuteCopyChild()
        {
            CopyParentReportToChild request = new CopyParentReportToChild();

            request.ParentReportId = _incidentID;
            request.VesselId = _vesselId;
            request.ChildReportDetails = new List<CopyChildReportDetail>();

            // Only dirty rows are sent. For example, three children with only the second one
            // marked send a single CopyChildReportDetail, taken from that row's Entity.
            request.ChildReportDetails.AddRange(ChildHazoccReports.Where(x => x.ChildCopyObj.IsDirty).Select(y => y.ChildCopyObj.Entity).ToList());

            if (request != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // A new token replaces the one used by the loads before the copy request starts.
                CancellationToken token = CreateCurrentCancelationToken();
                UpdateResponse<CopyParentReportToChild> response = null;
                try
                {
                    response = await VMService.DataService.VesselHazoccService.CopyParentReportToChildReport(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null, which is reported with the failure
                // warning. On success, Close clears the dirty flags and leaves the view.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Parent report copied to child successfully");
                    Close();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Parent report copied to child failed");
                }
            }
        }

        #endregion

        public override void Cleanup()
        {
            // The vessel header is released here, so the next refresh creates a new one.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
    }
}
