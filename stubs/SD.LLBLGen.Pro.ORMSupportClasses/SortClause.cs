// Stand-in for LLBLGen Pro's SortClause: a field and the direction to sort it in.
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    [Serializable]
    public class SortClause : ISortClause
    {
        public SortClause(IEntityField2 fieldToSort, SortOperator sortOperatorToUse)
        {
            FieldToSortCore = fieldToSort ?? throw new ArgumentNullException(nameof(fieldToSort));
            SortOperatorToUse = sortOperatorToUse;
        }

        public IEntityField2 FieldToSortCore { get; }

        public SortOperator SortOperatorToUse { get; set; }

        public override string ToString()
        {
            return FieldToSortCore + (SortOperatorToUse == SortOperator.Ascending ? " ASC" : " DESC");
        }
    }
}
