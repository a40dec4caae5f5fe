namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// What the hierarchy explorer lets the user pick. The name also titles the explorer
    /// ("Select Component") and, joined to the parent id, keys the explorer's parameter.
    /// What the hierarchy explorer lets the user pick, and how many.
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
        ComponentSelection,
        MappedComponent,
        SystemAreaComponent,
        Equipments,
        Machinery,
        PartNumber,
        VCAL,
        Additional,
        SingleSelect,
        SingleSelection,
        Multiple,
        MultiSelect,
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
        Equipment,
        Equipments,
        Machinery,
        Hierarchy,
        BreadCrumb,
        Folder,
        PartNumber,
        Additional,
        VCAL
    }
}
