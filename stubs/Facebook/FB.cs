// Stand-in for the Facebook SDK and its server: login grants what it asks on the next frame; photos go under persistentDataPath/Facebook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { POST }

    public interface IResult { string Error { get; } bool Cancelled { get; } string RawResult { get; } }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public override string ToString() => Error != null ? "Error: " + Error : RawResult;
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        static int ids;
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null, string authResponse = null) => onInitComplete?.Invoke();

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Debug.Log("FB: logged out");
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var granted = (permissions ?? new string[0]).ToList();
            // The login dialog answers on the next frame, never within the call.
            Engine.After(0, () =>
            {
                // Every requested permission is granted, with no dialog the user could cancel,
                // unlike the real SDK.
                AccessToken.CurrentAccessToken = new AccessToken { Permissions = granted };
                Answer("login", callback, JsonConvert.SerializeObject(new { granted }));
            });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null)
        {
            // Only a logged-in POST of a file to /me/photos succeeds, while the real Graph API
            // serves many other paths and methods.
            if (!IsLoggedIn || method != HttpMethod.POST || query != "/me/photos" || formData == null || formData.binary.Count == 0)
            {
                Answer("API", callback, null, IsLoggedIn ? "Unsupported request: " + method + " " + query : "Nobody is logged in");
                return;
            }
            var photo = formData.binary.Values.First();
            string id = NewId(), dir = Path.Combine(Application.persistentDataPath, "Facebook");
            string file = Path.Combine(dir, id + "_" + Path.GetFileName(photo.fileName ?? "photo.png"));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(file, photo.data);
            Answer("API", callback, JsonConvert.SerializeObject(new { id, file }));
        }

        public static void ShareLink(Uri contentURL, string shareTitle = "", string shareDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            // The title, description and photo are ignored and no share dialog appears, unlike the
            // real SDK.
            if (IsLoggedIn) Answer("share", callback, JsonConvert.SerializeObject(new { postId = NewId(), link = contentURL?.ToString() }));
            else Answer("share", callback, null, "Nobody is logged in");
        }

        static string NewId() => DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + ++ids;

        static void Answer<T>(string what, FacebookDelegate<T> callback, string raw, string error = null) where T : IResult
        {
            var r = new Result { RawResult = raw, Error = error };
            Debug.Log("FB " + what + ": " + r);
            callback?.Invoke((T)(IResult)r);
        }
    }
}
