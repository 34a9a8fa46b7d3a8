/*
 * norlalix_codecs: the native encoders behind Norlalix.Core.
 *
 * Only what the C# side (Interop/CodecInterop.cs and Interop/NativeCodecs.cs)
 * calls: the JPEG, PNG, WebP and AVIF encoders, the lossless JPEG optimiser,
 * and the function that frees the buffers this library hands out.
 *
 * Every buffer handed out is allocated here with malloc and freed by
 * norlalix_buffer_free, so the caller never frees memory that belongs to one of
 * the codec libraries.
 */

#include <limits.h>
#include <math.h>
#include <setjmp.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include <jpeglib.h>
#include <jerror.h>
#include <png.h>
#include <webp/encode.h>
#include <webp/mux.h>
#include <avif/avif.h>

#if defined(_WIN32)
#define NORLALIX_EXPORT __declspec(dllexport)
#else
#define NORLALIX_EXPORT __attribute__((visibility("default")))
#endif

/* ------------------------------------------------------------------------ */
/* Shared types. They mirror the structs in CodecInterop.cs field for field. */

typedef struct NorlalixBuffer
{
    uint8_t* data;
    uint64_t length;
    void* opaque;
} NorlalixBuffer;

typedef struct NorlalixImage
{
    uint32_t struct_size;
    uint32_t width;
    uint32_t height;
    uint32_t stride; /* bytes per row */
    int32_t layout;  /* PixelLayout */
    const uint8_t* pixels;
    const uint8_t* icc_profile;
    uint32_t icc_profile_length;
    const uint8_t* exif; /* bare TIFF body, without "Exif\0\0" */
    uint32_t exif_length;
    const uint8_t* xmp; /* raw packet */
    uint32_t xmp_length;
} NorlalixImage;

typedef struct NorlalixJpegOptions
{
    uint32_t struct_size;
    float quality; /* 0-1 */
    int32_t chroma; /* 0 auto, 444, 422 or 420 */
    int32_t progressive;
    int32_t trellis;
    int32_t optimize_scans;
    int32_t quant_table;
    int32_t smoothing;
    int32_t write_icc;
    int32_t write_optional_metadata;
} NorlalixJpegOptions;

typedef struct NorlalixPngOptions
{
    uint32_t struct_size;
    int32_t effort; /* 0 fastest to 9 smallest */
    int32_t interlace;
    int32_t lossless_reductions;
    int32_t write_icc;
    int32_t write_optional_metadata;
} NorlalixPngOptions;

typedef struct NorlalixAvifOptions
{
    uint32_t struct_size;
    int32_t quality;       /* 0-100 */
    int32_t quality_alpha; /* 0-100 */
    int32_t speed;         /* 0 slowest to 10 fastest */
    int32_t chroma;        /* 0 auto, 444, 422 or 420 */
    int32_t bit_depth;     /* 0 auto, 8, 10 or 12 */
    int32_t auto_tiling;
    int32_t lossless;
    int32_t write_icc;
    int32_t write_optional_metadata;
    int32_t max_threads;
} NorlalixAvifOptions;

typedef struct NorlalixWebpOptions
{
    uint32_t struct_size;
    int32_t quality; /* 0-100 */
    int32_t method;  /* 0-6 */
    int32_t alpha_quality;
    int32_t sharp_yuv;
    int32_t lossless;
    int32_t exact;
    int32_t write_icc;
    int32_t write_optional_metadata;
} NorlalixWebpOptions;

/* Returns 0 to ask the encoder to stop. */
typedef int32_t (*NorlalixProgressFn)(void* user_data, uint32_t permille);

/* CodecStatus */
enum
{
    STATUS_OK = 0,
    STATUS_INVALID_ARGUMENT = -1,
    STATUS_OUT_OF_MEMORY = -2,
    STATUS_ENCODE_FAILED = -3,
    STATUS_UNSUPPORTED = -4,
    STATUS_CANCELLED = -5,
    STATUS_PIXEL_LAYOUT = -6
};

/* PixelLayout */
enum
{
    LAYOUT_BGRA8 = 1,
    LAYOUT_BGRA8_PREMULTIPLIED = 2,
    LAYOUT_RGB8 = 3,
    LAYOUT_GRAY8 = 4,
    LAYOUT_RGBA16 = 5, /* little-endian */
    LAYOUT_GRAY16 = 6  /* little-endian */
};

#if UINTPTR_MAX == UINT64_MAX
_Static_assert(sizeof(NorlalixBuffer) == 24, "NorlalixBuffer must match CodecBuffer");
_Static_assert(sizeof(NorlalixImage) == 80, "NorlalixImage must match CodecImage");
#endif
_Static_assert(sizeof(NorlalixJpegOptions) == 40, "NorlalixJpegOptions must match JpegOptions");
_Static_assert(sizeof(NorlalixPngOptions) == 24, "NorlalixPngOptions must match PngOptions");
_Static_assert(sizeof(NorlalixAvifOptions) == 44, "NorlalixAvifOptions must match AvifOptions");
_Static_assert(sizeof(NorlalixWebpOptions) == 36, "NorlalixWebpOptions must match WebpOptions");

/* ------------------------------------------------------------------------ */
/* Small helpers. */

static int clamp_int(int value, int low, int high)
{
    return value < low ? low : value > high ? high : value;
}

static int keep_going(NorlalixProgressFn progress, void* user_data, uint32_t permille)
{
    return progress == NULL || progress(user_data, permille) != 0;
}

/* A growing output buffer, malloc-owned until it is handed to the caller. */
typedef struct Sink
{
    uint8_t* data;
    size_t length;
    size_t capacity;
    int out_of_memory;
} Sink;

