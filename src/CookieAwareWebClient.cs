/*
 * Gives every HTTP request made by this WebClient the container passed in, so cookies set by one
 * response go out with later requests sharing that container.
 */
using System;
using System.Net;

namespace nordaBex
{
    /// <summary>
    /// A WebClient whose requests carry the given cookies.
    /// </summary>
    public class CookieAwareWebClient : WebClient
    {
        public CookieContainer CookieContainer { get; private set; }

        public CookieAwareWebClient(CookieContainer cookies)
        {
            CookieContainer = cookies;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            HttpWebRequest http = request as HttpWebRequest;
            // Requests that are not HTTP, such as file: URIs, pass through without a container.
            if (http != null)
                http.CookieContainer = CookieContainer;
            return request;
        }
    }
}
