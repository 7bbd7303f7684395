/*
 * Sends one e-mail over a raw SMTP conversation: Mailer runs the protocol steps, and SmtpServer
 * owns the TCP connection, its reader and its two writers. Each SendMail call builds a new
 * SmtpServer, then runs the connect and greeting, the optional AUTH LOGIN, the envelope and DATA,
 * and the disconnect in that order, stopping at the first step that fails. The steps turn failures
 * into exceptions through SendCommand and catch them themselves, so callers see only a bool, with
 * details in errors and Err.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;

namespace ElreMex
{
	public class Mailer 
	{
		public enum MailFormat 
		{
			Html,
			Text
		}
		private Exception _err;
		public  string errors;
		private  SmtpServer Smtp; 


		public  bool SendMail(string from,string to,string subject,string message,string serverName)
		{
			return SendMail(from,to,subject,message,MailFormat.Html,string.Empty,string.Empty,serverName,25);
		}
		public  bool SendMail(string from,string to,string subject,string message,string AUTH_Name,string AUTH_Password,string serverName)
		{

			return  SendMail(from,to,subject,message,MailFormat.Html,AUTH_Name,AUTH_Password,serverName,25);

		}
		/// <summary>
		/// Both credentials must be non-null, because their lengths are read; when both are empty,
		/// AUTH LOGIN is skipped. A step that fails after connecting still disconnects, and false
		/// is returned even if that disconnect succeeds.
		/// </summary>
		public  bool SendMail(string from,string to,string subject,string message,MailFormat format,string AUTH_Name,string AUTH_Password,string serverName,int port)
		{
			Smtp = new SmtpServer();
			errors="";
			//Connect to the server
			if (!Connect(serverName,port)) 
			{
				return false;
			}
			//Authentication login mode if needed
			if ((AUTH_Name.Length + AUTH_Password.Length)!=0)
			{
				if (!AuthLogin(AUTH_Name,AUTH_Password))
				{
					Disconnect();
					return false;
				}
			}
			//Send the message
			if (!SendMessage(from,to,subject,message, format))
			{
				Disconnect();
				return false;
			}
		
			//Disconnect
			if (!Disconnect())
			{
				return false;
			}
			return true;
		
		}

		//##################################################################################################
		//##################################################################################################
		//##################################################################################################
		private bool Connect(string server,int port)
		{
			// After the TCP connect, the server must greet with 220, and the HELO that names the
			// server host must get 250. A failure past this point closes the socket here; a failed
			// TCP open copies SmtpServer's exception instead.
			if (Smtp.Connect(server,port)) 
			{
				try
				{
					//Check the response
					if (!Smtp.ResponseOK("220")) 
					{
						throw new Exception ("Error trying to connect to server " + server);
					}

					//Say hello
					SendCommand("helo " + server, "250");
					errors += "hello " + server + " 250 found server\r\n";
					return true;
				}
				catch(Exception e)
				{
					_err = e;
					errors += _err.Source + " " + _err.Message + "\r\n";
					Smtp.DisConnect();
					return false;
				}
			}
			else
			{
				_err = Smtp.Err;
				errors += _err.Source + " " + _err.Message + "\r\n";
				return false;
			}

		}
		//*****
		private bool Disconnect()
		{
			if (Smtp.DisConnect())
			{
				return true;
			}
			else
			{
				_err = Smtp.Err;
				errors += _err.Source + " " + _err.Message + "\r\n";
				return false;
			}
		}

		//*****
		private bool AuthLogin(string usrName,string password)
		{
			//Authenticate the user
			try
			{
				// AUTH LOGIN takes three round trips: the command, then the Base64 user name, then
				// the Base64 password. Each reply must start with the literal given, and 235 means
				// accepted; any mismatch throws out of SendCommand and ends the sequence.
				SendCommand("auth login","334 VXNlcm5hbWU6");
				SendCommand(ToBase64(usrName),"334 UGFzc3dvcmQ6");
				SendCommand(ToBase64(password),"235");
				return true;
			}
			catch(Exception e)
			{
				_err = e;
				errors += _err.Source + " " + _err.Message + "\r\n";
				return false;
			}
		}
		private string ToBase64(string data)
		{
			// ASCIIEncoding turns any non-ASCII character into '?', so such text is sent altered;
			// "ab" becomes bytes 0x61 0x62 and then "YWI=".
			ASCIIEncoding asciiEnc = new ASCIIEncoding();
			return Convert.ToBase64String(asciiEnc.GetBytes(data));
		}

		//*****
		private string StripLineBreaks(string value)
		{
			// Null passes through unchanged. Removing CR and LF keeps each value on its one
			// command or header line, so a break inside it cannot start a new command or header.
			if (value == null)
			{
				return value;
			}
			return value.Replace("\r","").Replace("\n","");
		}

		//*****
		private string StuffDots(string value)
		{
			// A line that starts with "." gets one more, which the server takes off again, so
			// that no line of the text can end DATA.
			return (value.StartsWith(".") ? "." : "") + value.Replace("\n.","\n..");
		}

		//*****
		private bool SendMessage(string from,string to,string subject,string message,MailFormat format)
		{
			from = StripLineBreaks(from);
			to = StripLineBreaks(to);
			subject = StripLineBreaks(subject);
			//Set sender and recipient
			try 
			{
				// The server must answer 250 to MAIL FROM and RCPT TO, and 354 to DATA, before any
				// message text is written.
				SendCommand("MAIL FROM: " + from,"250");
				SendCommand("RCPT TO: " + to,"250");

				//Send the message
				SendCommand("DATA","354");

				Smtp.SendData("From: " + from + "\r\n");
				Smtp.SendData("To: " + to + "\r\n");
				Smtp.SendData("Subject: " + subject + "\r\n");
				if (format == MailFormat.Html)
				{
					// The data writer sends UTF-8.
					Smtp.SendData("Content-Type: text/html; charset=\"UTF-8\" \r\n");
				}
				Smtp.SendData("\r\n");
				if (format == MailFormat.Html)
				{
					// Accented letters become entities before the dots are stuffed. The trailing
					// CRLF makes the "." below a line of its own, which ends DATA.
					Smtp.SendData(StuffDots(HTMLEncode(message)) + "\r\n");
				}
				else 
				{
					Smtp.SendData(StuffDots(message) + "\r\n");
				}
				SendCommand(".","250");
                errors += " Message sent!\r\n";
				return true;
			}
			catch(Exception e)
			{
				_err = e;
				errors += _err.Source + " " + _err.Message + "\r\n";
				return false;
			}
		}

		//*****
		private void SendCommand(string command,string OK_Response)
		{
			// Turns SmtpServer's bool results into exceptions, so a caller can chain commands
			// inside one try. Exactly one reply line is read per command, and it must start with
			// OK_Response; reading Smtp.Err also appends to Smtp.errors.
			if (!Smtp.SendCommand(command)) 
			{
				throw Smtp.Err;
			}
			if (!Smtp.ResponseOK(OK_Response)) 
			{
				throw Smtp.Err;
			}
		}

		//##################################################################################################
		//##################################################################################################
		//##################################################################################################
		public  Exception Err
		{
			get{return _err;}
		}
		//##################################################################################################
		//##################################################################################################
		//##################################################################################################


		private string HTMLEncode(string data)
		{
			// Only these six lowercase letters become named entities, and every other character
			// passes unchanged; for example, "año" becomes "a&ntilde;o".
			StringBuilder sbBuilder = new StringBuilder(data);

			sbBuilder.Replace("á","&aacute;"); 
			sbBuilder.Replace("é","&eacute;");
			sbBuilder.Replace("í","&iacute;"); 
			sbBuilder.Replace("ó","&oacute;"); 
			sbBuilder.Replace("ú","&uacute;"); 
			sbBuilder.Replace("ñ","&ntilde;");
			return sbBuilder.ToString();
		}
	}

	/// <summary>
	/// Holds one TCP connection: commands go through TheWriter, DATA text through DataWriter, and
	/// replies come line by line from TheReader, all on one NetworkStream. Connect, SendCommand,
	/// ResponseOK, SendData and DisConnect catch their own exceptions, keep them wrapped in _err
	/// and return false.
	/// </summary>
	internal class SmtpServer
	{  
		private Exception _err;
  
		private TcpClient TheClient;
		private NetworkStream TheStream;
		private StreamReader TheReader;
		private StreamWriter TheWriter;
		private StreamWriter DataWriter;
		//Public 
        public string errors;

		public SmtpServer()
		{
			TheClient = new TcpClient();
		}
		public bool Connect(string ServerName,int Port)
		{
			try
			{
				TheClient.Connect(ServerName,Port);
				TheStream = TheClient.GetStream();
				TheReader = new StreamReader(TheStream);
				TheWriter = new StreamWriter(TheStream);
				DataWriter = new StreamWriter(TheStream);
				// AutoFlush sends every write straight to the socket, so text from the two writers
				// reaches the server in call order instead of waiting in separate buffers.
				TheWriter.AutoFlush = true;
				TheWriter.NewLine = "\r\n";
				DataWriter.AutoFlush  = true;
				return true;
			}
			catch (Exception ex)
			{
				_err = new Exception ("Connect Error",ex);
				errors += _err.Source + " " + _err.Message + ";";
				return false;
			}
		}
		public bool SendCommand(string cmd)
		{
			try
			{  
				TheWriter.WriteLine(cmd);
				errors += cmd + " command success;";
				return true;
			}
			catch (Exception ex)
			{
				_err = new Exception ("Send data error",ex);
				errors += _err.Source + " " + _err.Message + ";";
				return false;
			}
		}
		public bool   ResponseOK(string resp)
		{
			try
			{
				String sRecDataStatus = null;
				int cnt=0;
				do
				{
					// Waits 0, 25, 50 and 75 ms before the first four reads; if all four return
					// null, the fifth pass throws the timeout. Only the start of the reply is
					// compared, so "250" matches "250 OK".
					System.Threading.Thread.Sleep(25 * cnt);
					sRecDataStatus = TheReader.ReadLine();
					if(cnt++==4)
					{
						throw (new Exception("Timeout reached waiting server response."));
					}
				}while(sRecDataStatus==null);
				if(!sRecDataStatus.StartsWith(resp)) 
				{
					throw (new Exception("Invalid command response:\n"+sRecDataStatus));
				}  
				return true;
			}
			catch (Exception ex)
			{
				_err = new Exception(ex.Message,ex);
				errors += _err.Source + " " + _err.Message + ";";
				return false;
			}	
		}  
		public bool   SendData(string data)
		{
			try
			{
				DataWriter.Write(data);
				return true;
			}
			catch (Exception ex)
			{
				_err = new Exception ("Send data error",ex);
				errors += _err.Source + " " + _err.Message + ";";
				return false;
			}
		}
		public bool DisConnect()
		{
			try
			{
				// The fields are set to null here, so a second call fails on a null reference and
				// returns false.
				TheReader.Close ();
				TheReader = null;
				TheWriter.Close ();
				TheWriter= null;
				DataWriter.Close ();
				DataWriter = null;
				TheStream.Close();
				TheStream = null;
				TheClient.Close ();
				return true;
			}
			catch (Exception ex)
			{
				_err = new Exception ("Disconnect Error",ex);
				errors += _err.Source + " " + _err.Message + ";";
				return false;
			}
		}
		public Exception Err
		{
			get 
			{
				// Read this only after a method has returned false: until then _err is null and
				// this line throws. Each read logs the error again.
				errors += _err.Source + " " + _err.Message + ";";
				return _err;
			}
		}
	}
}
