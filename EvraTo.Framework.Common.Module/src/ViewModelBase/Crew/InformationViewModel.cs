/*
 * Wraps an Information entity and exposes its Text for binding. Reads fall back to an empty string
 * without an entity, and writes reach the entity only when one exists, flagging it dirty on a real
 * change and then always raising the change notification.
 */
using System;
using EvraTo.Contracts.Custom.UserTask.DataTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public class InformationViewModel : BaseEntityWrapper<Information>
    {
        public string Text
        {
            get
            {
                return this.Entity != null ? this.Entity.Text : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Text, value))
                    {
                        this.Entity.Text = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Text);
                }
            }
        }
    }
}
