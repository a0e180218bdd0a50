using System.Reflection;

[assembly: AssemblyTitle("FX305_SolderingStationApp")]
[assembly: AssemblyProduct("FX-305 Soldering Station Application")]
[assembly: AssemblyDescription("Monitors and sets up the FX-305 soldering station over its serial line.")]
[assembly: AssemblyCopyright("Copyright (C) 2020")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
