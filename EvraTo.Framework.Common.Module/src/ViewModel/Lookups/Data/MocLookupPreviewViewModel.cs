/*
 * Searches management-of-change records for one vessel, page by page, through the vessel core
 * service. The vessel id and an initial MocNo come from the constructor. Name, category,
 * object-of-change and status filters are settable properties read on each call. GetItems maps all
 * of these into a ManagementOfChangeLookupRequest, sending MocNo as the search text. Each returned
 * record is wrapped in a BaseScrollItem, and selection changes go to OnSelectedItemChange.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Contracts.Custom.DefectManager;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class MocLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<ManagementOfChangeLookup>>
    {
        #region Properties

        private List<String> _selectedFilterStatusIds;
        private String _mocName;
        private String _mocNo;
        private String _categoryId;
        private String _objectOfChange;
        /// <summary>
        /// Set only by the constructor and not exposed by any property, so the vessel stays the
        /// same for the life of this list.
        /// </summary>
        private String _vesselId;
        /// <summary>
        /// Passed as StatusIds unchanged; a null list is sent as null.
        /// </summary>
        public List<String> SelectedFilterStatusIds { get { return _selectedFilterStatusIds; } set { _selectedFilterStatusIds = value; } }
        public String MocName { get { return _mocName; } set { _mocName = value; } }
        public String MocNo
        {
            get { return _mocNo; }
            set { _mocNo = value; }
        }
        public String CategoryId { get { return _categoryId; } set { _categoryId = value; } }
        public String ObjectOfChange { get { return _objectOfChange; } set { _objectOfChange = value; } }
        public Action OnSelectedItemChange;
        #endregion

        #region Constructor

        public MocLookupPreviewViewModel(INavigationContext context, String mocNo, String vesselId) : base(context, false)
        {
            this.MocNo = mocNo;
            _vesselId = vesselId;
        }
        #endregion

        #region Method

        protected async override Task<ScrollResult<List<BaseScrollItem<ManagementOfChangeLookup>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // A blank vessel id returns the empty result without a request; the other filters may
            // be null or empty and are sent as they are.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();

                PagedResponse<List<ManagementOfChangeLookup>> data = null;

                // Built fresh on each call from the current property values, so filter changes
                // apply from the next page load. For example, MocNo "12" and MocName null give
                // SearchText "12" and NameOfChange null.
                ManagementOfChangeLookupRequest mocrequest = new ManagementOfChangeLookupRequest
                {
                    CategoryId = CategoryId,
                    NameOfChange = MocName,
                    SearchText = MocNo,
                    VesId = _vesselId,
                    ObjectOfChange = ObjectOfChange,
                    StatusIds = SelectedFilterStatusIds
                };

                try
                {
                    CorePagedRequest<ManagementOfChangeLookupRequest> corePagedRequest =
                        new CorePagedRequest<ManagementOfChangeLookupRequest>(request, mocrequest);

                    data = await VMService.DataService.VesselServiceCoreAPI.GetManagementOfChangeLookup(corePagedRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Releases the busy marker raised above, even when the request is cancelled or
                    // throws.
                    RemoveIsBusy();
                }
                // A cancelled request leaves data null, so the method reaches the empty result at
                // the end.
                if (data != null && data.Result != null)
                {
                    List<BaseScrollItem<ManagementOfChangeLookup>> vms = data.Result.Select(x => new BaseScrollItem<ManagementOfChangeLookup>(x)).ToList();

                    return new ScrollResult<List<BaseScrollItem<ManagementOfChangeLookup>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<ManagementOfChangeLookup>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        #endregion
    }
}