static int sink_reserve(Sink* sink, size_t extra)
{
    if (sink->capacity - sink->length >= extra)
    {
        return 1;
    }

    size_t capacity = sink->capacity ? sink->capacity : 65536;
    while (capacity - sink->length < extra)
    {
        capacity *= 2;
    }

    uint8_t* grown = realloc(sink->data, capacity);
    if (grown == NULL)
    {
        sink->out_of_memory = 1;
        return 0;
    }

    sink->data = grown;
    sink->capacity = capacity;
    return 1;
}

static int sink_append(Sink* sink, const void* bytes, size_t count)
{
    if (!sink_reserve(sink, count))
    {
        return 0;
    }

    memcpy(sink->data + sink->length, bytes, count);
    sink->length += count;
    return 1;
}

/* Hands the sink to the caller on success, or frees it. Returns status. */
static int32_t finish(int32_t status, Sink* sink, NorlalixBuffer* out)
{
    if (status == STATUS_OK)
    {
        out->data = sink->data;
        out->length = sink->length;
        out->opaque = NULL;
    }
    else
    {
        free(sink->data);
    }

    return status;
}

/* Copies bytes owned by a codec library into a buffer owned by this one. */
static int32_t copy_out(const uint8_t* bytes, size_t count, NorlalixBuffer* out)
{
    Sink sink = {0};
    return finish(sink_append(&sink, bytes, count) ? STATUS_OK : STATUS_OUT_OF_MEMORY, &sink, out);
}

/* ------------------------------------------------------------------------ */
/* Checking arguments and reading pixels. */

static uint32_t bytes_per_pixel(int32_t layout)
{
    switch (layout)
    {
    case LAYOUT_BGRA8:
    case LAYOUT_BGRA8_PREMULTIPLIED:
        return 4;
    case LAYOUT_RGB8:
        return 3;
    case LAYOUT_GRAY8:
        return 1;
    case LAYOUT_RGBA16:
        return 8;
    case LAYOUT_GRAY16:
        return 2;
    default:
        return 0;
    }
}

static int is_gray(int32_t layout)
{
    return layout == LAYOUT_GRAY8 || layout == LAYOUT_GRAY16;
}

static int is_16_bit(int32_t layout)
{
    return layout == LAYOUT_RGBA16 || layout == LAYOUT_GRAY16;
}

static int has_alpha_channel(int32_t layout)
{
    return layout == LAYOUT_BGRA8 || layout == LAYOUT_BGRA8_PREMULTIPLIED || layout == LAYOUT_RGBA16;
}

/* Clears the output and checks what every encoder is given. */
static int32_t check_image(const NorlalixImage* image, NorlalixBuffer* out)
{
    if (out == NULL)
    {
        return STATUS_INVALID_ARGUMENT;
    }

    out->data = NULL;
    out->length = 0;
    out->opaque = NULL;

    if (image == NULL || image->struct_size < sizeof(NorlalixImage) || image->pixels == NULL
        || image->width == 0 || image->height == 0
        || (image->icc_profile == NULL && image->icc_profile_length > 0)
        || (image->exif == NULL && image->exif_length > 0)
        || (image->xmp == NULL && image->xmp_length > 0))
    {
        return STATUS_INVALID_ARGUMENT;
    }

    uint32_t size = bytes_per_pixel(image->layout);
    if (size == 0)
    {
        return STATUS_PIXEL_LAYOUT;
    }

    if ((uint64_t)image->width * size > image->stride)
    {
        return STATUS_INVALID_ARGUMENT;
    }

    return STATUS_OK;
}

static uint32_t load_le16(const uint8_t* p)
{
    return (uint32_t)p[0] | ((uint32_t)p[1] << 8);
}

static uint32_t unpremultiply(uint32_t value, uint32_t alpha)
{
    if (alpha == 0)
    {
        return 0;
    }

    uint32_t straight = (value * 255 + alpha / 2) / alpha;
    return straight > 255 ? 255 : straight;
}

/* One row as straight-alpha RGBA, 16 bits a channel (8-bit values times 257). */
static void read_row_rgba16(const NorlalixImage* image, uint32_t y, uint16_t* out)
{
    const uint8_t* p = image->pixels + (size_t)y * image->stride;
    for (uint32_t x = 0; x < image->width; x++, out += 4)
    {
        uint32_t r, g, b, a;
        switch (image->layout)
        {
        case LAYOUT_BGRA8:
            b = p[0] * 257u; g = p[1] * 257u; r = p[2] * 257u; a = p[3] * 257u;
            p += 4;
            break;
        case LAYOUT_BGRA8_PREMULTIPLIED:
            b = unpremultiply(p[0], p[3]) * 257u;
            g = unpremultiply(p[1], p[3]) * 257u;
            r = unpremultiply(p[2], p[3]) * 257u;
            a = p[3] * 257u;
            p += 4;
            break;
        case LAYOUT_RGB8:
            r = p[0] * 257u; g = p[1] * 257u; b = p[2] * 257u; a = 65535;
            p += 3;
            break;
        case LAYOUT_GRAY8:
            r = g = b = p[0] * 257u; a = 65535;
            p += 1;
            break;
        case LAYOUT_RGBA16:
            r = load_le16(p); g = load_le16(p + 2); b = load_le16(p + 4); a = load_le16(p + 6);
            p += 8;
            break;
        default: /* LAYOUT_GRAY16; check_image has refused anything else */
            r = g = b = load_le16(p); a = 65535;
            p += 2;
            break;
        }

        out[0] = (uint16_t)r;
        out[1] = (uint16_t)g;
        out[2] = (uint16_t)b;
        out[3] = (uint16_t)a;
    }
}

/* One row as straight-alpha RGBA, 8 bits a channel. */
static void read_row_rgba8(const NorlalixImage* image, uint32_t y, uint16_t* scratch, uint8_t* out)
{
    read_row_rgba16(image, y, scratch);
    for (size_t i = 0; i < (size_t)image->width * 4; i++)
    {
        out[i] = (uint8_t)((scratch[i] + 128u) / 257u);
    }
}

