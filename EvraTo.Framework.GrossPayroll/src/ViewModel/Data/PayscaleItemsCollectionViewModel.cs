/*
 * A collection of pay scale items loaded by searching with Request. Refresh sends the request to
 * the core API, appends the wrapped results and then selects the item whose PayScaleId matches the
 * id stored by RefreshAndSetSelectedItemById. Editing is allowed only when the module security key
 * grants permission, checked both in CanEdit and when building the context menu. Edit navigates to
 * the add/edit screen with the item's pay scale id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayscaleItemsCollectionViewModel : BaseEntityCollection<PayScaleItemResponseViewModel>
    {
        #region private variables

        private string _psnId;

        #endregion

        #region public property

        private PayScaleItemRequest _request;

        public PayScaleItemRequest Request
        {
            get { return _request; }
            set { Set(() => Request, ref _request, value); }
        }

        public bool CanEditItem
        {
            get
            {
                // The permission is looked up on every read rather than cached.
                return VMService.ModuleService.GetSecurityKey("GrossPayroll", "6F586359-8091-4A3B-8653-14FD45456101").Permission;
            }
        }

        #endregion

        #region Constructor

        public PayscaleItemsCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        #endregion

        #region public helper
        public void RefreshAndSetSelectedItemById(string psnId)
        {
            // The id is stored before refreshing and stays set, so later refreshes reselect the
            // same item when it is present.
            _psnId = psnId;
            this.Refresh();
        }

        #endregion

        #region public override

        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            // Without a Request nothing is loaded and the selection is left unchanged.
            if (_request != null)
            {
                // A PsnType list whose first entry is -1 is replaced by null before the search;
                // for example, [-1, 2] becomes null. This changes the Request object itself, so
                // the cleared value persists for later searches.
                if (_request.PsnType != null && _request.PsnType.Any() && _request.PsnType.FirstOrDefault() == -1)
                {
                    _request.PsnType = null;
                }
                this.AddIsBusy();
                List<PayScaleItemResponse> result = null;
                // Cancellation is swallowed so result stays null, and RemoveIsBusy in finally
                // always balances AddIsBusy.
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayScaleItemsBySearch(_request, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    // Results are appended with AddRange; this method does not clear existing
                    // Items first.
                    this.AddRange(result.Select(x => new PayScaleItemResponseViewModel(x, NavigationContext)));
                }
                // Selection happens only when a matching id exists, so a missing id leaves
                // SelectedItem as it was.
                if (!string.IsNullOrWhiteSpace(_psnId) && Items.Any(x => x.PayScaleId == _psnId))
                {
                    SelectedItem = Items.FirstOrDefault(x => x.PayScaleId == _psnId);
                }
            }
        }

        protected override void ExecuteEdit(PayScaleItemResponseViewModel item)
        {
            VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditPayscaleItem(NavigationContext, item.PayScaleId);
        }

        protected override bool CanEdit()
        {
            // Both the security permission and the base rule must allow editing.
            return CanEditItem && base.CanEdit();

        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItems = new List<MenuItem>();
            // The Edit entry is added only with permission, so without it the menu is an empty
            // list.
            if (CanEditItem)
            {
                menuItems.Add(new MenuItem() { Label = "Edit", Command = EditCommand, Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("EditGeometry"), EllipseSize = 15 });
            }
            return menuItems;
        }

        public override void Cleanup()
        {
            // Drops the search request before base cleanup, so a later Refresh loads nothing.
            _request = null;
            base.Cleanup();
        }

      #endregion
    }
}
