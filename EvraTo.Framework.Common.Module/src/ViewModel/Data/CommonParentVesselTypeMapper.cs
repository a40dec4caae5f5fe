/*
 * Extends the vessel-type mapper with a parent's set of mapped vessels. A selection can be set on
 * or off for the vessels shared with the parent, and mappings can be pushed to child ids or to
 * files. MapUnmapParentsList clears the selection on the vessel list and on the local vessel list,
 * then sets only the vessels whose VesselId appears among the parent vessels, and marks the mapper
 * dirty. Each save method builds a ChildVesselMappingRequest, replaces the current cancellation
 * token and calls the document manager API. It returns null when no request was built or the call
 * was cancelled. After a refresh with _isUpdateVersion set, the MfmId and MtnId values on the
 * loaded mapping rows are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DocumentManager;
using EvraTo.Contracts.Custom.General;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonParentVesselTypeMapper : CommonVesselTypeMapper
    {
        #region Private Fields
        /// <summary>
        /// Reference set for VesselId matching; this mapper cleans it up and drops it in Cleanup.
        /// </summary>
        private CommonMappedVesselCollection _parentVessels;
        #endregion
        #region Constructors
        public CommonParentVesselTypeMapper(INavigationContext context, string sourceId, MarineVesselMapping sourceType,
            bool isInViewMode, bool isUpdateVersion, CommonMappedVesselCollection parentVessels) : base(context, sourceId, sourceType, isInViewMode, isUpdateVersion, null)
        {
            _parentVessels = parentVessels;
        }

        #endregion
        #region Public Methods
        public void MapUnmapParentsList(bool shouldMap)
        {
            // Nothing changes unless some vessel shares a VesselId with a parent. Example: with
            // parents {V1,V2}, list {V1,V3} and shouldMap true, V1 ends selected and V3
            // unselected; with false, both end unselected.
            if (_parentVessels != null && _parentVessels.Any() && _vesselList != null && _vesselList.Any(v=>_parentVessels.Any(p=>v.VesselId == p.VesselId)) )
            {
                // Clearing every vessel first means vessels outside the parent set end unselected
                // whatever shouldMap is.
                _vesselList.ToList().ForEach(v => v.SetIsSelectedInternally(false));
                _vesselList.Where(v => _parentVessels.Any(p => v.VesselId == p.VesselId)).ToList().ForEach(v => v.SetIsSelectedInternally(shouldMap));
                _vesselList.UpdateSelectedVesselsCount();
                AddIsDirty();
                // Only the main list rebuilds the vessel mapping list; the local list below
                // updates just its count and the dirty flag.
                UpdateVesselMappingList();
            }

            if (_parentVessels != null && _parentVessels.Any() && _localVesselList != null && _localVesselList.Any(v => _parentVessels.Any(p => v.VesselId == p.VesselId)))
            {
                _localVesselList.ToList().ForEach(v => v.SetIsSelectedInternally(false));
                _localVesselList.Where(v => _parentVessels.Any(p => v.VesselId == p.VesselId)).ToList().ForEach(v => v.SetIsSelectedInternally(shouldMap));
                _localVesselList.UpdateSelectedVesselsCount();
                AddIsDirty();
            }
        }

        /// <summary>
        /// Only the ids are set to null; the mapping rows stay in their lists.
        /// </summary>
        private void RemoveParentVesselDetailsFromVesselMapping()
        {
            if (_vesselmappingDetails != null && _vesselmappingDetails.Entity != null)
            {
                if (_vesselmappingDetails.Entity.VesselMappingList != null &&
                    _vesselmappingDetails.Entity.VesselMappingList.Any())
                {
                    _vesselmappingDetails.Entity.VesselMappingList.ForEach(f => f.MfmId = null);
                }

                if (_vesselmappingDetails.Entity.TreeNodeMappingList != null &&
                    _vesselmappingDetails.Entity.TreeNodeMappingList.Any())
                {
                    _vesselmappingDetails.Entity.TreeNodeMappingList.ForEach(f => f.MtnId = null);
                }

            }
        }

        public async Task<UpdateResponse<bool>> SaveVesselMappingToInheritedChildren(List<string> childDmIds)
        {
            UpdateResponse<bool> result = null;

            var request = GetChildVesselMappingRequest(childDmIds);
            // The previous token is released before a new one is created for this call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // A null request, from null or empty childDmIds, skips the API call and the method
                // returns null.
                if (request != null)
                {
                    result = await VMService.DataService.DocumentManagerAPI.SaveVesselMappingToInheritedChildren(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Supress
            }
            finally
            {
                // Runs on success, cancellation or any other exception; exceptions other than
                // cancellation still propagate to the caller.
                RemoveIsBusy();
            }

            return result;
        }
        #endregion

        #region Additional methods

        /// <summary>
        /// Null for null or empty childDmIds; the source type key comes from _sourceType.
        /// </summary>
        private ChildVesselMappingRequest GetChildVesselMappingRequest(List<string> childDmIds)
        {
            if (childDmIds != null && childDmIds.Any())
            {
                return new ChildVesselMappingRequest()
                {
                    ChildDmIds = childDmIds,
                    SourceId = _sourceId,
                    VlkIdSourceType = EnumsHelper.GetKeyValue(_sourceType)
                };
            }
            return null;
        }

        public async Task<UpdateResponse<bool>> SaveFolderVesselMappingsToFiles(List<string> childDmIds)
        {
            UpdateResponse<bool> result = null;

            var request = GetChildVesselMappingRequestForFiles(childDmIds);
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.DocumentManagerAPI.SaveFolderVesselMappingsToFiles(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Supress
            }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Built from _sourceId alone with the source type fixed to Folder; a blank _sourceId gives
        /// null and no API call.
        /// </summary>
        private ChildVesselMappingRequest GetChildVesselMappingRequestForFiles(List<string> childDmIds)
        {
            if (!string.IsNullOrWhiteSpace(_sourceId))
            {
                return new ChildVesselMappingRequest()
                {
                    SourceId = _sourceId,
                    VlkIdSourceType =  EnumsHelper.GetKeyValue(MarineVesselMapping.Folder)
                };
            }
            return null;
        }
        public void UpdatedVesselMappingTabEnabilities(bool shouldEnable)
        {
            // Group checks are cleared and the vessel and mapping lists are rebuilt before
            // checkability is applied to the refreshed lists.
            OnAllVesselGroupCheckOrUncheck(null);
            ShowSelectedVessel = !shouldEnable;
            ClearAndUpdateVesselList();
            UpdateTreeNodeMappingList();
            UpdateVesselMappingList();

            if (VesselList != null)
            {
                // Checkable only when enabled and not IsAllVessel; for example shouldEnable true
                // with IsAllVessel true leaves vessels and groups uncheckable while
                // CanSelectApplicableForAllVessels is true.
                VesselList.SetIsCheckableAndShowSelectedVessels(shouldEnable && !IsAllVessel);
                VesselList.UpdateSelectedVesselsCount();
            }

            if (VesselGroups != null)
            {
                VesselGroups.SetIsCheckableAndForInheritSettings(shouldEnable && !IsAllVessel);
            }
            CanSelectAllVessels = shouldEnable && !IsAllVessel;
            CanSelectApplicableForAllVessels = shouldEnable;
            RaiseExternalChanges();

        }
        #endregion
        /// <summary>
        /// An async void override cannot be awaited by callers; RefreshAsync gives an awaitable
        /// path with the same steps.
        /// </summary>
        public override async void Refresh()
        {
            // The fetch is awaited so that the parent ids are cleared only after the details
            // arrive, as RefreshAsync does.
            var refreshVesselDetails = GetDetailsAsync();
            await refreshVesselDetails;

            if (_isUpdateVersion)
            {
                RemoveParentVesselDetailsFromVesselMapping();
            }
        }

        public override async Task RefreshAsync()
        {
            await GetDetailsAsync();

            if (_isUpdateVersion)
            {
                RemoveParentVesselDetailsFromVesselMapping();
            }
        }

        #region Events
        public override void Cleanup()
        {
            // The parent collection is cleaned before base cleanup runs.
            if (_parentVessels != null)
            {
                _parentVessels.Cleanup();
                _parentVessels = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