/* ------------------------------------------------------------------------ */
/* libjpeg glue: errors, cancellation and a destination that writes to a Sink. */

typedef struct JpegErrors
{
    struct jpeg_error_mgr pub;
    jmp_buf jump;
    int32_t status;
} JpegErrors;

static void jpeg_on_error(j_common_ptr cinfo)
{
    JpegErrors* errors = (JpegErrors*)cinfo->err;
    errors->status = errors->pub.msg_code == JERR_OUT_OF_MEMORY ? STATUS_OUT_OF_MEMORY : STATUS_ENCODE_FAILED;
    longjmp(errors->jump, 1);
}

static void jpeg_quiet(j_common_ptr cinfo)
{
    (void)cinfo;
}

static void jpeg_use_errors(JpegErrors* errors)
{
    jpeg_std_error(&errors->pub);
    errors->pub.error_exit = jpeg_on_error;
    errors->pub.output_message = jpeg_quiet;
    errors->status = STATUS_ENCODE_FAILED;
}

typedef struct JpegProgress
{
    struct jpeg_progress_mgr pub;
    NorlalixProgressFn progress;
    void* user_data;
} JpegProgress;

static void jpeg_on_progress(j_common_ptr cinfo)
{
    JpegProgress* self = (JpegProgress*)cinfo->progress;
    struct jpeg_progress_mgr* p = &self->pub;
    double done = p->completed_passes + (p->pass_limit > 0 ? (double)p->pass_counter / p->pass_limit : 0.0);
    uint32_t permille = p->total_passes > 0 ? (uint32_t)(1000.0 * done / p->total_passes) : 0;
    if (!keep_going(self->progress, self->user_data, permille > 1000 ? 1000 : permille))
    {
        JpegErrors* errors = (JpegErrors*)cinfo->err;
        errors->status = STATUS_CANCELLED;
        longjmp(errors->jump, 1);
    }
}

typedef struct JpegSinkDestination
{
    struct jpeg_destination_mgr pub;
    Sink* sink;
} JpegSinkDestination;

static void jpeg_sink_point(j_compress_ptr cinfo)
{
    JpegSinkDestination* dest = (JpegSinkDestination*)cinfo->dest;
    dest->pub.next_output_byte = dest->sink->data + dest->sink->length;
    dest->pub.free_in_buffer = dest->sink->capacity - dest->sink->length;
}

static void jpeg_sink_init(j_compress_ptr cinfo)
{
    JpegSinkDestination* dest = (JpegSinkDestination*)cinfo->dest;
    if (!sink_reserve(dest->sink, 65536))
    {
        ERREXIT1(cinfo, JERR_OUT_OF_MEMORY, 0);
    }

    jpeg_sink_point(cinfo);
}

static boolean jpeg_sink_empty(j_compress_ptr cinfo)
{
    /* libjpeg has filled the whole free space. */
    JpegSinkDestination* dest = (JpegSinkDestination*)cinfo->dest;
    dest->sink->length = dest->sink->capacity;
    if (!sink_reserve(dest->sink, 65536))
    {
        ERREXIT1(cinfo, JERR_OUT_OF_MEMORY, 0);
    }

    jpeg_sink_point(cinfo);
    return TRUE;
}

static void jpeg_sink_term(j_compress_ptr cinfo)
{
    JpegSinkDestination* dest = (JpegSinkDestination*)cinfo->dest;
    dest->sink->length = dest->sink->capacity - dest->pub.free_in_buffer;
}

static void jpeg_use_sink(j_compress_ptr cinfo, JpegSinkDestination* dest, Sink* sink)
{
    dest->pub.init_destination = jpeg_sink_init;
    dest->pub.empty_output_buffer = jpeg_sink_empty;
    dest->pub.term_destination = jpeg_sink_term;
    dest->sink = sink;
    cinfo->dest = &dest->pub;
}

/* Writes one APP1 segment of a signature and a body; skips what cannot fit in one. */
static void jpeg_write_app1(j_compress_ptr cinfo, const char* signature, size_t signature_length,
                            const uint8_t* body, uint32_t body_length)
{
    if (body_length == 0 || signature_length + body_length > 65533)
    {
        return;
    }

    jpeg_write_m_header(cinfo, JPEG_APP0 + 1, (unsigned int)(signature_length + body_length));
    for (size_t i = 0; i < signature_length; i++)
    {
        jpeg_write_m_byte(cinfo, (unsigned char)signature[i]);
    }

    for (uint32_t i = 0; i < body_length; i++)
    {
        jpeg_write_m_byte(cinfo, body[i]);
    }
}

/* ------------------------------------------------------------------------ */
/* JPEG encode. */

