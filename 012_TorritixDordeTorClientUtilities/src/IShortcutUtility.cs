namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Creates and deletes the agent's shortcuts.
    /// </summary>
    public interface IShortcutUtility
    {
        void CreateStartMenuShortcut();

        void CreateTaskBarShortcut();

        void CreateCommonDesktopShortcut();

        void CreateApplicationShortcut(string shortCutPath);

        void DeleteShortcut(string shortCutPath);

        void DeleteStartMenuShortcut();

        void DeleteTaskbarShortcut();

        void DeleteCommonDesktopShortcut();
    }
}
