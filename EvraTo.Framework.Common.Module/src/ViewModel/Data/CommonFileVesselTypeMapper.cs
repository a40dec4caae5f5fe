/*
 * Backs a view that maps one file to vessels: it loads the vessels of the file's folder into
 * VesselList, marks the ones the file is already mapped to, and saves the user's choices as insert
 * or delete mappings. RefreshAsync creates and fills both collections; until it runs, the save and
 * filter paths find no vessels. VesselList is what the view binds to, while _localVesselList keeps
 * the full list whenever VesselList is cut down to selected vessels only. For that reason the save
 * paths copy the full list back before reading selections. Change notices from either collection
 * pass through RaiseCommandChanges to the command and to the owner's ExternalChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data;

public class CommonFileVesselTypeMapper : EvraTo.Framework.Common.ViewModel.BaseViewModel
{
    /// <summary>
    /// When true, UpdateIsSelectedAndIsCheckable leaves locked vessels unselected instead of
    /// ticking them all.
    /// </summary>
    private bool _isAllVessel = false;
    /// <summary>
    /// Called by RaiseCommandChanges whenever either collection reports a change. Cleanup clears
    /// it.
    /// </summary>
    public Action ExternalChanges;
    private string _fileSourceId;
    private string _folderSourceId;
    private MarineVesselMapping _fileSourceType;
    /// <summary>
    /// Passed to VesselList.RefreshAsync, and used in GetVesselTypeMappingRequest to decide whether
    /// there is anything to save.
    /// </summary>
    private bool _folderIsApplicableToAllVessel;
    /// <summary>
    /// Holds the full vessel list while VesselList shows only the selected vessels. Several methods
    /// treat "local has more items than VesselList" as the sign that this filter is on.
    /// </summary>
    protected CommonFileVesselMappingCollection _localVesselList;

    public CommonFileVesselMappingCollection VesselList
    {
        get { return _vesselList; }
        set
        {
            Set(() => VesselList, ref _vesselList, value);
        }
    }
    protected CommonFileVesselMappingCollection _vesselList;

    public bool IsAllVessel
    {
        get { return _isAllVessel; }
        set
        {
            Set(() => IsAllVessel, ref _isAllVessel, value);
        }
    }

    /// <summary>
    /// RefreshVesselList passes this as shouldMap, so setting it locks every vessel after a
    /// refresh.
    /// </summary>
    public bool ShowFileApplicableForAllVesselFlag
    {
        get { return _showFileApplicableForAllVesselFlag; }
        set
        {
            Set(() => ShowFileApplicableForAllVesselFlag, ref _showFileApplicableForAllVesselFlag, value);
        }
    }
    private bool _showFileApplicableForAllVesselFlag;

    public bool ShowSelectedVessel
    {
        get { return _showSelectedVessel; }
        set
        {
            Set(() => ShowSelectedVessel, ref _showSelectedVessel, value);
        }
    }
    private bool _showSelectedVessel;

    /// <summary>
    /// Percentage from 0 to 100, updated after each saved batch in ExecuteSave.
    /// </summary>
    public double ProgressBarValue
    {
        get
        {
            return _progressBarValue;
        }
        set
        {
            Set(() => ProgressBarValue, ref _progressBarValue, value);
        }
    }
    private double _progressBarValue;

    public bool ShowProgressBar
    {
        get { return _showProgressBar; }
        set
        {
            Set(() => ShowProgressBar, ref _showProgressBar, value);
        }
    }
    private bool _showProgressBar;

    public GalaSoft.MvvmLight.Command.RelayCommand ViewHideSelectedVesselCommand
    {
        get
        {
            return _viewHideSelectedVesselCommand ?? (_viewHideSelectedVesselCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewHideSelectedVessel, CanViewHideSelectedVessel));
        }
    }
    private GalaSoft.MvvmLight.Command.RelayCommand _viewHideSelectedVesselCommand;

    /// <summary>
    /// fileSourceId may be blank for a file with no id yet. GetMarineVesselMappingRequest then
    /// returns null, and ExecuteSave later replaces it with the id it is given.
    /// </summary>
    public CommonFileVesselTypeMapper(INavigationContext context, string fileSourceId, string folderSourceId, MarineVesselMapping sourceType)
        : base(context)
    {
        _fileSourceId = fileSourceId;
        _folderSourceId = folderSourceId;
        _fileSourceType = sourceType;
    }

    /// <summary>
    /// With shouldMap true, every vessel is locked and ticked, or left unticked when _isAllVessel
    /// is set. With shouldMap false, every vessel is unticked and editable again.
    /// </summary>
    public void UpdateIsSelectedAndIsCheckable(bool shouldMap)
    {
        if (VesselList is not null)
        {
            if (_vesselList.Any())
            {
                VesselList.ForEach(x =>
                {
                    x.IsSelected = shouldMap && !_isAllVessel;
                    x.IsCheckable = !shouldMap;
                });
            }
            // The collection-level flag is set even when the list is empty.
            VesselList.IsCheckable = !shouldMap;
        }
    }

    /// <summary>
    /// Order matters: both collections must exist before the folder's vessels load, and the file's
    /// mappings can only be marked once those vessels are in VesselList.
    /// </summary>
    public async Task RefreshAsync()
    {
        InitialiseVesselList();
        InitialiseLocalVesselList();
        await RefreshVesselList();
        await GetFileMappedVessels();
    }

    private async Task RefreshVesselList()
    {
        if (_vesselList is not null)
        {
            await VesselList.RefreshAsync(_folderIsApplicableToAllVessel);
            UpdateIsSelectedAndIsCheckable(_showFileApplicableForAllVesselFlag);
        }
    }

    private async Task GetFileMappedVessels()
    {
        // Any earlier lookup is released before a new token is taken, so a new refresh stands in
        // for the old one.
        ReleaseCurrentCancelationToken();
        var token = GetCurrentCancellationToken();
        AddIsBusy();
        List<EvraTo.Framework.Common.Model.Marine.Shared.MarineVesselMappingResponse> response = null;
        var request = GetMarineVesselMappingRequest();
        try
        {
            if (request != null)
                response = await VMService.DataService.DocumentManagerAPI.GetFileVesselMappings(request, token);
        }
        catch (OperationCanceledException)
        { }
        finally
        {
            RemoveIsBusy();
        }
        // A cancelled call leaves response null, so nothing is marked and the vessels keep the
        // state set by RefreshVesselList.
        if (VesselList is not null &&
            _vesselList.Any() &&
            response is not null &&
            response.Any())
        {
            VesselList.ForEach(x =>
            {
                // Vessels are matched by VesselId. Each match gets the stored MfmId and MfmDeleted
                // and is ticked, whatever its MfmDeleted value.
                var id = response.FirstOrDefault(y => y.VesId.Equals(x.VesselId));
                if (id is not null)
                {
                    x.MfmId = id.MfmId;
                    x.MfmDeleted = id.MfmDeleted;
                    x.IsSelected = true;
                }
            });
        }
    }

    /// <summary>
    /// Returns null for a file with a blank id, so a new file skips the mapping lookup.
    /// </summary>
    private MarineVesselMappingRequest GetMarineVesselMappingRequest()
    {
        if (!string.IsNullOrWhiteSpace(_fileSourceId))
        {
            return new MarineVesselMappingRequest()
            {
                SourceId = _fileSourceId,
                VlkIdSourceType = EnumsHelper.GetKeyValue(_fileSourceType)
            };
        }
        return null;
    }

    private void InitialiseVesselList()
    {
        if (_vesselList is null)
        {
            // The vessel list is loaded from the folder's mappings, not the file's, so it offers
            // the vessels the folder covers.
            VesselList = new CommonFileVesselMappingCollection(NavigationContext, new MarineVesselMappingRequest()
            {
                SourceId = _folderSourceId,
                VlkIdSourceType = EnumsHelper.GetKeyValue(MarineVesselMapping.Folder)
            })
            {
                // Item changes inside the collection re-check the command's CanExecute and reach
                // the owner.
                ExternalChanges = RaiseCommandChanges
            };
        }
    }

    /// <summary>
    /// Both collections use this as their change callback.
    /// </summary>
    private void RaiseCommandChanges()
    {
        if (_viewHideSelectedVesselCommand is not null)
        {
            _viewHideSelectedVesselCommand.RaiseCanExecuteChanged();
        }

        if(ExternalChanges is not null)
        {
            ExternalChanges();
        }
    }
    /// <summary>
    /// Saves the selected changes under sourceId and returns true only when the service reports
    /// success. It also returns true when there is nothing to send. A blank id or a failed Validate
    /// returns false without calling the service.
    /// </summary>
    public async Task<bool> ExecuteSave(string sourceId, string vlkIdMappingType)
    {
        EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
        _fileSourceId = sourceId;
        if (!string.IsNullOrWhiteSpace(_fileSourceId)
            && Validate())
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = GetVesselTypeMappingRequest(vlkIdMappingType);
            if (request is not null)
            {
                // More than 300 changes are sent in batches of 300 with a progress bar. Smaller
                // sets go in one call.
                ShowProgressBar = request.VesselMappingList != null && request.VesselMappingList.Count > 300;
            }
            else
            {
                ShowProgressBar = false;
            }
            if (ShowProgressBar && request != null && request.VesselMappingList != null)
            {
                var vesselList = request.VesselMappingList;
                const int batchSize = 300;
                int counter = 1;
                int fromIndex = 0;
                int toIndex = 0;
                int _numberOfBatches = 0;
                // Integer ceiling division. For 750 changes, (750 + 299) / 300 = 3 batches.
                _numberOfBatches = (vesselList.Count + (batchSize - 1)) / batchSize;
                while (counter <= _numberOfBatches && !token.IsCancellationRequested)
                {
                    // Indexes are 1-based. For counter 2, fromIndex is 301 and toIndex is 600,
                    // which select list positions 301 to 600.
                    fromIndex = toIndex + 1;
                    toIndex = batchSize * counter;
                    var mappingToBeSaved = vesselList.Where(y => ((vesselList.IndexOf(y) + 1) >= fromIndex && !((vesselList.IndexOf(y) + 1) > toIndex)));
                    if (mappingToBeSaved != null && mappingToBeSaved.Any())
                    {
                        // The same request object is reused, and only its list is swapped for each
                        // batch. A failed or cancelled batch stops the loop, and response is then
                        // cleared, so true means every batch was saved.
                        request.VesselMappingList = mappingToBeSaved.ToList();
                        response = null;
                        try
                        {
                            response = await VMService.DataService.SSMarineAPI.SaveVesselTypeMapping(request, token);
                        }
                        catch (OperationCanceledException)
                        { }
                        catch
                        {
                            // The batch path has no finally block, so the busy count is released
                            // here before the error propagates.
                            RemoveIsBusy();
                            throw;
                        }
                        if (response is null || !response.Result)
                        {
                            break;
                        }
                    }
                    // After batch 1 of 3 this is (int)(0.333 * 100) = 33, and after the last batch
                    // it is 100.
                    ProgressBarValue = (int)((counter / (double)_numberOfBatches) * 100);
                    counter++;
                }
                // counter only passes _numberOfBatches when the loop runs to the end. A break or a
                // cancellation leaves it lower, so the result is false.
                if (counter <= _numberOfBatches)
                {
                    response = null;
                }
                RemoveIsBusy();
            }
            else
            {
                try
                {
                    // A null request means nothing needs saving, and that counts as success.
                    if (request is not null)
                    {
                        response = await VMService.DataService.SSMarineAPI.SaveVesselTypeMapping(request, token);
                    }
                    else
                        return true;
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        // A cancelled single call leaves response null, so it returns false.
        return response is not null && response.Result;
    }

    private VesselTypeMappingRequest GetVesselTypeMappingRequest(string vlkIdMappingType)
    {
        // If the selected-only filter is on, the full list is restored so that hidden vessels are
        // not missed from the save.
        if (_localVesselList is not null &&
            _localVesselList.Any() &&
            _vesselList is not null &&
            _localVesselList.Count > _vesselList.Count)
        {
            _vesselList.Clear();
            _vesselList.AddRange(_localVesselList);
        }
        // When the folder applies to all vessels, the flag is shown, and no vessel has a stored
        // mapping id, there is nothing to add or remove, so no request is built.
        if (_folderIsApplicableToAllVessel && _showFileApplicableForAllVesselFlag && _vesselList.All(x => string.IsNullOrWhiteSpace(x.MfmId)))
        {
            return null;
        }

        // Only changed mappings are sent, and GetDeletedMapping is set on the request.
        var mappingList = FetchVesselListForSave(vlkIdMappingType);

        if (!string.IsNullOrWhiteSpace(_fileSourceId) && mappingList is not null && mappingList.Any())
        {
            return new VesselTypeMappingRequest()
            {
                SourceId = _fileSourceId,
                VlkIdSourceType = EnumsHelper.GetKeyValue(_fileSourceType),
                VesselMappingList = mappingList,
                GetDeletedMapping = true

            };
        }
        return null;
    }

    private List<EvraTo.Framework.Common.Model.Marine.Shared.MarineVesselMappingResponse> FetchVesselListForSave(string vlkIdMappingType)
    {
        if (_localVesselList is not null &&
            _localVesselList.Any() &&
            _localVesselList.Count > _vesselList.Count)
        {
            _vesselList.Clear();
            _vesselList.AddRange(_localVesselList);
        }

        if (!string.IsNullOrWhiteSpace(_fileSourceId) && _vesselList is not null && _vesselList.Any())
        {
            List<EvraTo.Framework.Common.Model.Marine.Shared.MarineVesselMappingResponse> mappingResponse = null;
            // For these two mapping types, every stored mapping of the file is marked deleted,
            // whatever the ticks show.
            if (vlkIdMappingType == EnumsHelper.GetKeyValue(Enumerations.FileVesselMapping.NotApplicableForAnyVessels) ||
                vlkIdMappingType == EnumsHelper.GetKeyValue(Enumerations.FileVesselMapping.InheritFolderMapping))
            {
                mappingResponse = new List<EvraTo.Framework.Common.Model.Marine.Shared.MarineVesselMappingResponse>(
                                _vesselList.Where(v => !string.IsNullOrWhiteSpace(v.MfmId))
                                .Select(v => new EvraTo.Framework.Common.Model.Marine.Shared.MarineVesselMappingResponse()
                                {
                                    MfmDeleted = true,
                                    MfmId = v.MfmId,
                                    MfmSourceId = _fileSourceId,
                                    VesId = v.VesselId,
                                    VlkIdSourceType = EnumsHelper.GetKeyValue(_fileSourceType)
                                }));
            }
            else
            {
                // Otherwise, new vessels and edited vessels are taken, and an unticked vessel
                // becomes a delete.
                mappingResponse = new List<EvraTo.Framework.Common.Model.Marine.Shared.MarineVesselMappingResponse>(
                    _vesselList.Where(v => string.IsNullOrWhiteSpace(v.MfmId) || v.IsDirty)
                            .Select(v => new EvraTo.Framework.Common.Model.Marine.Shared.MarineVesselMappingResponse()
                            {
                                MfmDeleted = !(v.IsSelected ?? false),
                                MfmId = v.MfmId,
                                MfmSourceId = _fileSourceId,
                                VesId = v.VesselId,
                                VlkIdSourceType = EnumsHelper.GetKeyValue(_fileSourceType)
                            }));
            }
            if (mappingResponse is not null && mappingResponse.Any())
            {
                // Keeps only real changes: a new vessel that is ticked becomes an insert, and a
                // stored vessel that is unticked becomes a delete. For example, an unticked vessel
                // with no MfmId is dropped, and so is a dirty vessel that is still ticked.
                return mappingResponse.Where(v => (string.IsNullOrWhiteSpace(v.MfmId) && !v.MfmDeleted) || (!string.IsNullOrWhiteSpace(v.MfmId) && v.MfmDeleted)).ToList();
            }
        }

        return null;
    }
    private bool CanViewHideSelectedVessel()
    {
        // The toggle stays enabled while the filter is on, so the user can leave it, and otherwise
        // needs at least one ticked, editable vessel.
        return VesselList is not null &&
            _vesselList.Any() &&
            (ShowSelectedVessel || VesselList.Any(x => x.IsSelected == true && x.IsCheckable == true));
    }

    private void ViewHideSelectedVessel()
    {
        // The flag is flipped first because UpdateVesselList and the restore branch depend on the
        // new value.
        ShowSelectedVessel = !ShowSelectedVessel;
        RaisePropertyChanged(() => ShowSelectedVessel);
        if (ShowSelectedVessel)
        {
            UpdateVesselList();
        }
        else
        {
            // Leaving the filter puts back the full list that UpdateVesselList saved.
            VesselList.Clear();
            VesselList.AddRange(_localVesselList);
        }
        RaiseCommandChanges();
    }

    private void InitialiseLocalVesselList()
    {
        if (_localVesselList is null)
        {
            _localVesselList = new CommonFileVesselMappingCollection(NavigationContext, new MarineVesselMappingRequest()
            {
                SourceId = _folderSourceId,
                VlkIdSourceType = EnumsHelper.GetKeyValue(MarineVesselMapping.Folder)
            })
            {
                ExternalChanges = RaiseCommandChanges
            };
        }
    }

    private void UpdateVesselList()
    {
        if (_localVesselList is not null && VesselList is not null && _vesselList.Any())
        {
            // The full list is copied into _localVesselList before VesselList is reduced to ticked
            // vessels. Without the copy, the unticked vessels could not be restored.
            _localVesselList.Clear();
            _localVesselList.AddRange(VesselList);
            VesselList.Clear();
            VesselList.AddRange(_localVesselList.Where(x => x.IsSelected == true).ToList());
        }
    }

    /// <summary>
    /// Restores the full list first, then reports true when at least one vessel already has a
    /// stored mapping id.
    /// </summary>
    public bool HasSaveData()
    {
        if (_localVesselList is not null &&
                _localVesselList.Any() &&
                _vesselList is not null &&
                _localVesselList.Count > _vesselList.Count)
        {
            _vesselList.Clear();
            _vesselList.AddRange(_localVesselList);
        }

        return _vesselList is not null &&
            _vesselList.Any() &&
            !_vesselList.All(x => string.IsNullOrWhiteSpace(x.MfmId));
    }
    public override void Cleanup()
    {
        if (VesselList is not null)
        {
            // Handlers are detached before Cleanup so the disposed collections cannot call back
            // into this view model.
            VesselList.ExternalChanges -= RaiseCommandChanges;
            VesselList.Cleanup();
            VesselList = null;
        }
        if (_localVesselList is not null)
        {
            _localVesselList.ExternalChanges -= RaiseCommandChanges;
            _localVesselList.Cleanup();
            _localVesselList = null;
        }
        ExternalChanges = null;
        base.Cleanup();
    }
}
