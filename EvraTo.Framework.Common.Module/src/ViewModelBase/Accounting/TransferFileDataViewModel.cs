/*
 * Wraps transfer file data for binding, passing the generation timestamp through to the entity and
 * offering it as formatted text.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class TransferFileDataViewModel : BaseEntityWrapper<TransferFileData>
    {
        public DateTime generatedOn
        {
            get
            {
                return this.Entity != null ? this.Entity.generatedOn : default(DateTime);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.generatedOn, value))
                    {
                        this.Entity.generatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.generatedOn);
                }
            }
        }

        /// <summary>
        /// Formats as two-digit day, abbreviated month name and four-digit year, using the current
        /// culture's month names. It returns null only when there is no entity.
        /// </summary>
        public string FilteredDate
        {
            get
            {
                if (this.Entity != null && this.Entity.generatedOn != null)
                    return this.Entity.generatedOn.ToString("dd MMM yyyy");
                else
                    return null;
            }
        }
    }
}
