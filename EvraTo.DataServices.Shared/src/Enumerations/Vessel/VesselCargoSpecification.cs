namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The cargo sections that apply to a vessel type; each one shows or hides its group on the
    /// cargo tab.
    /// </summary>
    public enum VesselCargoSpecification
    {
        CargoCapacity,
        ContainerHolds,
        Cranes,
        DeckCapacityAndHatchDetails,
        HatchesHolds,
        ManifoldDetails,
        CargoTankCapacityDetails,
        CarDeckLoadAndDeckArea,
    }
}
