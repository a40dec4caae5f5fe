/*
 * Drives a two-tab dialog of pending component requests and request history for one selected
 * vessel. Refresh unpacks a dictionary parameter into fields, builds the tab collection with the
 * selected vessel on the first call only, then refreshes the tabs. Cleanup releases the tabs so a
 * later Refresh creates them again.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.ComponentRequests
{
    public class PendingComponentDialogViewModel : BaseNavigationViewModel
    {
        #region Member

        private string _vesselId;
        private string _parentId;
        private UserMenuItem _selectedVessel;
        private TabCollectionViewModel _items;

        #endregion

        #region Property

        public TabCollectionViewModel Items
        {
            get { return this._items; }
            set { Set(() => this.Items, ref this._items, value); }
        }

        #endregion

        #region Constructors

        public PendingComponentDialogViewModel() : base("Pending Component Requests", "Pending component requests dialog.", (BaseIconViewModel)null)
        {
            // Only the designer gets tabs here; at runtime Items stays null until the first
            // Refresh.
            if (this.IsInDesignMode)
            {
                this.Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new PendingComponentsTabViewModel(), new ComponentRequestHistoryTabViewModel());
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Parameters must be extracted first because the tabs are built from _selectedVessel; once
        /// built, a later call with a different vessel does not rebuild them.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            this.ExtractParameters(parameter);
            this.InitialiseTabs();
            this.RefreshTabs();
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves all fields as they were.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // A missing key throws KeyNotFoundException, while a value that is not a
                    // UserMenuItem becomes null.
                    this._selectedVessel = parameters["SelectedVessel"] as UserMenuItem;
                    this._parentId = Convert.ToString(parameters["ParentId"]);
                    // When no vessel is supplied, _vesselId keeps its previous value.
                    if (this._selectedVessel != null)
                    {
                        this._vesselId = this._selectedVessel.Identifier;
                    }
                }
            }
        }

        private void InitialiseTabs()
        {
            if (this._items == null)
            {
                // CloseAction lets the pending tab close this dialog through CloseAfterSave after
                // it saves.
                this.Items = new TabCollectionViewModel(base.NavigationContext, new PendingComponentsTabViewModel(base.NavigationContext, this._selectedVessel) { CloseAction = this.CloseAfterSave },
                    new ComponentRequestHistoryTabViewModel(base.NavigationContext, this._selectedVessel));
            }
        }

        private void RefreshTabs()
        {
            if (this._items != null)
            {
                // Null is passed because each tab already got its context and vessel when it was
                // constructed.
                this.Items.Refresh(null);
            }
        }

        public override void Cleanup()
        {
            if (this._items != null)
            {
                _items.Cleanup();
                // Clearing the field lets InitialiseTabs build fresh tabs on the next Refresh.
                this._items = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
