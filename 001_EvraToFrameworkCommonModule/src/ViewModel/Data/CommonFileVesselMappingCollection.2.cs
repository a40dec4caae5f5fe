using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Contracts;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// CommonFileVesselMappingCollection class
    /// </summary>
    public class CommonFileVesselMappingCollection : BaseEntityCollection<ParentFolderVesselMappingResponseViewModel>
    {
        #region Delegate/events etc

        /// <summary>
        /// ExternalChanges
        /// </summary>
        public Action ExternalChanges;

        #endregion

        #region Variables

        private MarineVesselMappingRequest _request;

        /// <summary>
        /// IsSelectAll
        /// </summary>
        public bool? IsSelectAll
        {
            // The private flag stays false while the new value is pushed to the items, so
            // UpdateIsSelectAllInternally cannot overwrite the value just set with one computed
            // from a half-updated list. The flag returns to true afterwards.
            get
            {
                return _isSelectAll;
            }
            set
            {
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    isSelectAllUpdatable = false;
                    OnIsSelectAllChanged();
                    UpdateSelectedVesselsCount();
                    isSelectAllUpdatable = true;
                }
            }
        }

        /// <summary>
        /// IsCheckable
        /// </summary>
        public bool IsCheckable
        {
            get { return _isCheckable; }
            set { Set(() => IsCheckable, ref _isCheckable, value); }
        }

        /// <summary>
        /// SelectedVesselsCount
        /// </summary>
        public int SelectedVesselsCount
        {
            get { return _selectedVesselsCount; }
            set { Set(() => SelectedVesselsCount, ref _selectedVesselsCount, value); }
        }


        #endregion

        #region private variables

        private bool isSelectAllUpdatable = true;
        private bool? _isSelectAll = false;
        private int _selectedVesselsCount;
        private bool _isCheckable = true;

        #endregion

        #region Constructors

        public CommonFileVesselMappingCollection(INavigationContext context, MarineVesselMappingRequest request) : base(context)
        {
            _request = request;
        }

        /// <summary>
        /// RaiseCommandChanges
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Order matters here. The count and the select-all state are brought up to date before
            // listeners and the base class are told of the change.
            UpdateSelectedVesselsCount();
            UpdateIsSelectAllInternally();
            RaiseExternalChanges();
            base.RaiseCommandChanges();
        }

        #endregion

        #region public Methods

        /// <summary>
        /// RefreshAsync
        /// </summary>
        /// <returns></returns>
        public async Task RefreshAsync(bool folderIsApplicableToAllVessel)
        {
            // The token from any earlier refresh is released before this refresh creates its own.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            // This is paired with RemoveIsBusy in the finally block, so the busy count drops even
            // when the call is cancelled or throws.
            AddIsBusy();
            List<ParentFolderVesselMappingResponse> result = null;
            try
            {
                // Without a SourceId and a VlkIdSourceType nothing is fetched, and result stays
                // null.
                if(_request != null && !String.IsNullOrWhiteSpace(_request.SourceId) && !String.IsNullOrWhiteSpace(_request.VlkIdSourceType))
                {
                    if (folderIsApplicableToAllVessel)
                    {
                        var response = default(DataServices.Shared.PagedResponse<List<MarineVesselDetailResponse>>);
                        result = new List<ParentFolderVesselMappingResponse>();
                        int? totalPages = null;
                        var pagedRequest = new PagedRequest { PageNumber = 1 };
                        var request = new MarineVesselDetailRequest
                        {
                            SourceId = _request.SourceId,
                            SourceTypeId = _request.VlkIdSourceType,
                            FetchOnlySelected = false,
                            PagedRequest = pagedRequest
                        };

                        // totalPages stays null until the first usable response, so page 1 is
                        // always requested. A null response or a null Result sets it to 0, which
                        // ends the loop because PageNumber is at least 2 by then. For example,
                        // TotalPages 3 requests pages 1, 2 and 3 and stops before page 4.
                        while ((!totalPages.HasValue || pagedRequest.PageNumber <= totalPages) && !cancellationToken.IsCancellationRequested)
                        {
                            response = await VMService.DataService.SSMarineAPI.GetMappedVesselListPaged(request, cancellationToken);

                            if (response != null && response.Result != null)
                            {
                                result.AddRange(TransformToParentFolderVesselMappingResponse(response.Result.ToList()));
                                // Only the first page sets the page count and TotalRecords, and
                                // later pages keep those values.
                                if (!totalPages.HasValue)
                                {
                                    totalPages = response.TotalPages;
                                    pagedRequest.TotalRecords = response.TotalRecords;
                                }
                            }
                            else
                            {
                                totalPages = 0;
                            }
                            pagedRequest.PageNumber++;
                        }
                        response = null;
                        totalPages = null;
                        pagedRequest = null;
                        request = null;
                    }
                    else
                    {
                        result = await VMService.DataService.DocumentManagerAPI.GetParentFolderVesselMappings(_request, cancellationToken);
                    }
                }
            }
            catch (OperationCanceledException) 
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves the current items as they are rather than clearing
            // them.
            if(result != null && result.Any())
            {
                Items.Clear();
                // Each item reports its own changes back through RaiseCommandChanges, which keeps
                // the count and the select-all state in step with it.
                AddRange(result.Select(x => new ParentFolderVesselMappingResponseViewModel(x, NavigationContext, false) { ExternalChanges = RaiseCommandChanges }));                    
            }
        }

        /// <summary>
        /// SetStartMarkDirty
        /// </summary>
        public void SetStartMarkDirty()
        {
            if (this.Any())
            {
                this.ToList().ForEach(v =>
                {
                    v.SetStartMarkDirty();
                });
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// OnIsSelectAllChanged
        /// </summary>
        private void OnIsSelectAllChanged()
        {
            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.IsSelected = _isSelectAll;
                }
            }
            UpdateSelectedVesselsCount();
        }

        /// <summary>
        /// RaiseExternalChanges
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// UpdateIsSelectAllInternally
        /// </summary>
        private void UpdateIsSelectAllInternally()
        {
            if (isSelectAllUpdatable)
            {
                // This writes the backing field and raises the change directly instead of going
                // through the setter, so the items are not selected or cleared again. An empty
                // collection gives false, and a null IsSelected counts as not selected.
                _isSelectAll = this.Any() && this.ToList().All(v => v.IsSelected.GetValueOrDefault());
                RaisePropertyChanged(() => IsSelectAll);
            }
        }

        public void SetIsCheckable(bool canCheck)
        {
            this.ToList().ForEach(x =>
            {
                // Locking selection (canCheck false) selects every item, and unlocking clears
                // every item. Select-all is then derived from the items, not set directly.
                x.SetIsSelectedInternally(!canCheck);
                x.IsCheckable = canCheck;
            });
            IsCheckable = canCheck;
            UpdateIsSelectAllInternally();
        }

        /// <summary>
        /// TransformToParentFolderVesselMappingResponse(List<MarineVesselDetailResponse> result)
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private List<ParentFolderVesselMappingResponse> TransformToParentFolderVesselMappingResponse(List<MarineVesselDetailResponse> result)
        {
            List<ParentFolderVesselMappingResponse> response = new List<ParentFolderVesselMappingResponse>();
            // A null or empty source list gives an empty list, never null.
            if (result != null && result.Any())
            {
                result.ForEach(x =>
                {
                    var folder = new ParentFolderVesselMappingResponse
                    {
                        VesselId = x.VesselId,
                        VesselName = x.VesselName,
                        BuiltDate = x.BuiltDate,
                        ImoNumber = x.ImoNumber,
                        Size = x.Size,
                        VesselType = x.VesselType,
                        OfficeId = x.OfficeId,
                        OfficeName = x.OfficeName,
                        ClientId = x.ClientId,
                        ClientName = x.ClientName,
                        ClientFleetId = x.FleetId,
                        ClientFleetName = x.FleetName,
                        Flag = x.Flag,
                        VtyId = x.VtyId,
                        Country = x.Country,
                        DimensionId = x.DimensionId,
                        FleetId = x.FleetId,
                        FleetName = x.FleetName
                    };
                    response.Add(folder);
                });
            }
            return response;
        }


        /// <summary>
        /// UpdateSelectedVesselsCount
        /// </summary>
        private void UpdateSelectedVesselsCount()
        {
            SelectedVesselsCount = this.Count(vessel => vessel.IsSelected.GetValueOrDefault());
        }

        public override void Cleanup()
        {
            // The handler and the request are dropped here, so any later RefreshAsync fetches
            // nothing.
            ExternalChanges = null;
            _request = null;
            base.Cleanup();
        }

        #endregion
    }
}
