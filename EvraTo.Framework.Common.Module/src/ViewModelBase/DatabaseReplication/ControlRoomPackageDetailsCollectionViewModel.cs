/*
 * Loads a site's replication package details one page at a time into a scrolling collection of
 * PackageDetailViewModel rows. GetItems turns the base paging request into a typed request,
 * attaches the current SitePackagesRequest filter, calls the replication API and wraps any rows in
 * a ScrollResult. The filter is shared state set through the SitePackagesRequest property or
 * SetFilters and read on every fetch, so it should be set before pages load. In design mode the
 * constructor fills five sample rows instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DatabaseReplication
{
    public class ControlRoomPackageDetailsCollectionViewModel : BaseScrollCollection<PackageDetailViewModel>
    {
        /// <summary>
        /// Filter attached to every page request; it stays null until set, and because it is read
        /// at fetch time a change applies to the next page fetched.
        /// </summary>
        private SitePackagesRequest _sitePackagesRequest;

        public ControlRoomPackageDetailsCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext, false)
        {

            // Sample data is built only in design mode; at runtime Items starts empty and rows
            // arrive through GetItems.
            if (!this.IsInDesignMode) return;
            for (var pkgNo = 1; pkgNo <= 5; pkgNo++)
            {
                this.Items.Add(new PackageDetailViewModel(new PackageDetail()
                {
                    PackageDate = DateTime.Now.AddDays(-pkgNo),
                    PackageNumber = pkgNo,
                    LogStatus = "Status",
                    PackageSize = (5 * pkgNo),
                    NumberOfRecords = (2 * pkgNo)
                }, this.NavigationContext));
            }
        }

        protected override async Task<ScrollResult<List<PackageDetailViewModel>>> GetItems(PagedRequest request,
            CancellationToken token)
        {
            // A JSON round trip copies the paging fields of the base request into the typed
            // request by matching property names.
            var pagedRequest =
                JsonConvert.DeserializeObject<CorePagedRequest<SitePackagesRequest>>(
                    JsonConvert.SerializeObject(request));
            pagedRequest.RequestEntity = _sitePackagesRequest;

            var data = await VMService.DataService.ReplicationCoreAPI.GetSitePackageDetailList(pagedRequest, token);

            // A null response, a null Result or an empty list all give EmptyResult.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var vms =
                    data.Result.Select(x =>
                            new PackageDetailViewModel(x, this.NavigationContext, false))
                        .ToList();
                return new ScrollResult<List<PackageDetailViewModel>>(vms, data.TotalPages, data.TotalRecords,
                    data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<PackageDetailViewModel>>.EmptyResult();
        }

        public SitePackagesRequest SitePackagesRequest
        {
            get { return _sitePackagesRequest; }
            set
            {
                _sitePackagesRequest = value;
                RaisePropertyChanged(() => SitePackagesRequest);
            }
        }

        /// <summary>
        /// Sets the site request the next pages are loaded for.
        /// </summary>
        public void SetFilters(SitePackagesRequest sitePackagesRequest)
        {
            // Unlike the property setter, this raises no PropertyChanged.
            _sitePackagesRequest = sitePackagesRequest;
        }
    }
}
