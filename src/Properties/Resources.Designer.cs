namespace Restaurador.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Restaurador.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap add_file_26 => (Bitmap)ResourceManager.GetObject("add_file_26");

        internal static Bitmap gif_load2 => (Bitmap)ResourceManager.GetObject("gif_load2");

        internal static Bitmap database_128 => (Bitmap)ResourceManager.GetObject("database_128");

        internal static Bitmap add_database_128 => (Bitmap)ResourceManager.GetObject("add_database_128");
    }
}
