/*
 * Declares the managed bindings to the native tiffext library, which reads and writes multi-frame
 * TIFF files that carry extra camera data: frame and cover info, infrared temperature layers,
 * measurement objects, image shift records and GPS records. Every function is a cdecl P/Invoke.
 * TIFFdytOpen returns an opaque handle, each per-file function takes it as its first argument, and
 * TIFFdytClose receives it at the end. The struct reads take a raw pointer to memory the caller
 * provides, while the struct writes take the struct by ref so the marshaller copies it. The nested
 * structs are marshalled in sequential layout, so their field order, types and fixed string sizes
 * decide the bytes the native side sees.
 */
using System;
using System.Runtime.InteropServices;

namespace TiffextDll
{
    /// <summary>
    /// A static holder only: the externs, constants and nested types keep no instance state, so
    /// nothing here needs constructing. tiffext.dll is located and loaded when the first extern is
    /// invoked, not when this class is referenced.
    /// </summary>
    public class TiffextApi
    {
        /// <summary>
        /// image type 图像种类，与DYTTAG_IMAGETYPEGROUP公共一起使用
        /// </summary>
        #region Image Type
        public const UInt16 DYTTAG_IMAGETYPE_UNKONW = 0;//未知图像源
        /// <summary>
        /// The image-type codes are UInt16 to match tiffFRAMEINFO.imagetype, so they can be
        /// assigned to that field without a cast.
        /// </summary>
        public const UInt16 DYTTAG_IMAGETYPE_IR = 1;//纯红外图像
        public const UInt16 DYTTAG_IMAGETYPE_VI = 2;//纯可见光图像
        public const UInt16 DYTTAG_IMAGETYPE_IRVIOVERLAY = 3;//红外可见融合图像
        public const UInt16 DYTTAG_IMAGETYPE_IRVIOUTLINE = 4;//红外轮廓图像
        public const UInt16 DYTTAG_IMAGETYPE_VIIRPIP = 5;//红外画中画图像
        #endregion

        #region Function
        /// <summary>
        /// Takes no handle and returns nothing, so it cannot act on any one open file.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern void _XTIFFInitialize();
        /// <summary>
        /// The argument is a native function pointer, for example one from
        /// Marshal.GetFunctionPointerForDelegate. The delegate behind it must stay referenced for
        /// as long as the library may call it, otherwise the garbage collector can reclaim it and
        /// the native call would jump to freed code.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TIFFdytSetErrorHandler(IntPtr TIFFdytErrorHandler);

        /// <summary>
        /// Takes the same kind of function pointer as the error-handler setter, and the same
        /// lifetime rule applies to its delegate.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TIFFdytSetWarningHandler(IntPtr TIFFdytErrorHandler);

        /// <summary>
        /// The import sets no CharSet, so both strings are marshalled as ANSI: a file name with
        /// characters outside the system code page is converted before native code sees it.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TIFFdytOpen(string fileanme, string type);

        /// <summary>
        /// Nothing on the managed side tracks or clears the handle, so after this call it must not
        /// be passed to any other function here.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void TIFFdytClose(IntPtr tiff);

        /// <summary>
        /// The native result is marshalled as a 4-byte Win32 BOOL by default, so any nonzero value
        /// becomes true.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool TIFF_validTIFFTag(IntPtr tiff);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 TIFF_getVersion(IntPtr tiff);

        /// <summary>
        /// coverinfo is a raw pointer. The caller allocates at least
        /// Marshal.SizeOf(typeof(tiffCOVERFRAMEINFO)) bytes of unmanaged memory, passes the pointer
        /// here, then converts it with Marshal.PtrToStructure and frees it. The other reads with an
        /// IntPtr struct argument follow the same pattern.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readCoverFrameInfo(IntPtr tiff, IntPtr coverinfo);
        

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readCurrentFrameInfo(IntPtr tiff, IntPtr frameinfo);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_nextFrame(IntPtr tiff);

        /// <summary>
        /// Frame indices and counts are UInt16, like the frameindex parameter of
        /// TIFF_setCurrentFrame, so no more than 65535 distinct indices can be expressed.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 TIFF_getCurrentFrameIndex(IntPtr tiff);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 TIFF_getNumberOfFrames(IntPtr tiff);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_setCurrentFrame(IntPtr tiff, UInt16 frameindex);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readGPSInfo(IntPtr tiff, IntPtr gpsinfo);

