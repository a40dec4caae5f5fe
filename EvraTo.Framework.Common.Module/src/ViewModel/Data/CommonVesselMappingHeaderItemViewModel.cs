/*
 * Holds a display name and a parent flag for a vessel mapping header entry, with both raising
 * change notifications through the base Set.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonVesselMappingHeaderItemViewModel : BaseViewModel
    {
        private string _name;
        public string Name { get { return _name; } set { Set(() => Name, ref _name, value); } }
        private bool _isParent;
        public bool IsParent { get { return _isParent; } set { Set(() => IsParent, ref _isParent, value); } }
        /// <summary>
        /// isParent defaults to false, so passing only a name makes a non-parent entry.
        /// </summary>
        public CommonVesselMappingHeaderItemViewModel(string name, bool isParent = false)
        {
            Name = name;
            IsParent = isParent;
        }
    }
}
