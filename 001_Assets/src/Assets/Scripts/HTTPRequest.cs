/*
 * Performs a blocking HTTP GET with a 20-second timeout and returns the body as a string, or null
 * if any exception occurs. The first Set-Cookie header received is kept in a static field and sent
 * on every later request.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;

public class HTTPRequest{
	private static String cookie=null;

	public static String getResponse(String url){
		try {
			HttpWebRequest req = (HttpWebRequest) HttpWebRequest.Create(url);
			req.Timeout = 20000;
			if(cookie!=null){
				req.Headers.Add("Cookie: " + cookie);
			}
			HttpWebResponse response = (HttpWebResponse) req.GetResponse();
			// The cookie is captured only once. Later Set-Cookie headers are ignored until the
			// process restarts.
			if(cookie==null){
				cookie= response.GetResponseHeader("Set-Cookie");
			}
			StreamReader sr = new StreamReader(response.GetResponseStream());
			String respuesta = sr.ReadToEnd();
			sr.Close();
			response.Close();
			return respuesta;
		}catch (Exception) {
		}
		return null;
	}

}
