namespace DemoFramework.Mgr.EventObserver
{
    /// <summary>
    /// Keeps this namespace, which GameRunMgr imports, in the build; nothing of it is used.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
