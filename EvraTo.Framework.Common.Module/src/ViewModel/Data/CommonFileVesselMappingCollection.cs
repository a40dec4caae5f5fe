/*
 * Manages checkable vessel rows for a file-to-vessel mapping. It keeps a select-all value and a
 * selected-vessel count in step with the rows. Each RaiseCommandChanges recomputes the count and
 * the select-all state, then notifies the owner through ExternalChanges. SetIsCheckable switches
 * every row between checkable and fixed and then re-evaluates select-all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonFileVesselMappingCollection : BaseEntityCollection<ParentFolderVesselMappingResponseViewModel>
    {
        #region Field

        public Action ExternalChanges;
        private MarineVesselMappingRequest _request;
        /// <summary>
        /// When false, UpdateIsSelectAllInternally leaves the select-all value untouched.
        /// </summary>
        private bool isSelectAllUpdatable = true;
        /// <summary>
        /// Nullable so it can carry a third, undetermined state. OnIsSelectAllChanged copies it to
        /// every row as is, including null.
        /// </summary>
        private bool? _isSelectAll = false;
        private bool _isCheckable = true;
        /// <summary>
        /// A cached count that only changes when UpdateSelectedVesselsCount runs.
        /// </summary>
        private int _selectedVesselsCount = 0;

        #endregion Field

        #region Properties

        public bool? IsSelectAll => _isSelectAll;
        
        public bool IsCheckable { get { return _isCheckable; } set { _isCheckable = value; } }

        public int SelectedVesselsCount => _selectedVesselsCount;

        #endregion Properties

        #region Ctr

        public CommonFileVesselMappingCollection(INavigationContext context, MarineVesselMappingRequest request) : base(context)
        {
            _request = request;
        }

        #endregion Ctr

        #region Method

        protected override void RaiseCommandChanges()
        {
            UpdateSelectedVesselsCount();
            UpdateIsSelectAllInternally();
            RaiseExternalChanges();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Records the current state of every row. An empty collection does nothing.
        /// </summary>
        public void SetStartMarkDirty()
        {
            if (Items.Any())
            {
                Items.ToList().ForEach(v => v.SetStartMarkDirty());
            }
        }
        /// <summary>
        /// Pushes the select-all value to every row and then recounts the selected rows.
        /// </summary>
        void OnIsSelectAllChanged()
        {
            if (this.Items.Any())
            {
                foreach (var item in this)
                    item.IsSelected = _isSelectAll;
            }
            UpdateSelectedVesselsCount();
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        private void UpdateIsSelectAllInternally()
        {
            if (isSelectAllUpdatable)
            {
                // True only when there is at least one row and every row is selected, with null
                // counted as not selected. Example: 3 rows with 2 selected gives false, and an
                // empty list also gives false.
                _isSelectAll = this.Items.Any() && this.ToList().All(v => v.IsSelected.GetValueOrDefault());
                RaisePropertyChanged(() => IsSelectAll);
            }
        }

        public void SetIsCheckable(bool canCheck)
        {
            this.Items.ToList().ForEach(x =>
            {
                // The value passed is the inverse of canCheck. Disabling checking passes true to
                // each row, and enabling it passes false.
                x.SetIsSelectedInternally(!canCheck);
                x.IsCheckable = canCheck;
            });
            _isCheckable = canCheck;
            UpdateIsSelectAllInternally();
        }

        /// <summary>
        /// Copies vessel details into mapping responses. FleetId and FleetName fill both the
        /// client-fleet and fleet fields. Null or empty input returns an empty list, never null.
        /// </summary>
        private List<ParentFolderVesselMappingResponse> TransformToParentFolderVesselMappingResponse(
            List<MarineVesselDetailResponse> result)
        {
            List<ParentFolderVesselMappingResponse> response = new List<ParentFolderVesselMappingResponse>();
            if (result != null && result.Any())
            {
                result.ForEach(x =>
                {
                    ParentFolderVesselMappingResponse vessel = new ParentFolderVesselMappingResponse()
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
                        FleetName = x.FleetName,
                    };

                    response.Add(vessel);
                });
            }

            return response;
        }

        private void UpdateSelectedVesselsCount()
        {
            // A row whose IsSelected is null counts as not selected.
            _selectedVesselsCount = this.Count(vessel => vessel.IsSelected.GetValueOrDefault());
        }

        /// <summary>
        /// Drops the owner callback and the request before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            _request = null;
            
            base.Cleanup();
        }
        #endregion Method
    }
}
