using System;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// One page of results of a scrolling (paged) query.
    /// </summary>
    /// <typeparam name="TResult">The type of the page, usually a list of items.</typeparam>
    public class ScrollResult<TResult>
    {
        /// <summary>
        /// Creates a page of results.
        /// </summary>
        /// <param name="result">The items of the page.</param>
        /// <param name="totalPages">The number of pages of the whole query.</param>
        /// <param name="totalRecords">The number of records of the whole query.</param>
        /// <param name="pageSize">The size of a page.</param>
        /// <param name="pageNumber">The number of this page, from 1.</param>
        public ScrollResult(TResult result, int totalPages, int? totalRecords, int pageSize, int pageNumber)
        {
            Result = result;
            TotalPages = totalPages;
            TotalRecords = totalRecords;
            PageSize = pageSize;
            PageNumber = pageNumber;
        }

        /// <summary>
        /// Gets the items of the page.
        /// </summary>
        public TResult Result { get; }

        /// <summary>
        /// Gets the number of pages of the whole query.
        /// </summary>
        public int TotalPages { get; }

        /// <summary>
        /// Gets the number of records of the whole query.
        /// </summary>
        public int? TotalRecords { get; }

        /// <summary>
        /// Gets the size of a page.
        /// </summary>
        public int PageSize { get; }

        /// <summary>
        /// Gets the number of this page, from 1.
        /// </summary>
        public int PageNumber { get; }

        /// <summary>
        /// Gets a result without records: an empty page (an empty list where the page type is a list) that is
        /// also the last one.
        /// </summary>
        public static ScrollResult<TResult> EmptyResult()
        {
            var result = default(TResult);
            var type = typeof(TResult);
            if (!type.IsAbstract && !type.IsInterface && type.GetConstructor(Type.EmptyTypes) != null)
            {
                result = (TResult)Activator.CreateInstance(type);
            }

            return new ScrollResult<TResult>(result, 0, 0, 0, 0);
        }
    }
}
