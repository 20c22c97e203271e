namespace Assets.EndlessRunnerResources.Scripts
{
    /// <summary>
    /// Keeps this namespace, which GameRunMgr imports, in the build; nothing of it is used.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
