namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// What the hierarchy explorer lets the user pick. The name also titles the explorer
    /// ("Select Component") and, joined to the parent id, keys the explorer's parameter.
    /// </summary>
    public enum HierarchySelection
    {
        None,
        Single,
        Multiple,
        Component,
        Category,
        Categories,
        BothCategoryComponent,
        SystemArea,
        Hierarchy,
        ComponentHierarchy,
        ComponentWindow,
        Folder,
        Equipment,
        BreadCrumb,
        SingleSelect,
        MultiSelect,
        SingleSelection,
        MultiSelection,
        MULTI,
        Component,
        ComponentSelection,
        ComponentWindow,
        ComponentHierarchy,
        MappedComponent,
        SystemArea,
        SystemAreaComponent,
        Category,
        Categories,
        BothCategoryComponent,
        Hierarchy,
        BreadCrumb,
        Folder,
        Equipment,
        Equipments,
        Machinery,
        PartNumber,
        VCAL,
        Additional,
    }
}
