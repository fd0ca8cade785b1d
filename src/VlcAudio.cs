using System;
using System.Collections.Generic;
using System.Text;

namespace VideoLan
{
	public class VlcAudio
	{
		/// <summary>
		/// Output listing and device queries use the instance handle, while per-player settings use
		/// the media-player handle.
		/// </summary>
		internal VlcMediaPlayer _Player;

		internal VlcAudio(VlcMediaPlayer Player)
		{
			_Player = Player;
		}

		/// <summary>
		/// Gets list of available audio output modules
		/// </summary>
		public Dictionary<string, string> OutputList
		{
			get
			{
				IntPtr outputs = InteropMethods.libvlc_audio_output_list_get(_Player.p_instance);
				// Every native call here is followed by an error check, so a pending libvlc error
				// surfaces on the member that caused it.
				InteropMethods.CheckException();

				Dictionary<string, string> results = new Dictionary<string, string>();

				IntPtr current = outputs;

				// A null head yields an empty dictionary; the walk ends at the node whose p_next
				// is null.
				while (current != IntPtr.Zero)
				{
					VlcAudioOutput o = (VlcAudioOutput)System.Runtime.InteropServices.Marshal.PtrToStructure(current, typeof(VlcAudioOutput));
					// The text is re-encoded from Encoding.Default bytes to UTF-8 to repair a
					// description that the marshaller read as ANSI when the native string is
					// UTF-8; removing this garbles non-ASCII names.
					results[o.psz_name] = Encoding.UTF8.GetString(Encoding.Default.GetBytes(o.psz_description));
					current = o.p_next;
				}

				// Released after the walk; the copied strings in the dictionary stay valid once
				// the native list is freed.
				InteropMethods.libvlc_audio_output_list_release(outputs);

				return results;
			}
		}

		/// <summary>
		/// Gets audio output device typ
		/// </summary>
		public VlcAudioOutputDeviceType OutputDeviceType
		{
			get
			{
				VlcAudioOutputDeviceType type = InteropMethods.libvlc_audio_output_get_device_type(_Player.p_media_player);
				InteropMethods.CheckException();

				return type;
			}
			set
			{
				InteropMethods.libvlc_audio_output_set_device_type(_Player.p_media_player, value);
				InteropMethods.CheckException();
			}
		}

		/// <summary>
		/// Gets or sets current mute status.
		/// </summary>
		public bool Mute
		{
			get
			{
				bool value = InteropMethods.libvlc_audio_get_mute(_Player.p_media_player);
				InteropMethods.CheckException();
				return value;
			}
			set
			{
				InteropMethods.libvlc_audio_set_mute(_Player.p_media_player, value);
				InteropMethods.CheckException();
			}
		}

		/// <summary>
		/// Gets or sets current software audio volume in percents (0 = mute, 100 = nominal / 0dB).
		/// </summary>
		public int Volume
		{
			get
			{
				int vol = InteropMethods.libvlc_audio_get_volume(_Player.p_media_player);
				InteropMethods.CheckException();

				return vol;
			}
			set
			{
				InteropMethods.libvlc_audio_set_volume(_Player.p_media_player, value);
				InteropMethods.CheckException();
			}
		}

		/// <summary>
		/// Gets count of available audio tracks
		/// </summary>
		public int TrackCount
		{
			get
			{
				int tracks = InteropMethods.libvlc_audio_get_track_count(_Player.p_media_player);
				InteropMethods.CheckException();

				return tracks;
			}
		}

		/// <summary>
		/// Gets list of available audio tracks
		/// </summary>
		public Dictionary<int, string> TrackList
		{
			get
			{
				IntPtr tracks = InteropMethods.libvlc_audio_get_track_description(_Player.p_media_player);
				InteropMethods.CheckException();

				Dictionary<int, string> results = new Dictionary<int, string>();

				IntPtr current = tracks;
				// Keys are positions in the native list, counted from 0, not the ids that the
				// Track property takes or returns.
				int track = 0;

				while (current != IntPtr.Zero)
				{
					VlcTrackDescription t = (VlcTrackDescription)System.Runtime.InteropServices.Marshal.PtrToStructure(current, typeof(VlcTrackDescription));
					// Same re-encoding as for output descriptions, so that non-ASCII track names
					// come out intact.
					results[track] = Encoding.UTF8.GetString(Encoding.Default.GetBytes(t.psz_name));
					current = t.p_next;
					track++;
				}

				// The list head is released only after the whole chain has been marshalled,
				// because each node's p_next still points into native memory.
				InteropMethods.libvlc_track_description_release(tracks);

				return results;
			}
		}

