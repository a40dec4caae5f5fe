// Stand-in for LLBLGen Pro's SortExpression: an ordered list of sort clauses.
using System;
using System.Collections.ObjectModel;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    [Serializable]
    public class SortExpression : Collection<ISortClause>
    {
        public SortExpression()
        {
        }

        public SortExpression(ISortClause sortClause)
        {
            Add(sortClause);
        }
    }
}
