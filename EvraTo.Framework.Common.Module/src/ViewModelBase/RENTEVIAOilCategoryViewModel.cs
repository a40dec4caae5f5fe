/*
 * Exposes the fields of a RENTEVIAOilCategory record as bindable properties, each one reading from
 * and writing to the Entity held by BaseEntityWrapper. The class keeps no state of its own, so
 * every value shown reflects the wrapped entity directly.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Plain field wrapper over RENTEVIAOilCategory: edits mark the record dirty only when the value
    /// changes and always raise PropertyChanged.
    /// </summary>
    public class RENTEVIAOilCategoryViewModel : BaseEntityWrapper<RENTEVIAOilCategory>
    {
        public string OilGradeTypeId
        {
            // A null Entity reads as null, and writes made then are ignored and raise nothing, so
            // the property reads as empty until an entity is wrapped.
            get => Entity == null ? null : Entity.OilGradeTypeId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content and handles null, so reassigning
                    // the same text leaves the dirty state alone while changing null to "" counts
                    // as a change.
                    if (!object.Equals(Entity.OilGradeTypeId, value))
                    {
                        Entity.OilGradeTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilGradeTypeId);
                }
            }
        }
        public string OilGradeType
        {
            get => Entity == null ? null : Entity.OilGradeType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OilGradeType, value))
                    {
                        Entity.OilGradeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilGradeType);
                }
            }
        }
        public bool IsHighSulphur
        {
            // Returns false when Entity is missing, the same value shown for a record whose flag
            // is false.
            get => Entity == null ? false : Entity.IsHighSulphur;
            set
            {
                if (Entity != null)
                {
                    // Compares plain bools, so only a real flip from false to true, or back, calls
                    // AddConditionalIsDirty.
                    if (!Entity.IsHighSulphur.Equals(value))
                    {
                        Entity.IsHighSulphur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHighSulphur);
                }
            }
        }
        public string OilCategory
        {
            get => Entity == null ? null : Entity.OilCategory;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OilCategory, value))
                    {
                        Entity.OilCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilCategory);
                }
            }
        }
        public string OilGradeSpecification
        {
            get => Entity == null ? null : Entity.OilGradeSpecification;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OilGradeSpecification, value))
                    {
                        Entity.OilGradeSpecification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilGradeSpecification);
                }
            }
        }


        /// <summary>
        /// Uses the two-argument base constructor, unlike the payslip wrapper, which also passes
        /// isNew; any new-versus-existing default is applied inside the base.
        /// </summary>
        public RENTEVIAOilCategoryViewModel(RENTEVIAOilCategory entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
