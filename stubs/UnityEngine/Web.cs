// Stand-in for the Unity engine (UnityEngine): WWW (a real HTTP GET), JsonUtility (public fields,
// handed on to LitJson) and AndroidJavaClass (a Java class is looked up by its full name among
// the stand-ins; any other name throws, as off Android).
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using LitJson;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = Task.Run(() =>
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadData(url);
                }
            });
        }

        // The frame that asks waits for the download, so game time can't run ahead of it.
        public bool isDone
        {
            get
            {
                ((IAsyncResult)download).AsyncWaitHandle.WaitOne();
                return true;
            }
        }

        public string error
        {
            get { return download.IsFaulted ? download.Exception.GetBaseException().Message : null; }
        }

        public byte[] bytes
        {
            get { return download.Status == TaskStatus.RanToCompletion ? download.Result : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D texture = new Texture2D(8, 8);
                texture.LoadImage(bytes);
                return texture;
            }
        }

        // The download holds no native resources here.
        public void Dispose()
        {
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public instance fields only, and any value other than a float, int or bool is written as
        /// its ToString text (null as an empty string), where Unity also writes serializable nested
        /// objects, arrays and lists as JSON.
        /// </summary>
        public static string ToJson(object obj)
        {
            JsonWriter writer = new JsonWriter();
            writer.WriteObjectStart();
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                writer.WritePropertyName(field.Name);
                object value = field.GetValue(obj);
                switch (value)
                {
                    case float f:
                        writer.Write((double)f);
                        break;
                    case int i:
                        writer.Write(i);
                        break;
                    case bool b:
                        writer.Write(b);
                        break;
                    default:
                        writer.Write(value == null ? string.Empty : value.ToString());
                        break;
                }
            }
            writer.WriteObjectEnd();
            return writer.ToString();
        }

        /// <summary>
        /// Each field is filled by converting the JSON value's text with Convert.ChangeType, so
        /// only simple types come through; Unity's FromJson also fills nested objects and arrays.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            object result = Activator.CreateInstance(typeof(T));
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (data.ContainsKey(field.Name) && data[field.Name] != null)
                {
                    string text = data[field.Name].IsString ? (string)data[field.Name] : data[field.Name].ToJson();
                    field.SetValue(result, Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            return (T)result;
        }
    }

    public class AndroidJavaClass
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Method(methodName, args).Invoke(null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Method(methodName, args).Invoke(null, args);
        }

        private MethodInfo Method(string methodName, object[] args)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        }
    }
}
