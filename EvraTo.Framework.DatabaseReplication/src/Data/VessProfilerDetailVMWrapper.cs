/*
 * Adds validation to the vessel profiler detail view model. The entity constructor registers rules
 * requiring a non-blank profile name and both size limits set to at least 1. The parameterless
 * constructor registers none of these rules.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class VessProfilerDetailVMWrapper : VesselProfilerDetailViewModel
    {
        public VessProfilerDetailVMWrapper(VesselProfilerDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isStartMarkingDirty)
        {
            AddValidationRules();
        }

        public VessProfilerDetailVMWrapper()
        {
        }

        private void AddValidationRules()
        {
            ValidationRules.Add(GetPropertyName(() => VesselProfileName), () => string.IsNullOrWhiteSpace(VesselProfileName) ? Messages.ProfilerNameIsMandatory : null);
            // Both null and 0 fail this rule and 1 passes; the attachment limit rule below works
            // the same way.
            ValidationRules.Add(GetPropertyName(() => UpperLimitSizeInKB), () => UpperLimitSizeInKB == null || UpperLimitSizeInKB < 1 ? Messages.UpperLimitSizeShouldBeGreaterThanZero : null);
            ValidationRules.Add(GetPropertyName(() => AutoSyncAttachmentLimitInKB), () => AutoSyncAttachmentLimitInKB == null || AutoSyncAttachmentLimitInKB < 1 ? Messages.AutoSyncAttachmentLimitSizeShouldBeGreaterThanZero : null);
        }
    }
}
