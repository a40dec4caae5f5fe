/*
 * Lists four kinds of landing form, and EnumValueDataAttribute ties each one to a display name and
 * a stored key value.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Data
{
    /// <summary>
    /// Members take the values 0 to 3 in declaration order, so inserting a member changes later
    /// ordinals but not their KeyValue strings.
    /// </summary>
    public enum LandingFormType
    {
        [EnumValueDataAttribute(
                      Name = "Landing to Warehouse",
                      KeyValue = "SYST00000572"
                  )]
        LandingToWarehouse,
        [EnumValueDataAttribute(
                      Name = "Landing for Calibration/Repair",
                      KeyValue = "SYST00000573"
                  )]
        LandingForCalibration,
        [EnumValueDataAttribute(
                      Name = "Landing Samples",
                      KeyValue = "SYST00000576"
                  )]
        LandingForSamplesOrOthers,
        [EnumValueDataAttribute(
                      Name = "Return Of Goods",
                      KeyValue = "SYST00000580"
                  )]
        ReturnOfGoods
    }
}
