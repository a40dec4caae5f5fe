/*
 * Attribute holding one integer; SortOrder and the public _sortOrder property read and write the
 * same value.
 */
using System;
namespace EvraTo.DataServices.Shared.DataAttributes
{
    public class EUMRVVoyageAggregationPointsAttribute : Attribute
    {
        public int _sortOrder { get; set; }
        public int SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }
    }
}
