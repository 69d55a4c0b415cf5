/*
 * Turns WebP bytes into a frozen WPF bitmap by calling libwebp's advanced decoder through
 * P/Invoke. Decode first initialises a decoder config for the ABI version. It then reads the
 * stream's features into config.input and asks for BGRA output. libwebp decodes into a buffer it
 * allocates itself; Decode copies that buffer into a BitmapSource and hands the buffer back to
 * libwebp. The input array stays pinned for the whole native exchange. The structs below mirror
 * libwebp's native layouts field by field, pads included, so their order and sizes must not
 * change.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZalvoMex.Handlers
{
    /// <summary>
    /// Decodes WebP images through libwebp's advanced decoding API.
    /// </summary>
    public static class WebPDecoder
    {
        /// <summary>
        /// WEBP_DECODER_ABI_VERSION of libwebp 1.x; the library refuses a config of another ABI.
        /// </summary>
        private const int DecoderAbiVersion = 0x0209;
        /// <summary>
        /// The platform loader resolves this name when one of the imports below is first called, so
        /// a missing library shows up there as DllNotFoundException rather than at type load.
        /// </summary>
        private const string LibWebP = "libwebp";

        /// <summary>
        /// The image of the WebP data, as 32-bit BGRA pixels.
        /// </summary>
        public static BitmapSource Decode(byte[] data)
        {
            var config = new WebPDecoderConfig();
            // The init call fills config with libwebp's defaults and returns 0 when the library
            // was built for another ABI. Every later call relies on this initialisation.
            if (WebPInitDecoderConfigInternal(ref config, DecoderAbiVersion) == 0)
            {
                throw new InvalidOperationException("libwebp: the decoder's ABI version differs.");
            }

            // Pinned so that the address handed to libwebp stays valid while native code reads it.
            // The outer finally unpins it on every path, exceptions included.
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                // The byte count goes over as a pointer-sized unsigned value to match the native
                // size_t.
                var size = (UIntPtr)data.Length;
                // Fills config.input with width, height and the alpha and animation flags. A
                // nonzero status, as for bytes that are not WebP, stops here before any output
                // buffer exists, so there is nothing to free yet.
                var status = WebPGetFeaturesInternal(handle.AddrOfPinnedObject(), size, ref config.input, DecoderAbiVersion);
                if (status != 0)
                {
                    throw new FormatException($"libwebp: not a WebP image (status {status}).");
                }

                // BGRA writes bytes in blue, green, red, alpha order with straight, not
                // premultiplied, alpha, which is the layout PixelFormats.Bgra32 expects below.
                config.output.colorspace = WEBP_CSP_MODE.MODE_BGRA;
                // is_external_memory is still 0 from the init call, so libwebp allocates the
                // output pixels itself and records them in config.output.
                status = WebPDecode(handle.AddrOfPinnedObject(), size, ref config);
                if (status != 0)
                {
                    throw new FormatException($"libwebp: decoding failed (status {status}).");
                }

                // The inner try releases the native pixel buffer even when BitmapSource.Create
                // throws.
                try
                {
                    // Reads the RGBA view of the union, which is the view filled for an RGB-family
                    // colorspace such as BGRA.
                    var rgba = config.output.u.RGBA;
                    // Create copies the pixels out of the native buffer, so the bitmap stays valid
                    // after the buffer is freed. bufferSize must cover stride times height: a 100
                    // by 50 image takes 400-byte rows and 20000 bytes. 96 DPI keeps one pixel per
                    // device-independent unit.
                    var image = BitmapSource.Create(config.output.width, config.output.height, 96, 96, PixelFormats.Bgra32, null,
                                                    rgba.rgba, (int)rgba.size, rgba.stride);
                    // Frozen so that threads other than the creating one can read it.
                    image.Freeze();
                    return image;
                }
                finally
                {
                    // Releases the pixels libwebp allocated in WebPDecode. The struct is passed by
                    // ref so the library sees the same struct it filled.
                    WebPFreeDecBuffer(ref config.output);
                }
            }
            finally
            {
                handle.Free();
            }
        }

        [DllImport(LibWebP, CallingConvention = CallingConvention.Cdecl)]
        private static extern int WebPInitDecoderConfigInternal(ref WebPDecoderConfig config, int version);

        [DllImport(LibWebP, CallingConvention = CallingConvention.Cdecl)]
        private static extern int WebPGetFeaturesInternal(IntPtr data, UIntPtr dataSize, ref WebPBitstreamFeatures features, int version);

        [DllImport(LibWebP, CallingConvention = CallingConvention.Cdecl)]
        private static extern int WebPDecode(IntPtr data, UIntPtr dataSize, ref WebPDecoderConfig config);

        [DllImport(LibWebP, CallingConvention = CallingConvention.Cdecl)]
        private static extern void WebPFreeDecBuffer(ref WebPDecBuffer buffer);
    }

    /// <summary>
    /// The colour layouts the decoder writes, in the native enum's order.
    /// </summary>
    internal enum WEBP_CSP_MODE
    {
        MODE_RGB = 0,
        MODE_RGBA = 1,
        MODE_BGR = 2,
        MODE_BGRA = 3,
        MODE_ARGB = 4,
        MODE_RGBA_4444 = 5,
        MODE_RGB_565 = 6,
        /// <summary>
        /// In libwebp's naming, lowercase letters in a mode name mark premultiplied alpha.
        /// </summary>
        MODE_rgbA = 7,
        MODE_bgrA = 8,
        MODE_Argb = 9,
        MODE_rgbA_4444 = 10,
        /// <summary>
        /// YUV modes fill the YUVA view of the output union instead of the RGBA one.
        /// </summary>
        MODE_YUV = 11,
        MODE_YUVA = 12,
    }

    /// <summary>
    /// The native union of the two output views: both start at the same offset.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct RGBA_YUVA_Buffer
    {
        /// <summary>
        /// Both views start at offset 0, so the struct is as large as the larger view, and the
        /// colorspace decides which view holds meaning.
        /// </summary>
        [FieldOffset(0)]
        public WebPRGBABuffer RGBA;

        [FieldOffset(0)]
        public WebPYUVABuffer YUVA;
    }

    // https://docs.microsoft.com/en-us/archive/msdn-magazine/2019/april/net-core-3-0-pinvoke-superpowers
    internal struct WebPBitstreamFeatures
    {
        public int Width;
        public int Height;
        public int Has_alpha;
        public int Has_animation;
        public int Format;

        /// <summary>
        /// Five 32-bit pad words, marshalled inline, keep the managed layout at the native size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        private readonly uint[] pad;
    }

    /// <summary>
    /// WebPDecode fills this buffer, and it must go back to WebPFreeDecBuffer to release the
    /// pixels.
    /// </summary>
    internal struct WebPDecBuffer
    {
        public WEBP_CSP_MODE colorspace;

        public int width;
        public int height;
        /// <summary>
        /// Zero tells libwebp to allocate the pixel memory itself, which Decode relies on.
        /// </summary>
        public int is_external_memory;

        public RGBA_YUVA_Buffer u;
        
        private readonly uint pad1;
        private readonly uint pad2;
        private readonly uint pad3;
        private readonly uint pad4;

        /// <summary>
        /// Owned by libwebp and released by WebPFreeDecBuffer; managed code must not free or change
        /// it.
        /// </summary>
        public IntPtr private_memory;
    }

    /// <summary>
    /// Passed whole by ref to WebPDecode, so the field order of input, output and options must
    /// match the native struct exactly.
    /// </summary>
    internal struct WebPDecoderConfig
    {
        public WebPBitstreamFeatures input;
        public WebPDecBuffer output;
        public WebPDecoderOptions options;
    }

    /// <summary>
    /// Decode leaves these fields as the init call sets them, so no cropping, scaling or flipping
    /// is asked for.
    /// </summary>
    public struct WebPDecoderOptions
    {
        public int bypass_filtering;
        public int no_fancy_upsampling;
        public int use_cropping;
        public int crop_left, crop_top;
        public int crop_width, crop_height;
        public int use_scaling;
        public int scaled_width, scaled_height;
        public int use_threads;
        public int dithering_strength;
        public int flip;
        public int alpha_dithering_strength;
        private readonly uint pad1;
        private readonly uint pad2;
        private readonly uint pad3;
        private readonly uint pad4;
        private readonly uint pad5;
    }

    internal struct WebPRGBABuffer
    {
        public IntPtr rgba;
        /// <summary>
        /// Bytes from the start of one row to the start of the next.
        /// </summary>
        public int stride;
        /// <summary>
        /// Total bytes of the buffer. Decode passes it to BitmapSource.Create as the buffer size.
        /// </summary>
        public UIntPtr size;
    }

    internal struct WebPYUVABuffer
    {
        public IntPtr y, u, v, a;
        public int y_stride;
        public int u_stride;
        public int v_stride;
        public int a_stride;
        public UIntPtr y_size;
        public UIntPtr u_size;
        public UIntPtr v_size;
        public UIntPtr a_size;
    }
}
