// Sample-file maker for the tiffext stand-in (stubs/tiffext/tiffext.c), which replaces the camera
// maker's tiffext.dll that can't be had here. It writes a three-frame TIFF (cover, IR with
// temperatures and analysis objects, visible) through TiffextApi, in the order that
// IRAnalysisFormTif uses when it saves a file:
//   TiffSample <output.tif> ["yyyy-MM-dd HH:mm:ss" [latitude longitude]]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using TiffextDll;
using static TiffextDll.TiffextApi;

namespace TiffSample
{
    public class SampleTiff
    {
        public tiffFRAMEINFO[] Frames = new tiffFRAMEINFO[3];
        public int[][] Pixels = new int[3][];       // R | G << 8 | B << 16 | A << 24, top row first
        public tiffCOVERFRAMEINFO Cover;
        public tiffGPSINFO Gps;
        public tiffIRFRAMEINFO IrInfo;
        public float[] Temperatures;                // °C, row-major
        public tiffIMAGESHIFTINFO Shift;
        public List<object> Objects = new List<object>(); // IR_OBJ, IR_OBJ_LINE, IR_OBJ_SQUARE, IR_OBJ_ELLIPSE, IR_OBJ_POLYGON

        /// <summary>
        /// A width × height IR image of 20-40 °C (warmer to the right and downwards) in an iron-like
        /// palette, a 320 × 240 visible frame, GPS and time, and one object of each kind.
        /// </summary>
        public static SampleTiff Make(DateTime shot, double latitude, double longitude, int width = 160, int height = 120)
        {
            SampleTiff s = new SampleTiff();
            CultureInfo inv = CultureInfo.InvariantCulture;
            s.Temperatures = new float[width * height];
            s.Pixels[0] = new int[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    float v = 0.75f * x / (width - 1) + 0.25f * y / (height - 1);
                    s.Temperatures[x + y * width] = 20f + 20f * v;
                    s.Pixels[0][x + y * width] = Rgb(Clamp(3 * v), Clamp(3 * v - 1), Clamp(3 * v - 2));
                }
            s.Pixels[1] = (int[])s.Pixels[0].Clone();
            s.Pixels[2] = new int[320 * 240];
            for (int y = 0; y < 240; y++)
                for (int x = 0; x < 320; x++)
                    s.Pixels[2][x + y * 320] = y < 100 ? Rgb(0.4f, 0.6f, 1f - y / 400f) : Rgb(0.2f, 0.5f - y / 1000f, 0.2f);
            s.Frames[0] = Frame(width, height, 0, DYTTAG_IMAGETYPE_UNKONW);
            s.Frames[1] = Frame(width, height, 1, DYTTAG_IMAGETYPE_IR);
            s.Frames[2] = Frame(320, 240, 2, DYTTAG_IMAGETYPE_VI);

            s.Cover.datetime = shot.ToString("yyyy-MM-dd HH:mm:ss", inv);
            s.Cover.scannote = "sample";
            s.Cover.model = "SAMPLE-160";
            s.Cover.make = "TiffSample";
            s.Cover.cameraserialnumber = "0001";
            s.Cover.firmwareversion = "1.0";
            s.Cover.softwareversion = "1.0";

            s.Gps.time = shot.ToString("HH:mm:ss", inv);
            s.Gps.status = "A";
            s.Gps.latitute = latitude.ToString("0.000000", inv);
            s.Gps.latitutens = latitude < 0 ? "S" : "N";
            s.Gps.longitute = longitude.ToString("0.000000", inv);
            s.Gps.longituteew = longitude < 0 ? "W" : "E";
            s.Gps.speed = "0";
            s.Gps.direction = "0";
            s.Gps.date = shot.ToString("yyyy-MM-dd", inv);
            s.Gps.polarvariable = "0";
            s.Gps.altitude = "25.0";

            s.IrInfo.temperaturewidth = (uint)width;
            s.IrInfo.temperatureheight = (uint)height;
            s.IrInfo.temperature_bytes_pix = 4;
            s.IrInfo.temperatureunit = (ushort)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS;
            s.IrInfo.iremissivity = 0.95f;
            s.IrInfo.irreflecttemp = 25f;
            s.IrInfo.irdistance = 300;
            s.IrInfo.irrelativehumidity = 0.5f;
            s.IrInfo.irambienttemp = 25f;
            s.IrInfo.irfpatemp = 30f;
            s.IrInfo.irlut = (ushort)DYTIFF_VALUES.DYTTAG_IRLUT_SW_LUT_IRON;
            s.IrInfo.temperaturemax = 40f;
            s.IrInfo.temperaturemin = 20f;
            s.IrInfo.temperaturedatabytes = (uint)(width * height * 4);

            s.Shift.imageshiftbaseframe = 1;
            s.Shift.imagechopx = 20;
            s.Shift.imagechopy = 15;
            s.Shift.imagechopwidth = 280;
            s.Shift.imagechopheight = 210;

            short w4 = (short)(width / 4), h4 = (short)(height / 4);
            s.Objects.Add(new IR_OBJ("P1", (short)(2 * w4), (short)(2 * h4)));
            IR_OBJ_LINE line = new IR_OBJ_LINE { type = IR_OBJ_TYPE.IR_OBJ_LINE, name = "L1", bytes = 8, x0 = 5, y0 = (short)(3 * h4), x1 = (short)(3 * w4), y1 = (short)(3 * h4) };
            IR_OBJ_SQUARE rect = new IR_OBJ_SQUARE { type = IR_OBJ_TYPE.IR_OBJ_RECT, name = "R1", bytes = 8, x0 = 5, y0 = 5, x1 = w4, y1 = h4 };
            s.Objects.Add(line);
            s.Objects.Add(rect);
            s.Objects.Add(new IR_OBJ_ELLIPSE("E1", (short)(3 * w4), 5, (short)(4 * w4 - 5), h4));
            IR_OBJ_POLYGON poly;
            poly.type = IR_OBJ_TYPE.IR_OBJ_PLOYGON;
            poly.name = "A1";
            poly.bytes = 4 * 4;
            poly.spots = new short[] { w4, (short)(2 * h4), (short)(2 * w4 - 10), (short)(2 * h4 - 10), (short)(2 * w4), (short)(3 * h4), w4, (short)(3 * h4) };
            s.Objects.Add(poly);
            return s;
        }

