/*
 * Tests how the navigation service opens views through a shell, and how URL parameters are
 * encrypted. UseShell registers a recording Shell as the IShellNavigation in a fresh Unity
 * container and points the global service locator at it, so a NavigationService created afterwards
 * opens views through that shell. Each OpenView call makes a new context, navigates it to the
 * module, view and parameter, and records it, which lets the tests count the tabs opened. The
 * encryption test decrypts the result with the AES key and IV from the app settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using CommonServiceLocator;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using Unity;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// Opening views through the navigation service (a new tab, or the open tab that already shows the view), and
    /// the encrypted ids that the e-form pages are opened with.
    /// </summary>
    public class NavigationServiceTests
    {
        /// <summary>
        /// Records each context it opens instead of showing a tab.
        /// </summary>
        private sealed class Shell : IShellNavigation
        {
            public List<NavigationContext> Opened { get; } = new List<NavigationContext>();

            public INavigationContext OpenView(string modulePath, string viewName, object parameter)
            {
                var context = new NavigationContext(modulePath, viewName);
                // The parameter goes into the context, and the test shows that V1 and V2 of the
                // same view get different tabs.
                context.NavigateTo(new NavigationInfo(modulePath, viewName, parameter));
                Opened.Add(context);
                return context;
            }
        }

        private static Shell UseShell()
        {
            var shell = new Shell();
            var container = new UnityContainer();
            container.RegisterInstance<IShellNavigation>(shell);
            // Sets the global locator, so this test's shell replaces whatever an earlier test
            // registered.
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));
            return shell;
        }

        [Fact]
        public void NavigateExistingBringsForwardTheTabShowingTheViewAndOpensOneOtherwise()
        {
            var shell = UseShell();
            var service = new NavigationService();

            var first = service.NavigateExisting("Vessel", "VesselStartView", "V1");
            // Same module, view and parameter as the first call, so the open context is reused and
            // no tab is opened.
            var again = service.NavigateExisting("Vessel", "VesselStartView", "V1");
            // A different parameter counts as a different view, so a second tab opens.
            var other = service.NavigateExisting("Vessel", "VesselStartView", "V2");

            Assert.Same(first, again);
            Assert.Same(first, service.ActiveContext);
            Assert.NotSame(first, other);
            // Three requests reach the shell only twice: once for V1 and once for V2.
            Assert.Equal(2, shell.Opened.Count);

            // Closing removes the context from OpenContexts, so the next request for V1 opens a
            // fresh tab, the third.
            first.Close();
            var reopened = service.NavigateExisting("Vessel", "VesselStartView", "V1");

            Assert.NotSame(first, reopened);
            Assert.DoesNotContain(first, service.OpenContexts);
            Assert.Equal(3, shell.Opened.Count);
        }

        [Fact]
        public void NavigateNewOpensAnotherTabEachTime()
        {
            var shell = UseShell();
            var service = new NavigationService();

            service.NavigateNew("Vessel", "VesselStartView", "V1");
            service.NavigateNew("Vessel", "VesselStartView", "V1");

            Assert.Equal(2, shell.Opened.Count);
            // Both identical requests stay in OpenContexts; copying into a list gives a count of
            // the enumerable.
            Assert.Equal(2, new List<INavigationContext>(service.OpenContexts).Count);
        }

        [Fact]
        public void UrlParametersAreEncryptedWithTheConfiguredKey()
        {
            // Encrypt returns Base64 text of the AES cipher output.
            var encrypted = SecurityDecryptor.Encrypt("VES0000123");

            // The key and IV are read as Base64 from the UrlParameterKey and UrlParameterIV
            // settings, so a matching result shows Encrypt used those settings.
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(Convert.FromBase64String(ConfigurationManager.AppSettings["UrlParameterKey"]),
                Convert.FromBase64String(ConfigurationManager.AppSettings["UrlParameterIV"])))
            using (var input = new CryptoStream(new MemoryStream(Convert.FromBase64String(encrypted)), decryptor, CryptoStreamMode.Read))
            using (var reader = new StreamReader(input, Encoding.UTF8))
            {
                // The plaintext is read back as UTF-8 and must match exactly.
                Assert.Equal("VES0000123", reader.ReadToEnd());
            }
        }
    }
}
