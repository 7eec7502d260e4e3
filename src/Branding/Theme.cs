using System.Drawing;
using Ixledor.Help.Troubleshooter;

namespace Ixledor.Branding
{
    /// <summary>
    /// The colours and names of a brand
    /// </summary>
    internal sealed class Theme
    {
        public Color ColorBackDark { get; } = Color.FromArgb(28, 48, 78);
        public Color ColorBackMediumDark { get; } = Color.FromArgb(150, 170, 200);
        public Color ColorBackLight { get; } = Color.FromArgb(236, 240, 245);
        public Color ColorButton { get; } = Color.FromArgb(220, 226, 234);
        public Color ColorFontDark { get; } = Color.FromArgb(20, 20, 20);
        public Color ColorFontLight { get; } = Color.White;
        public bool ShowHelp { get; } = true;

        /// <summary>
        /// Puts the brand's names in place of the generic names CLEC and NIC
        /// </summary>
        public string ReplaceWithBrandedNames(string text)
        {
            return text.Replace("CLEC", Nouns.CLEC).Replace("NIC", Nouns.NIC);
        }
    }

    internal static class ThemeHelper
    {
        private static readonly Theme theme = new Theme();

        public static Theme GetTheme()
        {
            return theme;
        }
    }
}
