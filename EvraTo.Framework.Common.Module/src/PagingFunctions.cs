/* 
    this class holds the functions that convert paged request input into LLBLGen sorts and fields.
    The purpose of these functions is to reduce the amount of boilerplate code each caller needs to do these things.  
*/


using System;
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;


public static class PagingFunctions
{

    /// <summary>
    /// Treats zero as "not supplied". For a request with PageSize 0 and PageNumber 0 and a default
    /// of 25, this gives PageSize 25 and PageNumber 1, since page numbers start at 1.
    /// </summary>
    private static void SetRequestDefaults<T>(ref PagedRequest request, ref PagedResponse<T> response, int pageSize)
    {
        if (request.PageSize == 0)
        {
            request.PageSize = pageSize;
        }

        if (request.PageNumber == 0)
        {
            request.PageNumber = 1;
        }

        // The response records the size the caller asked for, or the default when none was given.
        response.RequestedPageSize = request.PageSize;

    }

    public static void SetDefaultRequestValues<T>(ref PagedRequest request, ref
        PagedResponse<T> pagedResponse, int pageSize, List<ISortClause> sortClauses)
    {

        SetRequestDefaults(ref request, ref pagedResponse, pageSize);


        // The fallback sorts are used only when the caller gave none. An empty fallback list
        // leaves the request's null or empty list unchanged.
        if (request.SortClauses == null || request.SortClauses.Count == 0){
            if (sortClauses.Count > 0){
                request.SortClauses = sortClauses;
            }
        }
    }


    /// <summary>
    /// Appends after any sorts the caller already set, creating the list when it is null.
    /// </summary>
    public static void AddServerSideSorts(ref PagedRequest request, List<ISortClause> sortClauses){

        if (request.SortClauses == null){
            request.SortClauses = new List<ISortClause>();
        }

        foreach (var sortClause in sortClauses){
            request.SortClauses.Add(sortClause);
        }
    }


    /// <summary>
    /// Replaces any existing SortClauses with one clause per Sorts entry, kept in the same order.
    /// Call this before AddServerSideSorts, or it discards the added sorts.
    /// </summary>
    public static void ConvertSorts(PagedRequest request){
    
        request.SortClauses = new List<ISortClause>();;   
        if (request.Sorts != null)
            {
                foreach (var sortInfo in request.Sorts)
                {
                    ISortClause sortClause = null;
                    var enumFieldIndex = sortInfo.ToEnum();
                    var field = EvraTo.DataServices.ShipSure.DAL.FactoryClasses.EntityFieldFactory.Create(enumFieldIndex);
                    // Any direction value other than Ascending gives a descending sort.
                    if (sortInfo.SortDirection == (int)SortDirection.Ascending){sortClause = SortClauseProducers.Ascending(field);}
                    else{sortClause = SortClauseProducers.Descending(field);}
                    request.SortClauses.Add(sortClause);
                }
            }
    }


    /// <summary>
    /// Resolves the enum type from its name string and parses the number as that enum's value. If
    /// the type is not found, Type.GetType returns null and Enum.Parse throws.
    /// </summary>
    public static IEntityField2 ConvertGroupToField(string enumType, int enumIndex)
    {
        var type = Type.GetType(enumType);
        var enumFieldIndex = (Enum)Enum.Parse(type, enumIndex.ToString());
        var field = EvraTo.DataServices.ShipSure.DAL.FactoryClasses.EntityFieldFactory.Create(enumFieldIndex);
        return field;
    }

    public static PagedResponse<T> SetupPagedResponse<T>()
    {
         // All counts start at zero, which marks the response as empty until it is filled.
         var pagedResponse = new PagedResponse<T>
        {
            PageSize = 0,
            PageNumber = 0,
            TotalRecords = 0,
            TotalPages = 0
        };
        
        return pagedResponse;
    }


}
