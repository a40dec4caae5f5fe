/*
 * Wraps a list of defect action records as numbered item view models and decides which record may
 * be edited and what date the add/edit screen receives. The constructor numbers the records in
 * reverse order. Add and Edit both navigate to the same add/edit action screen and pass a date
 * along. CanEdit compares each item's serial number with the count stored at construction, which
 * singles out the first supplied record.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.DefectManager;

using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class ActionTakenCollectionViewModel : Common.ViewModel.BaseEntityCollection<DefectActionTakenViewModel>
    {
        private DateTime? _maxDate;
        private string _userId;
        private int _count;
        /// <summary>
        /// All arguments except the context are optional. With a null or empty list the collection
        /// starts empty and _count stays 0.
        /// </summary>
        public ActionTakenCollectionViewModel(INavigationContext context, DateTime? maxDate = null, List<DefectActionTaken> actionTakenList = null, string userId = null) : base(context)
        {
            _maxDate = maxDate;
            _userId = userId;

            if (actionTakenList != null && actionTakenList.Any())
            {
                // Serial numbers count down from the list size. For three records the first gets
                // 3, then 2, then 1, so the first record's number equals _count.
                int tCount = _count = actionTakenList.Count;
                foreach (DefectActionTaken actionTaken in actionTakenList)
                {
                    Add(new DefectActionTakenViewModel(actionTaken, NavigationContext)
                    {
                        SerialNumber = tCount--
                    });
                }
            }
        }

        protected override void ExecuteAdd()
        {
            // The date passed is the latest Date among the current items. The constructor's
            // maxDate is used only when there are no items.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditAction(NavigationContext, null, Items!=null && Items.Any() ? Items.Max(x => x.Date) : _maxDate);
        }
        protected override bool CanEdit()
        {
            // A selected item with a blank DwoId can always be edited. Otherwise only the item
            // whose serial equals _count (the first one supplied) qualifies, and only if it was
            // reported by the stored user and is not a system input.
            return SelectedItem!=null && string.IsNullOrWhiteSpace(SelectedItem.DwoId) ? SelectedItem != null : 
                SelectedItem!= null && SelectedItem.Entity!=null && SelectedItem.SerialNumber ==_count && SelectedItem.Entity.ReportedById.Equals(_userId) && (!SelectedItem.Entity.IsSystemInput);
        }
        protected override void ExecuteEdit(DefectActionTakenViewModel selectedItem)
        {
            // Edit passes the constructor's maxDate, not the latest item date that Add uses.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditAction(NavigationContext, selectedItem, _maxDate);
        }
        /// <summary>
        /// The menu has a single Edit entry bound to EditCommand, so whether it is enabled follows
        /// CanEdit.
        /// </summary>
        protected override List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            return new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>
            {
                new EvraTo.Framework.Common.ViewModel.Menu.MenuItem
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                }
            };
        }
    }
}
