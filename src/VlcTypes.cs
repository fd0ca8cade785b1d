using System;
using System.Runtime.InteropServices;

namespace VideoLan
{
    /// <summary>
    /// Event types (libvlc_event_e) of media and media players.
    /// </summary>
    internal enum VlcEventType
    {
        MediaMetaChanged = 0,
        MediaSubItemAdded,
        MediaDurationChanged,
        MediaParsedChanged,
        MediaFreed,
        MediaStateChanged,
        MediaSubItemTreeAdded,

        MediaPlayerMediaChanged = 0x100,
        MediaPlayerNothingSpecial,
        MediaPlayerOpening,
        MediaPlayerBuffering,
        MediaPlayerPlaying,
        MediaPlayerPaused,
        MediaPlayerStopped,
        MediaPlayerForward,
        MediaPlayerBackward,
        MediaPlayerEndReached,
        MediaPlayerEncounteredError,
        MediaPlayerTimeChanged,
        MediaPlayerPositionChanged,
        MediaPlayerSeekableChanged,
        MediaPlayerPausableChanged,
        MediaPlayerTitleChanged,
        MediaPlayerSnapshotTaken,
        MediaPlayerLengthChanged,
        MediaPlayerVout,
        MediaPlayerScrambledChanged,
        MediaPlayerESAdded,
        MediaPlayerESDeleted,
        MediaPlayerESSelected,
        MediaPlayerCorked,
        MediaPlayerUncorked,
        MediaPlayerMuted,
        MediaPlayerUnmuted,
        MediaPlayerAudioVolume,
        MediaPlayerAudioDevice,
        MediaPlayerChapterChanged
    }

    /// <summary>
    /// State of a media or a media player (libvlc_state_t).
    /// </summary>
    public enum VlcState
    {
        NothingSpecial = 0,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped,
        Ended,
        Error
    }

    /// <summary>
    /// Meta data of a media (libvlc_meta_t).
    /// </summary>
    public enum VlcMeta
    {
        Title = 0,
        Artist,
        Genre,
        Copyright,
        Album,
        TrackNumber,
        Description,
        Rating,
        Date,
        Setting,
        URL,
        Language,
        NowPlaying,
        Publisher,
        EncodedBy,
        ArtworkURL,
        TrackID,
        TrackTotal,
        Director,
        Season,
        Episode,
        ShowName,
        Actors,
        AlbumArtist,
        DiscNumber,
        DiscTotal
    }

    /// <summary>
    /// Audio output device types (libvlc_audio_output_device_types_t).
    /// </summary>
    public enum VlcAudioOutputDeviceType
    {
        Error = -1,
        Mono = 1,
        Stereo = 2,
        _2F2R = 4,
        _3F2R = 5,
        _5_1 = 6,
        _6_1 = 7,
        _7_1 = 8,
        SPDIF = 10
    }

    /// <summary>
    /// Audio channels (libvlc_audio_output_channel_t).
    /// </summary>
    public enum VlcAudioOutputChannel
    {
        Error = -1,
        Stereo = 1,
        RStereo = 2,
        Left = 3,
        Right = 4,
        Dolbys = 5
    }

    /// <summary>
    /// Marquee options; Text takes a string, the others an int.
    /// </summary>
    public enum libvlc_video_marquee_option_t
    {
        libvlc_marquee_Enable = 0,
        libvlc_marquee_Text,
        libvlc_marquee_Color,
        libvlc_marquee_Opacity,
        libvlc_marquee_Position,
        libvlc_marquee_Refresh,
        libvlc_marquee_Size,
        libvlc_marquee_Timeout,
        libvlc_marquee_X,
        libvlc_marquee_Y
    }

    /// <summary>
    /// Callback that libvlc_event_attach takes; p_event points to a libvlc_event_t.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void libvlc_callback_t(IntPtr p_event, IntPtr p_user_data);

    /// <summary>
    /// libvlc_event_t: the union follows the object pointer, so it moves with the pointer size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VlcEvent
    {
        internal VlcEventType type;
        internal IntPtr p_obj;
        private VlcEventUnion u;

        internal media_player_position_changed_t media_player_position_changed { get { return u.media_player_position_changed; } }
        internal media_state_changed_t media_state_changed { get { return u.media_state_changed; } }
    }

    [StructLayout(LayoutKind.Explicit)]
    internal struct VlcEventUnion
    {
        [FieldOffset(0)]
        internal media_player_position_changed_t media_player_position_changed;
        [FieldOffset(0)]
        internal media_state_changed_t media_state_changed;
    }

    internal struct media_player_position_changed_t
    {
        internal float new_position;
    }

    internal struct media_state_changed_t
    {
        internal VlcState new_state;
    }

    /// <summary>
    /// Statistics of a media (libvlc_media_stats_t), filled by native code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VlcMediaStats
    {
        public int i_read_bytes;
        public float f_input_bitrate;
        public int i_demux_read_bytes;
        public float f_demux_bitrate;
        public int i_demux_corrupted;
        public int i_demux_discontinuity;
        public int i_decoded_video;
        public int i_decoded_audio;
        public int i_displayed_pictures;
        public int i_lost_pictures;
        public int i_played_abuffers;
        public int i_lost_abuffers;
        public int i_sent_packets;
        public int i_sent_bytes;
        public float f_send_bitrate;
    }

    /// <summary>
    /// An entry of libvlc_audio_output_list_get's list (libvlc_audio_output_t).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VlcAudioOutput
    {
        internal string psz_name;
        internal string psz_description;
        internal IntPtr p_next;
    }

    /// <summary>
    /// An entry of a track description list (libvlc_track_description_t).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VlcTrackDescription
    {
        internal int i_id;
        internal string psz_name;
        internal IntPtr p_next;
    }
}
