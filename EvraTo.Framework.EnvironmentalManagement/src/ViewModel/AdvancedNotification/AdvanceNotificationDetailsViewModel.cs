/*
 * Shows the detail of one advance notification and its waste records. When the base class calls
 * Refresh with a selected response entity, the entity is stored as Param and its detail is fetched
 * from the vessel service by EnnId. The previous detail view model is released and the waste
 * record collection is reset before the new data is loaded. The service returns waste data as
 * separate rows, and InitializeAndMergeWasteRecords combines each pair of rows with the same waste
 * type into one row. The view model also listens on the default messenger for saved
 * AdvancedNotificationDetail entities and rebuilds from them, so Cleanup must run to unregister
 * and release the child view models.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AdvancedNotification
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    /// <summary>
    /// The generic argument is the entity type the base class hands to Refresh.
    /// </summary>
    public class AdvanceNotificationDetailsViewModel : BaseDetailsViewModel<AdvancedNotificationsResponseViewModel>
    {
        /// <summary>
        /// Backing fields for the bindable properties below; each setter goes through Set, which
        /// the bindings rely on for change notification.
        /// </summary>
        AdvancedNotificationsResponseViewModel _param;
        AdvancedNotificationDetailViewModel _advancedNotificationDetail;
        SpecialisedObservableCollection<AdvancedNotificationWasteDetailsViewModel> _wasteRecords;

        /// <summary>
        /// Holds the entity last passed to Refresh; Cleanup cleans it up and clears it.
        /// </summary>
        public AdvancedNotificationsResponseViewModel Param
        {
            get { return _param; }
            set { Set(() => Param, ref _param, value); }
        }

        public AdvancedNotificationDetailViewModel AdvancedNotificationDetail
        {
            get { return _advancedNotificationDetail; }
            set { Set(() => AdvancedNotificationDetail, ref _advancedNotificationDetail, value); }
        }

        /// <summary>
        /// Holds one merged row per waste type whose rows came in a pair, rather than the raw rows
        /// from the service.
        /// </summary>
        public SpecialisedObservableCollection<AdvancedNotificationWasteDetailsViewModel> WasteRecords
        {
            get { return _wasteRecords; }
            set { Set(() => WasteRecords, ref _wasteRecords, value); }
        }

        /// <summary>
        /// Runtime constructor: isDetailVisible sets the initial visibility, and the message
        /// registration stays in effect until Cleanup unregisters it.
        /// </summary>
        public AdvanceNotificationDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            IsVisible = isDetailVisible;
            // Any Add or Update message for an AdvancedNotificationDetail rebuilds this view from
            // the message entity, whichever notification is currently shown.
            Messenger.Default.Register<EntityChangedMessage<AdvancedNotificationDetail>>(this, AdvancedNotificationDetailRefresh);
        }

        /// <summary>
        /// Parameterless constructor for the designer. Sample data is filled only when
        /// IsInDesignMode is true, so at runtime this leaves the detail and waste records null.
        /// </summary>
        public AdvanceNotificationDetailsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Volumes for the four sample waste rows below.
            const int firstwastedischarge = 10;
            const int secondwastedischarge = 20;
            const int thirdwastedischarge = 30;
            const int fourthwastedischarge = 40;
            if (IsInDesignMode)
            {
                IsVisible = true;

                AdvancedNotificationDetail = new AdvancedNotificationDetailViewModel(
                    new AdvancedNotificationDetail
                    {
                        PortToNotify = "Dubai",
                        LastDischargePort = "Singapore",
                        ArrivalDateTime = new DateTime(2017, 10, 5, 11, 0, 0),
                        DepartureDateTime = new DateTime(2017, 10, 30, 10, 0, 0),
                        LastDischargeDatetime = new DateTime(2017, 5, 30, 10, 0, 0),
                        LastPort = "Singapore",
                        Location = "Mumbai",
                        NextDischargePort = "Bangalore",
                        NextPort = "Chennai",
                        NotificationDays = 4
                    }, NavigationContext);

                // Sample rows are built straight from entities and skip the pair merge, so each
                // carries only an arrival discharge volume.
                WasteRecords = new SpecialisedObservableCollection<AdvancedNotificationWasteDetailsViewModel>(new List<AdvancedNotificationWasteDetailsViewModel>
                {
                    new AdvancedNotificationWasteDetailsViewModel(new AdvancedNotificationWasteDetails
                    {
                        MarPol = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.AnnexI),
                        WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.FormJ),
                        ArrivalDischargeVol = firstwastedischarge
                    }, NavigationContext),

                    new AdvancedNotificationWasteDetailsViewModel(new AdvancedNotificationWasteDetails
                    {
                        MarPol = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.AnnexI),
                        WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.MARPOLOil),
                        ArrivalDischargeVol = secondwastedischarge
                    }, NavigationContext),

                    new AdvancedNotificationWasteDetailsViewModel(new AdvancedNotificationWasteDetails
                    {
                        MarPol = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.AnnexI),
                        WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.BilgeWater),
                        ArrivalDischargeVol = thirdwastedischarge
                    }, NavigationContext),

                    new AdvancedNotificationWasteDetailsViewModel(new AdvancedNotificationWasteDetails
                    {
                        MarPol = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.AnnexI),
                        WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.LightSlop),
                        ArrivalDischargeVol = fourthwastedischarge
                    }, NavigationContext)
                });
            }
        }

        /// <summary>
        /// Releases only the detail view model; WasteRecords and Param are left for Refresh or
        /// Cleanup to handle.
        /// </summary>
        protected override void Reset()
        {
            if (AdvancedNotificationDetail != null)
            {
                AdvancedNotificationDetail.Cleanup();
                AdvancedNotificationDetail = null;
            }
        }

        protected override async Task Refresh(AdvancedNotificationsResponseViewModel entity, CancellationToken token)
        {
            // Param is set before the await, so it reflects the new selection even if the load is
            // cancelled.
            Param = entity;
            await SetAdvancedNotificationDetailAsync(entity.EnnId, token);
        }

        /// <summary>
        /// Handles saved-entity messages by building the view from the entity in the message, with
        /// no call to the service. Delete and other change types are ignored.
        /// </summary>
        void AdvancedNotificationDetailRefresh(EntityChangedMessage<AdvancedNotificationDetail> advanceNotificationDetailMessage)
        {
            // if saved
            if (advanceNotificationDetailMessage.ChangeType == ChangeTypes.Add || advanceNotificationDetailMessage.ChangeType == ChangeTypes.Update)
            {
                AdvancedNotificationDetail = new AdvancedNotificationDetailViewModel(advanceNotificationDetailMessage.Entity, NavigationContext);
                // A fresh empty collection is assigned, and the merge below fills it.
                WasteRecords = new SpecialisedObservableCollection<AdvancedNotificationWasteDetailsViewModel>();

                // Skips the merge when the saved entity has no waste rows, which leaves the
                // collection empty.
                if (advanceNotificationDetailMessage.Entity.WasteRecords != null && advanceNotificationDetailMessage.Entity.WasteRecords.Any())
                {
                    InitializeAndMergeWasteRecords(advanceNotificationDetailMessage.Entity.WasteRecords);
                }
            }
        }

        async Task SetAdvancedNotificationDetailAsync(string advanceNotificationId, CancellationToken token)
        {
            AdvancedNotificationDetail response = null;
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // released on success, on cancellation and on any other exception.
            AddIsBusy();

            try
            {
                // A cancelled request is swallowed and leaves response null, so the code below
                // clears the view instead of showing stale data.
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvancedNotificationDetail(advanceNotificationId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The old detail is released even when response is null, so a failed or cancelled load
            // shows nothing rather than the previous notification.
            if (AdvancedNotificationDetail != null)
            {
                AdvancedNotificationDetail.Cleanup();
                AdvancedNotificationDetail = null;
            }

            // Waste records are reset before the new rows are added, so rows from the previously
            // shown notification do not remain alongside them.
            RefreshWasteRecords();

            if (response != null)
            {
                // Set Detail
                AdvancedNotificationDetail = new AdvancedNotificationDetailViewModel(response, NavigationContext);

                // Without waste rows, the detail is shown and the collection stays empty.
                if (response.WasteRecords != null && response.WasteRecords.Any())
                {
                    InitializeAndMergeWasteRecords(response.WasteRecords);
                }
            }
        }

        /// <summary>
        /// On first use this creates the collection; after that it keeps the same instance and
        /// calls its Cleanup.
        /// </summary>
        void RefreshWasteRecords()
        {
            if (WasteRecords == null)
                WasteRecords = new SpecialisedObservableCollection<AdvancedNotificationWasteDetailsViewModel>();
            else
            {
                WasteRecords.Cleanup();
            }
        }

        /// <summary>
        /// Merges rows that share a WasteTypeId. Example: row A (WasteTypeId 7, ArrivalDischargeVol
        /// 10, PlannedQty 12) and row B (WasteTypeId 7, DischargedRetained 5, MaximumCapacity 50)
        /// become one row with PlannedQty 12, ArrivalDischargeVol 10, DischargedRetained 5 and
        /// MaximumCapacity 50.
        /// </summary>
        void InitializeAndMergeWasteRecords(List<AdvancedNotificationWasteDetails> wasteRecords)
        {
            if (wasteRecords != null && wasteRecords.Any())
            {
                // Groups the rows by waste type, with a null WasteTypeId treated as its own group
                // key.
                var oilWasteDictionary = wasteRecords.GroupBy(obj => obj.WasteTypeId).ToDictionary(obj => obj.Key, obj => obj.ToList());

                // Iterates over a copy of the keys, taken before the loop starts.
                var keyList = oilWasteDictionary.Keys.ToList();
                foreach (var key in keyList)
                {
                    // Add only for those waste types which are in pairs.
                    if (oilWasteDictionary[key].Count == 2)
                    {
                        // SingleOrDefault throws if both rows of a pair have the value set, and
                        // returns null if neither does. In the null case, the ?? fallbacks below
                        // take MarPol, WasteTypeId and WasteType from the other row.
                        var fieldWithArrivalDischarged = oilWasteDictionary[key].SingleOrDefault(obj => obj.ArrivalDischargeVol.HasValue);
                        var fieldWithDischargedRetainedMaximumCapacity = oilWasteDictionary[key].SingleOrDefault(obj => obj.DischargedRetained.HasValue);
                        var advancedNotificationWasteDetailsVM = new AdvancedNotificationWasteDetailsViewModel(NavigationContext, false)
                        {
                            MarPol = fieldWithArrivalDischarged?.MarPol ?? fieldWithDischargedRetainedMaximumCapacity?.MarPol,
                            WasteTypeId = fieldWithArrivalDischarged?.WasteTypeId ?? fieldWithDischargedRetainedMaximumCapacity?.WasteTypeId,
                            WasteType = fieldWithArrivalDischarged?.WasteType ?? fieldWithDischargedRetainedMaximumCapacity?.WasteType,
                            PlannedQty = fieldWithArrivalDischarged?.PlannedQty,
                            ArrivalDischargeVol = fieldWithArrivalDischarged?.ArrivalDischargeVol,
                            DischargedRetained = fieldWithDischargedRetainedMaximumCapacity?.DischargedRetained,
                            MaximumCapacity = fieldWithDischargedRetainedMaximumCapacity?.MaximumCapacity
                        };
                        // Called after the initializer has assigned every field, so the
                        // assignments above come before this call.
                        advancedNotificationWasteDetailsVM.SetStartMarkDirty();
                        // Groups with one row or with three or more rows are never added.
                        WasteRecords.Add(advancedNotificationWasteDetailsVM);
                    }
                }
            }
        }

        public override void Cleanup()
        {
            // Unregistering comes first, so no message can rebuild the detail or the waste rows
            // while they are being torn down.
            Messenger.Default.Unregister<EntityChangedMessage<EvraTo.Contracts.Custom.EnvironmentalManagement.AdvancedNotificationDetail>>(this, AdvancedNotificationDetailRefresh);

            if (AdvancedNotificationDetail != null)
            {
                AdvancedNotificationDetail.Cleanup();
                AdvancedNotificationDetail = null;
            }
            if (WasteRecords != null)
            {
                WasteRecords.Cleanup();
                WasteRecords = null;
            }
            if (Param != null)
            {
                Param.Cleanup();
                Param = null;
            }

            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
    }
}
