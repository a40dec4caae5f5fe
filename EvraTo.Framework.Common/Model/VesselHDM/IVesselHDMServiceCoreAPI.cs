namespace EvraTo.Framework.Common.Model.VesselHDM
{
    public interface IVesselHDMServiceCoreAPI
    {
    }
}
