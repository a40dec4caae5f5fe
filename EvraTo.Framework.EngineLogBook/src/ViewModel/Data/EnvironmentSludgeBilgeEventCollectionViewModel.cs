/*
 * Holds the bilge or sludge events linked to an engine log book entry for one vessel, event id,
 * date range and lookup value. Items arrive as lists broadcast on the messenger under a token
 * built from the lookup value. The map, unmap and add actions each check a permission, and which
 * permission is checked depends on whether the event id equals the OWS discharge type key.
 * Unmapping only flags the selected item as deleted. MappedEventCount counts the items without
 * that flag and is recalculated after adds and unmaps. Cleanup unregisters the messenger handler
 * with the same token.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.EngineLogbook;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
   public class EnvironmentSludgeBilgeEventCollectionViewModel : BaseEntityCollection<LinkBilgeSludgeEventDetailResponseViewModel>
   {
      /// <summary>
      /// Item Unmapped Action
      /// </summary>
      public Action OnItemUnmapped;

      #region PrivateMembers
      private string _vesselId = null;
      private string _vesselName = null;
      private string _eventId = null;
      private DateTime? _fromDate = null;
      private DateTime? _toDate = null;
      private EnvironmentAttributeLookup _lookupValue;
      private int _mappedEventCount = default(int);
      private bool _isAllSelected = default(bool);
      private List<ControlPermission> _environmentManagerControlRights;
      #endregion

      /// <summary>
      /// Mapped Event Count
      /// </summary>
      public int MappedEventCount
      {
         get
         {
            return _mappedEventCount;
         }
         set
         {
            Set(() => MappedEventCount, ref _mappedEventCount, value);
         }
      }

      /// <summary>
      ///Is All Selected
      /// </summary>
      public bool IsAllSelected
      {
         get
         {
            return _isAllSelected;
         }
         set
         {
            // Set returns true only when the value changes, so the new value is pushed to every
            // item only on a real change.
            if (Set(() => IsAllSelected, ref _isAllSelected, value))
            {
               if (this != null && this.Any())
               {
                  this.ToList().ForEach(x => x.IsSelected = value);
               }
            }
         }
      }

      #region Command
      private RelayCommand _mapCommand;
      /// <summary>
      /// Map command
      /// </summary>
      public RelayCommand MapCommand
      {
         get
         {
            // Created lazily on first access, and rebuilt on the next access after Cleanup nulls
            // the field.
            return _mapCommand ?? (_mapCommand = new RelayCommand(MapEvents, CanMapEvents));
         }
      }

      private RelayCommand _unmapCommand;
      /// <summary>
      /// Unmap Command
      /// </summary>
      public RelayCommand UnmapCommand
      {
         get
         {
            return _unmapCommand ?? (_unmapCommand = new RelayCommand(UnmapEvents, CanUnmapEvents));
         }
      }
      #endregion

      /// <summary>
      /// EnvironmentSludgeBilgeEventCollectionViewModel Type constructor
      /// </summary>
      public EnvironmentSludgeBilgeEventCollectionViewModel(INavigationContext context) : base(context)
      {
      }

      /// <summary>
      /// EnvironmentSludgeBilgeEventCollectionViewModel Type Constructor
      /// </summary>
      public EnvironmentSludgeBilgeEventCollectionViewModel(INavigationContext context, string vesselId, string vesselName, DateTime? fromDate, DateTime? toDate, string eventId, EnvironmentAttributeLookup lookupValue, List<ControlPermission> environmentManagerControlRights) : base(context)
      {
         _vesselId = vesselId;
         _vesselName = vesselName;
         _eventId = eventId;
         _fromDate = fromDate;
         _toDate = toDate;
         _lookupValue = lookupValue;
         _environmentManagerControlRights = environmentManagerControlRights;
         // The token joins a fixed prefix with the lookup value, so only lists sent for the same
         // lookup reach AddItems; Cleanup must build the identical string to unregister.
         Messenger.Default.Register<List<LinkBilgeSludgeEventDetailResponse>> (this, "LinkBilgeSludgeEventToken" + _lookupValue.ToString(), AddItems);
      }

      /// <summary>
      /// On Selected Item Changed
      /// </summary>
      protected override void OnSelectedItemChanged()
      {
         // Unmap availability depends on SelectedItem, so the commands re-query CanExecute before
         // the base handler runs.
         RaiseCommandChanges();
         base.OnSelectedItemChanged();
      }

      /// <summary>
      /// Raise Command Changes
      /// </summary>
      protected override void RaiseCommandChanges()
      {
         //raise changes
         if (MapCommand != null)
         {
            MapCommand.RaiseCanExecuteChanged();
         }

         if (UnmapCommand != null)
         {
            UnmapCommand.RaiseCanExecuteChanged();
         }

         //call other vms
         base.RaiseCommandChanges();
      }

      /// <summary>
      /// Can Add
      /// </summary>
      protected override bool CanAdd()
      {
         // Null or empty rights give false. Otherwise, if the event id equals the OWS key, one
         // control id must be present with Permission set; for any other event id a different
         // control id is required. ControlId is upper-cased before the string comparison.
         return _environmentManagerControlRights != null && _environmentManagerControlRights.Any() ? _eventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.OWS) ?
            _environmentManagerControlRights.Any(x => x.ControlId.ToString().ToUpper() == "83D440C9-2134-46EB-919D-475DA6536CCB" && x.Permission) : _environmentManagerControlRights.Any(x => x.ControlId.ToString().ToUpper() == "389D2D1B-9371-42D7-9FA4-08635B0D2DB8" && x.Permission) : false;
      }

      /// <summary>
      /// Execute Add
      /// </summary>
      protected override void ExecuteAdd()
      {
         // Indexer initializers run in order, so the second ToDate entry replaces _toDate with the
         // current time. The sludge flag is set only for the OWS event id and the bilge water flag
         // only for the ALR event id.
         Dictionary<string, object> param = new Dictionary<string, object>
         {
            ["LogbookTypeId"] = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.EnvironmentDelivery),
            ["LogbookTypeName"] = EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.EnvironmentDelivery),
            ["VesselId"] = _vesselId,
            ["VesselName"] = _vesselName,
            ["IsOpenAddSludgeEventLogView"] = _eventId == EnumsHelper.GetKeyValue (DischargeTypeMaster.OWS) ? true : false,
            ["IsOpenAddBilgeWaterEventLogView"] = _eventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.ALR) ? true : false,
            ["FromDate"] = _fromDate,
            ["ToDate"] = _toDate,
            ["ToDate"] = DateTime.Now,
            ["IsVesselClickedKey"] = true,
            ["IsFromEngineLogBook"] = true
         };

         VMService.ModuleNavigationService.EnvironmentalManagement.EnvironmentalManagementNavigationBrowsePage(param);
      }

      /// <summary>
      /// Update Event Count
      /// </summary>
      public void UpdateEventCount()
      {
         // Items flagged by an unmap are excluded. For example, 5 items with 2 flagged give a
         // count of 3; a null or empty collection gives 0.
         if (Items != null && Items.Any())
         {
            MappedEventCount = Items.Count(x => !x.IsDeleted);
         }
         else
         {
            MappedEventCount = default(int);
         }
      }

      /// <summary>
      /// Can Map Events
      /// </summary>
      private bool CanMapEvents()
      {
         // The OWS event id selects one security key and every other event id selects the other;
         // the result is that key's Permission.
         return _eventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.OWS) ? VMService.ModuleService.GetSecurityKey("EngineLogBook", "60F6FEEE-87BF-40A8-AB11-B9082037EFB2").Permission : VMService.ModuleService.GetSecurityKey("EngineLogBook", "1D2341A3-47DD-406B-8EF2-45F8C7D96DDB").Permission;
      }

      /// <summary>
      /// Map Events
      /// </summary>
      private void MapEvents()
      {
         // The dialog receives a snapshot of all current items as CheckList, including any flagged
         // as deleted.
         Dictionary<string, object> param = new Dictionary<string, object>
         {
            { "VesselId", _vesselId },
            { "EventId", _eventId },
            { "EndDate",_toDate },
            { "StartDate",_fromDate },
            { "LookupValue",_lookupValue },
            { "CheckList",Items.ToList() }
         };

         VMService.ModuleNavigationService.EngineLogBook.NavigateToMapEnvironmentSludgeBilgeEventDialog(NavigationContext, param);
      }

      /// <summary>
      /// Can Unmap Events
      /// </summary>
      private bool CanUnmapEvents()
      {
         // Uses the same key choice as CanMapEvents and also requires a selected item, because
         // UnmapEvents dereferences SelectedItem.
         return (_eventId == EnumsHelper.GetKeyValue(DischargeTypeMaster.OWS) ? VMService.ModuleService.GetSecurityKey("EngineLogBook", "60F6FEEE-87BF-40A8-AB11-B9082037EFB2").Permission :
                 VMService.ModuleService.GetSecurityKey("EngineLogBook", "1D2341A3-47DD-406B-8EF2-45F8C7D96DDB").Permission) &&
                 SelectedItem != null;
      }

      /// <summary>
      /// Unmap Events
      /// </summary>
      private void UnmapEvents()
      {
         // This is a soft removal: the item stays in the collection and is only left out of
         // MappedEventCount.
         SelectedItem.IsDeleted = true;
         UpdateEventCount();

         //Invoke Call Back action
         if (OnItemUnmapped != null)
         {
            OnItemUnmapped();
         }
      }

      /// <summary>
      /// On Item Selection Changed
      /// </summary>
      /// <param name="obj"></param>
      private void OnItemSelectionChanged(LinkBilgeSludgeEventDetailResponseViewModel obj)
      {
         // The backing field is written directly because the IsAllSelected setter would push the
         // value back onto every item; a notification is raised afterwards instead. On an empty
         // collection All returns true, so the flag becomes true.
         if (this.All(x => x.IsSelected))
         {
            _isAllSelected = true;
         }
         else
         {
            _isAllSelected = false;
         }

         RaisePropertyChanged(() => IsAllSelected);
      }

      /// <summary>
      /// Add Items
      /// </summary>
      /// <param name="linkEvents"></param>
      private void AddItems(List<LinkBilgeSludgeEventDetailResponse> linkEvents)
      {
         // A null or empty list adds nothing, but the count is still recalculated.
         if (linkEvents != null && linkEvents.Any())
         {
            foreach (LinkBilgeSludgeEventDetailResponse item in linkEvents)
            {
               // Broadcast items use the three-argument constructor with false, unlike the single
               // item loaded by AddBilgeSludgeEventDetailsAsync, which uses the two-argument
               // constructor and is marked selected.
               LinkBilgeSludgeEventDetailResponseViewModel data = new LinkBilgeSludgeEventDetailResponseViewModel(item, NavigationContext, false);
               Add(data);
            }
         }

         UpdateEventCount();
      }

      /// <summary>
      /// AddBilgeSludgeEventDetails
      /// </summary>
      /// <param name="dischargeId"></param>
      private void AddBilgeSludgeEventDetails(string dischargeId)
      {
         // Starts the async load and returns without awaiting it.
         System.Threading.Tasks.Task task = AddBilgeSludgeEventDetailsAsync(dischargeId);
      }

      /// <summary>
      /// AddBilgeSludgeEventDetailsAsync
      /// </summary>
      /// <param name="dischargeId"></param>
      private async System.Threading.Tasks.Task AddBilgeSludgeEventDetailsAsync(string dischargeId)
      {
         // A new cancellation token is created for each load after the current one is released.
         ReleaseCurrentCancelationToken();
         var cancelToken = CreateCurrentCancelationToken();

         LinkBilgeSludgeEventDetailResponse linkBilgeSludgeEvent = null;

         // Paired with RemoveIsBusy in the finally block, so the busy state is cleared after
         // success, cancellation or an exception.
         AddIsBusy();
         try
         {
            linkBilgeSludgeEvent = await VMService.DataService.VesselServiceCoreAPI.GetBilgeSludgeEventDetailForELB(dischargeId, cancelToken);
         }
         catch (OperationCanceledException) { }
         finally
         {
            RemoveIsBusy();
         }

         // A cancelled or empty response leaves this null, so nothing is added and the count is
         // not changed.
         if (linkBilgeSludgeEvent != null)
         {
            LinkBilgeSludgeEventDetailResponseViewModel eventData = new LinkBilgeSludgeEventDetailResponseViewModel(linkBilgeSludgeEvent, NavigationContext);
            eventData.IsSelected = true;
            Add(eventData);
            UpdateEventCount();
         }
      }

      public override void Cleanup()
      {
         // Must use the same token string as the registration in the constructor, or the handler
         // stays registered.
         Messenger.Default.Unregister<List<LinkBilgeSludgeEventDetailResponse>> (this, "LinkBilgeSludgeEventToken" + _lookupValue.ToString(), AddItems);

         if (_environmentManagerControlRights != null)
         {
            _environmentManagerControlRights.Clear();
            _environmentManagerControlRights = null;
         }

         // Nulling the fields means a later access to either command property creates a new
         // command.
         _mapCommand = null;
         _unmapCommand = null;
         base.Cleanup();
      }
   }
}
