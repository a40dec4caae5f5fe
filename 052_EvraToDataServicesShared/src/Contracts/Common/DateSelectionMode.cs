namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public enum DateSelectionMode
    {
        Single,
        Multiple,
    }
}
