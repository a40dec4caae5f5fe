namespace EvraTo.Framework.CrewMaintenance.Model
{
    /// <summary>
    /// Describes one crew attribute alongside its bit value.
    /// </summary>
    public class CrewAttributeDef
    {
        #region properties
        /// <summary>
        /// Gets or sets the Description value
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the BitValue value
        /// </summary>
        public int BitValue { get; set; }
        #endregion
    }
}
