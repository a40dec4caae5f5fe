/*
 * Pairs each port task action, completing, postponing to the next port and cancelling, with a
 * boolean Can check.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning
{
    public interface IPortTask
    {
        bool CanComplete();
        void Complete();

        bool CanPostPoneToNextPort();
        void PostPoneToNextPort();

        bool CanCancel();
        void Cancel();
    }
}
