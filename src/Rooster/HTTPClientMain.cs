/*
 * Sends HTTP GET and POST requests through Unity's WWW class as coroutines on this component, and
 * passes each response body to a callback. Request paths are appended to the inspector field url,
 * unless a FullUrl variant is used; then the given string is the whole address. POST data becomes
 * form fields, while GET data is turned into a query by HTTPData.GenerateURL. Because the
 * coroutines run on this MonoBehaviour, its object must stay active until the reply arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

namespace Rooster
{
    public class HTTPClientMain : MonoBehaviour
    {
        private static HTTPClientMain ins;
        public string url;
        public bool debugLevel;
        public static HTTPClientMain Instance
        {
            get
            {
                // Lazily finds the first HTTPClientMain in the scene and caches it in ins; it
                // stays null if none exists.
                if (ins == null)
                {
                    ins = FindObjectOfType<HTTPClientMain>();
                }
                return ins;
            }
        }

        public void POST(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataPost(urlPost, data, callback,false));
        }
        public void POSTFullUrl(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataPost(urlPost, data, callback, true));
        }

        public void GET(string urlPost, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, callback,false));
        }

        public void GET(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, data, callback, false));
        }

        public void GETFullUrl(string urlPost, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, callback, true));
        }

        public void GETFullUrl(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, data, callback, true));
        }

        #region Invoke Methods
        IEnumerator GetDataPost(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback,bool IsFullUrl)
        {
            WWWForm form = new WWWForm();
            if (data != null)
            {
                foreach (var pair in data)
                {
                    form.AddField(pair.Key, pair.Value);
                }
            }

            // With IsFullUrl false, a url of "A/" and a urlPost of "b" give "A/b"; with IsFullUrl
            // true, only urlPost is used. Passing a form makes WWW send a POST.
            var download = new WWW((!IsFullUrl ? url + urlPost : urlPost), form);

            // Yielding the WWW object suspends the coroutine until the request finishes, so the
            // text below is read only after completion.
            yield return download;
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                // Only download.text is copied into the response object handed to the callback.
                res.json = download.text;


                if (debugLevel)
                {
                    // The log is tagged with the relative path as passed in, not the full address.
                    UnityEngine.Debug.LogWarning("[" + urlPost + "] : " + res.json);
                }

                callback(res);
            }
        }

        IEnumerator GetDataGet(string urlPost, Action<HTTPResponseCallback> callback, bool IsFullUrl)
        {
            // With no form, WWW sends a GET to the same prefixed or full address.
            var download = new WWW(!IsFullUrl ? url + urlPost : urlPost);

            yield return download;
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;

                if (debugLevel)
                {
                    UnityEngine.Debug.LogWarning("[" + urlPost + "] : " + res.json);
                }

                callback(res);
            }
        }

        IEnumerator GetDataGet(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback, bool IsFullUrl)
        {
            // The query built from data is appended before the base url is prefixed, so the
            // urlPost logged below includes the query string.
            urlPost += HTTPData.GenerateURL(data);
            var download = new WWW(!IsFullUrl ? url + urlPost : urlPost);

            yield return download;
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
                if (debugLevel)
                {
                    UnityEngine.Debug.LogWarning("[" + urlPost + "] : " + res.json);
                }

                callback(res);
            }
        }
#endregion

    }
}
