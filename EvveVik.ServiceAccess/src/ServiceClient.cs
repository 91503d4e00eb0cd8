using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using EvveVik.Entity;
using Newtonsoft.Json;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Sends one proxy call to api/{area}/{method} and wraps the answer in a BaseEntity. The
    /// scalar arguments go in the query string, the one complex argument is the JSON body.
    /// </summary>
    internal static class ServiceClient
    {
        static readonly HttpClient httpClient = new HttpClient();

        static readonly string[] postPrefixes = { "Update", "Add", "Remove", "Submit", "Send", "Verify", "Resend" };

        /// <summary>
        /// Call without a body: POST when the method name starts with a changing verb, GET otherwise.
        /// </summary>
        internal static Task<BaseEntity<T>> Call<T>(string area, object query, string authToken = null, [CallerMemberName] string method = null)
        {
            return SendAsync<T>(area, method, query, postPrefixes.Any(method.StartsWith), false, null, authToken);
        }

        /// <summary>
        /// Call whose complex argument is posted as JSON.
        /// </summary>
        internal static Task<BaseEntity<T>> CallWithBody<T>(string area, object query, object body, string authToken = null, [CallerMemberName] string method = null)
        {
            return SendAsync<T>(area, method, query, true, true, body, authToken);
        }

        static async Task<BaseEntity<T>> SendAsync<T>(string area, string method, object query, bool isPost, bool hasBody, object body, string authToken)
        {
            var result = new BaseEntity<T>();
            try
            {
                var url = Platform.ApiBaseUrl + "api/" + area + "/" + method + QueryString(query);
                using (var request = new HttpRequestMessage(isPost ? HttpMethod.Post : HttpMethod.Get, url))
                {
                    if (hasBody)
                    {
                        request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                    }
                    // The login-family calls carry their own signed token; every other call sends
                    // the token the app saved after login.
                    var token = authToken ?? Platform.UserPreference?.GetAuthToken();
                    if (!string.IsNullOrEmpty(token))
                    {
                        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }
                    using (var response = await httpClient.SendAsync(request).ConfigureAwait(false))
                    {
                        var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                        {
                            result.Response = JsonConvert.DeserializeObject<T>(text);
                            result.IsResponseSuccess = true;
                        }
                        else
                        {
                            result.IsUnauthorized = response.StatusCode == HttpStatusCode.Unauthorized;
                            result.ResponseMessage = ErrorText(text) ?? response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.IsResponseSuccess = false;
                result.ResponseMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Builds "?name=value&amp;..." from the properties of an anonymous object; null strings are
        /// sent empty, bools as true/false.
        /// </summary>
        static string QueryString(object query)
        {
            if (query == null)
            {
                return "";
            }
            var pairs = query.GetType().GetProperties().Select(p =>
            {
                var value = p.GetValue(query);
                var text = value is bool flag ? (flag ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
                return Uri.EscapeDataString(p.Name) + "=" + Uri.EscapeDataString(text);
            });
            return "?" + string.Join("&", pairs);
        }

        static string ErrorText(string text)
        {
            try
            {
                var error = JsonConvert.DeserializeObject<ServerErrorResponse>(text);
                return string.IsNullOrEmpty(error?.Error) ? null : error.Error;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
