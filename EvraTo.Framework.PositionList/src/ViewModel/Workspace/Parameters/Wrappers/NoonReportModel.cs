using EvraTo.Framework.Common.Model.PortWeather;

namespace EvraTo.Framework.PositionList.ViewModel.Workspace.Parameters.Wrappers
{
    /// <summary>
    /// A noon report plotted on the position map, with the main engine consumption it is compared
    /// on against the charter.
    /// </summary>
    public class NoonReportModel
    {
        public NoonReportModel(SeaPassageReport entity)
        {
            Entity = entity;
        }

        public SeaPassageReport Entity { get; }

        /// <summary>
        /// Main engine consumption of the report; 0 when the report has none.
        /// </summary>
        public double Consumption
        {
            get { return Entity != null && Entity.MainEngineConsumption.HasValue ? Entity.MainEngineConsumption.Value : 0; }
        }
    }
}
