// Stand-in for the school's web API server: one request as the routes see it — query values
// by the proxies' parameter names, the JSON body, and the caller the bearer token names.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvveVik.Entity;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EvveVik.SchoolApi
{
    public class Call
    {
        /// <summary>The six sign-in calls carry a login-family token instead of a session token.</summary>
        static readonly string[] LoginFamily = { "Login", "ValidateBiometricUser", "CheckForBeta", "GetCode", "VerifyCode", "ResendCode" };
        static readonly string[] PostPrefixes = { "Update", "Add", "Remove", "Submit", "Send", "Verify", "Resend" };

        readonly HttpContext context;
        readonly string body;

        /// <summary>The signed-in user (session token), or null on the sign-in calls.</summary>
        public UserRow User { get; private set; }
        /// <summary>The user name a login-family token names.</summary>
        public string TokenUser { get; private set; }

        Call(HttpContext context, string body)
        {
            this.context = context;
            this.body = body;
        }

        public string S(string name) => context.Request.Query[name].FirstOrDefault() ?? "";

        public int I(string name)
        {
            var text = S(name);
            if (text == "")
            {
                return 0;
            }
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : throw new ApiException(400, "Invalid value for " + name + ".");
        }

        public bool B(string name) => string.Equals(S(name), "true", StringComparison.OrdinalIgnoreCase);

        public T Body<T>()
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(body ?? "");
            }
            catch (JsonException e)
            {
                throw new ApiException(400, "The request body is not valid: " + e.Message);
            }
        }

        /// <summary>Maps api/{area}/{method}: POST with a body or a changing verb, GET otherwise.</summary>
        public static void Map(WebApplication app, Store store, string area, string method, Func<Call, object> handler, bool hasBody = false)
        {
            var route = "api/" + area + "/" + method;
            RequestDelegate run = context => Handle(context, store, method, handler);
            if (hasBody || PostPrefixes.Any(method.StartsWith))
            {
                app.MapPost(route, run);
            }
            else
            {
                app.MapGet(route, run);
            }
        }

        static async Task Handle(HttpContext context, Store store, string method, Func<Call, object> handler)
        {
            int status = 200;
            object result;
            try
            {
                var text = HttpMethods.IsPost(context.Request.Method) ? await new StreamReader(context.Request.Body).ReadToEndAsync() : null;
                var call = new Call(context, text);
                var header = context.Request.Headers.Authorization.FirstOrDefault() ?? "";
                var bearer = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : "";
                if (LoginFamily.Contains(method))
                {
                    call.TokenUser = store.CheckLoginToken(bearer);
                }
                else
                {
                    call.User = store.CheckSessionToken(bearer);
                }
                result = store.Run(() => handler(call));
            }
            catch (ApiException e)
            {
                status = e.Status;
                result = new ServerErrorResponse { Error = e.Message, Id = Guid.NewGuid().ToString(), Info = new string[0] };
            }
            catch (Exception e)
            {
                status = 500;
                result = new ServerErrorResponse { Error = e.Message, Id = Guid.NewGuid().ToString(), Info = new[] { e.GetType().Name } };
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(JsonConvert.SerializeObject(result));
        }
    }
}
