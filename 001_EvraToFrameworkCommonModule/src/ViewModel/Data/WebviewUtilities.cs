using Newtonsoft.Json;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Parses JSON messages raised by a browser view into a caller-chosen type.
    /// </summary>
    public static class WebviewUtilities
    {
        public static T ExtractWebviewEvents<T>(string message)
        {
            // Null, empty or whitespace-only messages yield default(T) instead of reaching the
            // parser.
            if (!string.IsNullOrWhiteSpace(message))
            {
                return JsonConvert.DeserializeObject<T>(message);
            }
            return default;
        }
    }
}
