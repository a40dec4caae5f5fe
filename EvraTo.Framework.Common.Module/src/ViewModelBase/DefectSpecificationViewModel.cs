/*
 * Adds one validation rule to the wrapped DefectSpecification: the description must not be blank.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectSpecificationViewModel : BaseEntityWrapper<DefectSpecification>
    {
        private int _sequenceNumber;

        private void CreateValidations()
        {
            // Null, empty and whitespace-only descriptions all fail. An empty message means the
            // value is valid.
            this.AddPropertyValidation(() => this.Description, () => string.IsNullOrWhiteSpace(Description) ? "Task description cannot be blank." : string.Empty);
        }
    }
}
