// Stand-in for the Unity engine (not available here): a download. file: URLs read this machine's
// files; http(s) URLs are answered from the file-server folder (Engine.FileServer) by file name.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        public string error;
        public byte[] bytes;

        /// <summary>
        /// The whole read happens in this constructor, so the result is ready at once, unlike
        /// Unity's WWW, which downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            string path;
            if (url.StartsWith("file:"))
            {
                path = url.Substring(5);
                if (Directory.Exists(path))
                {
                    bytes = new byte[0];
                    return;
                }
            }
            else if (string.IsNullOrEmpty(Engine.FileServer))
            {
                error = "Cannot resolve destination host";
                return;
            }
            else
            {
                path = Path.Combine(Engine.FileServer, Path.GetFileName(new Uri(url).AbsolutePath));
            }
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                error = "404 Not Found: " + url;
            }
        }

        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (bytes != null)
            {
                tex.LoadImage(bytes);
            }
        }
    }
}
