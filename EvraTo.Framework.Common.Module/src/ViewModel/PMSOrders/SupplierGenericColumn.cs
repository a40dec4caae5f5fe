/*
 * Describes one supplier column in a generic grid by adding supplier identity, a preferred flag
 * and two optional cost figures to GenericColumn. Each property has a private backing field and a
 * setter that goes through the inherited Set with that field.
 */
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    /// <summary>
    /// Values live only in these fields, not in a wrapped entity, so there is no dirty tracking
    /// here.
    /// </summary>
    public class SupplierGenericColumn : GenericColumn
    {
        private string _vivId;
        private string _supplierId;
        private string _supplierName;
        private bool _isPreferredSupplier;
        /// <summary>
        /// Both cost fields are nullable decimals, and null means no figure has been supplied.
        /// </summary>
        private decimal? _totalSupplierCost;
        private decimal? _supplierCost;

        public SupplierGenericColumn()
        {
        }

        /// <summary>
        /// Forwards the navigation context to GenericColumn. The parameterless constructor leaves
        /// the base in its default state.
        /// </summary>
        public SupplierGenericColumn(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public string VivId
        {
            get => _vivId;
            set => Set(() => VivId, ref _vivId, value);
        }
        public string SupplierId
        {
            get => _supplierId;
            set => Set(() => SupplierId, ref _supplierId, value);
        }
        public string SupplierName
        {
            get => _supplierName;
            set => Set(() => SupplierName, ref _supplierName, value);
        }
        /// <summary>
        /// Defaults to false until it is set.
        /// </summary>
        public bool IsPreferredSupplier
        {
            get => _isPreferredSupplier;
            set => Set(() => IsPreferredSupplier, ref _isPreferredSupplier, value);
        }
        public decimal? TotalSupplierCost
        {
            get => _totalSupplierCost;
            set => Set(() => TotalSupplierCost, ref _totalSupplierCost, value);
        }
        public decimal? SupplierCost
        {
            get => _supplierCost;
            set => Set(() => SupplierCost, ref _supplierCost, value);
        }
    }
}
