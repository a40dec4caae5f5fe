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
