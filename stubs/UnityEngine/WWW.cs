// Stand-in for Unity's WWW over real HTTP. The request runs in the background from the start;
// a coroutine that yields it resumes on the next frame with the answer, waiting for it there if
// need be, so that frames run the same however fast the answer comes. texture reads a PNG's size.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			request = Task.Run(() => Fetch(url, postData));
		}

		async Task Fetch(string url, byte[] postData)
		{
			try
			{
				HttpResponseMessage response;
				if (postData == null)
				{
					response = await client.GetAsync(url).ConfigureAwait(false);
				}
				else
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					response = await client.PostAsync(url, content).ConfigureAwait(false);
				}
				data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode)
				{
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public override bool keepWaiting
		{
			get
			{
				request.Wait();
				return false;
			}
		}

		public string error
		{
			get
			{
				request.Wait();
				return failure;
			}
		}

		public byte[] bytes
		{
			get
			{
				request.Wait();
				return data;
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				byte[] png = bytes;
				if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G')
				{
					return new Texture2D(8, 8);
				}
				return new Texture2D(png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
			}
		}

		public void Dispose()
		{
		}
	}
}
