/*
 * Supplies the user tied to the current context as an IUser.
 */
namespace EvraTo.DataServices.Shared.Interfaces
{
    public interface IContextUserService
    {
        IUser GetCurrentUser();
    }
}
