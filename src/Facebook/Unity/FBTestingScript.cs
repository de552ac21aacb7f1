/*
 * Test harness for Facebook calls that writes each step into debugText, newest line first. It logs
 * in with publish_actions, uploads the texture tx to /me/photos, shares a link with a local photo
 * URI, and saves tx to the gallery through the CaptureAndSave found in Start. Login and upload are
 * tied together only by NewPublishWay, which starts a login along with a coroutine that polls
 * until the login completes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Linq;

namespace Facebook.Unity
{
    public class FBTestingScript : MonoBehaviour
    {
        public Texture2D tx;
        public Text debugText;

        string shareLink = "https://developers.facebook.com/";
        string shareTitle = "Link Title";
        string shareDescription = "Link Description";
        CaptureAndSave snapShot;

        /// <summary>
        /// Logging out right after init leaves no session from an earlier run, so every post needs
        /// a fresh login.
        /// </summary>
        void Awake()
        {
            FB.Init();
            FB.LogOut();
        }

        private void MakeLocalURL()
        {
            // Builds a Uri from a fixed absolute path and logs whether it counts as a file URI.
            // Pressing M in Update runs it.
            Uri uri = new Uri("/Users/AlraRo/Documents/LifeSim.jpg");
            Debug.Log(uri);
            Debug.Log(uri.IsFile);
        }
        // Use this for initialization
        void Start()
        {
            if (snapShot == null)
            {
                Debug.Log("Is null");
            }
            snapShot = FindObjectOfType<CaptureAndSave>();
            if (snapShot == null)
            {
                Debug.Log("Is null");
            }

        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.M))
            {
                MakeLocalURL();
            }


        }



        public void CallFBLogin()
        {
            // Logging out first makes each call ask for a new login with publish_actions, and the
            // result goes to HandleResult.
            FB.LogOut();
            System.Collections.Generic.List<string> permissions = new System.Collections.Generic.List<string>();
            permissions.Add("publish_actions");
            FB.LogInWithPublishPermissions(permissions, HandleResult);
        }

        public void NewShare()
        {
            // CurrentAccessToken is null until a login has completed.
            if (AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
            {
                debugText.text = "have publish actions\n" + debugText.text;
            }
            else
            {
                debugText.text = "no publish actions\n" + debugText.text;
            }

            // The upload is sent whether or not the permission check above passed; that check only
            // reports.
            byte[] screenshot = tx.EncodeToPNG();

            debugText.text = "Logged IN:" + FB.IsLoggedIn + "\n" + debugText.text;
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", screenshot, "barcrawling.png");
            FB.API("/me/photos", HttpMethod.POST, HandleResult, wwwForm);

            Debug.Log("Finished function");
        }

        /// <summary>
        /// Waits until the login started in NewPublishWay has finished before posting.
        /// </summary>
        public IEnumerator NewShareIE()
        {
            // Polls once per frame. If no login completes, the coroutine keeps waiting and never
            // posts.
            while (!FB.IsLoggedIn)
            {
                yield return null;
            }
            if (AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
            {
                debugText.text = "have publish actions\n" + debugText.text;
            }
            else
            {
                debugText.text = "no publish actions\n" + debugText.text;
            }

            byte[] screenshot = tx.EncodeToPNG();
            debugText.text = "Logged IN:" + FB.IsLoggedIn + "\n" + debugText.text;
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", screenshot, "barcrawling.png");
            FB.API("/me/photos", HttpMethod.POST, HandleResult, wwwForm);

            Debug.Log("Finished function");

            yield return null;

        }

        protected void LogCallback(IResult result)
        {
        }

        public void ShareLinkFb()
        {
            NewShare();
        }

        private IEnumerator waitAndShot()
        {
            yield return new WaitForSeconds(1);
            yield return new WaitForSeconds(1);
            // Builds a file URI from persistentDataPath and shows it. The last assignment replaces
            // the whole debug text with the bare path.
            var localuri = new Uri(Application.persistentDataPath + "/LifeSim.jpg");
            debugText.text = localuri + "\n" + debugText.text;
            debugText.text = localuri.IsFile + "\n" + debugText.text;
            debugText.text = Application.persistentDataPath;
            ActuallyShare(localuri);
            yield return null;
        }

        void ActuallyShare(Uri uri)
        {
            try
            {
                // Shares the fixed link with the local file URI as its photo. Any exception from
                // the call is written to debugText instead of propagating.
                FB.ShareLink(new Uri(shareLink),
                shareTitle: shareTitle,
                shareDescription: shareDescription,
                photoURL: uri,
                callback: HandleResult);

            }
            catch (Exception e)
            {
                debugText.text = e + "\n" + debugText.text;
            }
        }

        /// <summary>
        /// Each line is prepended, so the newest reads first. For an error with earlier text T, the
        /// text reads top-down: the result string, "Error Response:" with the error, "Error - Check
        /// log for details", the result string again, then T.
        /// </summary>
        protected void HandleResult(IResult result)
        {
            debugText.text = result + "\n" + debugText.text;

            // This check comes after the first line, where a null result is written as an empty
            // line.
            if (result == null)
            {
                debugText.text = "Result is NULL?\n" + debugText.text;
                return;
            }



            if (!String.IsNullOrEmpty(result.Error))
            {
                debugText.text = "Error - Check log for details\n" + debugText.text;
                debugText.text = "Error Response:\n" + result.Error + "\n" + debugText.text;
            }
            else if (result.Cancelled)
            {
                debugText.text = "Cancelled - Check log for details\n" + debugText.text;
                debugText.text = "Cancelled Response:\n" + result.RawResult + "\n" + debugText.text;
            }
            else if (!String.IsNullOrEmpty(result.RawResult))
            {
                debugText.text = "Success - Check log for details\n" + debugText.text;
                debugText.text = "Success Response:\n" + result.RawResult + "\n" + debugText.text;
            }
            else
            {
                debugText.text = "Empty Response\n\n" + debugText.text;
            }

            debugText.text = result.ToString() + "\n" + debugText.text;
        }

        public void SaveImageToGallery()
        {
            Debug.Log("CLICKED SAVE IMG BUTTON");
            // snapShot is looked up in Start, so a CaptureAndSave must be in the scene by then.
            snapShot.SaveTextureToGallery(tx);
        }

        public void NewPublishWay()
        {
            // Login and post both start here; NewShareIE posts once the login has finished.
            CallFBLogin();
            StartCoroutine(NewShareIE());
        }
    }
}
