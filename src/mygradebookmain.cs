/*
 * Starts the application, checking the license file before any form runs. The static gbook and
 * mainform are read directly by the other classes.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace ElreMex
{
	public class mygradebookmain
	{
		public static gradebook gbook = new gradebook(false);
		public static frm_main mainform = new frm_main("",false);
		public string exepath;//the path of the executable (including itself).
		public mygradebookmain()
		{
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (!checklic())
			{
				System.Windows.Forms.MessageBox.Show("No valid License.lic beside the program: get one from your vendor.", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			if (args.Length == 1)
			{
				// A single argument replaces the default window with one built from it; any other
				// count keeps the window made when the type was initialised.
				mainform=new frm_main(args[0],true);
			}
			System.Windows.Forms.Application.Run(mainform);
		}
		public static bool ver(char[] code)
		{
			// Each of the eight positions must equal a fixed character or fall in a fixed
			// inclusive range. Since fail only accumulates, every position is checked; an array
			// shorter than eight throws.
			bool fail = false;
			for (int i=0; i<8; i++)
			{
				switch(i)
				{
					case 0:
						if (code[i]!='G')
						{fail=true;}
						break;
					case 1:
						if (code[i]!='C')
						{fail=true;}
						break;
					case 2:
						if (!((code[i]>='K')&&(code[i]<='N')))
						{fail=true;}
						break;
					case 3:
						if (!((code[i]>='5')&&(code[i]<='9')))
						{fail=true;}
						break;
					case 4:
						if (!((code[i]>='A')&&(code[i]<='B')))
						{fail=true;}
						break;
					case 5:
						if (!((code[i]>='P')&&(code[i]<='U')))
						{fail=true;}
						break;
					case 6:
						if (!((code[i]>='1')&&(code[i]<='5')))
						{fail=true;}
						break;
					case 7:
						if (!((code[i]>='U')&&(code[i]<='Z')))
						{fail=true;}
						break;
				}
			}
			if (fail)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		public static bool checklic()
		{
			string path = @"\License.lic";
			string license = "NULLNULL";
			System.IO.Stream licfile;
			bool good=false;
			char[] cods = new char[9];
			byte[] code = new byte[9];
			cods = license.ToCharArray();
			for (int i=0; i<8; i++)
			{
				code[i]=Convert.ToByte(license[i]);
			}
			try
			{
				// OpenOrCreate makes a missing file. An empty file gets the eight placeholder
				// bytes and counts as unlicensed, as does the placeholder itself, since it fails
				// ver. A file shorter than eight bytes keeps placeholder bytes in the rest, and
				// any exception is shown and leaves the result false.
				licfile = File.Open(System.Windows.Forms.Application.StartupPath + path, FileMode.OpenOrCreate);
				if (licfile.Length == 0)
				{
					licfile.Write(code,0,8);
					good=false;
				}
				else
				{
					licfile.Read(code,0,8);
					//convert bytes to chars.
					//use chars to verify.
					
					for (int i=0; i<8; i++)
					{
						cods[i]=Convert.ToChar(code[i]);
					}
					if(ver(cods))
					{
						good=true;
					}
					else
					{
						good=false;
					}
				}
				licfile.Close();
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			return good;
		}
	}
}
