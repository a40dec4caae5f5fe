/*
 * A bindable row for a component, holding its description, geometry text, id and a selection flag.
 * Each setter hands the new value, its backing field and the property expression to the base class
 * Set helper in the MVVM Light style, which stores the value and notifies bound views.
 */
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Assets = EvraTo.Framework.Resource.Lookup.Asset;
using Catalogues = EvraTo.Framework.Resource.Lookup.Catalogues;
using GetLookupKeys = EvraTo.Framework.Resource.Lookup.GetLookupKeys;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class DummyComponenetItemViewModel : Common.ViewModel.BaseViewModel
    {
        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                Set(() => Description, ref _description, value);
            }
        }
        private string _componentGeometry;
        public string ComponentGeometry
        {
            get { return _componentGeometry; }
            set
            {
                Set(() => ComponentGeometry, ref _componentGeometry, value);
            }
        }

        private string _componentId;
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                // The id is a plain string kept as given; nothing here checks it for null, empty
                // or uniqueness across rows.
                Set(() => ComponentId, ref _componentId, value);
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The selection flag lives on the row itself, so a bound list can read which rows
                // are picked straight from its items.
                Set(() => IsSelected, ref _isSelected, value);
            }
        }
    }
}
