/*
 * Cuts an in-memory list into one page and wraps it in a PagedResponse with record and page
 * counts; PageSize and RequestedPageSize are left unset.
 */
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.DataServices.Shared.Helpers
{
    public class PagingHelper<T>
    {
        public static PagedResponse<List<T>> GetPagedResponse(List<T> list, int pageRequested, int pageSize)
        {
            var pagedResponse = new PagedResponse<List<T>>()
            {
                Result = new List<T>(),
                TotalRecords = 0,
                PageNumber = pageRequested
            };

            if (list != null && list.Any())
            {
                pagedResponse.TotalRecords = list.Count();
                // Pages are 1-based: 25 items, size 10, page 3 skips 20 and takes 5; page 4 skips
                // 30 and returns an empty Result with TotalPages still 0.
                var skip = pageSize * (pageRequested - 1);
                if (skip >= pagedResponse.TotalRecords) return pagedResponse;
                pagedResponse.Result = list.Select(p => p).Skip(skip).Take(pageSize).ToList();
                // A pageSize of 0 throws DivideByZeroException here.
                pagedResponse.TotalPages = ((pagedResponse.TotalRecords + pageSize) - 1) / pageSize; //ceiling
            }

            return pagedResponse;
        }
    }
}
