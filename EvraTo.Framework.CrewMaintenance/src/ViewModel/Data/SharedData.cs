namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Pairs a payload with a string identifier; both are fixed once constructed.
    /// </summary>
    public class SharedData<T> where T: class
    {
        /// <summary>
        /// defines the UniqueId property
        /// </summary>
        public string UniqueId { get; private set; }
        /// <summary>
        /// Defines the Data property
        /// </summary>
        public T Data { get; private set; }

        /// <summary>
        /// Constructor of SharedData class
        /// </summary>
        /// <param name="data">sets the data</param>
        /// <param name="uniqueId">sets the unique id</param>
        public SharedData(T data, string uniqueId)
        {
            Data = data;
            UniqueId = uniqueId;
        }
    }
}
