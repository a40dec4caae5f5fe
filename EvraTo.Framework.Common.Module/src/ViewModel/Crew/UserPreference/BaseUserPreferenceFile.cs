/*
 * Keeps a list of preference objects of type T in memory and mirrors it to a JSON file in the
 * crewing user-preferences folder. The constructor first passes a builder over this instance to
 * the caller's build action, then loads the file or creates it empty. Reads go through the
 * optional filter delegate and return GetClone results in a new list. AddOrUpdate,
 * RemoveAllObjects and ModifyAllObjects change the in-memory list and then rewrite the whole file,
 * unless they return early on a null argument or a missing delegate.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference
{
    public sealed partial class BaseUserPreferenceFile<T> : IUserPreferenceFile<T> where T : class, IUserPreferenceObject
    {
        private List<T> _dataObjects;
        private Func<List<T>, List<T>> _getFilteredList;
        private Action<T, List<T>> _addOrUpdateData;
        private Action<List<T>> _removeAllObjects;
        private string _jsonFilePath;

        public string JsonFilePath => _jsonFilePath;
        
        public BaseUserPreferenceFile(string fileName, Action<BaseUserPreferenceFileBuilder> buildActiions)
        {
            if (buildActiions != null)
            {
                // Runs before _jsonFilePath is assigned, so JsonFilePath is still null inside the
                // build action.
                buildActiions(new BaseUserPreferenceFileBuilder(this));
            }
            _jsonFilePath = Path.Combine(SharedFunctions.GetCrewingUserPreferences(), fileName);
            if (File.Exists(_jsonFilePath))
            {
                string jsonData = File.ReadAllText(JsonFilePath);
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    try
                    {
                        // A malformed file throws here and is swallowed, and an empty or
                        // whitespace file skips this step; either way _dataObjects stays null, and
                        // the check below falls back to an empty list without rewriting the file.
                        _dataObjects = JsonConvert.DeserializeObject<List<T>>(jsonData);
                    }
                    catch
                    {
                    }
                }
                if (_dataObjects == null)
                {
                    _dataObjects = new List<T>();
                }
            }
            else
            {
                _dataObjects = new List<T>();
                // A missing file is created at once and holds an empty JSON array.
                this.UpdateDataInJsonFile();
            }
        }

        public void AddOrUpdate(T data)
        {
            // With no add-or-update delegate the call does nothing and nothing is written.
            if (data == null || _addOrUpdateData == null)
            {
                return;
            }
            // The delegate gets the GetClone result, not the caller's instance, along with the
            // backing list to change.
            _addOrUpdateData(data.GetClone(), _dataObjects);
            UpdateDataInJsonFile();
        }

        public List<T> GetObjectList()
        {
            // Even with no filter, the projection below builds a new list, so callers never
            // receive _dataObjects itself.
            List<T> filteredDataObjects = _getFilteredList != null ? _getFilteredList(_dataObjects) : _dataObjects;
            List<T> resultDataObjects = filteredDataObjects.Select(obj => obj.GetClone()).ToList();
            return resultDataObjects;
        }

        public void RemoveAllObjects()
        {
            if (_removeAllObjects == null)
            {
                return;
            }
            _removeAllObjects(_dataObjects);
            UpdateDataInJsonFile();
        }

        public void ModifyAllObjects(Action<List<T>> updateObjects)
        {
            if (updateObjects == null)
            {
                return;
            }
            // With no filter, the callback receives _dataObjects itself; afterwards the whole
            // backing list, not the filtered view, is written.
            List<T> filteredDataObjects = _getFilteredList != null ? _getFilteredList(_dataObjects) : _dataObjects;
            updateObjects(filteredDataObjects);
            UpdateDataInJsonFile();
        }

        private void UpdateDataInJsonFile()
        {
            string jsonData = JsonConvert.SerializeObject(_dataObjects);
            File.WriteAllText(JsonFilePath, jsonData);
        }

        public int GetObjectsCount()
        {
            // Counts the filtered view, so the result can differ from the number of objects saved
            // in the file.
            List<T> filteredDataObjects = _getFilteredList != null ? _getFilteredList(_dataObjects) : _dataObjects;
            return filteredDataObjects.Count;
        }
    }
}
