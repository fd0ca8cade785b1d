/*
 * Wraps native event data for .NET event handlers. Each args object keeps the raw VlcEvent and a
 * user-data pointer, and subclasses expose one field of that event. VlcLogMessage turns its string
 * pointers into managed strings through InteropMethods.value on every property read.
 */
using System;

namespace VideoLan
{
	public class VlcEventArgs : EventArgs
	{
		private IntPtr _UserData;
		private VlcEvent _Args;

		internal VlcEventArgs(VlcEvent Args, IntPtr UserData)
		{
			_Args = Args;
			_UserData = UserData;
		}


		public IntPtr UserData { get { return _UserData; } }

		internal VlcEvent Args { get { return _Args; } }
	}

	public class PositionChangedEventArgs : VlcEventArgs
	{
		internal PositionChangedEventArgs(VlcEvent Args, IntPtr UserData)
			: base(Args, UserData)
		{

		}

		/// <summary>
		/// Read from the stored event on each access rather than copied at construction.
		/// </summary>
		public float Position { get { return Args.media_player_position_changed.new_position; } }
	}

	public class StateChangedEventArgs : VlcEventArgs
	{
		private VlcState _NewState;

		internal StateChangedEventArgs(VlcEvent Args, IntPtr UserData)
			: base(Args, UserData)
		{
			_NewState = Args.media_state_changed.new_state;
		}

		/// <summary>
		/// Takes the state from the caller instead of reading media_state_changed from the event.
		/// </summary>
		internal StateChangedEventArgs(VlcEvent Args, IntPtr UserData, VlcState NewState)
			: base(Args, UserData)
		{
			_NewState = NewState;
		}

		public VlcState NewState { get { return _NewState; } }
	}

	/// <summary>
	/// Field order and types set this struct's sequential memory layout, so reordering them changes
	/// where each value is read from.
	/// </summary>
	public struct VlcLogMessage
	{
		private uint sizeof_msg;
		private int i_severity;
		private IntPtr psz_type;
		private IntPtr psz_name;
		private IntPtr psz_header;
		private IntPtr psz_message;

		public int Severity { get { return i_severity; } }
		public string Type { get { return InteropMethods.value(psz_type); } }
		public string Name { get { return InteropMethods.value(psz_name); } }
		public string Header { get { return InteropMethods.value(psz_header); } }
		public string Message { get { return InteropMethods.value(psz_message); } }
	}
}
