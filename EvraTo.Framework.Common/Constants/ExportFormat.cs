namespace EvraTo.Framework.Common.Constants
{
    /// <summary>
    /// Formats a map or grid export is written in. The shape-file map names it; no caller in the
    /// tree reads a member yet.
    /// </summary>
    public enum ExportFormat
    {
    }
}
