/*
 * Adds two bindable values to GenericColumn: a nullable decimal cell value and a string parameter.
 * Each one raises a property-change notification through Set whenever it is assigned.
 */
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Controls.Helper;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public class ISOLoadPointAdditionalColumns : GenericColumn
    {
        /// <summary>
        /// The navigation context goes only to the base constructor. This class does no other
        /// setup.
        /// </summary>
        public ISOLoadPointAdditionalColumns(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        private decimal? _cellValue;
        public decimal? CellValue
        {
            get => _cellValue;
            set => Set(() => CellValue, ref _cellValue, value);
        }

        private string _talIdParameter;
        public string TalIdParameter
        {
            get => _talIdParameter;
            set => Set(() => TalIdParameter, ref _talIdParameter, value);
        }
    }
}
