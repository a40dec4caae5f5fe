/*
 * Wraps an OilGradeTypeDetail entity so a grade's ID, name, fuel type and emission factor can be
 * bound and edited, and adds a view-only IsChecked flag. The entity-backed properties read from
 * Entity and ignore writes when Entity is null. On a real value change they write through and call
 * AddConditionalIsDirty, and they raise PropertyChanged on every accepted assignment.
 */
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OilGradeTypeDetailViewModel : BaseEntityWrapper<OilGradeTypeDetail>
    {
        public Action OnSelectedItemChange;

        public string GrdId
        {
            get { return Entity != null ? Entity.GrdId : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GrdId);
                }
            }
        }

        public string GrdName
        {
            get { return Entity != null ? Entity.GrdName : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.GrdName, value))
                    {
                        Entity.GrdName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GrdName);
                }
            }
        }

        public string FuelType
        {
            get { return Entity != null ? Entity.FuelType : null; }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.FuelType, value))
                    {
                        Entity.FuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelType);
                }
            }
        }

        public decimal? EmissionFactor
        {
            get { return Entity != null ? Entity.EmissionFactor : default(decimal?); }
            set
            {
                if(Entity != null)
                {
                    // Boxed decimals compare by numeric value, so replacing 1.0 with 1.00 is not a
                    // change and skips the dirty call, while going from null to 0 is a change.
                    if (!object.Equals(Entity.EmissionFactor, value))
                    {
                        Entity.EmissionFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmissionFactor);
                }
            }
        }

        private bool _isChecked;
        /// <summary>
        /// Passes isStartMarkingDirty with two fixed flags to the base; it is the only constructor
        /// here, so callers must always choose the flag.
        /// </summary>
        public OilGradeTypeDetailViewModel(OilGradeTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Selection state that lives only on the view model: it is not written to Entity, never
        /// marks dirty, and raises PropertyChanged on every assignment, even an unchanged one.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }

    }}