        /// <summary>
        /// Only the address of a single Int32 crosses the boundary. To pass a pixel buffer, pass
        /// ref to the first element of an int array (ref buf[0]), which pins the array for the
        /// duration of the call.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readCurrentFrameRGBA(IntPtr tiff, UInt32 imageWidth, UInt32 imageHeight, ref int imagebuf);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readTemperatureData(IntPtr tiff, IntPtr irinfo);

        /// <summary>
        /// count is out, so it need not be initialised beforehand. objs is ref, so its incoming
        /// value reaches native code and any value written back replaces it. The resulting pointer
        /// and count are in the form printIRObjsinfo takes.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readIRObjs(IntPtr tiff, ref IntPtr objs, out UInt16 count);

        /// <summary>
        /// Each array element points to one object record, such as an IR_OBJ or IR_OBJ_ELLIPSE
        /// copied into unmanaged memory with Marshal.StructureToPtr. count should equal the number
        /// of elements passed.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeIRObjs(IntPtr tiff, IntPtr[] objs, UInt16 count);

        /// <summary>
        /// As with the RGBA read, only the address of one float is passed, so a whole temperature
        /// grid goes in as ref to the first element of a float array.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readTemperature(IntPtr tiff, ref float floatbuf);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_readShiftInfo(IntPtr tiff, IntPtr shiftinfo);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_setTIFFTag(IntPtr tiff);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_setVersion(IntPtr tiff);

        /// <summary>
        /// The write functions take their struct by ref. A blittable struct such as tiffFRAMEINFO
        /// is pinned for the call, while structs containing ByValTStr strings are copied into a
        /// native buffer and back.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeCurrentFrameInfo(IntPtr tiff, ref tiffFRAMEINFO frameinfo);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeCoverFrameInfo(IntPtr tiff, ref tiffCOVERFRAMEINFO coverinfo);

        /// <summary>
        /// Marshalling copies only the temperaturedata pointer inside irinfo, not the block it
        /// points to, so that unmanaged block has to stay allocated at least until this call
        /// returns.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeTemperatureData(IntPtr tiff, ref tiffIRFRAMEINFO irinfo);

        /// <summary>
        /// floatbuf is the first element of a float array. width, height, temperature_bytes_pix and
        /// temperaturemethod share their names and types with the matching tiffIRFRAMEINFO fields.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeTemperature(IntPtr tiff, ref float floatbuf, UInt32 width, UInt32 height, UInt16 temperature_bytes_pix, UInt16 temperaturemethod);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeShiftInfo(IntPtr tiff, ref tiffIMAGESHIFTINFO shiftinfo);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeGPSInfo(IntPtr tiff, ref tiffGPSINFO gpsinfo);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeRGBACurrentFrame(IntPtr tiff, UInt32 imageWidth, UInt32 imageHeight, ref Int32 bits);
        
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TIFF_writeFrame(IntPtr tiff);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void printframeinfo(ref tiffFRAMEINFO frame);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void printcoverinfo(ref tiffCOVERFRAMEINFO cover);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void printirframeinfo(ref tiffIRFRAMEINFO irframe);

        /// <summary>
        /// Takes the pointer and count in the same form that TIFF_readIRObjs hands back.
        /// </summary>
        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void printIRObjsinfo(IntPtr objs, UInt16 count);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void printshiftinfo(ref tiffIMAGESHIFTINFO shiftinfo);

