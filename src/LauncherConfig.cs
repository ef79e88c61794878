/*
 * Holds a launcher's display label, executable path and optional icon path.
 */
namespace SDWorkFrame
{
    public class LauncherConfig
    {
        public string Label { get; set; }
        public string ExePath { get; set; }
        public string IconPath { get; set; }

        public LauncherConfig() { }
        /// <summary>
        /// Omitting iconPath stores an empty string, while the parameterless constructor leaves
        /// IconPath null.
        /// </summary>
        public LauncherConfig(string label, string exePath, string iconPath = "")
        {
            Label = label;
            ExePath = exePath;
            IconPath = iconPath;
        }

        public override string ToString() => $"{Label}  ({ExePath})";
    }
}
