/*
 * Loads the landing basket rows for one vessel and wraps each in an editable row view model. It
 * tags every row with the UI source given at construction. A row's selection change is passed out
 * through ExternalChange, and any property change on a row refreshes the collection's commands.
 * Nothing is loaded unless the request has a non-blank VesselId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    public class LandingBasketEditableCollection : BaseEditableCollection<LandingBasketResponseViewModel>
    {
        #region :: Public Action ::
        /// <summary>
        /// Public field invoked when a row's selection changes; while it is null, selection changes
        /// go nowhere.
        /// </summary>
        public Action ExternalChange;
        #endregion

        #region :: Declaration ::
        private LandingBasketRequest _request;
        /// <summary>
        /// Copied onto every loaded response as MlaIdUISource.
        /// </summary>
        private string _mlaIdUISource;
        #endregion

        #region :: Constructor ::
        public LandingBasketEditableCollection(INavigationContext navigationContext, LandingBasketRequest request, string mlaIdUISource)
            : base(navigationContext)
        {
            _request = request;
            _mlaIdUISource = mlaIdUISource;
        }

        /// <summary>
        /// Design-time constructor; _request stays null, so RefreshItems loads nothing.
        /// </summary>
        public LandingBasketEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                return;
            }
        }
        #endregion

        #region :: Functions ::

        #region :: Refresh ::
        public async override Task RefreshItems(CancellationToken token)
        {
            this.AddIsBusy();
            List<LandingBasketResponse> result = null;
            try
            {
                // Without a request or vessel id the service is not called and result stays null,
                // so no rows are added.
                if (this._request != null
                    && !String.IsNullOrWhiteSpace(this._request.VesselId))
                {
                    result = await this.VMService.DataService.VesselPMSService.GetLandingBasketDetail
                           (this._request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            
            if(result != null && result.Any())
            {
                result.ForEach(item => 
                {
                    item.MlaIdUISource = this._mlaIdUISource;
                });
                // Each row reports selection changes to RaiseExternalChanged and so to
                // ExternalChange.
                this.AddRange(result.Select(item => new LandingBasketResponseViewModel(item, this.NavigationContext, false) { SelectionChanged = this.RaiseExternalChanged}));
            }
            // Runs over every item in Items after the add, not only the new ones.
            // SetStartMarkDirty runs before the handler is attached, so any change it raises does
            // not reach Item_PropertyChanged.
            if (this.Items != null && this.Items.Any())
            {
                this.Items.ToList().ForEach(item =>
                {
                    item.SetStartMarkDirty();
                    item.PropertyChanged += Item_PropertyChanged;
                });
            }
        }
        #endregion

        protected override bool ValidateItem(LandingBasketResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // A non-null row validates itself; a null one falls back to the base rule.
            return item != null ? item.Validate() : base.ValidateItem(item, oldValues);
        }

        private void RaiseExternalChanged()
        {
            if (this.ExternalChange != null)
            {
                this.ExternalChange();
            }
        }
        #endregion

        /// <summary>
        /// An edit of a basket refreshes the collection's commands.
        /// </summary>
        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
