/*
 * Start parameter that always carries a filter object, created in the constructor.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class EntityAccountingCompanyStartParameter
    {
        private EntityAccountingCompanyFilters _filter;

        public EntityAccountingCompanyFilters Filter
        {
            get
            {
                return _filter;
            }
        }

        /// <summary>
        /// _filter is always null here, so a new filter is always created. Filter has no setter, so
        /// it is never null after construction.
        /// </summary>
        public EntityAccountingCompanyStartParameter()
        {
            if (_filter == null)
            {
                _filter = new EntityAccountingCompanyFilters();
            }
        }
    }
}
