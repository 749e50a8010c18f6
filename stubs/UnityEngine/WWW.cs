// Stand-in for Unity's WWW and WWWForm: a real HTTP GET, or a POST of the form's fields.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        static readonly List<WWW> requests = new List<WWW>();
        readonly Task task;

        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            requests.Add(this);
            task = Fetch(url, form);
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// Not part of Unity's WWW: it drops finished requests from the shared list, then reports
        /// whether any are still running.
        /// </summary>
        internal static bool InFlight
        {
            get
            {
                requests.RemoveAll(r => r.isDone);
                return requests.Count > 0;
            }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}
