/*
 * Pages the list of import packages from the replication API, wrapping each PackageDetail in a
 * PackageDetailViewModel for the scrolling collection.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities
{
    public class ImportPackageCollectionViewModel : BaseScrollCollection<PackageDetailViewModel>
    {
        public ImportPackageCollectionViewModel(INavigationContext context)
           : base(context, false)
        {
        }

        protected override async Task<ScrollResult<List<PackageDetailViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<Contracts.Custom.Replication.PackageDetail>> packageList = null;
            try
            {
                // Converts the shared PagedRequest to CorePagedRequest<string> by a JSON round
                // trip, which copies the properties whose names match.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<string>>(JsonConvert.SerializeObject(request));
                packageList = await VMService.DataService.ReplicationCoreAPI.GetImportPackageListPaged(pagedRequest, token);
            }
            catch (OperationCanceledException) { }
            // Cancellation, a null response or an empty page all give an empty result rather than
            // an error.
            if (packageList != null && packageList.Result != null && packageList.Result.Any())
            {
                // The paging figures are passed through from the response unchanged.
                var vms = packageList.Result.Select(x => new PackageDetailViewModel(x, NavigationContext, false)).ToList();
                return new ScrollResult<List<PackageDetailViewModel>>(vms, packageList.TotalPages, packageList.TotalRecords, packageList.PageSize, packageList.PageNumber);
            }
            return ScrollResult<List<PackageDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Refresh turns AutoPage on and Reset turns it off before the base behaviour runs.
        /// </summary>
        public override void Refresh()
        {
            AutoPage = true;
            base.Refresh();
        }

        public override void Reset()
        {
            AutoPage = false;
            base.Reset();
        }

    }
}
