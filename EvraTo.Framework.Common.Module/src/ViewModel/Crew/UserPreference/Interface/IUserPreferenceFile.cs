/*
 * Contract for a JSON-file-backed collection of preference objects of one reference type, which
 * can be read, counted, cleared or edited in bulk.
 */
using System.Collections.Generic;
namespace EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface
{
    public interface IUserPreferenceFile<T> where T : class, IUserPreferenceObject
    {
        string JsonFilePath { get; }

        void AddOrUpdate(T data);

        List<T> GetObjectList();

        int GetObjectsCount();

        void RemoveAllObjects();

        /// <summary>
        /// Takes a callback that is given the full object list.
        /// </summary>
        void ModifyAllObjects(System.Action<List<T>> updateObjects);
    }
}
