using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.Helper.Data.Interface
{
    /// <summary>
    /// Behaviour that a control instance provider attaches to its control once the control exists.
    /// </summary>
    public interface IBehaviorHandler : ICleanup
    {
        void Attach(object controlInstance);

        void Detach();
    }
}
