/*
 * Sends error and camera-status notifications by HTTP and e-mail, using the notification settings
 * in VideoStorageConfig. The error and camera methods share one gate: a channel must be enabled,
 * the repeat interval must be positive, and the last send recorded in NotificationHistory must be
 * at least that many days old. After sending, they record the new date. Error history and
 * not-connected history are kept apart by the boolean passed to NotificationHistory, and camera
 * messages are tracked per camera id. Failures are caught and logged rather than thrown, except in
 * SendTestMessage and SendMessageByEMail.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

using log4net;

using Brarovo.VideoSecurity.Properties;
using Brarovo.VideoSecurity.VideoStorage;
using Brarovo.VideoSecurity.VideoProtocol.VideoInfo;
using Brarovo.VideoUtils;
using Brarovo.VideoUtils.Protocol;

namespace Brarovo.VideoSecurity.Notification
{
	static class VideoNotificationHelper
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(VideoNotificationHelper));

		public static void SendError(string message)
		{
			try
			{
				var notifyCfg = VideoStorageConfig.Instance.CfgList.Notification;
				if (!notifyCfg.NotifyErrorByEmail && !notifyCfg.NotifyErrorByHttp)
				{
					Log.Info(@"Skeep SendError, notification is denied: " + message);
					return;
				}

				// A zero or negative interval disables sending altogether, even when the channels
				// are on.
				if (notifyCfg.EmailErrorByDay <= 0)
				{
					Log.InfoFormat(@"Skeep SendError, errorsByDay: {0}", notifyCfg.EmailErrorByDay);
					return;
				}

				var lastSended = NotificationHistory.GetLastSendDate(true);
				if (lastSended.HasValue)
				{
					// The interval is counted in days: with EmailErrorByDay 1 and the last send 12
					// hours ago, TotalDays is 0.5 and the message is skipped.
					if (DateTime.Now.Subtract(lastSended.Value).TotalDays < notifyCfg.EmailErrorByDay)
					{
						Log.InfoFormat(@"Skeep SendError, lastSended: {0}", lastSended);
						return;
					}
				}

				var messageBody = new StringBuilder();

				messageBody.AppendLine(message);
				var comment = CreateComment();
				messageBody.Append(comment);

				// The HTTP channel gets the message and the comment separately, while the e-mail
				// body joins them with a line break.
				if (notifyCfg.NotifyErrorByHttp)
				{
					new NotificationHelper().SendMessageByHttp(notifyCfg.NotifyByHttpUrl, message, comment);
				}

				if (notifyCfg.NotifyErrorByEmail)
				{
					SendMessageByEMail(true, messageBody.ToString());
				}

				// Reached only when both sends returned; an exception skips this update, so the
				// next error is not held back by the interval.
				NotificationHistory.UpdateDate(true);
			}
			catch (Exception ex)
			{
				Log.Error(@"Failed SendError message: " + message, ex);
			}
		}

		public static void SendCameraError(Guid cameraId, string message)
		{
			// Defaults to also sending over HTTP when that channel is enabled.
			SendCameraError(cameraId, message, true);
		}

		public static void SendCameraError(Guid cameraId, string message, bool sendErrorToRestobugs)
		{
			try
			{
				Log.InfoFormat(@"SendError id: {0}, message: {1}", cameraId, message);

				var cfg = VideoStorageConfig.Instance.CfgList.Notification;
				if (!cfg.NotifyErrorByEmail && !cfg.NotifyErrorByHttp)
				{
					Log.Info(@"Skeep SendError, notification is denied");
					return;
				}

				if (cfg.EmailErrorByDay <= 0)
				{
					Log.InfoFormat(@"Skeep SendError, errorsByDay: {0}", cfg.EmailErrorByDay);
					return;
				}

				var lastSended = NotificationHistory.GetLastSendDate(cameraId, true);
				if (lastSended != null)
				{
					if (DateTime.Now.Subtract(lastSended.Value).TotalDays < cfg.EmailErrorByDay)
					{
						Log.InfoFormat(@"Skeep SendError, lastSended: {0}", lastSended);
						return;
					}
				}

				var comment = CreateCommentForCamera(cameraId);

				// The flag only gates the HTTP send; e-mail and the history update still follow
				// the configuration.
				if (sendErrorToRestobugs && cfg.NotifyErrorByHttp)
				{
					new NotificationHelper().SendMessageByHttp(cfg.NotifyByHttpUrl, message, comment);
				}

				if (cfg.NotifyErrorByEmail)
				{
					// The driver is looked up by id for its friendly name; if the lookup or
					// formatting throws, the catch below logs it and no history is written.
					IVideoDriver driver = VideoManager.Instance.GetDriver(cameraId);
					var messageBody = new StringBuilder();

					messageBody.AppendFormat(Resources.VideoNotificationHelperMessageBodyCamera,
						driver.GetSettings().friendlyName, string.Empty, message,
						Resources.VideoNotificationHelperToDoForError);

					messageBody.AppendLine();
					messageBody.Append(comment);

					SendMessageByEMail(true, messageBody.ToString());
				}

				NotificationHistory.UpdateDate(cameraId, true);
			}
			catch (Exception ex)
			{
				Log.Error(@"Failed SendError for: " + cameraId + @", message: " + message, ex);
			}
		}

		public static void SendCameraNotConnected(Guid cameraId, string message)
		{
			try
			{
				Log.InfoFormat(@"SendCameraNotConnected id: {0}, message: {1}", cameraId, message);

				var cfg = VideoStorageConfig.Instance.CfgList.Notification;
				// Only the e-mail switch and EmailCameraWorkingByDay govern this message; the
				// error settings play no part.
				if (!cfg.NotifyCameraWorkingByEmail)
				{
					Log.InfoFormat(@"Skeep SendCameraNotConnected, notification is denied");
					return;
				}

				if (cfg.EmailCameraWorkingByDay <= 0)
				{
					Log.InfoFormat(@"Skeep SendCameraNotConnected, errorsByDay: {0}", cfg.EmailCameraWorkingByDay);
					return;
				}

				// Passing false reads the not-connected history, so error mails and not-connected
				// mails for one camera are throttled separately.
				var lastSended = NotificationHistory.GetLastSendDate(cameraId, false);
				Log.DebugFormat(@"LastSend: " + lastSended);

				if (lastSended != null)
				{
					if (DateTime.Now.Subtract(lastSended.Value).TotalDays < cfg.EmailCameraWorkingByDay)
					{
						Log.InfoFormat(@"Skeep SendCameraNotConnected, lastSended: {0}", lastSended);
						return;
					}
				}

				var comment = CreateCommentForCamera(cameraId);

				IVideoDriver driver = VideoManager.Instance.GetDriver(cameraId);
				var messageBody = new StringBuilder();

				messageBody.AppendFormat(Resources.VideoNotificationHelperMessageBodyCamera,
					driver.GetSettings().friendlyName, string.Empty, message,
					Resources.VideoNotificationHelperToDoForNoConnection);

				messageBody.AppendLine();
				messageBody.Append(comment);

				SendMessageByEMail(false, messageBody.ToString());

				NotificationHistory.UpdateDate(cameraId, false);
			}
			catch (Exception ex)
			{
				Log.Error(@"Failed SendCameraNotConnected for: " + cameraId + @", message: " + message, ex);
			}
		}

		/// <summary>
		/// Sends straight to e-mail with the given settings rather than the stored ones, with no
		/// throttling and no history update, and exceptions reach the caller. It uses the first
		/// driver for sample camera details, or a placeholder caption and the general comment when
		/// there are no drivers.
		/// </summary>
		public static void SendTestMessage(NotificationConfig cfg, bool isError)
		{
			IVideoDriver driver = VideoManager.Instance.GetDrivers().FirstOrDefault();

			StringBuilder messageBody = new StringBuilder();

			messageBody.AppendFormat(Resources.VideoNotificationHelperMessageBodyCamera,
				driver != null ? driver.GetSettings().friendlyName : Resources.VideoNotificationHelperUnknownCamera,
				string.Empty, isError ? Resources.VideoNotificationHelperTestCaption : Resources.VideoNotificationHelperTestCameraCaption,
				isError ? Resources.VideoNotificationHelperToDoForError : Resources.VideoNotificationHelperToDoForNoConnection);

			messageBody.AppendLine();
			messageBody.Append(driver != null ? CreateCommentForCamera(driver.GetId()) : CreateComment());

			NotificationHelper.SendMessageByEMail(cfg, isError, messageBody.ToString());
		}

		public static void SendMessageByEMail(bool error, string body)
		{
			NotificationHelper.SendMessageByEMail(VideoStorageConfig.Instance.CfgList.Notification, error, body);
		}

		/// <summary>
		/// Builds the same footer as CreateComment, plus a block with the camera's friendly name,
		/// id, model and address.
		/// </summary>
		private static string CreateCommentForCamera(Guid cameraId)
		{
			IVideoDriver driver = VideoManager.Instance.GetDriver(cameraId);
			StringBuilder body = new StringBuilder(Resources.VideoNotificationHelperInfoHeader);

			body.AppendFormat(Resources.VideoNotificationHelperCameraInfo,
				driver.GetSettings().friendlyName, cameraId, GetModelName(driver.GetSettings()), GetCameraUrl(driver.GetSettings()));

			body.AppendFormat(Resources.VideoNotificationHelperBraratroInfo,
				VersionHelper.GetVideoVersion(VideoManager.Instance.VersionInfo), VersionHelper.GetBraratroVersion(VideoManager.Instance.VersionInfo),
				SystemInformation.ComputerName);

			body.Append(string.Format(Resources.VideoNotificationHelperInfoEndFormat, "braratro"));

			return body.ToString();
		}

		private static string CreateComment()
		{
			StringBuilder body = new StringBuilder(Resources.VideoNotificationHelperInfoHeader);

			body.AppendFormat(Resources.VideoNotificationHelperBraratroInfo,
				VersionHelper.GetVideoVersion(VideoManager.Instance.VersionInfo), VersionHelper.GetBraratroVersion(VideoManager.Instance.VersionInfo),
				SystemInformation.ComputerName);

			body.Append(string.Format(Resources.VideoNotificationHelperInfoEndFormat, "braratro"));

			return body.ToString();
		}

		private static string GetModelName(DeviceSettings settings)
		{
			// The IP camera check runs first, so a settings object matching both types reports its
			// model name.
			if (settings is IPCameraSettings)
			{
				return (settings as IPCameraSettings).ModelName;
			}
			if (settings is VideoDriverSettings)
			{
				return Resources.VideoNotificationHelperAnalogCamera;
			}
			return Resources.VideoNotificationHelperUnknownCamera;
		}

		private static string GetCameraUrl(DeviceSettings settings)
		{
			if (settings is IPCameraSettings)
			{
				return (settings as IPCameraSettings).CameraIP;
			}
			if (settings is VideoDriverSettings)
			{
				var lpVideoSettings = settings as VideoDriverSettings;

				// Device paths of 25 characters or more are cut to their first 25; a 40-character
				// path keeps 25.
				if (lpVideoSettings.DevicePath.Length >= 25)
					return lpVideoSettings.DevicePath.Substring(0, 25);

				return lpVideoSettings.DevicePath;
			}
			// Any other settings type is identified by its class name.
			return settings.GetType().Name;
		}

		/// <summary>
		/// Goes only to the NotyfyRestartTo list, ignoring the throttle and channel switches; an
		/// empty list skips the send. The subject is captionAdditional followed by the configured
		/// subject.
		/// </summary>
		public static void SendAdminMessageByEMail(Guid id1, string body, string captionAdditional)
		{
			try
			{
				var cfg = VideoStorageConfig.Instance.CfgList.Notification;
				if (string.IsNullOrEmpty(cfg.NotyfyRestartTo))
				{
					Log.InfoFormat(@"Skeep SendAdminMessageByEMail: {0}, {1}", captionAdditional, body);
					return;
				}

				var mailMessage = new MailMessage();
				if (!string.IsNullOrEmpty(cfg.EmailFrom))
				{
					// Without a configured sender, From stays unset here.
					mailMessage.From = new MailAddress(cfg.EmailFrom);
				}
				// Recipients may be separated by commas or semicolons; an empty piece, such as one
				// after a trailing separator, makes MailAddress throw, and the catch logs it with
				// nothing sent.
				foreach (var email in cfg.NotyfyRestartTo.Replace(',', ';').Split(new[] { ';' }))
				{
					mailMessage.To.Add(new MailAddress(email));
				}
				mailMessage.Subject = captionAdditional + cfg.EmailSubject;
				mailMessage.Body = body;
				mailMessage.Priority = MailPriority.Normal;
				mailMessage.BodyEncoding = Encoding.UTF8;

				NotificationHelper.SendSmtpMessage(cfg, mailMessage);
			}
			catch (Exception ex)
			{
				Log.Error("Fail SendAdminMessageByEMail", ex);
			}
		}
	}
}
