/*
 * Holds the drill and campaign history details linked for one vessel, date range and category, and
 * keeps a count of those not marked deleted. Items arrive through the default messenger on a
 * category-specific token. The constructor registers for that token and Cleanup unregisters it, so
 * Cleanup must run to stop further deliveries. The map command opens a dialog that receives the
 * current items and the external callback. The unmap command, offered from the context menu, flags
 * the selected item as deleted, recounts, and invokes the callback. Both commands need the same
 * security permission, and unmap also needs a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class MapELBDrillCampaignDetailCollectionViewModel : BaseEntityCollection<DrillCampaignHistoryDetailViewModel>
    {
        private string _vesselId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _drillCampaignCategory;
        /// <summary>
        /// Count of items whose IsDeleted is not true; it is recomputed by UpdateEventCount after
        /// items are added or unlinked.
        /// </summary>
        private int _mappedEventCount;
        private RelayCommand _mapCommand;
        public int MappedEventCount
        {
            get { return _mappedEventCount; }
            set { Set(() => MappedEventCount, ref _mappedEventCount, value); }
        }
        public RelayCommand MapCommand
        {
            get
            {
                // The command is created once and cached, so RaiseCanExecuteChanged reaches the
                // same instance the view is bound to.
                return this._mapCommand ?? (this._mapCommand = new RelayCommand(this.MapDetails, CanMapDetails));
            }
        }

        private RelayCommand _unmapCommand;
        public RelayCommand UnmapCommand
        {
            get
            {
                return this._unmapCommand ?? (this._unmapCommand = new RelayCommand(this.UnmapDetails, CanUnmapDetails));
            }
        }
        /// <summary>
        /// Optional callback run after an unlink and handed to the map dialog; it may be null, so
        /// it is checked before it is invoked here.
        /// </summary>
        public Action RaiseExternalCommandChnages;
        public MapELBDrillCampaignDetailCollectionViewModel(INavigationContext context, string vesselId, DateTime? fromDate, DateTime? toDate, string drillCampaignCategory) : base(context)
        {
            _vesselId = vesselId;
            _fromDate = fromDate;
            _toDate = toDate;
            _drillCampaignCategory = drillCampaignCategory;
            // Because the token includes the category, only lists sent for this category reach
            // AddItems; for example, category "X" listens on "LinkDrillCampaignHistoryDetailX".
            Messenger.Default.Register<List<DrillCampaignHistoryDetail>>(this, "LinkDrillCampaignHistoryDetail" + _drillCampaignCategory, this.AddItems);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItems = new List<MenuItem>();
            menuItems.Add(new MenuItem
            {
                Label = "Unlink",
                Command = this.UnmapCommand,
                Icon = new ResourceIcon("UnMapGeometry")
            });
            return menuItems;
        }

        protected override void OnSelectedItemChanged()
        {
            // Command availability is refreshed on every selection change because unmap depends on
            // SelectedItem being non-null.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {

            if (MapCommand != null)
            {
                this.MapCommand.RaiseCanExecuteChanged();
            }
            if (this.UnmapCommand != null)
            {
                this.UnmapCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public void UpdateEventCount()
        {
            if (this.Items != null && this.Items.Any())
            {
                // Counts items where IsDeleted is false or null; for example, three items with one
                // flagged deleted gives 2.
                this.MappedEventCount = this.Items.Count(x => x.IsDeleted != true);
            }
            else
            {
                this.MappedEventCount = 0;
            }
        }

        private bool CanMapDetails()
        {
            return VMService.ModuleService.GetSecurityKey("EngineLogBook", "27CA074A-7614-4523-B5C5-112729839D20").Permission;
        }
        private bool CanUnmapDetails()
        {
            // Unlinking needs both the permission and a selected item, because UnmapDetails
            // dereferences SelectedItem.
            return
                VMService.ModuleService.GetSecurityKey("EngineLogBook", "27CA074A-7614-4523-B5C5-112729839D20").Permission
                   && this.SelectedItem != null;
        }
        private void UnmapDetails()
        {
            // The item is flagged rather than removed, so it stays in Items but is left out of the
            // count.
            this.SelectedItem.IsDeleted = true;
            this.UpdateEventCount();

            if (this.RaiseExternalCommandChnages != null)
            {
                this.RaiseExternalCommandChnages();
            }
            // The selection is cleared last because the steps above still read SelectedItem.
            this.SelectedItem = null;
        }
        private void MapDetails()
        {
            // The dialog gets a copied list of the current items, including ones flagged deleted,
            // plus the callback to run afterwards.
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>
            {
                {"VesselId", _vesselId},
                { "EndDate", _toDate},
                { "StartDate", _fromDate},
                {"CheckList", Items.ToList()},
                {"CategoryId", this._drillCampaignCategory},
                 {"ActionToBePerformed", RaiseExternalCommandChnages}
            };
            VMService.ModuleNavigationService.EngineLogBook.NavigateToMapDrillAndCampaignDialog(this.NavigationContext, navigationParameters);
        }

        private void AddItems(List<DrillCampaignHistoryDetail> linkDetails)
        {
            // A null or empty list adds nothing but still falls through to the recount.
            if (linkDetails != null && linkDetails.Any())
            {
                foreach (DrillCampaignHistoryDetail ditem in linkDetails)
                {
                    DrillCampaignHistoryDetailViewModel viewModel = new DrillCampaignHistoryDetailViewModel(ditem, this.NavigationContext) { VesselId = _vesselId };


                    base.Add(viewModel);
                }
            }

            UpdateEventCount();

        }

        public override void Cleanup()
        {
            // The token and handler must match the constructor's registration for the
            // unregistration to take effect.
            Messenger.Default.Unregister<List<DrillCampaignHistoryDetail>>(this, "LinkDrillCampaignHistoryDetail" + this._drillCampaignCategory, this.AddItems);
            this._unmapCommand = null;
            this._mapCommand = null;
            base.Cleanup();
        }

    }
}
