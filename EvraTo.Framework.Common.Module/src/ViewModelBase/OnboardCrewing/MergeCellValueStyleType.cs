namespace EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing
{
    /// <summary>
    /// Each value is a distinct power of two from 2 upward, so members combine by bitwise OR.
    /// </summary>
    public enum MergeCellValueStyleType
    {
        Default = 2,
        ReadOnly = 4,
        Wrap = 8, 
        SemiBoldFont = 16,
        BoldFont = 32,
        CharacterEllipsis = 64,
        Cargo = 128,
        Cargo_Grid = 256,
        NameDeptColumn = 512,
        ReadOnlyHyperLinkLight = 1024,
        ReadOnlyRankJobViewRank = 2048,
        SupplierColumn = 4096,
    }
}
