/*
 * Declares REST GET and POST calls that return a result of type T, with overloads that add form
 * data, parameters and headers.
 */
namespace BN_Utils.Utils.RestSharp
{
    /// <summary>
    /// Rest-API 请求
    /// </summary>
    public interface IRestApi
    {
        T Get<T>(string url);

        T Get<T>(string url, object formData);

        T Get<T>(string url, object formData, object param);

        T Get<T>(string url, object formData, object param, object header);

        T GetTest<T>(string url, object formData, object param, object header);

        T Post<T>(string url, object formData);

        T Post<T>(string url, object formData, object param);

        T Post<T>(string url, object formData, object param, object header);

        T PostTest<T>(string url, object formData, object param, object header);
    }
}
