using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("WPFPropertiesPanel")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("ObsaDex Corporation")]
[assembly: AssemblyProduct("Camtasia for .NET")]
[assembly: AssemblyCopyright("Copyright © ObsaDex Corporation 2007-2013")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

#if !UnitTestExe
// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("9d0a2277-7e8b-46b2-b916-f940ebf4166c")]
#endif

[assembly: AssemblyVersion("9.0.4.1948")]

[assembly: AllowPartiallyTrustedCallers]
