namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// The reasons a non-PO invoice is authorised with, stored by their key values.
    /// </summary>
    public enum NonPoAuthorisationReason
    {
        IN
    }
}