static int32_t jpeg_encode_into(Sink* sink, const NorlalixImage* image, const NorlalixJpegOptions* options,
                                int quality, int chroma, uint16_t* scratch, uint8_t* row,
                                NorlalixProgressFn progress, void* progress_user_data)
{
    struct jpeg_compress_struct cinfo;
    JpegErrors errors;
    JpegProgress monitor;
    JpegSinkDestination dest;
    int gray = is_gray(image->layout);

    memset(&cinfo, 0, sizeof cinfo);
    jpeg_use_errors(&errors);
    cinfo.err = &errors.pub;
    if (setjmp(errors.jump))
    {
        jpeg_destroy_compress(&cinfo);
        return errors.status;
    }

    jpeg_create_compress(&cinfo);
    jpeg_use_sink(&cinfo, &dest, sink);
    monitor.pub.progress_monitor = jpeg_on_progress;
    monitor.progress = progress;
    monitor.user_data = progress_user_data;
    cinfo.progress = &monitor.pub;

    cinfo.image_width = image->width;
    cinfo.image_height = image->height;
    cinfo.input_components = gray ? 1 : 3;
    cinfo.in_color_space = gray ? JCS_GRAYSCALE : JCS_RGB;
    jpeg_set_defaults(&cinfo);
    jpeg_set_quality(&cinfo, quality, TRUE);
    cinfo.optimize_coding = TRUE;
    /* libjpeg-turbo has no trellis quantisation, scan optimisation or
       alternative quantisation tables (those are mozjpeg's); only smoothing
       of the options beyond these has a libjpeg-turbo counterpart. */
    cinfo.smoothing_factor = clamp_int(options->smoothing, 0, 100);
    if (!gray)
    {
        cinfo.comp_info[0].h_samp_factor = chroma == 444 ? 1 : 2;
        cinfo.comp_info[0].v_samp_factor = chroma == 420 ? 2 : 1;
    }

    if (options->progressive)
    {
        jpeg_simple_progression(&cinfo);
    }

    jpeg_start_compress(&cinfo, TRUE);

    if (options->write_optional_metadata)
    {
        jpeg_write_app1(&cinfo, "Exif\0\0", 6, image->exif, image->exif_length);
        jpeg_write_app1(&cinfo, "http://ns.adobe.com/xap/1.0/\0", 29, image->xmp, image->xmp_length);
    }

    if (options->write_icc && image->icc_profile_length > 0)
    {
        jpeg_write_icc_profile(&cinfo, image->icc_profile, image->icc_profile_length);
    }

    while (cinfo.next_scanline < cinfo.image_height)
    {
        /* RGBA to RGB (or to gray) in place: each write lands at or before its read. */
        read_row_rgba8(image, cinfo.next_scanline, scratch, row);
        for (uint32_t x = 0; x < image->width; x++)
        {
            if (gray)
            {
                row[x] = row[x * 4];
            }
            else
            {
                row[x * 3] = row[x * 4];
                row[x * 3 + 1] = row[x * 4 + 1];
                row[x * 3 + 2] = row[x * 4 + 2];
            }
        }

        JSAMPROW rows[1] = {row};
        jpeg_write_scanlines(&cinfo, rows, 1);
    }

    jpeg_finish_compress(&cinfo);
    jpeg_destroy_compress(&cinfo);
    return STATUS_OK;
}

NORLALIX_EXPORT int32_t norlalix_jpeg_encode(const NorlalixImage* image, const NorlalixJpegOptions* options,
                                             NorlalixProgressFn progress, void* progress_user_data,
                                             NorlalixBuffer* out_encoded)
{
    int32_t status = check_image(image, out_encoded);
    if (status != STATUS_OK)
    {
        return status;
    }

    if (options == NULL || options->struct_size < sizeof(NorlalixJpegOptions) || !isfinite(options->quality)
        || (options->chroma != 0 && options->chroma != 444 && options->chroma != 422 && options->chroma != 420))
    {
        return STATUS_INVALID_ARGUMENT;
    }

    if (image->width > JPEG_MAX_DIMENSION || image->height > JPEG_MAX_DIMENSION)
    {
        return STATUS_UNSUPPORTED;
    }

    if (!keep_going(progress, progress_user_data, 0))
    {
        return STATUS_CANCELLED;
    }

    /* Quality arrives as a 0-1 fraction. Auto chroma keeps full colour
       resolution at the top of the scale and halves it both ways below. */
    int quality = clamp_int((int)lroundf(options->quality * 100.0f), 1, 100);
    int chroma = options->chroma != 0 ? options->chroma : quality >= 90 ? 444 : 420;

    Sink sink = {0};
    uint16_t* scratch = malloc((size_t)image->width * 4 * sizeof(uint16_t));
    uint8_t* row = malloc((size_t)image->width * 4);
    status = scratch != NULL && row != NULL
        ? jpeg_encode_into(&sink, image, options, quality, chroma, scratch, row, progress, progress_user_data)
        : STATUS_OUT_OF_MEMORY;
    free(scratch);
    free(row);
    return finish(status, &sink, out_encoded);
}

/* ------------------------------------------------------------------------ */
/* Lossless JPEG optimisation: the DCT coefficients are copied unchanged, only
   the entropy coding (optimised Huffman tables, optionally progressive) is
   redone. APPn and COM markers are carried over as they were. */

static void copy_markers(j_decompress_ptr source, j_compress_ptr destination)
{
    for (jpeg_saved_marker_ptr marker = source->marker_list; marker != NULL; marker = marker->next)
    {
        /* The compressor writes its own JFIF and Adobe headers; do not double them. */
        if (destination->write_JFIF_header && marker->marker == JPEG_APP0 && marker->data_length >= 5
            && memcmp(marker->data, "JFIF\0", 5) == 0)
        {
            continue;
        }

        if (destination->write_Adobe_marker && marker->marker == JPEG_APP0 + 14 && marker->data_length >= 5
            && memcmp(marker->data, "Adobe", 5) == 0)
        {
            continue;
        }

        jpeg_write_marker(destination, marker->marker, marker->data, marker->data_length);
    }
}

