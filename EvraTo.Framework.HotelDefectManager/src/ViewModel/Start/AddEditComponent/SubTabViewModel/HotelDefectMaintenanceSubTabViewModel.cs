/*
 * Backs the DETAILS tab that lists the maintenance jobs mapped to a hotel defect component. The
 * constructor stores the vessel and component ids, registers for string messages under the tab's
 * ID token, and then calls Refresh. Refresh builds a new HotelDefectMappedJobList bound to the
 * shared component view model and routes that list's change callback to ValuesChanged. SetSave
 * validates, lets the list write its state, and then trims SharedObject.Entity.WorkOrder to the
 * work orders that need saving, or sets it to null. Cleanup unregisters the message handler and
 * releases the list and the shared object.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.HotelDefectManager;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
   public class HotelDefectMaintenanceSubTabViewModel : TabItemViewModel
   {
      #region definitions
      private HotelDefectMappedJobList _componentMaintenanceDetails;
      /// <summary>
      /// This is passed into the job list, and SetSave rewrites its Entity.WorkOrder collection.
      /// </summary>
      private HDMComponentDetailsViewModel _sharedObject;
      /// <summary>
      /// RaiseValuesChanged raises this whenever the job list invokes its RaiseExternalChange
      /// callback.
      /// </summary>
      public Action ValuesChanged;
      private string _vesselParticularGroupId;
      private string _componentId;
      private string _vesselId;
      private string _jobId;
      private bool _isInViewMode;
      private UserMenuItem _selectedVessel;

      public HotelDefectMappedJobList ComponentMaintenanceDetails
      {
         get => _componentMaintenanceDetails;
         set => Set(() => ComponentMaintenanceDetails, ref _componentMaintenanceDetails, value);
      }

      public HDMComponentDetailsViewModel SharedObject
      {
         get => _sharedObject;
         set => Set(() => SharedObject, ref _sharedObject, value);
      }

      public bool IsInViewMode
      {
         get => _isInViewMode;
         set => Set(() => IsInViewMode, ref _isInViewMode, value);
      }

      public UserMenuItem SelectedVessel
      {
         get => _selectedVessel;
         set => Set(() => SelectedVessel, ref _selectedVessel, value);
      }

      #endregion

      public HotelDefectMaintenanceSubTabViewModel(INavigationContext context, string vesselParticularGroupId, string componentId
         , HDMComponentDetailsViewModel sharedObject, UserMenuItem selectedVessel, bool isInViewMode)
         : base(context, "DETAILS", true, true)
      {
         //subscribe message for new job id
         Messenger.Default.Register<string>(this, ID, SetJobId);
         _selectedVessel = selectedVessel;
         // With a null vessel, _vesselId is left null instead of throwing.
         _vesselId = selectedVessel?.Identifier;
         _vesselParticularGroupId = vesselParticularGroupId;
         _componentId = componentId;

         SharedObject = sharedObject;
         IsInViewMode = isInViewMode;

         // Refresh is called last, so the job list is built after SharedObject and IsInViewMode
         // are already set.
         Refresh(null);
      }

      public HotelDefectMaintenanceSubTabViewModel() : base(Default.NavigationContext.DesignContext(), "DETAILS", true)
      {
         if (IsInDesignMode)
         {
            ComponentMaintenanceDetails = new HotelDefectMappedJobList();
         }
      }

      public override void Refresh(object parameter)
      {
         // Each refresh builds a fresh list from the current SharedObject, vessel and view mode;
         // list edits reach ValuesChanged through RaiseValuesChanged.
         ComponentMaintenanceDetails = new HotelDefectMappedJobList(NavigationContext, SharedObject, _selectedVessel, IsInViewMode)
         {
            RaiseExternalChange = new Action(RaiseValuesChanged)
         };
         // The returned task is kept in a local and not awaited, so Refresh returns without
         // waiting for the dropdowns.
         var task = ComponentMaintenanceDetails.GetDropdowns();
      }
      public override bool Validate()
      {
         // The list is validated before the base check, so its validation still runs when
         // base.Validate() fails; inside && it would be skipped.
         var isDetailsValid = ComponentMaintenanceDetails.Validate();
         return base.Validate() && isDetailsValid;
      }

      private void RaiseValuesChanged()
      {
         ValuesChanged?.Invoke();
      }

      private void SetJobId(string jobId)
      {
         _jobId = jobId;
      }

      public void SetSave()
      {
         // When validation fails, nothing on the shared entity is touched.
         if (!Validate())
         {
            return;
         }
         if (SharedObject.Entity.WorkOrder == null)
         {
            // WorkOrder is made non-null before the list saves into it.
            SharedObject.Entity.WorkOrder = new List<HDMWorkOrder>();
         }
         if (ComponentMaintenanceDetails != null)
         {
            ComponentMaintenanceDetails.SetSave();
         }
         // This collects the ids of rows that are dirty, deleted or have no work-order id; a row
         // without an id adds a null or blank entry.
         var scheduleTaskIds = ComponentMaintenanceDetails?.Where(x => x.IsDirty || x.IsDeleted || string.IsNullOrWhiteSpace(x.WorkOrderId)).Select(x => x.WorkOrderId).ToList();

         // For example, say the entity holds work orders A, B and C. If the list marks only B
         // dirty, the ids are [B] and WorkOrder becomes [B]. If no row qualifies but C has
         // IsDeleted set, it becomes [C]. If neither holds, it becomes null.
         if (SharedObject.Entity.WorkOrder != null && SharedObject.Entity.WorkOrder.Any() && scheduleTaskIds != null)
         {
            if (scheduleTaskIds.Any())
            {
               SharedObject.Entity.WorkOrder = SharedObject.Entity.WorkOrder.Where(x => scheduleTaskIds.Contains(x.WorkOrderId)).ToList();
            }
            else if (SharedObject.Entity.WorkOrder.Any(x => x.IsDeleted))
            {
               SharedObject.Entity.WorkOrder = SharedObject.Entity.WorkOrder.Where(x => x.IsDeleted).ToList();
            }
            else
            {
               SharedObject.Entity.WorkOrder = null;
            }
         }
         else
         {
            // A null job list or an empty work-order list also ends as null.
            SharedObject.Entity.WorkOrder = null;
         }
      }

      public void UpdateViewMode()
      {
         // The tab's IsInViewMode is pushed into the list before it is asked to update, so the
         // list switches using this tab's current flag.
         if (ComponentMaintenanceDetails != null)
         {
            ComponentMaintenanceDetails.IsInViewMode = IsInViewMode;
            ComponentMaintenanceDetails.UpdateViewMode();
         }
      }

      #region Clean up

      public override void Cleanup()
      {
         // The same ID token and handler used at construction are unregistered, so job-id messages
         // stop reaching this tab.
         Messenger.Default.Unregister<string>(this, ID, SetJobId);

         if (ComponentMaintenanceDetails != null)
         {
            // The list's items are cleaned up, the list is emptied, and then the list itself is
            // cleaned up before the reference is dropped.
            ComponentMaintenanceDetails.CleanupItems();
            ComponentMaintenanceDetails.Clear();
            ComponentMaintenanceDetails.Cleanup();
            ComponentMaintenanceDetails = null;
         }
         if (SharedObject != null)
         {
            // The shared component view model is cleaned up here, so it should not be used once
            // this tab is cleaned up.
            SharedObject.Cleanup();
            SharedObject = null;
         }

         if (ValuesChanged != null)
         {
            ValuesChanged = null;
         }

         if (_selectedVessel != null)
         {
            _selectedVessel = null;
         }

         // The base cleanup runs last, after this tab's own references are released.
         base.Cleanup();
      }
      #endregion
   }
}
