namespace EvraTo.Framework.Common.Messaging
{
    /// <summary>
    /// What happened to the entity an <see cref="EntityChangedMessage{TEntity}"/> is about.
    /// </summary>
    public enum ChangeTypes
    {
        /// <summary>Add.</summary>
        Add,

        /// <summary>Update.</summary>
        Update,

        /// <summary>Updated.</summary>
        Updated,

        /// <summary>Added.</summary>
        Added,

        /// <summary>Edit.</summary>
        Edit,

        /// <summary>Modified.</summary>
        Modified,

        /// <summary>Created.</summary>
        Created,

        /// <summary>Refresh.</summary>
        Refresh,

        /// <summary>Delete.</summary>
        Delete,

        /// <summary>Deleted.</summary>
        Deleted,

        /// <summary>Create.</summary>
        Create,

        /// <summary>Insert.</summary>
        Insert,

        /// <summary>Change.</summary>
        Change,

        /// <summary>Changed.</summary>
        Changed,

        /// <summary>Custom.</summary>
        Custom,

        /// <summary>New.</summary>
        New,

        /// <summary>AddAction.</summary>
        AddAction,

        /// <summary>Modify.</summary>
        Modify,

        /// <summary>Save.</summary>
        Save,

        /// <summary>UpdateAction.</summary>
        UpdateAction,

        /// <summary>AfterDelete.</summary>
        AfterDelete,

        /// <summary>ClosedDialog.</summary>
        ClosedDialog,

        /// <summary>Edited.</summary>
        Edited,

        /// <summary>Saved.</summary>
        Saved,

        /// <summary>Accepted.</summary>
        Accepted,

        /// <summary>AddCompleted.</summary>
        AddCompleted,

        /// <summary>AddItem.</summary>
        AddItem,

        /// <summary>AddedOrUpdated.</summary>
        AddedOrUpdated,

        /// <summary>Amended.</summary>
        Amended,

        /// <summary>CHANGED_ACCOUNTS.</summary>
        CHANGED_ACCOUNTS,

        /// <summary>CreateNew.</summary>
        CreateNew,

        /// <summary>Data.</summary>
        Data,

        /// <summary>Delivered.</summary>
        Delivered,

        /// <summary>EditItem.</summary>
        EditItem,

        /// <summary>EntityAdded.</summary>
        EntityAdded,

        /// <summary>Inserted.</summary>
        Inserted,

        /// <summary>Invalidate.</summary>
        Invalidate,

        /// <summary>ModelUpdated.</summary>
        ModelUpdated,

        /// <summary>OrderInvoicingProperties.</summary>
        OrderInvoicingProperties,

        /// <summary>PARTIAL.</summary>
        PARTIAL,

        /// <summary>Perform.</summary>
        Perform,

        /// <summary>Print.</summary>
        Print,

        /// <summary>PropertyChanged.</summary>
        PropertyChanged,

        /// <summary>Provision.</summary>
        Provision,

        /// <summary>QueueRequest.</summary>
        QueueRequest,

        /// <summary>RefreshGrid.</summary>
        RefreshGrid,

        /// <summary>Reload.</summary>
        Reload,

        /// <summary>Removed.</summary>
        Removed,

        /// <summary>RequestMapping.</summary>
        RequestMapping,

        /// <summary>Searched.</summary>
        Searched,

        /// <summary>Select.</summary>
        Select,

        /// <summary>Selected.</summary>
        Selected,

        /// <summary>UpdateCompleted.</summary>
        UpdateCompleted,

        /// <summary>UpdatedList.</summary>
        UpdatedList,

        /// <summary>PropertyUpdated.</summary>
        PropertyUpdated,

        /// <summary>Requested.</summary>
        Requested
    }
}
