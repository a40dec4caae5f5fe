using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Data
{
    [Obsolete]
    public class MappingCollectionViewModel : SpecialisedObservableCollection<MappingDetailsViewModel>, IDropTarget
    {
        public Action<IEnumerable> TransferMapping;
        public Func<IEnumerable,bool> CheckCanUnMap;
        private string _loginId;
        public string LoginId
        {
            get { return _loginId; }
            set { Set(() => LoginId, ref _loginId, value); }
        }
        #region Constructor

        public MappingCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        #endregion

        #region Public Methods

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            // When CheckCanUnMap is set and returns false, nothing is added, nothing is
            // transferred and the list stays clean.
            if (CheckCanUnMap == null || (CheckCanUnMap != null && CheckCanUnMap(selectedItems)))
            {

                // Cast the selected items to the collection type that we handle
                var selectedRoles = selectedItems.OfType<MappingDetailsViewModel>().ToList();

                //Check if any of the role is already added. If it is, do not map again.
                foreach (var role in selectedRoles)
                {
                    // Roles already present by Identifier are skipped, so mapping the same role
                    // twice adds it once.
                    var alreadyExist = Items.Any(x => x.Identifier == role.Identifier);
                    if (!alreadyExist)
                    {
                        // Any role added here loses its primary flag.
                        role.IsPrimary = false;
                        Add(role);
                    }
                }

                // Let subscribers know that the selection has been transfered
                if (TransferMapping != null) { TransferMapping(selectedItems); }

                // We are dirty because we have added an item we weren't in before
                AddIsDirty();

                // Let subscribers know that the selected items has changed
                if (OnSelectedItemsChanged != null) { OnSelectedItemsChanged(); }
            }
        }

        public void UnMapSelectedItems(IEnumerable selectedItems)
        {
            // Cast the selected items to the collection type that we handle
            var selectedRoles = selectedItems.OfType<MappingDetailsViewModel>().ToList();

            // Remove all the selected roles from this collection
            RemoveRange(selectedRoles);
        }

        #endregion

        #region IDropTarget Implementation

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            var dragItems = data.OfType<MappingDetailsViewModel>().ToList();

            // In vessel view, the role with this identifier may only be dropped for the login
            // "VesselAdmin"; a null login skips the check.
            if (IsVesselView && dragItems != null && _loginId != null && _loginId!= "VesselAdmin" && dragItems.Any(x => x.Entity.Identifier == "GLAS00000096"))
            { 
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, $"Vessel Admin role cannot be assigned to any user other than vessel admin.");
            }
            else
            {

                // transfer the selected items to the map collection
                MapSelectedItems(data);
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            CheckCanUnMap = null;
            TransferMapping = null;

            base.Cleanup();
        }

        #endregion
    }
}
