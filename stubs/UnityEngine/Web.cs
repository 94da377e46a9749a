// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task<(byte[] bytes, string error)> request;

        public WWW(string url) => request = Fetch(url, null);
        public WWW(string url, WWWForm form) => request = Fetch(url, new FormUrlEncodedContent(form.fields));

        private static async Task<(byte[], string)> Fetch(string url, HttpContent content)
        {
            try
            {
                using HttpResponseMessage r = content == null ? await client.GetAsync(url) : await client.PostAsync(url, content);
                byte[] body = await r.Content.ReadAsByteArrayAsync();
                return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (new byte[0], e.Message);
            }
        }

        public bool isDone => request.IsCompleted;
        public string error => request.Result.error;
        public byte[] bytes => request.Result.bytes;
        public string text => Encoding.UTF8.GetString(bytes);
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }
}
