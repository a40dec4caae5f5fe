// Stand-in for LLBLGen Pro's SortClauseProducers: makes sort clauses from entity fields.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class SortClauseProducers
    {
        public static ISortClause Ascending(this IEntityField2 field)
        {
            return new SortClause(field, SortOperator.Ascending);
        }

        public static ISortClause Descending(this IEntityField2 field)
        {
            return new SortClause(field, SortOperator.Descending);
        }
    }
}