static int32_t jpeg_optimise_into(Sink* sink, const uint8_t* bytes, unsigned long length, int progressive)
{
    struct jpeg_decompress_struct source;
    struct jpeg_compress_struct destination;
    JpegErrors errors;
    JpegSinkDestination dest;

    memset(&source, 0, sizeof source);
    memset(&destination, 0, sizeof destination);
    jpeg_use_errors(&errors);
    source.err = &errors.pub;
    destination.err = &errors.pub;
    if (setjmp(errors.jump))
    {
        jpeg_destroy_compress(&destination);
        jpeg_destroy_decompress(&source);
        return errors.status;
    }

    jpeg_create_decompress(&source);
    jpeg_create_compress(&destination);

    jpeg_mem_src(&source, bytes, length);
    jpeg_save_markers(&source, JPEG_COM, 0xFFFF);
    for (int i = 0; i < 16; i++)
    {
        jpeg_save_markers(&source, JPEG_APP0 + i, 0xFFFF);
    }

    jpeg_read_header(&source, TRUE);
    jvirt_barray_ptr* coefficients = jpeg_read_coefficients(&source);

    jpeg_copy_critical_parameters(&source, &destination);
    destination.optimize_coding = TRUE;
    if (progressive)
    {
        jpeg_simple_progression(&destination);
    }

    jpeg_use_sink(&destination, &dest, sink);
    jpeg_write_coefficients(&destination, coefficients);
    copy_markers(&source, &destination);
    jpeg_finish_compress(&destination);
    jpeg_finish_decompress(&source);

    jpeg_destroy_compress(&destination);
    jpeg_destroy_decompress(&source);
    return STATUS_OK;
}

NORLALIX_EXPORT int32_t norlalix_jpeg_optimise_lossless(const uint8_t* jpeg_bytes, uint64_t jpeg_length,
                                                        int32_t progressive, NorlalixBuffer* out_buffer)
{
    if (out_buffer == NULL)
    {
        return STATUS_INVALID_ARGUMENT;
    }

    out_buffer->data = NULL;
    out_buffer->length = 0;
    out_buffer->opaque = NULL;
    if (jpeg_bytes == NULL || jpeg_length == 0 || jpeg_length > ULONG_MAX)
    {
        return STATUS_INVALID_ARGUMENT;
    }

    Sink sink = {0};
    int32_t status = jpeg_optimise_into(&sink, jpeg_bytes, (unsigned long)jpeg_length, progressive != 0);
    return finish(status, &sink, out_buffer);
}

/* ------------------------------------------------------------------------ */
/* PNG encode. */

static void png_on_error(png_structp png, png_const_charp message)
{
    (void)message;
    png_longjmp(png, 1);
}

static void png_on_warning(png_structp png, png_const_charp message)
{
    (void)png;
    (void)message;
}

static void png_sink_write(png_structp png, png_bytep data, size_t length)
{
    if (!sink_append((Sink*)png_get_io_ptr(png), data, length))
    {
        png_error(png, "out of memory");
    }
}

static void png_sink_flush(png_structp png)
{
    (void)png;
}

static int32_t png_write_into(Sink* sink, const NorlalixImage* image, const NorlalixPngOptions* options,
                              int bit_depth, int color_type, png_bytep* rows, char* xmp_text,
                              NorlalixProgressFn progress, void* progress_user_data)
{
    png_structp png = png_create_write_struct(PNG_LIBPNG_VER_STRING, NULL, png_on_error, png_on_warning);
    png_infop info = png != NULL ? png_create_info_struct(png) : NULL;
    if (info == NULL)
    {
        png_destroy_write_struct(&png, NULL);
        return STATUS_OUT_OF_MEMORY;
    }

    if (setjmp(png_jmpbuf(png)))
    {
        png_destroy_write_struct(&png, &info);
        return sink->out_of_memory ? STATUS_OUT_OF_MEMORY : STATUS_ENCODE_FAILED;
    }

    /* A profile libpng judges invalid is dropped with a warning, not an error. */
    png_set_benign_errors(png, 1);
    png_set_write_fn(png, sink, png_sink_write, png_sink_flush);
    png_set_compression_level(png, clamp_int(options->effort, 1, 9));
    png_set_IHDR(png, info, image->width, image->height, bit_depth, color_type,
                 options->interlace ? PNG_INTERLACE_ADAM7 : PNG_INTERLACE_NONE,
                 PNG_COMPRESSION_TYPE_DEFAULT, PNG_FILTER_TYPE_DEFAULT);

    if (options->write_icc && image->icc_profile_length > 0)
    {
        png_set_iCCP(png, info, "ICC profile", PNG_COMPRESSION_TYPE_BASE, image->icc_profile,
                     image->icc_profile_length);
    }

    if (options->write_optional_metadata && image->exif_length > 0)
    {
        /* The eXIf chunk holds the bare TIFF body. */
        png_set_eXIf_1(png, info, image->exif_length, (png_bytep)image->exif);
    }

    if (xmp_text != NULL)
    {
        png_text text;
        memset(&text, 0, sizeof text);
        text.compression = PNG_ITXT_COMPRESSION_NONE;
        text.key = "XML:com.adobe.xmp";
        text.text = xmp_text;
        text.lang = "";
        text.lang_key = "";
        png_set_text(png, info, &text, 1);
    }

    png_write_info(png, info);
    int passes = png_set_interlace_handling(png);
    uint64_t total = (uint64_t)passes * image->height;
    for (int pass = 0; pass < passes; pass++)
    {
        for (uint32_t y = 0; y < image->height; y++)
        {
            uint64_t done = (uint64_t)pass * image->height + y;
            if (!keep_going(progress, progress_user_data, (uint32_t)(done * 1000 / total)))
            {
                png_destroy_write_struct(&png, &info);
                return STATUS_CANCELLED;
            }

            png_write_row(png, rows[y]);
        }
    }

    /* Every chunk went out before IDAT; given the info again, libpng 1.6
       would write eXIf a second time. */
    png_write_end(png, NULL);
    png_destroy_write_struct(&png, &info);
    return STATUS_OK;
}

