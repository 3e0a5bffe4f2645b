// 请求方式
public enum RequestType
{
    /// <summary>
    /// Selects whether HttpRequest appends the parameters to the URL or posts them as a form.
    /// </summary>
    Get,
    Post
}

// 请求返回
public delegate void HttpCallback(string text);
