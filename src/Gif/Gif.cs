/*
 * Data types for reading GIF data: result codes, load progress states, a frame-loading choice, and
 * structs for the screen descriptor, each image with its own color table and pixel bytes, comments
 * and graphic-control settings. Inside namespace Gif, an unqualified Color names Gif.Color before
 * UnityEngine.Color.
 */
using UnityEngine;

using SevenZip.Compression.LZ;

namespace Gif
{
    public enum ERROR
    {
        OK,
        FOUND_TRAILER,

        FAILED_OPEN_FILE,
        NO_SUPPORT_VERSION,
        UNKNOWN_CONTENT_ID,
        UNKNOWN_EXTENSION_ID,
        FORMAT_ERROR
    }
    /// <summary>
    /// Members take implicit values 0 to 6 in declaration order, so inserting one renumbers every
    /// later state.
    /// </summary>
    public enum STATUS
    {
        VOID,
        LOADING,
        LOADED_HEADER,
        LOADED_SCREEN_DESC,
        LOADED_GLOBAL_COLOR_TABLE,
        LOADING_FRAME,
        DONE
    }

    public enum LOAD_METHOD
    {
        NO_FRAME_AT_FIRST,
        ONE_FRAME_AT_FIRST,     //only for animation gif
        ALL_FRAME_AT_FIRST
    }

    public struct Color
    {
        public byte r, g, b;
    }

    public struct LogicalScreenDesc
    {
        public int image_width;
        public int image_height;

        public bool global_color_table_flag;
        public int bit_per_pixel;
        public bool color_table_sort_flag;
        public int global_color_table_size;
        public int background_color;
        public int pixel_aspect_ratio;
    }

    public struct ImageDesc
    {
        public int image_left;
        public int image_top;
        public int image_width;
        public int image_height;
        
        public int local_color_table_size;

        public bool sort_flag;
        public bool interlace_flag;
        public bool local_color_table_flag;

        //Color table
        public Color[] local_color_table;
    }

    /// <summary>
    /// As a struct, copying an Image copies desc by value, but both copies share the same data
    /// array and the same local color table array.
    /// </summary>
    public struct Image
    {
        public ImageDesc desc;

        //Image data
        public byte[] data;
    }

    public struct CommentExtensionData
    {
        public string comment;
    }

    public struct GraphicControlExtensionData
    {
        public bool transparent_color_flag;
        public bool user_input_flag;
        public int disposal_method;
        public int delay_time;
        public int transparent_color;
    }
}
