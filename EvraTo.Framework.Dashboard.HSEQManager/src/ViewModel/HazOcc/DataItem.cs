/*
 * Pairs a text label with an optional whole-number value.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc
{
    public class DataItem
    {
        public string Label { get; set; }
        public int? Value { get; set; }
    }
}