        /// <summary>Writes the three frames, as IRAnalysisFormTif does when it saves.</summary>
        public void Write(string path)
        {
            IntPtr tif = TIFFdytOpen(path, "w");
            if (tif == IntPtr.Zero)
                throw new System.IO.IOException("cannot write " + path);
            try
            {
                Check(TIFF_setTIFFTag(tif), "TIFF_setTIFFTag");
                Check(TIFF_setVersion(tif), "TIFF_setVersion");
                for (int i = 0; i < 3; i++)
                {
                    if (i > 0)
                        Check(TIFF_writeFrame(tif), "TIFF_writeFrame");
                    tiffFRAMEINFO frame = Frames[i];
                    Check(TIFF_writeCurrentFrameInfo(tif, ref frame), "TIFF_writeCurrentFrameInfo");
                    if (i == 0)
                        Check(TIFF_writeCoverFrameInfo(tif, ref Cover), "TIFF_writeCoverFrameInfo");
                    else if (frame.imagetype == DYTTAG_IMAGETYPE_IR)
                    {
                        Check(TIFF_writeTemperatureData(tif, ref IrInfo), "TIFF_writeTemperatureData");
                        Check(TIFF_writeTemperature(tif, ref Temperatures[0], IrInfo.temperaturewidth, IrInfo.temperatureheight, IrInfo.temperature_bytes_pix, IrInfo.temperaturemethod), "TIFF_writeTemperature");
                        WriteObjects(tif);
                    }
                    else if (frame.imagetype == DYTTAG_IMAGETYPE_VI)
                    {
                        Check(TIFF_writeShiftInfo(tif, ref Shift), "TIFF_writeShiftInfo");
                        Check(TIFF_writeGPSInfo(tif, ref Gps), "TIFF_writeGPSInfo");
                    }
                    Check(TIFF_writeRGBACurrentFrame(tif, frame.imagewidth, frame.imageheight, ref Pixels[i][0]), "TIFF_writeRGBACurrentFrame");
                }
            }
            finally
            {
                TIFFdytClose(tif); // writes the last frame
            }
        }

        // Each object is marshalled on its own, as IRAnalysisFormTif.writeirTifObjs does.
        private void WriteObjects(IntPtr tif)
        {
            IntPtr[] objs = new IntPtr[Objects.Count];
            try
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    objs[i] = Marshal.AllocHGlobal(Marshal.SizeOf(Objects[i].GetType()));
                    Marshal.StructureToPtr(Objects[i], objs[i], false);
                }
                Check(TIFF_writeIRObjs(tif, objs, (ushort)objs.Length), "TIFF_writeIRObjs");
            }
            finally
            {
                foreach (IntPtr p in objs)
                    Marshal.FreeHGlobal(p);
            }
        }

        private static tiffFRAMEINFO Frame(int width, int height, int page, ushort type)
        {
            return new tiffFRAMEINFO
            {
                imagewidth = (uint)width, imageheight = (uint)height, compression = 5 /* LZW */, planarconfig = 1,
                photometric = 2 /* RGB */, bitspersample = 8, sampleperpixel = 3,
                pagenumber = (ushort)page, pagenumber_total = 3, imagetype = type,
            };
        }

        private static float Clamp(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }

        private static int Rgb(float r, float g, float b)
        {
            return (int)(r * 255) | (int)(g * 255) << 8 | (int)(b * 255) << 16 | unchecked((int)0xFF000000);
        }

        private static void Check(int ret, string call)
        {
            if (ret != 0)
                throw new InvalidOperationException(call + " failed");
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 2 && args.Length != 4)
            {
                Console.Error.WriteLine("usage: TiffSample <output.tif> [\"yyyy-MM-dd HH:mm:ss\" [latitude longitude]]");
                return 1;
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            DateTime shot = args.Length > 1 ? DateTime.ParseExact(args[1], "yyyy-MM-dd HH:mm:ss", inv) : DateTime.Now;
            double lat = args.Length > 2 ? double.Parse(args[2], inv) : 30.592800;
            double lon = args.Length > 2 ? double.Parse(args[3], inv) : 114.305500;
            Make(shot, lat, lon).Write(args[0]);
            Console.WriteLine(args[0]);
            return 0;
        }
    }
}