NORLALIX_EXPORT int32_t norlalix_png_encode(const NorlalixImage* image, const NorlalixPngOptions* options,
                                            NorlalixProgressFn progress, void* progress_user_data,
                                            NorlalixBuffer* out_encoded)
{
    int32_t status = check_image(image, out_encoded);
    if (status != STATUS_OK)
    {
        return status;
    }

    if (options == NULL || options->struct_size < sizeof(NorlalixPngOptions))
    {
        return STATUS_INVALID_ARGUMENT;
    }

    if (!keep_going(progress, progress_user_data, 0))
    {
        return STATUS_CANCELLED;
    }

    uint32_t width = image->width;
    uint32_t height = image->height;
    uint16_t* scratch = malloc((size_t)width * 4 * sizeof(uint16_t));
    if (scratch == NULL)
    {
        return STATUS_OUT_OF_MEMORY;
    }

    /* The channels the layout carries; with lossless reductions, alpha that is
       opaque everywhere and colour that is gray everywhere are dropped. */
    int alpha = has_alpha_channel(image->layout);
    int colour = !is_gray(image->layout);
    if (options->lossless_reductions && (alpha || colour))
    {
        int any_transparent = 0;
        int any_colour = 0;
        for (uint32_t y = 0; y < height; y++)
        {
            read_row_rgba16(image, y, scratch);
            for (uint32_t x = 0; x < width; x++)
            {
                const uint16_t* p = scratch + (size_t)x * 4;
                any_transparent |= p[3] != 65535;
                any_colour |= p[0] != p[1] || p[1] != p[2];
            }
        }

        alpha = alpha && any_transparent;
        /* libpng drops the RGB profile of colour data from a gray PNG, so a profile keeps it RGB. */
        colour = colour && (any_colour || (options->write_icc && image->icc_profile_length > 0));
    }

    int bit_depth = is_16_bit(image->layout) ? 16 : 8;
    int color_type = colour ? (alpha ? PNG_COLOR_TYPE_RGBA : PNG_COLOR_TYPE_RGB)
                            : (alpha ? PNG_COLOR_TYPE_GRAY_ALPHA : PNG_COLOR_TYPE_GRAY);
    size_t channels = (colour ? 3 : 1) + (alpha ? 1 : 0);
    size_t row_bytes = (size_t)width * channels * (bit_depth / 8);

    uint8_t* packed = malloc(row_bytes * height);
    png_bytep* rows = malloc(height * sizeof(png_bytep));
    char* xmp_text = NULL;
    if (options->write_optional_metadata && image->xmp_length > 0)
    {
        /* libpng reads the text up to a NUL. */
        xmp_text = malloc((size_t)image->xmp_length + 1);
        if (xmp_text != NULL)
        {
            memcpy(xmp_text, image->xmp, image->xmp_length);
            xmp_text[image->xmp_length] = '\0';
        }
    }

    Sink sink = {0};
    if (packed == NULL || rows == NULL || (options->write_optional_metadata && image->xmp_length > 0 && xmp_text == NULL))
    {
        status = STATUS_OUT_OF_MEMORY;
    }
    else
    {
        for (uint32_t y = 0; y < height; y++)
        {
            rows[y] = packed + (size_t)y * row_bytes;
            read_row_rgba16(image, y, scratch);
            uint8_t* out = rows[y];
            for (uint32_t x = 0; x < width; x++)
            {
                const uint16_t* p = scratch + (size_t)x * 4;
                uint16_t values[4];
                size_t count = 0;
                values[count++] = p[0];
                if (colour)
                {
                    values[count++] = p[1];
                    values[count++] = p[2];
                }

                if (alpha)
                {
                    values[count++] = p[3];
                }

                for (size_t c = 0; c < count; c++)
                {
                    if (bit_depth == 16)
                    {
                        *out++ = (uint8_t)(values[c] >> 8); /* PNG is big-endian */
                        *out++ = (uint8_t)(values[c] & 0xFF);
                    }
                    else
                    {
                        *out++ = (uint8_t)((values[c] + 128u) / 257u);
                    }
                }
            }
        }

        status = png_write_into(&sink, image, options, bit_depth, color_type, rows, xmp_text,
                                progress, progress_user_data);
    }

    free(scratch);
    free(packed);
    free(rows);
    free(xmp_text);
    return finish(status, &sink, out_encoded);
}

/* ------------------------------------------------------------------------ */
/* WebP encode. */

typedef struct WebpProgress
{
    NorlalixProgressFn progress;
    void* user_data;
} WebpProgress;

static int webp_on_progress(int percent, const WebPPicture* picture)
{
    const WebpProgress* self = (const WebpProgress*)picture->user_data;
    return keep_going(self->progress, self->user_data, (uint32_t)clamp_int(percent, 0, 100) * 10);
}

static int webp_set_chunk(WebPMux* mux, const char* fourcc, const uint8_t* bytes, uint32_t length)
{
    WebPData data;
    data.bytes = bytes;
    data.size = length;
    return WebPMuxSetChunk(mux, fourcc, &data, 0) == WEBP_MUX_OK;
}

/* Adds the ICCP, EXIF and XMP chunks the flags ask for (the EXIF chunk holds
   the bare TIFF body) and copies the result out. */
static int32_t webp_with_chunks(const uint8_t* bytes, size_t length, const NorlalixImage* image,
                                int write_icc, int write_optional, NorlalixBuffer* out)
{
    WebPData bitstream;
    bitstream.bytes = bytes;
    bitstream.size = length;
    WebPMux* mux = WebPMuxCreate(&bitstream, 0);
    if (mux == NULL)
    {
        return STATUS_ENCODE_FAILED;
    }

    int ok = 1;
    if (write_icc)
    {
        ok = ok && webp_set_chunk(mux, "ICCP", image->icc_profile, image->icc_profile_length);
    }

    if (write_optional && image->exif_length > 0)
    {
        ok = ok && webp_set_chunk(mux, "EXIF", image->exif, image->exif_length);
    }

    if (write_optional && image->xmp_length > 0)
    {
        ok = ok && webp_set_chunk(mux, "XMP ", image->xmp, image->xmp_length);
    }

    WebPData assembled;
    WebPDataInit(&assembled);
    ok = ok && WebPMuxAssemble(mux, &assembled) == WEBP_MUX_OK;
    WebPMuxDelete(mux);

    int32_t status = ok ? copy_out(assembled.bytes, assembled.size, out) : STATUS_ENCODE_FAILED;
    WebPDataClear(&assembled);
    return status;
}

