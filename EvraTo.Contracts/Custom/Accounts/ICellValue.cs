namespace EvraTo.Contracts.Custom.Accounts
{
    public interface ICellValue
    {
    }
}
