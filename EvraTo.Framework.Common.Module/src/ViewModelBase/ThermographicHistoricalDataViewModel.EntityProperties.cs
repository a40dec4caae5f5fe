/*
 * Wraps a thermographic historical data entity for binding: each string property reads straight
 * from the wrapped Entity and writes back into it, marking the wrapper dirty only when the value
 * actually changes. The constructors pair up so that callers either hand in an existing entity or
 * let the wrapper create a fresh one. Both routes pass an isStartMarkingDirty flag that defaults
 * to true. A private helper forwards a work order history id to the planned maintenance navigation
 * service to open an image viewer.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ThermographicHistoricalDataViewModel : BaseEntityWrapper<ThermographicHistoricalData>
    {

        #region properties

        /// <summary>
        /// The getter yields null when no entity is wrapped, and the setter then does nothing at
        /// all, not even a change notification. object.Equals treats two nulls as equal, so setting
        /// null over null leaves the dirty state alone.
        /// </summary>
        public string PwhId
        {
            get
            {
                return Entity?.PwhId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so bound views refresh on
                    // every assignment while dirty tracking only reacts to real edits.
                    RaisePropertyChanged(() => PwhId);
                }
            }
        }


        public string TcmColor
        {
            get
            {
                return Entity?.TcmColor;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TcmColor, value))
                    {
                        Entity.TcmColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TcmColor);
                }
            }
        }


        public string TcmDescription
        {
            get
            {
                return Entity?.TcmDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TcmDescription, value))
                    {
                        Entity.TcmDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TcmDescription);
                }
            }
        }


        public string Remarks
        {
            get
            {
                return Entity?.Remarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }


        #endregion properties

        #region constructor
        /// <summary>
        /// The existing-entity route defaults isStartMarkingDirty to true and passes false as the
        /// base's third argument, whereas the new-entity route passes true.
        /// </summary>
        public ThermographicHistoricalDataViewModel(
            ThermographicHistoricalData entity,
            INavigationContext context) : this(
            entity,
            context,
            true)
        {
        }

        public ThermographicHistoricalDataViewModel(
            ThermographicHistoricalData entity,
            INavigationContext context,
            bool isStartMarkingDirty) : base(
                entity,
                context,
                false,
                isStartMarkingDirty)
        {
        }
        
        public ThermographicHistoricalDataViewModel(
            INavigationContext context) : this(
                context,
                true)
        {
        }

        /// <summary>
        /// Builds a blank ThermographicHistoricalData here rather than taking one from the caller,
        /// and passes true as the base's third argument.
        /// </summary>
        public ThermographicHistoricalDataViewModel(
            INavigationContext context,
            bool isStartMarkingDirty) : base(new ThermographicHistoricalData(), context, true, isStartMarkingDirty)
        {
        }

        public ThermographicHistoricalDataViewModel() : base()
        {
        }

        #endregion constructor
        #region commands
        #endregion commands

        #region methods
        /// <summary>
        /// NavigateImageViewer
        /// </summary>
        private void NavigateImageViewer(string workOrderHistoryId)
        {
            // Passes null as the second argument and true as the third; the work order history id
            // is the only caller-supplied value.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageViewer(NavigationContext, null, true, workOrderHistoryId);
        }

        #endregion methods
        #region Clean Up
        #endregion Clean Up
    }
}
