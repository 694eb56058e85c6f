namespace System.Runtime.CompilerServices;

/// <summary>Lets net48 compile records and init accessors.</summary>
internal static class IsExternalInit
{
}
