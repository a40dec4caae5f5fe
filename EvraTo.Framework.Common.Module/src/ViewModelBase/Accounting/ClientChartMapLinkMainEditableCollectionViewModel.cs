/*
 * Keeps an editable list of client chart map link rows and records which saved rows the user
 * deletes. A delete clears the row's dirty flag and sets the row aside in DeletedAccountMasters
 * when its entity has a non-blank LkdId. It then removes the row, marks the collection dirty and
 * calls RaiseParentCommandChange so an owner can re-check its commands. Cleanup drops both the
 * deleted list and that callback.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class ClientChartMapLinkMainEditableCollectionViewModel : BaseEditableCollection<ClientChartMapLinkMainViewModel>
    {
        /// <summary>
        /// Optional owner callback, run after each delete and each command refresh; when null,
        /// nothing is notified.
        /// </summary>
        public System.Action RaiseParentCommandChange;
        #region Private Fields
        private VesselEntityType? _vesselEntityType;
        private List<ClientChartMapLinkMainViewModel> _deletedAccountMasters;
        #endregion

        #region Override Methods

        /// <summary>
        /// Blocked while a row is being edited, and when no row or a row without an entity is
        /// selected.
        /// </summary>
        protected override bool CanDelete()
        {
            return !IsInEditMode && SelectedItem != null && SelectedItem.Entity != null;
        }

        protected override void ExecuteDelete()
        {
            if (CanDelete())
            {
                SelectedItem.ClearIsDirty();
                // Only rows with a non-blank LkdId go into DeletedAccountMasters, which is created
                // on first use; other rows are just dropped from the list.
                if (!string.IsNullOrWhiteSpace(SelectedItem.Entity.LkdId))
                {
                    if (DeletedAccountMasters == null)
                    {
                        DeletedAccountMasters = new List<ClientChartMapLinkMainViewModel>();
                    }

                    DeletedAccountMasters.Add(SelectedItem);
                }
                else
                {
                    SelectedItem.ClearIsDirty();
                }

                Remove(SelectedItem);
                AddIsDirty();
                RaiseParentCommandChange?.Invoke();
            }
        }

        /// <summary>
        /// Fails for every item while the collection is empty, even if the item's own Validate
        /// would pass.
        /// </summary>
        protected override bool ValidateItem(ClientChartMapLinkMainViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && Items != null && Items.Any() && item.Validate();
        }

        protected override void RaiseCommandChanges()
        {
            RaiseParentCommandChange?.Invoke();
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (DeletedAccountMasters != null)
            {
                DeletedAccountMasters.Clear();
                DeletedAccountMasters = null;
            }

            if (RaiseParentCommandChange != null)
            {
                RaiseParentCommandChange = null;
            }

            base.Cleanup();
        }

        #endregion

        public VesselEntityType? VesselEntityType
        {
            get { return _vesselEntityType; }
            set
            {
                _vesselEntityType = value;
                RaisePropertyChanged(() => VesselEntityType);
            }
        }
    }
}