		/// <summary>
		/// Gets or sets current audio track
		/// </summary>
		public int Track
		{
			get
			{
				int track = InteropMethods.libvlc_audio_get_track(_Player.p_media_player);
				InteropMethods.CheckException();
				return track;
			}
			set
			{
				InteropMethods.libvlc_audio_set_track(_Player.p_media_player, value);
				InteropMethods.CheckException();
			}
		}

		/// <summary>
		/// Gets or sets current audio channel
		/// </summary>
		public VlcAudioOutputChannel Channel
		{
			get
			{
				VlcAudioOutputChannel c = InteropMethods.libvlc_audio_get_channel(_Player.p_media_player);
				InteropMethods.CheckException();

				return c;
			}
			set
			{
				InteropMethods.libvlc_audio_set_channel(_Player.p_media_player, value);
				InteropMethods.CheckException();
			}
		}

		/// <summary>
		/// Gets or sets current audio delay (in milliseconds)
		/// </summary>
		public long Delay
		{
			get
			{
				long d = InteropMethods.libvlc_audio_get_delay(_Player.p_media_player);
				// Unlike the other members, the delay accessors clear any pending error instead of
				// checking it, so a failed native call is not reported here.
				InteropMethods.ClearException();
				// The native delay is in microseconds; dividing by 1000 gives milliseconds, so
				// 250000 reads as 250.
				return d / 1000;
			}
			set
			{
				// Milliseconds are scaled to microseconds for the native call, so 250 becomes
				// 250000.
				InteropMethods.libvlc_audio_set_delay(_Player.p_media_player, value * 1000);
				InteropMethods.ClearException();
			}
		}

		/// <summary>
		/// Select the active audio output unit
		/// </summary>
		/// <param name="psz_name">psz_name		name of audio output, use psz_name of See libvlc_audio_output_t</param>
		/// <returns>True on success</returns>
		public bool SetOutput(string psz_name)
		{
			bool b = InteropMethods.libvlc_audio_output_set(_Player.p_media_player, psz_name) == 0;
			InteropMethods.CheckException();

			return b;
		}

		/// <summary>
		/// Gets count of devices for audio output, these devices are hardware oriented like analog or digital output of sound card
		/// </summary>
		/// <param name="psz_audio_output">name of audio output, See See libvlc_audio_output_t</param>
		/// <returns>Count of devices</returns>
		public int OutputDeviceCount(string psz_audio_output)
		{
			int c = InteropMethods.libvlc_audio_output_device_count(_Player.p_instance, psz_audio_output);
			InteropMethods.CheckException();

			return c;
		}

		/// <summary>
		/// Gets long name of device, if not available short name given
		/// </summary>
		/// <param name="psz_audio_output">name of audio output, See See libvlc_audio_output_t</param>
		/// <param name="i_device">device index</param>
		/// <returns>Long name of device</returns>
		public string OutputDeviceLongName(string psz_audio_output, int i_device)
		{
			// The native pointer is turned into a managed string before the error check runs.
			string s = InteropMethods.value(InteropMethods.libvlc_audio_output_device_longname(_Player.p_instance, psz_audio_output, i_device));
			InteropMethods.CheckException();

			return s;
		}

		/// <summary>
		/// Gets id name of device
		/// </summary>
		/// <param name="psz_audio_output">name of audio output, See See libvlc_audio_output_t</param>
		/// <param name="i_device">device index</param>
		/// <returns>Id/Short name of device</returns>
		public string OutputDeviceId(string psz_audio_output, int i_device)
		{
			string s = InteropMethods.value(InteropMethods.libvlc_audio_output_device_id(_Player.p_instance, psz_audio_output, i_device));
			InteropMethods.CheckException();

			return s;
		}

		/// <summary>
		/// Configures device for audio output
		/// </summary>
		/// <param name="psz_audio_output">name of audio output, See See libvlc_audio_output_t</param>
		/// <param name="psz_device_id">device name</param>
		public void SetOutputDevice(string psz_audio_output, string psz_device_id)
		{
			InteropMethods.libvlc_audio_output_device_set(_Player.p_media_player, psz_audio_output, psz_device_id);
			InteropMethods.CheckException();
		}

		/// <summary>
		/// Toggle mute
		/// </summary>
		public void ToggleMute()
		{
			InteropMethods.libvlc_audio_toggle_mute(_Player.p_media_player);
			InteropMethods.CheckException();
		}

	}
}