NORLALIX_EXPORT int32_t norlalix_webp_encode(const NorlalixImage* image, const NorlalixWebpOptions* options,
                                             NorlalixProgressFn progress, void* progress_user_data,
                                             NorlalixBuffer* out_encoded)
{
    int32_t status = check_image(image, out_encoded);
    if (status != STATUS_OK)
    {
        return status;
    }

    if (options == NULL || options->struct_size < sizeof(NorlalixWebpOptions))
    {
        return STATUS_INVALID_ARGUMENT;
    }

    if (image->width > WEBP_MAX_DIMENSION || image->height > WEBP_MAX_DIMENSION)
    {
        return STATUS_UNSUPPORTED;
    }

    if (!keep_going(progress, progress_user_data, 0))
    {
        return STATUS_CANCELLED;
    }

    WebPConfig config;
    if (!WebPConfigInit(&config))
    {
        return STATUS_ENCODE_FAILED;
    }

    config.lossless = options->lossless != 0;
    config.quality = (float)clamp_int(options->quality, 0, 100);
    config.method = clamp_int(options->method, 0, 6);
    config.alpha_quality = clamp_int(options->alpha_quality, 0, 100);
    config.use_sharp_yuv = options->sharp_yuv != 0;
    config.exact = options->exact != 0;
    if (!WebPValidateConfig(&config))
    {
        return STATUS_INVALID_ARGUMENT;
    }

    WebPPicture picture;
    if (!WebPPictureInit(&picture))
    {
        return STATUS_ENCODE_FAILED;
    }

    /* ARGB input: lossless needs it, and lossy then converts with sharp YUV when asked. */
    picture.use_argb = 1;
    picture.width = (int)image->width;
    picture.height = (int)image->height;

    uint16_t* scratch = malloc((size_t)image->width * 4 * sizeof(uint16_t));
    uint8_t* rgba = malloc((size_t)image->width * image->height * 4);
    int imported = 0;
    if (scratch != NULL && rgba != NULL)
    {
        for (uint32_t y = 0; y < image->height; y++)
        {
            read_row_rgba8(image, y, scratch, rgba + (size_t)y * image->width * 4);
        }

        imported = WebPPictureImportRGBA(&picture, rgba, (int)image->width * 4);
    }

    free(scratch);
    free(rgba);
    if (!imported)
    {
        WebPPictureFree(&picture);
        return STATUS_OUT_OF_MEMORY;
    }

    WebPMemoryWriter writer;
    WebPMemoryWriterInit(&writer);
    WebpProgress hook = {progress, progress_user_data};
    picture.writer = WebPMemoryWrite;
    picture.custom_ptr = &writer;
    picture.progress_hook = webp_on_progress;
    picture.user_data = &hook;

    int encoded = WebPEncode(&config, &picture);
    WebPEncodingError error = picture.error_code;
    WebPPictureFree(&picture);
    if (!encoded)
    {
        WebPMemoryWriterClear(&writer);
        return error == VP8_ENC_ERROR_USER_ABORT ? STATUS_CANCELLED
            : error == VP8_ENC_ERROR_OUT_OF_MEMORY ? STATUS_OUT_OF_MEMORY
            : STATUS_ENCODE_FAILED;
    }

    int write_icc = options->write_icc && image->icc_profile_length > 0;
    int write_optional = options->write_optional_metadata && (image->exif_length > 0 || image->xmp_length > 0);
    status = write_icc || write_optional
        ? webp_with_chunks(writer.mem, writer.size, image, write_icc, write_optional, out_encoded)
        : copy_out(writer.mem, writer.size, out_encoded);
    WebPMemoryWriterClear(&writer);
    return status;
}

/* ------------------------------------------------------------------------ */
/* AVIF encode. libavif 0.11 takes quality as quantizers (0 best to 63 worst)
   and has no progress callback, so cancellation is checked between steps. */

static int quantizer_for(int quality)
{
    return ((100 - clamp_int(quality, 0, 100)) * AVIF_QUANTIZER_WORST_QUALITY + 50) / 100;
}

static int32_t avif_status(avifResult result)
{
    return result == AVIF_RESULT_OK ? STATUS_OK
        : result == AVIF_RESULT_OUT_OF_MEMORY ? STATUS_OUT_OF_MEMORY
        : STATUS_ENCODE_FAILED;
}

/* Fills the YUV (and alpha) planes of avif from the image's pixels. */
static int32_t avif_fill(avifImage* avif, const NorlalixImage* image)
{
    int wide = is_16_bit(image->layout);
    avifRGBImage rgb;
    avifRGBImageSetDefaults(&rgb, avif);
    rgb.depth = wide ? 16 : 8;
    rgb.format = AVIF_RGB_FORMAT_RGBA;
    rgb.rowBytes = image->width * 4 * (wide ? 2 : 1);
    rgb.pixels = malloc((size_t)rgb.rowBytes * image->height);
    uint16_t* scratch = malloc((size_t)image->width * 4 * sizeof(uint16_t));
    if (rgb.pixels == NULL || scratch == NULL)
    {
        free(rgb.pixels);
        free(scratch);
        return STATUS_OUT_OF_MEMORY;
    }

    int transparent = 0;
    for (uint32_t y = 0; y < image->height; y++)
    {
        uint8_t* row = rgb.pixels + (size_t)y * rgb.rowBytes;
        if (wide)
        {
            read_row_rgba16(image, y, (uint16_t*)row);
        }
        else
        {
            read_row_rgba8(image, y, scratch, row);
        }

        for (uint32_t x = 0; x < image->width; x++)
        {
            transparent |= wide ? ((uint16_t*)row)[x * 4 + 3] != 65535 : row[x * 4 + 3] != 255;
        }
    }

    /* No alpha plane for an image that is opaque everywhere. */
    rgb.ignoreAlpha = !transparent;
    avifResult result = avifImageRGBToYUV(avif, &rgb);
    free(rgb.pixels);
    free(scratch);
    return avif_status(result);
}

