/*
 * Holds the roles mapped to a user and acts as a drop target, so roles can be added by command or
 * by drag and drop. Roles passed to the constructor are marked as already mapped. Roles added
 * later are marked dirty and start out as non-primary. Each role's property changes call the
 * owner's callback, so its command states can be refreshed. The owner can also supply a check that
 * may veto a mapping and a callback that receives each mapped selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapRoleCollectionViewModel : SpecialisedObservableCollection<UserRoleDetailViewModel>, IDropTarget
    {
        #region Fields

        /// <summary>
        /// Called whenever a role that this collection subscribed to raises PropertyChanged.
        /// </summary>
        public Action _raiseCommandChanges;

        #endregion

        #region Action/Delegate

        /// <summary>
        /// Receives the whole selection after a mapping is accepted, including any items that were
        /// already present and were skipped.
        /// </summary>
        public Action<IEnumerable> TransferMapping;
        /// <summary>
        /// When set, it must return true for MapSelectedItems to map anything; when null, every
        /// mapping goes ahead.
        /// </summary>
        public Func<IEnumerable, bool> CheckCanUnMap;

        #endregion

        #region Constructor

        public AddEditUserMapRoleCollectionViewModel(INavigationContext context, Action raiseCommandChanges): base(context)
        {
            _raiseCommandChanges = raiseCommandChanges;
        }


        public AddEditUserMapRoleCollectionViewModel(INavigationContext context, Action raiseCommandChanges, List<UserRoleDetail> mappedRoles)
            : base(context)
        {
            _raiseCommandChanges = raiseCommandChanges;

            if (mappedRoles != null && mappedRoles.Any())
            {
                AddRange(mappedRoles.Select(x => new UserRoleDetailViewModel(x, NavigationContext, ChangeIsPrimaryAction) {  IsAlreadyMapped = true }));

                this.Items.ToList().ForEach(x => x.PropertyChanged += Role_PropertyChanged);
            }
        }

        /// <summary>
        /// Clears IsPrimary on every role with a different Identifier once one role becomes
        /// primary, leaving the chosen role as the only primary one.
        /// </summary>
        void ChangeIsPrimaryAction(UserRoleDetail userRoleDetail)
        {
            if(userRoleDetail != null)
            {
                if (userRoleDetail.IsPrimary == true)
                {
                    foreach (UserRoleDetailViewModel item in this.Items)
                    {
                        if (userRoleDetail.Identifier != item.Identifier)
                        {
                            item.IsPrimary = false;
                        }
                    }
                }
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Roles whose Identifier is already in the collection are skipped. For example, mapping
        /// roles A and B while A is present adds only B. Items that are not UserRoleDetailViewModel
        /// are ignored.
        /// </summary>
        public void MapSelectedItems(IEnumerable selectedItems)
        {
            if (CheckCanUnMap == null || (CheckCanUnMap != null && CheckCanUnMap(selectedItems)))
            {
                IEnumerable<UserRoleDetailViewModel> roles = selectedItems.OfType<UserRoleDetailViewModel>().ToList();

                foreach (var role in roles)
                {
                    bool isRoleIsPresentInList = Items.Any(x => x.Identifier == role.Identifier);

                    if (!isRoleIsPresentInList)
                    {
                        // New roles start out as non-primary, so a mapping never brings in a
                        // second primary role.
                        role.IsPrimary = false;
                        role.AddIsDirty();
                        role.PropertyChanged += Role_PropertyChanged;
                        Add(role);
                    }
                }

                if (TransferMapping != null)
                {
                    TransferMapping(selectedItems);
                }
                // The collection is marked dirty and listeners are notified even when every
                // selected role was already present.
                AddIsDirty();
                if (OnSelectedItemsChanged != null)
                {
                    OnSelectedItemsChanged();
                }
            }
        }

        void Role_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }

        /// <summary>
        /// Removes the given roles directly, without running CheckCanUnMap or any callback.
        /// </summary>
        public void UnMapSelectedItems(IEnumerable selectedItems)
        {
            IEnumerable<UserRoleDetailViewModel> roles = selectedItems.OfType<UserRoleDetailViewModel>().ToList();

            RemoveRange(roles);
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        /// <summary>
        /// Dropped data goes through the same path as a command mapping, so only dropped items that
        /// are themselves role view models get added.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapSelectedItems(data);
        }

        public override void Cleanup()
        {
            // Clears all the owner-supplied delegates before the base cleanup runs.
            _raiseCommandChanges = null;
            CheckCanUnMap = null;
            TransferMapping = null;
            base.Cleanup();
        }

        #endregion
    }
}
