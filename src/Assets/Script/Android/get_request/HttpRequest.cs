/*
 * Sends one HTTP GET or POST through Unity's WWW class inside a coroutine and passes the response
 * text, or null on error, to a callback. GetRequest and PostRequest start the shared worker
 * m_HttpRequest on the given MonoBehaviour and yield until it finishes, so a caller can wait on
 * them inside its own coroutine.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Security.Cryptography;

public class HttpRequest
{
    public static IEnumerator PostRequest(MonoBehaviour Mono, HttpCallback Callback, string Url, params string[] Parameters)
    {
        // With a null Mono nothing is started and the callback is never called.
        if (Mono != null)
            yield return Mono.StartCoroutine(m_HttpRequest(RequestType.Post, Callback, Url, Parameters));
    }

    public static IEnumerator GetRequest(MonoBehaviour Mono, HttpCallback Callback, string Url, params string[] Parameters)
    {
        if (Mono != null)
            yield return Mono.StartCoroutine(m_HttpRequest(RequestType.Get, Callback, Url, Parameters));
    }

    private static IEnumerator m_HttpRequest(RequestType Type, HttpCallback Callback, string Url, params string[] Parameters)
    {
        WWW Request = null;
        switch (Type)
        {
            case RequestType.Get:
                // Parameters are appended exactly as given, so callers supply the separators
                // themselves: base "x" with "?id=1" and "&n=2" becomes "x?id=1&n=2".
                if (Parameters != null)
                {
                    StringBuilder UrlBuilder = new StringBuilder(Url);
                    for (int i = 0; i < Parameters.Length; i++)
                        UrlBuilder.Append(Parameters[i]);
                    Url = UrlBuilder.ToString();
                }
                Request = new WWW(Url);
                break;
            case RequestType.Post:
                WWWForm PostInfo = new WWWForm();
                if (Parameters != null)
                {
                    // Parameters are read as name, value pairs: ("id", "7", "n", "2") adds the
                    // fields id=7 and n=2.
                    for (int i = 0; i < Parameters.Length; i += 2)
                    {
                        PostInfo.AddField(Parameters[i], Parameters[i + 1]);
                    }
                }
                Request = new WWW(Url, PostInfo);
                break;
        }
        yield return Request;
        Debug.Log(Request.text);
        // A null callback ends the coroutine once the request has completed and its text has been
        // logged.
        if (Callback == null)
            yield break;
        // Any WWW error reaches the callback as a null argument, so callbacks must treat null as
        // failure.
        if (Request != null && Request.error == null)
        {
            Callback(Request.text);
        }
        else
        {
            Callback(null);
        }
    }
}
