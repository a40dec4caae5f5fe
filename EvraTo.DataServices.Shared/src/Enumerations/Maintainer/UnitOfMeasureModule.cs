namespace EvraTo.DataServices.Shared.Enumerations.Maintainer
{
    /// <summary>
    /// The modules a unit of measure is used in, by which the unit lists are asked for.
    /// </summary>
    public enum UnitOfMeasureModule
    {
        All,
        PMSVessel,
    }
}
