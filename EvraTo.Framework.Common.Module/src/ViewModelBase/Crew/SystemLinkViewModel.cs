/*
 * Exposes a link's URL and display text for editing, writing through to the wrapped entity and
 * marking it dirty only on a real change. TrimAll sends both values back through these same
 * setters, so trimming follows the usual dirty and notification path.
 */
using System;
using EvraTo.Contracts.Custom.UserTask.DataTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Wraps a link record with a URL and display text.
    /// </summary>
    public partial class SystemLinkViewModel : BaseEntityWrapper<SystemLink>
    {
        public string Url
        {
            get
            {
                // With no entity this reads as the empty string, while the setter below drops the
                // value.
                return this.Entity != null ? this.Entity.Url : string.Empty;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Url, value))
                    {
                        this.Entity.Url = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Url);
                }
            }
        }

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

        /// <summary>
        /// Null stays null; only fields that change on trimming flag the wrapper dirty.
        /// </summary>
        public void TrimAll()
        {
            // Text is trimmed before Url, and each assignment raises PropertyChanged. For example,
            // "  Home " becomes "Home" and marks the wrapper dirty, while "Home" is reassigned
            // unchanged and only notifies.
            this.Text = this.Text?.Trim();
            this.Url = this.Url?.Trim();
        }
    }
}
