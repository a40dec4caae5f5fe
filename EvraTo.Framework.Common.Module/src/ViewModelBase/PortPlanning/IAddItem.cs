/*
 * Declares one parameterless AddItem action for implementers to provide.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning
{
    public interface IAddItem
    {
        void AddItem();
    }
}
