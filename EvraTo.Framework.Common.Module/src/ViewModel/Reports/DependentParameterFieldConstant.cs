/*
 * Names the Identifier field of dependent report parameters as one shared constant.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class DependentParameterFieldConstant
    {

        public const string Identifier = "Identifier";
    }
}
