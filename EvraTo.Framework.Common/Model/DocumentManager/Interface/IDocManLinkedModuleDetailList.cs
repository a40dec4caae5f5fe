namespace EvraTo.Framework.Common.Model.DocumentManager.Interface
{
    public interface IDocManLinkedModuleDetailList
    {
        bool IsInitialized { get; set; }
    }
}
