/*
 * Supplies the editable-collection behaviour for client chart map link rows. Create builds each
 * new row around an empty entity, giving it the vessel entity type stored by the constructor and
 * this collection as owner. RefreshItems loads nothing. Cancelling an edit only cleans up the
 * item, and a change of selection refreshes command state. The constructor must run before Create,
 * because every new row takes the vessel type stored there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;
using System.Collections;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.DataServiceContracts.Custom;
using System.Collections.Specialized;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class ClientChartMapLinkMainEditableCollectionViewModel : BaseEditableCollection<ClientChartMapLinkMainViewModel>
    {

        #region Action
        #endregion
        #region Property

        /// <summary>
        /// Only code inside this class can assign the list; outside code can read it and change its
        /// contents, but cannot replace it.
        /// </summary>
        public List<ClientChartMapLinkMainViewModel> DeletedAccountMasters
        {
            get { return _deletedAccountMasters; }
            private set { Set(() => DeletedAccountMasters, ref _deletedAccountMasters, value); }
        }
        #endregion

        public ClientChartMapLinkMainEditableCollectionViewModel(INavigationContext context, VesselEntityType? vesselEntityType, Action raiseParentCommandChange)
            : base(context)
        {
            RaiseParentCommandChange = raiseParentCommandChange;
            _vesselEntityType = vesselEntityType;
        }


        /// <summary>
        /// Completes at once without doing any work, so a refresh never reloads or replaces the
        /// items, and the token is never checked.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        public override object Create()
        {
            // The new row gets an empty entity, true for its flag, this collection and
            // RaiseCommandChanges, so edits inside the row can refresh this collection's commands.
            var returnValue = new ClientChartMapLinkMainViewModel(NavigationContext, new ClientChartMapLinkMain(), true, _vesselEntityType, this, this.RaiseCommandChanges);
            // Marked dirty at once, so a row that is added but never edited still counts as a
            // pending change.
            returnValue.AddIsDirty();

            return returnValue;
        }


        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs eventArgument)
        {
            base.OnCollectionChanged(eventArgument);

        }

        /// <summary>
        /// The saved oldValues are not written back here: the item is only cleaned up, and a null
        /// item is skipped.
        /// </summary>
        protected override void Cancel(ClientChartMapLinkMainViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                item.Cleanup();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // Every change of selection makes commands that depend on the selected row check again
            // whether they can run.
            RaiseCommandChanges();
        }
    }
}
