/*
 * Exposes the fore, mid and after draft readings of a wrapped PortDraftDetail as bindable nullable
 * decimals. Each setter writes through to Entity only when the value differs, flags the wrapper
 * dirty through AddConditionalIsDirty, and raises a change notification; with no Entity the setter
 * does nothing and the getter yields null.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortDraftDetailViewModel : BaseEntityWrapper<PortDraftDetail>
    {
        public decimal? ForeDraft
        {
            get => Entity?.ForeDraft;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on decimal compares numeric value, so entering 2.50 over a
                    // stored 2.5 neither replaces the stored value nor marks the wrapper dirty.
                    if (!object.Equals(Entity.ForeDraft, value))
                    {
                        Entity.ForeDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForeDraft);
                }
            }
        }
        public decimal? MidDraft
        {
            get => Entity?.MidDraft;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MidDraft, value))
                    {
                        Entity.MidDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MidDraft);
                }
            }
        }
        public decimal? AfterDraft
        {
            get => Entity?.AfterDraft;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AfterDraft, value))
                    {
                        Entity.AfterDraft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfterDraft);
                }
            }
        }
    }
}
