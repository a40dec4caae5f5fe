using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.WebDataContracts;
using EvraTo.Framework.Common.Miscellaneous;
using EvraTo.Framework.Common.Miscellaneous.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;
using System.Collections;
using EntityGenerationClass = EvraTo.Framework.Common.Miscellaneous.EntityGenerationClass;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.ConstantData;
using EvraTo.Framework.Common.DataServiceContracts.Custom;
using System.Collections.Specialized;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Editable list of client chart mapping links. Deleting a link that was already saved (it has
    /// an LkdId) keeps it in DeletedAccountMasters; a link that was never saved is simply dropped.
    /// </summary>
    public class ClientChartMapLinkMainEditableCollectionViewModel : BaseEditableCollection<ClientChartMapLinkMainViewModel>
    {
        #region Action

        public Action RaiseParentCommandChange;

        #endregion

        #region Property
        private List<ClientChartMapLinkMainViewModel> _deletedAccountMasters;

        public List<ClientChartMapLinkMainViewModel> DeletedAccountMasters
        {
            get { return _deletedAccountMasters; }
            private set { Set(() => DeletedAccountMasters, ref _deletedAccountMasters, value); }
        }

        private VesselEntityType? _vesselEntityType;
        #endregion

        public ClientChartMapLinkMainEditableCollectionViewModel(INavigationContext context, VesselEntityType? vesselEntityType, Action raiseParentCommandChange)
            : base(context)
        {
            RaiseParentCommandChange = raiseParentCommandChange;
            _vesselEntityType = vesselEntityType;
        }


        /// <summary>
        /// Loads nothing and returns an already completed task.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        protected override bool CanDelete()
        {
            return !IsInEditMode && SelectedItem != null && SelectedItem.Entity != null;
        }

        protected override void ExecuteDelete()
        {
            if (CanDelete())
            {
                // The removed item's own dirty flag is cleared, and the collection is marked dirty
                // below instead.
                SelectedItem.ClearIsDirty();

                // Only links with an LkdId are kept. The list is created on the first such delete,
                // so it stays null until then.
                if (!string.IsNullOrWhiteSpace(SelectedItem.Entity.LkdId))
                {
                    if(DeletedAccountMasters == null)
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

                // Marks the collection dirty after every delete, saved or unsaved, so the removal
                // counts as a pending change.
                AddIsDirty();
                RaiseParentCommandChange();
            }
        }

        public override object Create()
        {
            // A new row gets this collection and its RaiseCommandChanges callback, and starts
            // dirty so it counts as unsaved.
            var returnValue = new ClientChartMapLinkMainViewModel(NavigationContext, new ClientChartMapLinkMain(), true, _vesselEntityType, this, this.RaiseCommandChanges);
            returnValue.AddIsDirty();

            return returnValue;
        }

        protected override bool ValidateItem(ClientChartMapLinkMainViewModel item, IDictionary<string, object> oldValues)
        {
            // Fails whenever the collection is empty, whatever the item holds.
            return (item != null && Items != null && Items.Any() && item.Validate());
        }

        protected override void RaiseCommandChanges()
        {
            if (RaiseParentCommandChange != null)
            {
                RaiseParentCommandChange();
            }

            base.RaiseCommandChanges();
        }


        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs eventArgument)
        {
            base.OnCollectionChanged(eventArgument);

        }

        protected override void Cancel(ClientChartMapLinkMainViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                item.Cleanup();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Empties and nulls the deleted list and drops the parent callback before the base cleanup
        /// runs.
        /// </summary>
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
    }
}
