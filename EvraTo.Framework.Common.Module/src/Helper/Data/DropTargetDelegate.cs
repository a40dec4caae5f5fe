/*
 * Adapts drop and can-drop callbacks to IDropTarget while holding them through MVVM Light weak
 * delegates, so the callbacks' owners can still be collected. Drop runs only while the drop target
 * is static or alive. CanDrop answers true when no check was supplied and false when the check's
 * target is gone. Cleanup nulls both delegates, after which Drop does nothing and CanDrop returns
 * true.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Helpers;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    public partial class DropTargetDelegate : IDropTarget, ICleanup
    {
        private WeakAction<IEnumerable<IDragData>> _drop;
        private WeakFunc<IEnumerable<IDragData>, bool> _canDrop;

        /// <summary>
        /// Initializes a new instance of the DropTargetDelegate class.
        /// </summary>
        /// <param name="drop"></param>
        /// <param name="canDrop"></param>
        public DropTargetDelegate(Action<IEnumerable<IDragData>> drop, Func<IEnumerable<IDragData>, bool> canDrop)
        {
            // Only drop is required; canDrop may be null.
            if (drop == null)
                throw new System.ArgumentNullException("drop");

            _drop = new WeakAction<IEnumerable<IDragData>>(drop);
            if (canDrop != null)
            {
                _canDrop = new WeakFunc<IEnumerable<IDragData>, bool>(canDrop);
            }
        }

        /// <summary>
        /// Returns the check's result only while its target can still run; a collected target
        /// yields false rather than an exception.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            if (_canDrop != null && (_canDrop.IsStatic || _canDrop.IsAlive))
                return _canDrop.Execute(data);
            else if (_canDrop != null)
                return false;

            return true;  // Can always drop if no _canDrop delegate specified.
        }

        /// <summary>
        /// Does nothing silently when the target was collected or Cleanup has run.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            if (_drop != null && (_drop.IsStatic || _drop.IsAlive))
            {
                _drop.Execute(data);
            }
        }

        /// <summary>
        /// Releases both delegates.
        /// </summary>
        public void Cleanup()
        {
            _drop = null;
            _canDrop = null;
        }
    }
}
