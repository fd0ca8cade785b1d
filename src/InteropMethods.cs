/*
 * Declares the P/Invoke entry points into the native libvlc library, grouped into error, core,
 * event, log, media and media-player calls. Each declaration uses the Cdecl calling convention and
 * passes native objects as IntPtr handles. The caller owns a handle from a creating call such as
 * libvlc_new or libvlc_media_new_location until the matching release call. Text returned as IntPtr
 * is turned into managed strings through value in the helper part of this class. Most text passed
 * in is marshalled as a null-terminated ANSI buffer.
 */
namespace VideoLan
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// This class conveniently encapsulates all the methods that are publically supported by the 
  /// libVLC api.  Call into these static methods to control whereever you'd normally use the C
  /// interfaces in libVlc.
  /// </summary>
  internal static partial class InteropMethods
  {
    #region Libvlc_errors methods
    /// <summary>
    /// Returns zero when no error is pending, which value maps to null; CheckException pairs this
    /// call with libvlc_clearerr.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_errmsg();

    /// <summary>
    /// Resets the pending error so a later libvlc_errmsg call does not report a stale message.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_clearerr();
    #endregion

    #region LibVlc_core methods
    /// <summary>
    /// argc must equal argv.Length: the array is marshalled as a C array of char pointers, one per
    /// element, and native code reads argc entries from it. A zero result means the instance could
    /// not be created.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_new(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)]string[] argv);

    /// <summary>
    /// The handle from libvlc_new must not be used after this call.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_release(IntPtr p_instance);

    /// <summary>
    /// Frees memory that libVLC allocated and handed to the caller.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_free(IntPtr ptr);

    /// <summary>
    /// Returns constant text owned by libVLC; read it through value and do not pass it to
    /// libvlc_free.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_get_version();

    /// <summary>
    /// Like libvlc_get_version, the text is read through value and is not freed.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_get_compiler();

    /// <summary>
    /// Constant text as well, handled the same way as the version string.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_get_changeset();
    #endregion // End of Libvlc_core Methods

    #region LibVlc_events methods
    /// <summary>
    /// The delegate reaches native code as a function pointer, so the managed delegate object must
    /// stay referenced for as long as it is attached; otherwise the garbage collector may reclaim
    /// it while libVLC still calls it. Returns zero on success.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Int32 libvlc_event_attach(IntPtr p_event_manager,
                                                     VlcEventType i_event_type,
                                                     libvlc_callback_t f_callback,
                                                     IntPtr user_data);

    /// <summary>
    /// Detaching matches on event type, callback and user data, so pass the same delegate instance
    /// and pointer that were given to libvlc_event_attach.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_event_detach(IntPtr p_event_manager,
                                                    VlcEventType i_event_type,
                                                    libvlc_callback_t f_callback,
                                                    IntPtr p_user_data);

    /// <summary>
    /// Returns constant text naming the event type, read through value.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_event_type_name(VlcEventType event_type);
    #endregion

    #region LibVlc_log methods
    /// <summary>
    /// The verbosity level applies to the whole instance, not to a single log handle.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint libvlc_get_log_verbosity(IntPtr p_instance);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_set_log_verbosity(IntPtr p_instance, uint level);

    /// <summary>
    /// Zero means no log was opened; a nonzero handle must be closed with libvlc_log_close.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_log_open(IntPtr p_instance);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_log_close(IntPtr p_log);

    /// <summary>
    /// Counts the messages currently buffered in the log.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint libvlc_log_count(IntPtr p_log);

    /// <summary>
    /// Empties the log buffer, so the count drops to zero.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_log_clear(IntPtr p_log);

    /// <summary>
    /// Messages are read in a fixed order: get an iterator, call libvlc_log_iterator_has_next
    /// before each libvlc_log_iterator_next, then free the iterator with libvlc_log_iterator_free
    /// before closing the log.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_log_get_iterator(IntPtr p_log);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_log_iterator_free(IntPtr p_iter);

    /// <summary>
    /// bool here and in the other signatures that return a truth value is marshalled as a 4-byte
    /// value, which matches the C int libVLC uses for truth values.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_log_iterator_has_next(IntPtr p_iter);

    /// <summary>
    /// Fills the struct passed by reference with the next message; a zero return means nothing was
    /// read.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_log_iterator_next(IntPtr p_iter, ref VlcLogMessage p_buffer);
    #endregion

    #region LibVlc_media methods
    /// <summary>
    /// Creates a media handle from a location string such as a file or network address; zero on
    /// failure. The caller owns it until libvlc_media_release.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_media_new_location(IntPtr p_instance, [MarshalAs(UnmanagedType.LPStr)]string psz_mrl);

    /// <summary>
    /// Adds one option per call; to set several options, call it once for each.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_add_option(IntPtr p_md, [MarshalAs(UnmanagedType.LPStr)]string ppsz_options);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_release(IntPtr p_md);

    /// <summary>
    /// Returns newly allocated text; read it through value, then free the pointer with libvlc_free.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_media_get_mrl(IntPtr p_md);

    /// <summary>
    /// e_meta selects the metadata field; the returned text is freed with libvlc_free after
    /// reading.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_media_get_meta(IntPtr p_md, VlcMeta e_meta);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern VlcState libvlc_media_get_state(IntPtr p_meta_desc);

    /// <summary>
    /// Returns true and fills the struct passed by reference when statistics are available.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_media_get_stats(IntPtr p_md, ref VlcMediaStats p_stats);

    /// <summary>
    /// Duration in milliseconds, or -1 when it is not known yet, for example before the media is
    /// parsed.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Int64 libvlc_media_get_duration(IntPtr p_md);

    /// <summary>
    /// Blocks the calling thread until parsing ends; libvlc_media_parse_async returns at once, and
    /// libvlc_media_is_parsed reports when that work has finished.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_parse(IntPtr media);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_parse_async(IntPtr media);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_media_is_parsed(IntPtr p_md);
    #endregion

    #region LibVlc_media_player
    /// <summary>
    /// Creates a player on an instance; zero on failure. Release it with
    /// libvlc_media_player_release.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_media_player_new(IntPtr p_libvlc_instance);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_release(IntPtr p_mi);

    /// <summary>
    /// The player keeps its own reference to the media, so the caller may release its media handle
    /// after this call.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_set_media(IntPtr p_mi, IntPtr p_md);

    /// <summary>
    /// Returns the current media with an added reference, which the caller releases with
    /// libvlc_media_release; zero when no media is set.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_media_player_get_media(IntPtr p_mi);

    /// <summary>
    /// The event manager belongs to the player and is not released separately; pass it to
    /// libvlc_event_attach.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_media_player_event_manager(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_media_player_is_playing(IntPtr p_mi);

    /// <summary>
    /// Returns 0 when playback is started and -1 on error; playback proceeds asynchronously.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_media_player_play(IntPtr p_mi);

    /// <summary>
    /// Toggles pause; nothing happens when libvlc_media_player_can_pause reports false.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_pause(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_stop(IntPtr p_mi);

    /// <summary>
    /// drawable is a native window handle that video is rendered into; set it before playback
    /// starts.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_set_hwnd(IntPtr p_mi, IntPtr drawable);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_media_player_get_hwnd(IntPtr p_mi);

    /// <summary>
    /// Length in milliseconds, or -1 when there is no media.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Int64 libvlc_media_player_get_length(IntPtr p_mi);

    /// <summary>
    /// Playback time in milliseconds, the same unit libvlc_media_player_set_time takes.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Int64 libvlc_media_player_get_time(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_set_time(IntPtr p_mi, Int64 i_time);

    /// <summary>
    /// Position is a fraction of the length from 0.0 to 1.0; for example 0.25 on a 120000 ms media
    /// is 30000 ms.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern float libvlc_media_player_get_position(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_set_position(IntPtr p_mi, float f_pos);

    /// <summary>
    /// Chapter and title numbers are zero-based indexes into the current media.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_set_chapter(IntPtr p_mi, int i_chapter);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_media_player_get_chapter(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_media_player_get_chapter_count(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_media_player_will_play(IntPtr p_mi);

    /// <summary>
    /// Returns the chapter count of title i_title, or -1 on error.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_media_player_get_chapter_count_for_title(IntPtr p_mi, int i_title);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_set_title(IntPtr p_mi, int i_title);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_media_player_get_title(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_media_player_get_title_count(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_previous_chapter(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_next_chapter(IntPtr p_mi);

    /// <summary>
    /// A rate of 1.0 is normal speed and 2.0 double speed; libvlc_media_player_set_rate returns -1
    /// when the rate cannot be applied.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern float libvlc_media_player_get_rate(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_media_player_set_rate(IntPtr p_mi, float rate);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern VlcState libvlc_media_player_get_state(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern float libvlc_media_player_get_fps(IntPtr p_mi);

    /// <summary>
    /// Returns the number of active video outputs; zero means no video is shown yet.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint libvlc_media_player_has_vout(IntPtr p_mi);

    /// <summary>
    /// Seeking by time or position depends on this being true.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_media_player_is_seekable(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_media_player_can_pause(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_media_player_next_frame(IntPtr p_mi);

    /// <summary>
    /// Frees a whole linked list returned by the track and subtitle description calls.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_track_description_release(IntPtr p_track_description);

    /// <summary>
    /// m_on acts as a flag: zero turns off and nonzero turns on libVLC's own mouse handling in the
    /// window from libvlc_media_player_set_hwnd; libvlc_video_set_key_input does the same for keys.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_mouse_input(IntPtr p_mi, uint m_on);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_key_input(IntPtr p_mi, uint k_on);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_toggle_fullscreen(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_set_fullscreen(IntPtr p_mi, bool b_fullscreen);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_get_fullscreen(IntPtr p_mi);

    /// <summary>
    /// num selects the video output, 0 for the first; px and py receive width and height in pixels.
    /// Returns 0 on success or -1 when that output does not exist.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_size(IntPtr p_mi, uint num, ref uint px, ref uint py);

    /// <summary>
    /// A scale of 0 fits the video to the window; other values are a zoom factor.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern float libvlc_video_get_scale(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_scale(IntPtr p_mi, float f_factor);

    /// <summary>
    /// Returns allocated text, freed with libvlc_free after reading.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_video_get_aspect_ratio(IntPtr p_mi);

    /// <summary>
    /// Passing null resets to the source aspect ratio.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_aspect_ratio(IntPtr p_mi, [MarshalAs(UnmanagedType.LPStr)]string psz_aspect);

    /// <summary>
    /// Returns the current subtitle track id, or -1 when none is selected.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_spu(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_spu_count(IntPtr p_mi);

    /// <summary>
    /// The returned list is freed with libvlc_track_description_release.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_video_get_spu_description(IntPtr p_mi);

    /// <summary>
    /// i_spu is a track id from the description list; returns 0 on success and -1 on error.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_set_spu(IntPtr p_mi, uint i_spu);

    /// <summary>
    /// Loads an external subtitle file; false on failure.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_video_set_subtitle_file(IntPtr p_mi, [MarshalAs(UnmanagedType.LPStr)]string psz_subtitle);

    /// <summary>
    /// Returns allocated text, freed with libvlc_free after reading.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_video_get_crop_geometry(IntPtr p_mi);

    /// <summary>
    /// Passing null removes the crop.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_crop_geometry(IntPtr p_mi, [MarshalAs(UnmanagedType.LPStr)]string psz_geometry);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_teletext(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_teletext(IntPtr p_mi, int i_page);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_toggle_teletext(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_track_count(IntPtr p_mi);

    /// <summary>
    /// The returned list is freed with libvlc_track_description_release.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_video_get_track_description(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_track(IntPtr p_mi);

    /// <summary>
    /// Returns 0 on success and -1 when the track id is not valid.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_set_track(IntPtr p_mi, int i_track);

    /// <summary>
    /// num selects the video output. Width and height of 0 keep the source size, and a single 0
    /// keeps the aspect ratio: 640 and 0 on a 1280x720 video gives 640x360. Returns 0 on success,
    /// -1 when the output is missing.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_take_snapshot(IntPtr p_mi, uint num, [MarshalAs(UnmanagedType.LPStr)]string psz_filepath, uint i_width, uint i_height);

    /// <summary>
    /// Passing null disables deinterlacing; otherwise the string names the mode.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_deinterlace(IntPtr p_mi, [MarshalAs(UnmanagedType.LPStr)]string psz_mode);

    /// <summary>
    /// The option enum is marshalled as a 4-byte unsigned value; the other marquee calls pass it
    /// the same way.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_marquee_int(IntPtr p_mi, [MarshalAs(UnmanagedType.U4)]libvlc_video_marquee_option_t option);

    /// <summary>
    /// The text is allocated by libVLC; release it with libvlc_free.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_video_get_marquee_string(IntPtr p_mi, [MarshalAs(UnmanagedType.U4)]libvlc_video_marquee_option_t option);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_marquee_int(IntPtr p_mi, [MarshalAs(UnmanagedType.U4)]libvlc_video_marquee_option_t option, int i_val);

    /// <summary>
    /// The byte array is passed as a pointer to its first element with no terminator added, so the
    /// caller encodes the text and appends a zero byte itself.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_marquee_string(IntPtr p_mi,
                                                              [MarshalAs(UnmanagedType.U4)]libvlc_video_marquee_option_t option,
                                                              [MarshalAs(UnmanagedType.LPArray)]byte[] psz_value);

    /// <summary>
    /// option is a plain unsigned number rather than an enum, so callers pass the native option
    /// value directly; the same holds for the other adjust calls.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_video_get_adjust_int(IntPtr p_mi, uint option);
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern float libvlc_video_get_adjust_float(IntPtr p_mi, uint option);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_adjust_int(IntPtr p_mi, uint option, int value);
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_video_set_adjust_float(IntPtr p_mi, uint option, float value);

    /// <summary>
    /// Returns a linked list of outputs, freed with libvlc_audio_output_list_release; zero when
    /// none.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_audio_output_list_get(IntPtr p_instance);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_audio_output_list_release(IntPtr p_list);

    /// <summary>
    /// psz_name is an output name from that list; returns 0 on success and -1 on error.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_output_set(IntPtr p_mi, [MarshalAs(UnmanagedType.LPStr)]string psz_name);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_output_device_count(IntPtr p_instance, [MarshalAs(UnmanagedType.LPStr)]string psz_audio_output);

    /// <summary>
    /// i_device is zero-based and must stay below libvlc_audio_output_device_count for the same
    /// output name; libvlc_audio_output_device_id takes the same index.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_audio_output_device_longname(IntPtr p_instance, [MarshalAs(UnmanagedType.LPStr)]string psz_audio_output, int i_device);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_audio_output_device_id(IntPtr p_instance, [MarshalAs(UnmanagedType.LPStr)]string psz_audio_output, int i_device);

    /// <summary>
    /// psz_device_id is an id string from libvlc_audio_output_device_id, not a long name.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_audio_output_device_set(IntPtr p_mi, [MarshalAs(UnmanagedType.LPStr)]string psz_audio_output, [MarshalAs(UnmanagedType.LPStr)]string psz_device_id);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern VlcAudioOutputDeviceType libvlc_audio_output_get_device_type(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_audio_output_set_device_type(IntPtr p_mi, VlcAudioOutputDeviceType device_type);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_audio_toggle_mute(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool libvlc_audio_get_mute(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void libvlc_audio_set_mute(IntPtr p_mi, bool status);

    /// <summary>
    /// Volume is a percentage where 100 is nominal loudness; libvlc_audio_set_volume returns 0 on
    /// success and -1 when the value is rejected.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_get_volume(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_set_volume(IntPtr p_mi, int i_volume);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_get_track_count(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr libvlc_audio_get_track_description(IntPtr p_mi);

    /// <summary>
    /// Returns the current audio track id, or -1 when none is selected.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_get_track(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_set_track(IntPtr p_mi, int i_track);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern VlcAudioOutputChannel libvlc_audio_get_channel(IntPtr p_mi);

    /// <summary>
    /// Returns 0 on success and -1 on error.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_set_channel(IntPtr p_mi, VlcAudioOutputChannel channel);

    /// <summary>
    /// Delay is in microseconds, so 500 ms is 500000; libvlc_audio_set_delay returns 0 on success
    /// and -1 on error.
    /// </summary>
    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Int64 libvlc_audio_get_delay(IntPtr p_mi);

    [DllImport("libvlc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int libvlc_audio_set_delay(IntPtr p_mi, Int64 i_delay);
    #endregion // End of LibVlc_media_player
  }
}
