using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data
{
    public partial class CrewMappingCollectionViewModel : SpecialisedObservableCollection<ReportCrewControlResponseViewModel>, IDropTarget
    {
        public System.Action<IEnumerable> TransferMapping;
        public System.Func<IEnumerable, bool> CheckCanUnMap;

        /// <summary>
        /// A list of crew that items can be dragged into.
        /// </summary>
        public CrewMappingCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Dragged items can be dropped when the owner allows them to be mapped.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return CheckCanUnMap == null || CheckCanUnMap(data);
        }

        /// <summary>
        /// Dropped items are mapped into the list.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapSelectedItems(data);
        }

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            // With no check delegate every mapping is allowed.
            if (CheckCanUnMap == null || CheckCanUnMap != null && CheckCanUnMap(selectedItems))
            {
                var parameters = selectedItems.OfType<ReportCrewControlResponseViewModel>().ToList();

                foreach (var parameter in parameters)
                {
                    // Crew are matched on CrewId, so dropping the same crew twice adds it only
                    // once.
                    var itemExists = Items.Any(x => x.CrewId == parameter.CrewId);

                    if (itemExists == false)
                    {
                        Add(parameter);
                    }
                }

                // The full dropped set is handed on, including items that were already in the
                // list.
                TransferMapping?.Invoke(selectedItems);

                AddIsDirty();

                OnSelectedItemsChanged?.Invoke();
            }
        }
    }
}
