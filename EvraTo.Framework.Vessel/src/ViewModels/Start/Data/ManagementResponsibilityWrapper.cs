/*
 * Wraps one vessel responsibility type as a selectable item; changing IsSelected raises the
 * SelectionChanged action.
 */
using System;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class ManagementResponsibilityWrapper : BaseWrapper<VesselResponsibilityTypeEntity>
    {
        /// <summary>
        /// The owner assigns this public field; while it is null, selection changes notify only
        /// through the property.
        /// </summary>
        public Action SelectionChanged;

        #region Private fields

        private bool _isSelected = false;

        #endregion

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Only a change reported by Set raises SelectionChanged, so assigning the current
                // value again notifies no one.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseSelectionChanged();
                }
            }
        }

        public ManagementResponsibilityWrapper(VesselResponsibilityTypeEntity entity, INavigationContext context) : base(entity, context)
        {
            Entity = entity;
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
    }
}
