namespace NorlaLin.Properties
{
    /// <summary>
    /// The program's image resources; the original images are not shipped, so each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap info
        {
            get { return new System.Drawing.Bitmap(32, 32); }
        }
    }
}
