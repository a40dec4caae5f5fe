namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// What the hierarchy explorer lets the user pick, and how many.
    /// </summary>
    public enum HierarchySelection
    {
        None,
        Single,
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
