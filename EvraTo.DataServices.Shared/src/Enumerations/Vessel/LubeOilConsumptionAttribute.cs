namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The attribute a lube oil consumption or ROB row records; the key is the member name.
    /// </summary>
    public enum LubeOilConsumptionAttribute
    {
        AdjustmentColumn,
        AvgBhp,
        ClosingStockColumn,
        Consumption,
        ConsumptionColumn,
        ManualAdjustment,
        MaxCyOilFeedRateApplicable,
        MinCyOilFeedRateApplicable,
        Rob,
        SumpOilInSystem,
        SupplyColumn,
        TotalRob,
    }
}
