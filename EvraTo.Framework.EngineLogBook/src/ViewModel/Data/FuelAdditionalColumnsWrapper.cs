/*
 * Wraps one applicable fuel details entry with a selection flag. Assigning IsSelected notifies
 * bindings and, only when the value actually changes, passes this wrapper to OnSelectedChanged.
 * SetPrivateIsSelected sets the flag and notifies bindings without running that callback.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
   public class FuelAdditionalColumnsWrapper : ObservableObject
   {
      //Action for tracking user interaction
      public Action<FuelAdditionalColumnsWrapper> OnSelectedChanged;

      private VesselApplicableFuelDetailsResponse _additionalColumn;

      public bool IsSelected
      {
         get
         {
            return _isSelected;
         }
         set
         {
            // Set returns false when the value is unchanged, so repeated assignments do not call
            // the callback.
            if (Set(() => IsSelected, ref _isSelected, value))
            {
               if (OnSelectedChanged != null)
               {
                  OnSelectedChanged(this);
               }
            }
         }
      }

      private bool _isSelected = false;

      /// <summary>
      /// Wrapper for Additional Column to support Selection
      /// </summary>
      public VesselApplicableFuelDetailsResponse AdditionalColumn
      {
         get => _additionalColumn;
         set => Set(() => AdditionalColumn, ref _additionalColumn, value);
      }

      /// <summary>
      /// To set Private IsSelected
      /// </summary>
      /// <param name="isSelected"></param>
      public void SetPrivateIsSelected(bool isSelected)
      {
         // Writing the field directly bypasses the setter, so OnSelectedChanged is not called,
         // while the notification still updates bindings.
         _isSelected = isSelected;
         RaisePropertyChanged(() => IsSelected);
      }
   }
}
