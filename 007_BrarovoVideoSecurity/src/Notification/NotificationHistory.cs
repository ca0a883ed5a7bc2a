using System;
using System.Collections.Generic;

namespace Brarovo.VideoSecurity.Notification
{
	/// <summary>When the last error (error = true) or not-working (false) message went out, per camera and in general.</summary>
	static class NotificationHistory
	{
		static readonly Dictionary<KeyValuePair<Guid, bool>, DateTime> sent = new Dictionary<KeyValuePair<Guid, bool>, DateTime>();

		/// <summary>The general messages, not about one camera.</summary>
		public static DateTime? GetLastSendDate(bool error)
		{
			return GetLastSendDate(Guid.Empty, error);
		}

		public static DateTime? GetLastSendDate(Guid cameraId, bool error)
		{
			lock(sent)
			{
				DateTime date;
				return sent.TryGetValue(new KeyValuePair<Guid, bool>(cameraId, error), out date) ? date : (DateTime?)null;
			}
		}

		public static void UpdateDate(bool error)
		{
			UpdateDate(Guid.Empty, error);
		}

		public static void UpdateDate(Guid cameraId, bool error)
		{
			lock(sent)
			{
				sent[new KeyValuePair<Guid, bool>(cameraId, error)] = DateTime.Now;
			}
		}
	}
}
