// Stand-in for the GameSparks SDK's GSData and GSRequestData: a string-keyed dictionary of server data with typed getters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
    public class GSData
    {
        protected readonly Dictionary<string, object> data;

        public GSData()
        {
            data = new Dictionary<string, object>();
        }

        public GSData(IDictionary<string, object> _data)
        {
            data = _data as Dictionary<string, object> ?? new Dictionary<string, object>(_data);
        }

        public IDictionary<string, object> BaseData => data;

        public string JSON => JsonConvert.SerializeObject(Plain(this));

        public static GSData FromJson(string _json) => (GSData)FromToken(JObject.Parse(_json));

        public object Get(string _key) => data.TryGetValue(_key, out object value) ? value : null;

        public GSData GetGSData(string _key) => AsGSData(Get(_key));

        public List<GSData> GetGSDataList(string _key)
        {
            IList list = Get(_key) as IList;
            return list == null ? null : list.Cast<object>().Select(AsGSData).ToList();
        }

        public string GetString(string _key)
        {
            object value = Get(_key);
            return value == null ? null : value as string ?? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool? GetBoolean(string _key) => Get(_key) as bool?;

        public int? GetInt(string _key) => IsNumber(Get(_key)) ? Convert.ToInt32(Get(_key)) : (int?)null;

        public long? GetLong(string _key) => IsNumber(Get(_key)) ? Convert.ToInt64(Get(_key)) : (long?)null;

        public float? GetFloat(string _key) => IsNumber(Get(_key)) ? Convert.ToSingle(Get(_key)) : (float?)null;

        public double? GetDouble(string _key) => IsNumber(Get(_key)) ? Convert.ToDouble(Get(_key)) : (double?)null;

        public List<string> GetStringList(string _key)
        {
            IList list = Get(_key) as IList;
            return list == null ? null : list.Cast<object>().Select(item => item == null ? null : item.ToString()).ToList();
        }

        public List<int> GetIntList(string _key)
        {
            IList list = Get(_key) as IList;
            return list == null ? null : list.Cast<object>().Select(item => Convert.ToInt32(item)).ToList();
        }

        public override string ToString() => JSON;

        private static bool IsNumber(object _value) => _value is IConvertible && !(_value is string) && !(_value is bool) && !(_value is char);

        private static GSData AsGSData(object _value)
        {
            if (_value is GSData gsData)
            {
                return gsData;
            }
            return _value is IDictionary<string, object> dictionary ? new GSData(dictionary) : null;
        }

        private static object FromToken(JToken _token)
        {
            switch (_token.Type)
            {
                case JTokenType.Object:
                    return new GSData(((JObject)_token).Properties().ToDictionary(p => p.Name, p => FromToken(p.Value)));
                case JTokenType.Array:
                    return _token.Select(FromToken).ToList();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)_token).Value;
            }
        }

        private static object Plain(object _value)
        {
            if (_value is GSData gsData)
            {
                return gsData.data.ToDictionary(pair => pair.Key, pair => Plain(pair.Value));
            }
            if (_value is IDictionary<string, object> dictionary)
            {
                return dictionary.ToDictionary(pair => pair.Key, pair => Plain(pair.Value));
            }
            if (_value is IList list && !(_value is string))
            {
                return list.Cast<object>().Select(Plain).ToList();
            }
            return _value;
        }
    }

    public class GSRequestData : GSData
    {
        public GSRequestData()
        {
        }

        public GSRequestData(IDictionary<string, object> _data) : base(_data)
        {
        }

        public GSRequestData AddString(string _key, string _value) => Set(_key, _value);
        public GSRequestData AddNumber(string _key, long _value) => Set(_key, _value);
        public GSRequestData AddNumber(string _key, double _value) => Set(_key, _value);
        public GSRequestData AddBoolean(string _key, bool _value) => Set(_key, _value);
        public GSRequestData AddObject(string _key, GSData _value) => Set(_key, _value);
        public GSRequestData AddStringList(string _key, List<string> _value) => Set(_key, _value);

        internal GSRequestData Set(string _key, object _value)
        {
            data[_key] = _value;
            return this;
        }
    }
}
