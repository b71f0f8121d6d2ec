using System.Drawing;

namespace IRAnalysis.Properties
{
    /// <summary>
    /// The windows' button and palette images, embedded as IRAnalysis.resources.NAME.png.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Every call decodes a new Bitmap, so each property read returns a separate image that the
        /// caller owns and should dispose.
        /// </summary>
        private static Bitmap Load(string name)
        {
            // The stream is left open because GDI+ needs the source stream for the bitmap's whole
            // lifetime. A name with no matching embedded resource fails here at run time, not at
            // build time.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("IRAnalysis.resources." + name + ".png"));
        }

        internal static Bitmap Logo { get { return Load("Logo"); } }
        internal static Bitmap back_color_25 { get { return Load("back_color_25"); } }
        internal static Bitmap form_Max { get { return Load("form_Max"); } }
        internal static Bitmap form_Max_e { get { return Load("form_Max_e"); } }
        internal static Bitmap from_max { get { return Load("from_max"); } }
        internal static Bitmap from_max_e { get { return Load("from_max_e"); } }
        internal static Bitmap from_min { get { return Load("from_min"); } }
        internal static Bitmap from_min_e { get { return Load("from_min_e"); } }
        internal static Bitmap from_close { get { return Load("from_close"); } }
        internal static Bitmap from_close_e { get { return Load("from_close_e"); } }
        internal static Bitmap tif_pallet_black { get { return Load("tif_pallet_black"); } }
        internal static Bitmap tif_pallet_coldest { get { return Load("tif_pallet_coldest"); } }
        internal static Bitmap tif_pallet_coolcool { get { return Load("tif_pallet_coolcool"); } }
        internal static Bitmap tif_pallet_hottest { get { return Load("tif_pallet_hottest"); } }
        internal static Bitmap tif_pallet_iron { get { return Load("tif_pallet_iron"); } }
        internal static Bitmap tif_pallet_spectra { get { return Load("tif_pallet_spectra"); } }
        internal static Bitmap tif_pallet_tyrian { get { return Load("tif_pallet_tyrian"); } }
        internal static Bitmap tif_pallet_white { get { return Load("tif_pallet_white"); } }
    }
}
