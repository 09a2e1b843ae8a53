// Stands in for the Unity engine: its web requests, made for real with the platform's HTTP
// client, so they follow the standard proxy setting (http_proxy).
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;

		/// <summary>A GET of the url.</summary>
		public WWW(string url) : this(url, null)
		{
		}

		/// <summary>A POST of the form to the url.</summary>
		public WWW(string url, WWWForm form)
		{
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (form != null)
			{
				request.Content = form.Content();
			}
			client.SendAsync(request).ContinueWith(t =>
			{
				if (t.IsFaulted)
				{
					error = t.Exception.GetBaseException().Message;
				}
				else if (!t.Result.IsSuccessStatusCode)
				{
					error = (int)t.Result.StatusCode + " " + t.Result.ReasonPhrase;
				}
				done = true;
			});
		}

		public bool isDone
		{
			get { return done; }
		}

		/// <summary>Null, or why the request failed.</summary>
		public string error { get; private set; }

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<(string field, string fileName, ByteArrayContent contents)> files = new List<(string, string, ByteArrayContent)>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			ByteArrayContent file = new ByteArrayContent(contents);
			file.Headers.TryAddWithoutValidation("Content-Type", mimeType);
			files.Add((fieldName, fileName, file));
		}

		/// <summary>URL-encoded fields, or a multipart form when it holds a file.</summary>
		internal HttpContent Content()
		{
			if (files.Count == 0)
			{
				return new FormUrlEncodedContent(fields);
			}
			MultipartFormDataContent multipart = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> field in fields)
			{
				multipart.Add(new StringContent(field.Value), field.Key);
			}
			foreach (var file in files)
			{
				multipart.Add(file.contents, file.field, file.fileName);
			}
			return multipart;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
