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
    }
}
