namespace EvraTo.Framework.Common.Module.View.Port
{
    public partial class AcknowledgeAlertTabView
    {
    }
}
