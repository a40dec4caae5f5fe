using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("EvraTo.Framework.Common.Resources")]
[assembly: AssemblyDescription("Names of the shared resources that views and code look up.")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
