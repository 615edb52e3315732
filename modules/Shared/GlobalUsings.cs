// Names the code writes without the namespace that declares them.
// NucleusEnumerators.X with only "using Shared;" (Shared.NucleusEnumerators is a namespace).
global using NucleusEnumerators = Shared.NucleusEnumerators;
// "Tools" is Shared.Tools where a file imports both Shared and WSecurity (WSecurity.Tools is written qualified).
global using Tools = Shared.Tools;
