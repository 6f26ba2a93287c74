/*
 * Checks for internet access with a blocking HTTP GET. GetHtmlFromUri builds a string from an
 * 80-character read of a 2xx response, and returns an empty string on a non-2xx status or any
 * exception. HasValidConnection reports false only for that empty result.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;
  
public class ConnectivityChecker : MonoBehaviour
{
	public static string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		// WebRequest.Create is outside the try, so a malformed URI throws to the caller instead of
		// giving an empty string.
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);

		try
		{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						//We will read data via the response stream
						char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						foreach (char ch in cs)
						{
							html += ch;
						}
					}
				}
			}
		}
		catch 
		{
			return string.Empty;
		}

		return html;
	}

	public static bool HasValidConnection()
	{
		// The request runs on the calling thread and blocks it until the response arrives or
		// fails.
		string returnString = GetHtmlFromUri("http://google.com");
		if (returnString == string.Empty)
		{
			return false;
		}
		else if (returnString.Contains("schema.org/WebPage"))
		{
			return true;
		}
		else 
		{
			return true;
		}
	}
}
