using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;


// TargetFramework Attribute
[assembly: TargetFramework(".NETFramework,Version=v4.8", FrameworkDisplayName = ".NET Framework 4.8")]

[assembly: AssemblyTitle("EvraTo.Framework.WorkAndRest")]

[assembly: Guid("7BEC695F-C0F5-4B49-95E4-92894DA921F3")]
