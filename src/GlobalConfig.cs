using System.Reflection;

[assembly: AssemblyDescription("Tela de logon para laboratórios da NORTERO")]
[assembly: AssemblyCompany("NORTERO")]
[assembly: AssemblyCopyright("Copyright ©  2024")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("2.0.0.0")]
[assembly: AssemblyFileVersion("2.0.0.0")]

/// <summary>
/// Constants that mirror the assembly attributes for code that needs them as strings; each must be
/// changed together with its attribute above.
/// </summary>
internal static class GlobalConfig
{
    public const string AssemblyDescription = "Tela de logon para laboratórios da NORTERO";
    public const string AssemblyCompany = "NORTERO";
    public const string AssemblyCopyright = "Copyright ©  2024";
    public const string FileVersion = "2.0.0.0";
    public const string AssemblyVersion = "2.0.0.0";
}
