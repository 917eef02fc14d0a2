// Stands in for the Unity engine (UnityEngine): WWW and WWWForm over real HTTP, and the Social API with its platform interfaces.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>
    /// GET, or POST with a form; text is the response body, "" when the request failed.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        private readonly Task<string> download;

        public WWW(string url)
        {
            download = Read(client.GetAsync(url));
        }

        public WWW(string url, WWWForm form)
        {
            download = Read(client.PostAsync(url, new FormUrlEncodedContent(form.fields)));
        }

        static async Task<string> Read(Task<HttpResponseMessage> request)
        {
            try
            {
                return await (await request.ConfigureAwait(false)).Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            catch (HttpRequestException)
            {
                // Failures show only as empty text here, since this stub has no error property as
                // Unity's WWW does.
                return "";
            }
        }

        public bool isDone { get { return download.IsCompleted; } }

        public string text { get { return download.Result; } }
    }

    // Calls go to the active platform.
    public static class Social
    {
        /// <summary>
        /// Null until Activate or another caller sets it, so these calls throw before then; Unity
        /// instead falls back to a default platform.
        /// </summary>
        public static ISocialPlatform Active;

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);
    }
}
