using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// A view model's context is typed as the context class, so a design-time constructor can name the class's
    /// static design context where the inherited property of the same name is in scope.
    /// </summary>
    public class NavigationContextTests
    {
        private sealed class DesignTimeViewModel : BaseNavigationViewModel
        {
            public DesignTimeViewModel()
                : base(null, null, NavigationContext.DesignContext(), null)
            {
            }
        }

        [Fact]
        public void ADesignConstructorGetsTheDesignContext()
        {
            var model = new DesignTimeViewModel();

            Assert.NotNull(model.NavigationContext);
            Assert.Equal("Design", model.NavigationContext.ModuleName);
        }
    }
}
