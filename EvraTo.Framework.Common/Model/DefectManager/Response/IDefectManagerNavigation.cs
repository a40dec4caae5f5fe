namespace EvraTo.Framework.Common.Model.DefectManager.Response
{
    public interface IDefectManagerNavigation
    {
    }
}
