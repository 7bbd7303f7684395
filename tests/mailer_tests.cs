/*
 * Sends one message with Mailer.SendMail to an SMTP server started as a child process on a free
 * loopback port, reads the stored copy back and checks its headers and body. A second test sends
 * to a port where nothing listens and expects failure with an error text. The server is killed in
 * finally, so a failed assert does not leave it running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ElreMex;
using Xunit;

namespace ElreMex.Tests
{
	/// <summary>
	/// Against a real SMTP server on loopback: Debian's python3-aiosmtpd, keeping what it
	/// receives in a Maildir.
	/// </summary>
	public class mailer_tests
	{
		/// <summary>
		/// Lets the system pick a free port by binding to port 0, then releases the port at once so
		/// the server can take it.
		/// </summary>
		static int freeport()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		[Fact]
		public async Task sends_one_message_to_an_smtp_server()
		{
			int port = freeport();
			string dir = Path.Combine(Path.GetTempPath(), "mailbox" + port);
			Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
				"-m aiosmtpd -n -l 127.0.0.1:" + port + " -c aiosmtpd.handlers.Mailbox " + dir) { UseShellExecute = false });
			try
			{
				// Waits up to about ten seconds, 100 tries 100 ms apart, until the server accepts
				// a connection.
				for (int i = 0; i < 100; i++)
				{
					try { new TcpClient("127.0.0.1", port).Close(); break; }
					catch (SocketException) { Thread.Sleep(100); }
				}
				Mailer m = new Mailer();
				// Lines that start with a dot, or are one, are text too.
				Task<bool> send = Task.Run(() => m.SendMail("ann@school.test", "bo@home.test", "Grades", "Señor Núñez: 80\r\n.5 more\r\n.\r\nZoë: 90",
					Mailer.MailFormat.Html, "", "", "127.0.0.1", port));
				// SendMail runs on another task, so a hang fails the test after 20 seconds instead
				// of blocking it. errors is shown as the message if sending failed.
				Assert.Same(send, await Task.WhenAny(send, Task.Delay(20000)));
				Assert.True(await send, m.errors);
				byte[] raw = File.ReadAllBytes(Directory.GetFiles(Path.Combine(dir, "new")).Single());
				// Read in the character set that the message names.
				string charset = Regex.Match(Encoding.ASCII.GetString(raw), "charset=\"([^\"]+)\"").Groups[1].Value;
				string mail = Encoding.GetEncoding(charset).GetString(raw).Replace("\r", "");
				Assert.Contains("From: ann@school.test", mail);
				Assert.Contains("To: bo@home.test", mail);
				Assert.Contains("Subject: Grades", mail);
				// ñ and ú must arrive as HTML entities while ë arrives as it is, and the lines
				// that start with a dot arrive unchanged.
				Assert.Contains("Se&ntilde;or N&uacute;&ntilde;ez: 80\n.5 more\n.\nZoë: 90", mail);
			}
			finally
			{
				server.Kill();
			}
		}

		[Fact]
		public void with_no_server_it_fails_and_tells_of_the_connect_error()
		{
			// Nothing listens on the new port, so SendMail returns false and errors names the
			// connect step.
			Mailer m = new Mailer();
			Assert.False(m.SendMail("ann@school.test", "bo@home.test", "Grades", "80",
				Mailer.MailFormat.Text, "", "", "127.0.0.1", freeport()));
			Assert.Contains("Connect Error", m.errors);
		}
	}
}
