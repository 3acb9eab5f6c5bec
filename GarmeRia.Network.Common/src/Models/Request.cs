using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Google.Protobuf;
using GarmeRia.Network.Services;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// This class holds the path, request type and user defined data that store the
    /// state configuration for a complete success through the rest layer.  
    /// 
    /// This class should be extended and also you can use trhe generic overide for defining the return type.
    /// </summary>
    /// <typeparam name="TResult">The type to nedeed to be parsed into a datatype.</typeparam>
    public class Request<TResult>
    {
        private string _path = null;
        public RequestType Type { get; }
        public int TimeoutMilliseconds { get; }
        public virtual string Path
        {
            get => this._path;
            set => this._path = value;
        }

        private Dictionary<string, object> _params = new Dictionary<string, object>();
        
        /// <summary>
        /// Create new request with the given type, path and timeout.
        /// </summary>
        public Request(RequestType type, string path, int timeoutMilliseconds = 0)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentException($"Request constructor requires a value to be entered for path");
            this.Type = type;
            this.Path = path;
            this.TimeoutMilliseconds = timeoutMilliseconds;
        }
        
        public Request(RequestType type, string path, Tuple<string, object>[] parameters, int timeoutMilliseconds = 0)
            : this(type, path, timeoutMilliseconds)
        {
            foreach (var t in parameters)
            {
                // Duplicate keys throw here, unlike AddParameter, which merges them.
                _params.Add(t.Item1, t.Item2);
            }
        }

        /// <summary>
        /// Adds an enumerable of key value pairs to this parameter list. 
        /// Generally this should not be needed.  A more user friendly way to save sets of variables is to extend this class
        /// and expose a method like <c>SetSurveyNodeId(string surveyNodeId)</c>.  
        /// With the method we can insure all bounds and checks are made to insure the best behaviors.
        /// </summary>
        /// <param name="parameters"></param>
        public void AddParameter(string key, object[] values)
        {
            foreach (var v in values)
            {
                AddParameter(key, v);
            }
        }
        
        /// <summary>
        /// Adds a key value pair to this parameter list. 
        /// Generally this should not be needed.  A more user friendly way to save sets of variables is to extend this class
        /// and expose a method like <c>SetSurveyNodeId(string surveyNodeId)</c>.  
        /// With the method we can insure all bounds and checks are made to insure the best behaviors.
        /// </summary>
        /// <param name="parameters"></param>
        public void AddParameter(string key, object value)
        {
            // A repeated key with a non-empty existing value is collected into a list, so "a"
            // then "b" for key k sends several values for one key.
            if (_params.ContainsKey(key) && !String.IsNullOrEmpty(_params[key]?.ToString()) )
            {
                var list = _params[key] as List<object> ?? new List<object> { _params[key] };
                list.Add(value);
                this._params[key] = list;
            }
            else
            {
                this._params[key] = value;
            }
        }
        
        /// <summary>
        /// Returns the value associeated with the specificed key.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetParameter(string key)
        {
            if (this._params.ContainsKey(key))
            {
                return this._params[key];
            }
            return null;
        }
        
        protected Dictionary<string, object> GetParameters()
        {
            return _params;
        }

        public void RemoveParameter(string key)
        {
            if (this._params.ContainsKey(key))
            {
                this._params.Remove(key);
            }
        }

        /// <summary>
        /// With the request and the endpoint creates a full uri provided the endpoint with the request parameters provided as a URL encoded string. 
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        public virtual string GetUri(string endpoint)
        {
            Dictionary<string, object> parameters = GetParameters();
            UriBuilder builder = new UriBuilder(endpoint);

            //let strip out anything that was already added with "?" on the Path.  
            var queryString = Path.Contains("?") ? Path.Split('?').LastOrDefault().Trim() : string.Empty;
            foreach (var key in parameters.Keys)
            {
                // Each value is URL-encoded separately, including each value of a repeated key.
                var values = parameters[key] as List<object> ?? new List<object> { parameters[key] };
                string encodedValue = string.Join("&" + key + "=", values.Select(v => HttpUtility.UrlEncode(v?.ToString())));

                if (string.IsNullOrEmpty(queryString))
                {
                    queryString += key + "=" + encodedValue;
                }
                else
                {
                    queryString += "&" + key + "=" + encodedValue;
                }
            }

            // The trim removes a trailing "?" when there are no parameters.
            return (builder.GetFullPath(Path.Split('?').FirstOrDefault()) + "?" + queryString).Trim('?', ' ').Trim();
        }

        public virtual IMessage GetGrpcMessage()
        {
            throw new NotImplementedException();
        }
    }
}
