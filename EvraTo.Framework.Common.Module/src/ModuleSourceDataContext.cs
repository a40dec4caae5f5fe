namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// The two identifiers of the record a module's page shows (e.g. the vessel and the record on it),
    /// written as the page's source tags.
    /// </summary>
    /// <typeparam name="T1">The type of the first identifier.</typeparam>
    /// <typeparam name="T2">The type of the second identifier.</typeparam>
    public class ModuleSourceDataContext<T1, T2>
    {
        /// <summary>
        /// Creates the context of the record with the two given identifiers.
        /// </summary>
        public ModuleSourceDataContext(T1 key1, T2 key2)
        {
            Key1 = key1;
            Key2 = key2;
        }

        /// <summary>
        /// Gets the first identifier.
        /// </summary>
        public T1 Key1 { get; }

        /// <summary>
        /// Gets the second identifier.
        /// </summary>
        public T2 Key2 { get; }
    }
}
