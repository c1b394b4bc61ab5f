/*
 * Sends JSON POST requests and blocks until they finish. Any failure is turned into an
 * EndpointManagerException, so callers only need to catch that one type.
 */
using Newtonsoft.Json;
using System.Net.Http.Json;
using System.Text;

namespace Lorberen.DeviceManager.App;

public class EndpointManager
{
    /// <summary>
    /// Each call creates and disposes its own HttpClient. A null postData sends a request with no
    /// body.
    /// </summary>
    public static void PostToEndpoint(string endpoint, object? postData)
    {
        try
        {
            using HttpClient client = new HttpClient();
            using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, endpoint);
            if (postData != null)
            {
                var jsonPostData = JsonConvert.SerializeObject(postData);
                request.Content = new StringContent(jsonPostData, Encoding.UTF8, "application/json");
            }
            using var response = client.SendAsync(request).Result;
            // Covers non-success statuses, which do not throw on their own. The message includes
            // the status code.
            if (response == null || !response.IsSuccessStatusCode) throw new EndpointManagerException($"Error while sending information to {endpoint}, statusCode={response?.StatusCode}", null);
        }
        catch(EndpointManagerException) { throw; }
        catch (Exception ex) { throw new EndpointManagerException("Error while sending information to " + endpoint, ex); }
    }

    public static T PostToEndpoint<T>(string endpoint, object? postData)
    {
        try
        {
            using HttpClient client = new HttpClient();
            using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, endpoint);
            if (postData != null)
            {
                var jsonPostData = JsonConvert.SerializeObject(postData);
                request.Content = new StringContent(jsonPostData, Encoding.UTF8, "application/json");
            }
            // EnsureSuccessStatusCode throws on a non-success status, and the outer catch wraps
            // that in an EndpointManagerException.
            using var response = client.SendAsync(request).Result.EnsureSuccessStatusCode();
            // Bodies are written with Newtonsoft but read with System.Net.Http.Json, so the
            // response type has to fit that reader's rules.
            var result = response.Content.ReadFromJsonAsync<T>();
            result.Wait();
            // An empty or JSON-null body counts as a failure, so a successful return is never
            // null.
            if (result.Result == null) throw new EndpointManagerException("Error while sending information to " + endpoint + ", response is null", null);
            return result.Result;
        }
        catch (EndpointManagerException) { throw; }
        catch (Exception ex) { throw new EndpointManagerException("Error while sending information to " + endpoint, ex); }
    }
}