NORLALIX_EXPORT int32_t norlalix_avif_encode(const NorlalixImage* image, const NorlalixAvifOptions* options,
                                             NorlalixProgressFn progress, void* progress_user_data,
                                             NorlalixBuffer* out_encoded)
{
    int32_t status = check_image(image, out_encoded);
    if (status != STATUS_OK)
    {
        return status;
    }

    if (options == NULL || options->struct_size < sizeof(NorlalixAvifOptions)
        || (options->chroma != 0 && options->chroma != 444 && options->chroma != 422 && options->chroma != 420)
        || (options->bit_depth != 0 && options->bit_depth != 8 && options->bit_depth != 10 && options->bit_depth != 12))
    {
        return STATUS_INVALID_ARGUMENT;
    }

    if (avifCodecName(AVIF_CODEC_CHOICE_AUTO, AVIF_CODEC_FLAG_CAN_ENCODE) == NULL)
    {
        return STATUS_UNSUPPORTED;
    }

    if (!keep_going(progress, progress_user_data, 0))
    {
        return STATUS_CANCELLED;
    }

    /* Lossless is 4:4:4 with the identity matrix and quantizer 0. Auto chroma
       is 4:2:0, and gray images are written as monochrome (4:0:0). Auto bit
       depth is 8 for 8-bit sources and 10 for 16-bit ones. */
    int lossless = options->lossless != 0;
    avifPixelFormat format = is_gray(image->layout) ? AVIF_PIXEL_FORMAT_YUV400
        : lossless || options->chroma == 444 ? AVIF_PIXEL_FORMAT_YUV444
        : options->chroma == 422 ? AVIF_PIXEL_FORMAT_YUV422
        : AVIF_PIXEL_FORMAT_YUV420;
    int depth = options->bit_depth != 0 ? options->bit_depth : is_16_bit(image->layout) ? 10 : 8;
    int write_icc = options->write_icc && image->icc_profile_length > 0;

    avifImage* avif = avifImageCreate(image->width, image->height, (uint32_t)depth, format);
    if (avif == NULL)
    {
        return STATUS_OUT_OF_MEMORY;
    }

    avif->yuvRange = AVIF_RANGE_FULL;
    if (lossless && format == AVIF_PIXEL_FORMAT_YUV444)
    {
        avif->matrixCoefficients = AVIF_MATRIX_COEFFICIENTS_IDENTITY;
    }

    if (write_icc)
    {
        avifImageSetProfileICC(avif, image->icc_profile, image->icc_profile_length);
    }
    else
    {
        /* Without a profile, say sRGB. */
        avif->colorPrimaries = AVIF_COLOR_PRIMARIES_BT709;
        avif->transferCharacteristics = AVIF_TRANSFER_CHARACTERISTICS_SRGB;
    }

    if (options->write_optional_metadata && image->exif_length > 0)
    {
        avifImageSetMetadataExif(avif, image->exif, image->exif_length);
    }

    if (options->write_optional_metadata && image->xmp_length > 0)
    {
        avifImageSetMetadataXMP(avif, image->xmp, image->xmp_length);
    }

    status = avif_fill(avif, image);
    if (status == STATUS_OK && !keep_going(progress, progress_user_data, 100))
    {
        status = STATUS_CANCELLED;
    }

    avifRWData output = AVIF_DATA_EMPTY;
    if (status == STATUS_OK)
    {
        avifEncoder* encoder = avifEncoderCreate();
        if (encoder == NULL)
        {
            status = STATUS_OUT_OF_MEMORY;
        }
        else
        {
            int quantizer = lossless ? AVIF_QUANTIZER_LOSSLESS : quantizer_for(options->quality);
            int alpha_quantizer = lossless ? AVIF_QUANTIZER_LOSSLESS : quantizer_for(options->quality_alpha);
            encoder->maxThreads = options->max_threads > 0 ? options->max_threads : 1;
            encoder->speed = clamp_int(options->speed, AVIF_SPEED_SLOWEST, AVIF_SPEED_FASTEST);
            encoder->minQuantizer = quantizer;
            encoder->maxQuantizer = quantizer;
            encoder->minQuantizerAlpha = alpha_quantizer;
            encoder->maxQuantizerAlpha = alpha_quantizer;
            encoder->autoTiling = options->auto_tiling != 0;
            status = avif_status(avifEncoderWrite(encoder, avif, &output));
            avifEncoderDestroy(encoder);
        }
    }

    avifImageDestroy(avif);
    if (status == STATUS_OK && !keep_going(progress, progress_user_data, 1000))
    {
        status = STATUS_CANCELLED;
    }

    if (status == STATUS_OK)
    {
        status = copy_out(output.data, output.size, out_encoded);
    }

    avifRWDataFree(&output);
    return status;
}

/* ------------------------------------------------------------------------ */

NORLALIX_EXPORT void norlalix_buffer_free(NorlalixBuffer* buffer)
{
    if (buffer == NULL)
    {
        return;
    }

    free(buffer->data);
    buffer->data = NULL;
    buffer->length = 0;
    buffer->opaque = NULL;
}
