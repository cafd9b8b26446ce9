// Stand-in for the Unity engine (UnityEngine): assets, the components that show them, the sound device
// (it prints the clip's name), Resources, JsonUtility (handed on to Newtonsoft.Json) and WWW (HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);

        public override string ToString() => "sprite " + sprite?.name + ", colour " + color;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public override string ToString() => "enabled " + enabled + ", last trigger " + lastTrigger;
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    // Reads the Resources folder shipped beside the build: a ScriptableObject from each .json file, a Sprite
    // for each image, each named after its file.
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            List<T> assets = new List<T>();
            if (!Directory.Exists(folder)) return assets.ToArray();
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(file => file, StringComparer.Ordinal))
            {
                Object asset = null;
                if (typeof(T) == typeof(Sprite) && file.EndsWith(".png")) asset = new Sprite();
                else if (typeof(T).IsSubclassOf(typeof(ScriptableObject)) && file.EndsWith(".json")) asset = (Object)JsonConvert.DeserializeObject(File.ReadAllText(file), typeof(T));
                if (asset == null) continue;
                asset.name = Path.GetFileNameWithoutExtension(file);
                assets.Add((T)asset);
            }
            return assets.ToArray();
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    // An HTTP GET through the framework's HttpClient (which takes the http_proxy setting); the text is the
    // body, empty on any failure, and reading it waits until the request is done.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url)
        {
            request = Get(url);
        }

        public string text => request.Result;

        static async Task<string> Get(string url)
        {
            try
            {
                using HttpResponseMessage response = await client.GetAsync(url);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
