/*
 * Shares a screenshot through the Android share sheet. Share deletes any earlier file and asks
 * Unity to capture a new one. The delayedShare coroutine waits until the file exists, and then
 * ShareScreenshot builds an ACTION_SEND intent with the image and ShareMessage. isProcessing
 * blocks repeat presses until setOnDone clears it and hides the loading indicator.
 */
using System.Collections;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public string ScreenshotName = "screenshot.png";
    public string subject;
    public string ShareMessage;
    public string url;
    bool isProcessing;
    public GameObject shareTextParent;
	
	
	public void ShareScreenshotWithText()
    {
       
    }
	private void setOnDone()
	{
		Game.instance.stopLoading();
		isProcessing = false;
		shareTextParent.SetActive(false);
	}

    public void Share()
    {
        // A press while a share is in progress is ignored.
        if (isProcessing)
            return;

        isProcessing = true;
        Game.instance.showLoading();




        // Deleting the previous file first lets delayedShare recognise the new capture simply by
        // the file existing.
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + ScreenshotName))
        {
            Debug.Log("old file found .. deleting");
            System.IO.File.Delete(Application.persistentDataPath + "/" + ScreenshotName);
        }
        else
        {
            Debug.Log("No old file found");
        }

        // The capture is written after this call returns, hence the polling coroutine.
        Application.CaptureScreenshot(ScreenshotName);
        StartCoroutine("delayedShare");

    }


    IEnumerator delayedShare()
    {
        // Checks every 0.05 s; if the file never appears, the loop never ends and isProcessing
        // stays true.
        while (!System.IO.File.Exists(Application.persistentDataPath + "/" + ScreenshotName))
        {
            Debug.Log("No file found");
            yield return new WaitForSeconds(.05f);
        }
        showsharingScreen();
    }

    void showsharingScreen()
    {
        Debug.Log("*** file found");
        ShareScreenshot();
    }

    public void ShareScreenshot()
    {
        string destination = Application.persistentDataPath + "/" + ScreenshotName;
        // In the editor nothing is sent, but setOnDone still runs.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Sharing is caring");
            currentActivity.Call("startActivity", chooser);


        }
        setOnDone();
    }
}
