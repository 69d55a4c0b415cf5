using System;
using System.Runtime.InteropServices;

namespace ZalvoMex.Handlers
{
    // https://docs.microsoft.com/en-us/archive/msdn-magazine/2019/april/net-core-3-0-pinvoke-superpowers
    internal struct WebPBitstreamFeatures
    {
        public int Width;
        public int Height;
        public int Has_alpha;
        public int Has_animation;
        public int Format;

        /// <summary>
        /// Five reserved uints after the five ints, so the marshalled size matches the native
        /// features struct byte for byte; removing or resizing the array shifts every field decoded
        /// after it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        private readonly uint[] pad;
    }

    internal struct WebPDecBuffer
    {
        /// <summary>
        /// Field order and types mirror the native decode buffer, because the struct is passed by
        /// layout; reordering fields corrupts what the native decoder writes.
        /// </summary>
        public WEBP_CSP_MODE colorspace;

        public int width;
        public int height;
        public int is_external_memory;

        /// <summary>
        /// Either the RGBA or the YUVA view of the output, chosen by colorspace; only the member
        /// matching the mode holds meaningful data.
        /// </summary>
        public RGBA_YUVA_Buffer u;
        
        /// <summary>
        /// Reserved padding that keeps private_memory at the native offset; keep all four.
        /// </summary>
        private readonly uint pad1;
        private readonly uint pad2;
        private readonly uint pad3;
        private readonly uint pad4;

        public IntPtr private_memory;
    }

    /// <summary>
    /// Input, output and options must stay in this order, matching the native config the decoder
    /// fills in place.
    /// </summary>
    internal struct WebPDecoderConfig
    {
        public WebPBitstreamFeatures input;
        public WebPDecBuffer output;
        public WebPDecoderOptions options;
    }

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
        /// <summary>
        /// Five trailing reserved uints that pad the options to their native size.
        /// </summary>
        private readonly uint pad1;
        private readonly uint pad2;
        private readonly uint pad3;
        private readonly uint pad4;
        private readonly uint pad5;
    }

    internal struct WebPRGBABuffer
    {
        public IntPtr rgba;
        public int stride;
        /// <summary>
        /// UIntPtr so the size follows pointer width on both 32-bit and 64-bit processes.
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
