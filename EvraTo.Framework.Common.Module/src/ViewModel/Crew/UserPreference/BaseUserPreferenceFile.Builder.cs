/*
 * Fills in the three delegates of a given BaseUserPreferenceFile: how a record is added or updated
 * in a list, how a list is filtered, and how all records are removed. Each setter writes the
 * file's private field directly and returns the same builder, so the calls chain; a setter that is
 * never called leaves its field unchanged.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference.Interface;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew.UserPreference
{
    public sealed partial class BaseUserPreferenceFile<T> where T : class, IUserPreferenceObject
    {
        /// <summary>
        /// Sets the delegates of its file (add or update, filter, remove all); each call returns
        /// the builder so the calls chain.
        /// </summary>
        public sealed class BaseUserPreferenceFileBuilder
        {
            /// <summary>
            /// Holds a reference to the file, so each setter changes that file's fields in place.
            /// </summary>
            private readonly BaseUserPreferenceFile<T> _file;

            public BaseUserPreferenceFileBuilder(BaseUserPreferenceFile<T> file)
            {
                _file = file;
            }

            public BaseUserPreferenceFileBuilder SetAddOrUpdateDataAction(Action<T, List<T>> addOrUpdateData)
            {
                // A later call replaces the earlier delegate, and null is stored as given.
                _file._addOrUpdateData = addOrUpdateData;
                return this;
            }

            public BaseUserPreferenceFileBuilder SetGetFilteredListAction(Func<List<T>, List<T>> getFilteredList)
            {
                _file._getFilteredList = getFilteredList;
                return this;
            }

            public BaseUserPreferenceFileBuilder SetRemoveAllObjectsAction(Action<List<T>> removeAllObjects)
            {
                _file._removeAllObjects = removeAllObjects;
                return this;
            }
        }
    }
}
