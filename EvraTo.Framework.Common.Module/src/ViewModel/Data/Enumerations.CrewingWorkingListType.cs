using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// The crewing working lists a user can open; the Name is the caption the drop-down shows
        /// and the one the selection is matched on.
        /// </summary>
        public enum CrewingWorkingListType
        {
            [EnumValueData(Name = "Recent", KeyValue = "Recent")]
            Recent,
            [EnumValueData(Name = "Standard", KeyValue = "Standard")]
            Standard,
            [EnumValueData(Name = "Mobilisation", KeyValue = "Mobilisation")]
            Mobilisation
        }
    }
}
