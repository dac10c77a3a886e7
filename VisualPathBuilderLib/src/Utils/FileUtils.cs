/*
 * File and text helpers for saving data and for turning certificate-request files into raw bytes.
 * A file's bytes are classed as base64 text by a character scan; cleanData then strips request PEM
 * markers and decodes, while getDataAsBase64String returns text unchanged or base64-encodes
 * binary. Failures come back as null, false or an error string rather than exceptions, except
 * base64 decoding, which can throw.
 */
using System;
using System.IO;
using System.Text;

namespace VisualPathBuilderLib.Utils
{
    /// <summary>
    /// A simple set of utility functions to manipulate files.
    /// </summary>
	internal class FileUtils
	{
		public FileUtils()
		{
			
		}
		/// <summary>
		/// Append mode creates the file if needed but not its folder; returns null on success or an
		/// error message on any failure.
		/// </summary>
		public static string AppendDataAsText(string data, string filename)
		{
			try
			{
				FileStream fs = new FileStream(filename, FileMode.Append, FileAccess.Write);
				StreamWriter		writer	= new StreamWriter(fs);
				writer.Write(data);
				writer.Flush();
				fs.Flush();
				writer.Close();
				fs.Close();
			}
			catch (Exception e)
			{
				return "There was an error saving the data: " + e.Message;
			}
			return null;
		}
		
		/// <summary>
		/// FileMode.Create overwrites an existing file; any failure returns false.
		/// </summary>
		public bool saveDataAsBinary(byte[] data, string filename)
		{
			try
			{
				FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
				BinaryWriter		writer	= new BinaryWriter(fs);
				writer.Write(data);
				writer.Close();
				fs.Close();
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		public bool saveDataAsBase64(string data, string filename)
		{
			try
			{
				FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
				StreamWriter		writer	= new StreamWriter(fs);
				writer.Write(data);
				writer.Close();
				fs.Close();
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		public bool saveDataAsBase64(byte[] data, string filename)
		{
			return saveDataAsBase64(Convert.ToBase64String(data), filename);
		}

		/// <summary>
		/// Accepts ASCII digits, letters, '/', '+', '-', space, '=', CR and LF, so PEM text with
		/// its dash-and-space markers passes; an empty array also counts as base64.
		/// </summary>
		public bool dataIsBase64(byte[] fileData)
		{
			// check if valid base64
			for (int i=0; i < fileData.Length; i++)
			{
				if (fileData[i] < (byte)48 || fileData[i] > (byte)57) // not 0->9
				{
					if (fileData[i] != (byte)47 && fileData[i] != (byte)43 && fileData[i] != (byte)45 && fileData[i] != (byte) 32 && fileData[i] != (byte) 61) // all special chars
					{
						if (fileData[i] < (byte)65 || fileData[i] > (byte)90) // not upper case
						{
							if (fileData[i] < (byte)97 || fileData[i] > (byte)122) // not lower case
							{
								if (fileData[i] != 0x0d && fileData[i] != 0x0a) // not new line
								{
									// some other character that is not base 64
									return false;
								}
							}
						}
					}
				}
			}
			return true;
		}
		//
		//	Given the data as a byte array, return the data
		//  as a string.
		//
		//	If the data is intended to be base64 encoded, save it 
		//  as base64
		//
		public string getDataAsBase64String(byte[] fileData)
		{
			// Example: the single byte 0x00 fails the scan and comes back encoded as "AA==".
			if (dataIsBase64(fileData))
				return Encoding.ASCII.GetString(fileData);
			else
				return Convert.ToBase64String(fileData);
		}

		public byte[] getStringAsByteArray(string str)
		{
			return new ASCIIEncoding().GetBytes(str);
		}

		public byte[] getBase64StringAsByteArray(string str)
		{
			char[] chars = str.ToCharArray();
			return Convert.FromBase64CharArray(chars,0, chars.Length);
			
		}

		/// <summary>
		/// Removes only the first occurrence of each begin and end marker; line breaks remain, and
		/// base64 decoding ignores them as whitespace.
		/// </summary>
		public string stripOffRequestHeadersAndFooters(string str)
		{
			string[] strMarkerStr = new string[]{"-----BEGIN CERTIFICATE REQUEST-----","-----BEGIN NEW CERTIFICATE REQUEST-----"};
			string[] endMarkerStr = new string[]{"-----END CERTIFICATE REQUEST-----","-----END NEW CERTIFICATE REQUEST-----"};

			for(int i=0;i < strMarkerStr.Length; i++)
			{
				if (str.Contains(strMarkerStr[i]))
				{
					int indexOf = str.IndexOf(strMarkerStr[i]);
					str = str.Remove(indexOf, strMarkerStr[i].Length);
				}
			}

			for(int i=0;i < endMarkerStr.Length; i++)
			{
				if (str.Contains(endMarkerStr[i]))
				{
					int indexOf = str.IndexOf(endMarkerStr[i]);
					str = str.Remove(indexOf, endMarkerStr[i].Length);
				}
			}

			return str;
		}

		public byte[] stripOffRequestHeadersAndFooters(byte[] data)
		{
			string str = System.Text.Encoding.ASCII.GetString(data);
			str = stripOffRequestHeadersAndFooters(str);
			return getStringAsByteArray(str);
		}

		public byte[] readFileToByteArray(string filename)
		{
			byte[] data = null;
			try
			{
				FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
			
				BinaryReader r = new BinaryReader(fs);
				// The stream length is cast to int and read in one call; any error yields null.
				data = r.ReadBytes((int)fs.Length);

				r.Close();
				fs.Close();
			}
			catch (Exception )
			{
				return null;
			}

			return data;
		}



		/// <summary>
		/// Binary data is returned unchanged; text still holding other content, such as a different
		/// PEM header, makes FromBase64CharArray throw FormatException.
		/// </summary>
		public byte[] cleanData(byte[] fileData)
		{
			if (dataIsBase64(fileData))
			{
				// can assume its text here so need to convert to string
				// look for the base64 blocks containing the requests
				string textData = System.Text.Encoding.ASCII.GetString(fileData);
				textData = stripOffRequestHeadersAndFooters(textData);
				char[] chars = textData.ToCharArray();
				fileData = Convert.FromBase64CharArray(chars, 0, chars.Length);
			}
			return fileData;
		}





	}
}