        [DllImport("tiffext.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void printGPSinfo(ref tiffGPSINFO gpsinfo);

        #endregion
        #region 自定义tag


        /// <summary>
        /// 客户自定义公 common 
        /// </summary>
        //客户自定 tag 字段
        public enum DYTIFF_VALUES:int
        {
            
            //测温IR原图中官方公价的halette LUT的值 begin
            DYTTAG_IRLUT_SW_LUT_WHITE = 1,// 0x01
            /// <summary>
            /// The palette codes are sparse and fall into three ranges: 1–20, 100–108, and the user
            /// palettes from 40000. A gap such as 3 or 11 matches no member, so a value cast from
            /// stored data can be checked with Enum.IsDefined.
            /// </summary>
            DYTTAG_IRLUT_SW_LUT_COOL = 2,// 0x02
            DYTTAG_IRLUT_SW_LUT_GLORY = 8,// 0x08
            DYTTAG_IRLUT_SW_LUT_AMBER = 9,// 0x09
            DYTTAG_IRLUT_SW_LUT_INDIGO = 10,// 0x0A
            DYTTAG_IRLUT_SW_LUT_TYRIAN = 16,// 0x10
            DYTTAG_IRLUT_SW_LUT_BLACK = 17,// 0x11
            DYTTAG_IRLUT_SW_LUT_IRON = 20,// 0x14
            //测温IR原图中官方公价的halette LUT的值 end
            //网站测温IR原图中halette官方公价的LUT表值 begin
            DYTTAG_IRLUT_SW_LUT_WHITE_NEW= 100,// 0x64
            DYTTAG_IRLUT_SW_LUT_BLACK_NEW= 101,// 0x65
            DYTTAG_IRLUT_SW_LUT_SPECTRA= 102,// 0x66
            DYTTAG_IRLUT_SW_LUT_PRISM= 103,// 0x67
            DYTTAG_IRLUT_SW_LUT_TYRIAN_NEW= 104,// 0x68
            DYTTAG_IRLUT_SW_LUT_AMBER_NEW = 105,// 0x69
            DYTTAG_IRLUT_SW_LUT_IRON_NEW= 106,// 0x6A
            DYTTAG_IRLUT_SW_LUT_HI= 107,//0x6B
            DYTTAG_IRLUT_SW_LUT_HILO= 108,//0x6C
            // 自定义用户色版 LUT表
            DYTTAG_IRLUT_SW_LUT_USER0 = 40000,// 0x9C40
            /// <summary>
            /// Every value fits in UInt16, since the largest is 40005, so casting one into
            /// tiffIRFRAMEINFO.irlut loses nothing.
            /// </summary>
            DYTTAG_IRLUT_SW_LUT_USER1 = 40001,// 0x9C41
            DYTTAG_IRLUT_SW_LUT_USER2 = 40002,// 0x9C42
            DYTTAG_IRLUT_SW_LUT_USER3 = 40003,// 0x9C43
            DYTTAG_IRLUT_SW_LUT_USER4 = 40004,// 0x9C44
            DYTTAG_IRLUT_SW_LUT_USER5=  40005,// 0x9C45
            
        }
        /// <summary>
        /// 红外图像信息
        /// </summary>
        /// <summary>
        /// 红外图像的测温图像信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct tiffIRFRAMEINFO
        {
            // 	用以空间描述测温图的大小
            public UInt32 temperaturewidth;// 测温层的宽
            public UInt32 temperatureheight;//测温曾的高
            // 	数据信息
            public UInt16 temperature_bytes_pix;//	每个数据占得字节数 1/2/4
            public UInt16 temperaturemethod;// 	describe the temperature methoddata 测温数据的类型（float\bmp...）
            /// <summary>
            /// Holds a TIFF_IMAGE_TEMPERATURE_UNIT value cast to UInt16, because that enum's
            /// underlying type is int.
            /// </summary>
            public UInt16 temperatureunit;// 测温的单位（摄氏度、华氏度...）
            // 对目标测温计算时候的参数             
            public float iremissivity;	// 物体的发射率
            public float irreflecttemp;//	反射参考温度（环境温度）
            public Int32 irdistance;//	目标距离红外镜头的距离（厘米）
            public float irrelativehumidity;// 相对湿度
            public float irambienttemp;// 大气温度1
            public float irfpatemp;// FPA温度
            public Int32 temperatureparam1;//参数1
            public Int32 temperatureparam2;//参数2
            public Int32 temperatureparam3;//参数3
            // 被测量物体的温度信息
            public Int16 temperaturezero;// 零度。这个值一般为0，如果为非0，就表示测温层温度存储的是差值。
            public UInt16 iragc;//亮度增强
            /// <summary>
            /// A DYTIFF_VALUES member has to be cast here, because the enum is int-based and this
            /// field is UInt16.
            /// </summary>
            public UInt16 irlut;// lut 使用的值
            public float temperaturemax;// 测温热图温度最大值
            public float temperaturemin;//	测温热图温度最小值
            // temperature data
            public UInt32 temperaturedatabytes;// 一帧测温数据的字节大小
            /// <summary>
            /// Marshalling copies this pointer only. The temperaturedatabytes bytes it refers to
            /// sit in unmanaged memory that this struct does not own or free.
            /// </summary>
            public IntPtr temperaturedata;//	测温数据指针
        }

        //图像in border
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct tiffIMAGESHIFTINFO
        {
            /// <summary>
            /// With default packing, two pad bytes follow this UInt16, so imagechopx starts at
            /// offset 4 and the struct spans 28 bytes. The native struct must align its fields the
            /// same way.
            /// </summary>
            public UInt16 imageshiftbaseframe;//帧索引
            public Int32 imagechopx;//图像剪切X就坐标
            public Int32 imagechopy; //剪切Y坐标
            public UInt32 imagechopwidth;//剪切图像的宽
            public UInt32 imagechopheight;// 剪切图像的高
            public Int32 imageshiftx;// 图像的offset X
            public Int32 imageshifty;// 图像的offset Y

        }
        //GPS信息
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct tiffGPSINFO
        {
            /// <summary>
            /// Each of the eleven text fields is a 256-byte ANSI buffer laid inline, 2816 bytes in
            /// all. A longer string is cut to fit, and coordinates, speed and altitude arrive as
            /// text that callers have to parse.
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string time;//时间
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string status;// 状态
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string latitute;//	纬度
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string latitutens;//	纬度方向（N/S）
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string longitute;//经度
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string longituteew;//	经度方向（E/W）
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string speed;//	速度
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string direction;// 方向
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string date;//	日期
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string polarvariable; // 磁极变化 
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string altitude; // 海拔

        }
        /// <summary>
        /// 标绘工具算法
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct tiffIRCALCUS
        {
            // 标绘工具的算法数量
            public UInt16 ir_calcu_num;
            // 算法数据的字节长度
            public UInt16 ir_calcu_bytes;
            // 数据，ir_calcu_num * ir_calcu_bytes
            public byte[] ir_calcu_data;
        }

        /// <summary>
        /// Declared without StructLayout, but C# structs default to sequential layout, so x then y
        /// take four bytes.
        /// </summary>
        public struct Data_Spot
        {
            public Int16 x;
            public Int16 y;
        }

        /// <summary>
        /// The byte underlying type keeps the type field at one byte at the start of every record
        /// struct below.
        /// </summary>
        public enum IR_OBJ_TYPE:byte
        {
            spot = 1,    // 点模式，单个点:测温点，一般称之为点测温
            line = 2,	    // 线  ：预留
            square = 3,	// 矩形：区域测温：返回区域的平均温度、最高温度、最低温度
            ellipse = 4,   // 椭圆：扩展
            triangle = 5,// 三角形：扩展
            polygon = 6,  // 多边形：扩展
            // IRAnalysis 读写分析对象时使用的名称
            IR_OBJ_SPOT = spot, IRTYPEOBJ_SPOT = spot,
            IR_OBJ_LINE = line, IRTYPEOBJ_VEC = line,
            IR_OBJ_RECT = square, IRTYPEOBJ_RECT = square,
            IR_OBJ_ELLIPSE = ellipse, IRTYPEOBJ_ELLIPSE = ellipse,
            IR_OBJ_TRIANGLE = triangle,
            IR_OBJ_PLOYGON = polygon, IRTYPEOBJ_HOT_AREA = polygon,
        };

        // 测温单位（tiffIRFRAMEINFO.temperatureunit）
        public enum TIFF_IMAGE_TEMPERATURE_UNIT
        {
            /// <summary>
            /// 0 is also the value a zero-initialised tiffIRFRAMEINFO holds in temperatureunit.
            /// </summary>
            UNIT_TYPE_UNKNOWN = 0,
            UNIT_TYPE_CELSIUS = 1,
            UNIT_TYPE_FAHRENHEIT = 2,
            UNIT_TYPE_KELVIN = 3,
        }

        // 测温点
        [StructLayout(LayoutKind.Sequential)]
        public struct IR_OBJ
        {
            /// <summary>
            /// With default packing the record header is laid out as type at offset 0, name at
            /// 1–16, one pad byte, bytes at 18, then x0 and y0 at 20 and 22, 24 bytes in all. The
            /// native record has to match this alignment.
            /// </summary>
            public IR_OBJ_TYPE type;
            /// <summary>
            /// ByValTStr with SizeConst 16 reserves 16 bytes inline, including the terminator, so
            /// at most 15 characters of name survive marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string name;
            public UInt16 bytes;
            public Int16 x0;
            public Int16 y0;

            /// <summary>
            /// Always builds a spot record. bytes = 4 counts the two Int16 coordinates that follow
            /// the header (2 × 2).
            /// </summary>
            public IR_OBJ(string _name, Int16 x, Int16 y)
            {
                type = IR_OBJ_TYPE.spot;
                name = _name;
                bytes = 4; // 数据为4字节长度
                x0 = x;
                y0 = y;
            }
        };

        // 预留
        public struct IR_OBJ_LINE
        {
            /// <summary>
            /// There is no constructor, so type and bytes stay zero unless the caller sets them.
            /// Its four Int16 coordinates take 8 bytes after the header.
            /// </summary>
            public IR_OBJ_TYPE type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string name;
            public UInt16 bytes;
            public Int16 x0;
            public Int16 y0;
            public Int16 x1;
            public Int16 y1;
        };

        // 矩形测温
        [StructLayout(LayoutKind.Sequential)]
        public struct IR_OBJ_SQUARE
        {
            /// <summary>
            /// Same fields as IR_OBJ_ELLIPSE but with no constructor, so the caller has to set type
            /// to square and bytes to the length of the coordinates.
            /// </summary>
            public IR_OBJ_TYPE type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string name;
            public UInt16 bytes;
            public Int16 x0;
            public Int16 y0;
            public Int16 x1;
            public Int16 y1;
        };

        // 域测温
        [StructLayout(LayoutKind.Sequential)]
        public struct IR_OBJ_ELLIPSE
        {
            public IR_OBJ_TYPE type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string name;
            public UInt16 bytes;
            public Int16 x0;
            public Int16 y0;
            public Int16 x1;
            public Int16 y1;

            /// <summary>
            /// bytes = 8 counts the four Int16 coordinates (4 × 2) that follow the header.
            /// </summary>
            public IR_OBJ_ELLIPSE(string _name, Int16 _x0, Int16 _y0, Int16 _x1, Int16 _y1)
            {
                type = IR_OBJ_TYPE.ellipse;
                bytes = 8; // 数据为8字节长度
                name = _name;
                x0 = _x0;
                y0 = _y0;
                x1 = _x1;
                y1 = _y1;
            }
        };

        // 域测温
        [Serializable]
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct IR_OBJ_TRIANGLE
        {
            public IR_OBJ_TYPE type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string name;
            public UInt16 bytes;
            public Int16 x0;
            public Int16 y0;
            public Int16 x1;
            public Int16 y1;
            public Int16 x2;
            public Int16 y2;

            /// <summary>
            /// bytes = 12 counts six Int16 coordinates (6 × 2), which is three points.
            /// </summary>
            public IR_OBJ_TRIANGLE(string _name, Int16 _x0, Int16 _y0, Int16 _x1, Int16 _y1, Int16 _x2, Int16 _y2)
            {
                type = IR_OBJ_TYPE.triangle;
                bytes = 12; // 数据为12字节长度
                name = _name;
                x0 = _x0;
                y0 = _y0;
                x1 = _x1;
                y1 = _y1;
                x2 = _x2;
                y2 = _y2;
            }
        };

        // 域测温
        [StructLayout(LayoutKind.Sequential)]
        public struct IR_OBJ_POLYGON
        {
            public IR_OBJ_TYPE type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string name;
            /// <summary>
            /// At 4 bytes per point, as in IR_OBJ, bytes = 40 describes 10 points, that is 20 Int16
            /// values in spots.
            /// </summary>
            public UInt16 bytes;
            /// <summary>
            /// The x, y values follow the header inline, at most IR_OBJ_SPOTS.Max of them; the
            /// point count comes from bytes.
            /// </summary>
            public IR_OBJ_SPOTS spots;   // 这里参考的TAG_SPOT值
        };

        /// <summary>
        /// Fixed-size inline spot list of IR_OBJ_POLYGON. It is set from an Int16[] and indexed
        /// like one; the values are always marshalled as Max Int16, zero after the given ones.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IR_OBJ_SPOTS
        {
            /// <summary>
            /// 512 Int16 values marshal as 1024 inline bytes, so every polygon record has the same
            /// size no matter how few points it holds.
            /// </summary>
            public const int Max = 512;
            /// <summary>
            /// ByValArray needs the array to have exactly SizeConst elements when it is marshalled,
            /// which is why the conversion always allocates Max.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = Max)]
            private Int16[] values;

            /// <summary>
            /// Only instances built through the conversion below own an array. On a default
            /// instance values is null and indexing throws. Valid indices run from 0 to 511.
            /// </summary>
            public Int16 this[int i] { get { return values[i]; } }

            /// <summary>
            /// Copies rather than wraps its input. A 3-element array gives those 3 values followed
            /// by 509 zeros, a 600-element array keeps only its first 512, and a null array throws
            /// at spots.Length.
            /// </summary>
            public static implicit operator IR_OBJ_SPOTS(Int16[] spots)
            {
                IR_OBJ_SPOTS s;
                s.values = new Int16[Max];
                Array.Copy(spots, s.values, Math.Min(spots.Length, Max));
                return s;
            }
        };

        // 测温对象
        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        public struct tiffIROBJS
        {
            // 测温对象数量
            public UInt16 ir_obj_num;
            // 测温对象数据总长度
            public UInt16 ir_obj_bytes;
            public byte[] ir_obj_data;
        };
        #endregion
        #region 普通tag
        /// <summary>
        /// 封面，dty tiff相关信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Size = 1024 * 3)]
        public struct tiffCOVERFRAMEINFO
        {
            /// <summary>
            /// Each field is a 1024-byte ANSI buffer laid inline, and a longer string is cut to fit
            /// on write. To read the struct, convert the pointer given to TIFF_readCoverFrameInfo
            /// with Marshal.PtrToStructure.
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string datetime;//时间
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string scannote;//备注
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string model;//模型
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string make;//	制造商
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string cameraserialnumber;//	制造设备的序列号
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string firmwareversion;//	nicam固件版本
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string softwareversion;//APP软件版本

        }
        /// <summary>
        /// 图像基本信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct tiffFRAMEINFO
        {

            // image size information6×2=12
            //图像层数宽
            public UInt32 imagewidth;
            //图像层数高
            public UInt32 imageheight;

            // 表示图像的压缩方式(COMPRESSION_NONE | COMPRESSION_LZW | COMPRESSION_JPEG)
            public UInt16 compression;
            //用来指定RGB颜色分量存储的顺序（PLANARCONFIG_CHUNKY | PLANARCONFIG_SEPARATE）
            public UInt16 planarconfig;
            // 表示图像采用的色彩空间（常见的有：PHOTOMETRIC_MINISBLACK | PHOTOMETRIC_RGB | PHOTOMETRIC_PALETTE | PHOTOMETRIC_YCBCR | PHOTOMETRIC_CIELAB）
            public UInt16 photometric;
            // 表示每个像素所占的比特数（常见的有：24）
            public UInt16 bitspersample;
            // 每个像素采用的几个值表达其颜色以及存储的字节（常见的有：3）
            public UInt16 sampleperpixel;
            // 当前图像的帧索引
            public UInt16 pagenumber;
            // 帧的总数
            public UInt16 pagenumber_total;
            // 标记图像类型，标记值为 DYTTAG_IMAGETYPE_VI, DYTTAG_IMAGETYPE_IR, DYTTAG_IMAGETYPE_IRVIOVERLAY, DYTTAG_IMAGETYPE_IRVIOUTLINE, DYTTAG_IMAGETYPE_VIIRPIP,
            public UInt16 imagetype;
        }
        #endregion

    }
}
