/*
 * Wraps an update result with an optional count of affected records.
 */
using System;

namespace EvraTo.DataServices.Shared.Contracts
{
    public class UpdateResponse<T>
    {
        /// <summary>
        /// Always reads true, and any assigned value is discarded.
        /// </summary>
        public bool OperationSuccess { get { return true; } set { } }
        public Int32? RecordsAffected { get; set; }
        public T Result { get; set; }
    }
}
