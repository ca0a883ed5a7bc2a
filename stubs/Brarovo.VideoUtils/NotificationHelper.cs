// Stands in for the notification sender of Brarovo.VideoUtils: mails through SMTP and posts messages over HTTP.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Mail;
using System.Text;
using Brarovo.VideoUtils.Protocol;

namespace Brarovo.VideoUtils
{
	public class NotificationHelper
	{
		/// <summary>Posts the message and its comment as form fields "message" and "comment".</summary>
		public void SendMessageByHttp(string url, string message, string comment)
		{
			using(var client = new WebClient())
			{
				client.UploadValues(url, new NameValueCollection { { "message", message }, { "comment", comment } });
			}
		}

		/// <summary>Mails the body to EmailTo; an error message goes with high priority.</summary>
		public static void SendMessageByEMail(NotificationConfig cfg, bool error, string body)
		{
			var mailMessage = new MailMessage();
			if(!string.IsNullOrEmpty(cfg.EmailFrom))
			{
				mailMessage.From = new MailAddress(cfg.EmailFrom);
			}
			foreach(var email in cfg.EmailTo.Replace(',', ';').Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				mailMessage.To.Add(new MailAddress(email.Trim()));
			}
			mailMessage.Subject = cfg.EmailSubject;
			mailMessage.Body = body;
			mailMessage.BodyEncoding = Encoding.UTF8;
			mailMessage.Priority = error ? MailPriority.High : MailPriority.Normal;
			SendSmtpMessage(cfg, mailMessage);
		}

		public static void SendSmtpMessage(NotificationConfig cfg, MailMessage message)
		{
			if(message.From == null)
			{
				message.From = new MailAddress("video@" + Dns.GetHostName());
			}
			using(var client = new SmtpClient(cfg.SmtpServer, cfg.SmtpPort))
			{
				client.EnableSsl = cfg.SmtpSsl;
				if(!string.IsNullOrEmpty(cfg.SmtpLogin))
				{
					client.Credentials = new NetworkCredential(cfg.SmtpLogin, cfg.SmtpPassword);
				}
				client.Send(message);
			}
		}
	}
}
