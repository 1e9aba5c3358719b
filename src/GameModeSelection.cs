/*
 * Holds game state that lasts across scenes in static fields: the selected mode, flags, the button
 * sound and the pistol, rifle and sniper level tables. ParseXML fills the level tables once from
 * XML saved in PlayerPrefs under "levelsxml". DaLiImaVideo and PrikaziRewardVideo call methods on
 * the current Android activity, which is skipped in the editor. The Java side sends its answers
 * back through the public IzAS_ methods by name. Those methods update imaRewardVideo and the level
 * manager's reward-video state.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameModeSelection : MonoBehaviour
{

    public static bool imaRewardVideo;

    public static int GameMode;
    public static int sceneToLoadNext = 2;

    public static bool PassSelection; // Needed for skins 
    public static bool FirstLoading;
    public static bool imagesLoaded;
    public static int trackLevelAttempts;
    public static int trackButtonClicks;

    public AudioClip aclip;
    public static AudioClip nextButtonAudio;
    private static AudioSource asrc;

    [HideInInspector]
    public static Sprite[] backgrounds;

    public static PrecisionLevel[] pistolLevels;
    public static PrecisionLevel[] rifleLevels;
    public static PrecisionLevel[] sniperLevels;

    public static bool errorWhileDownloading;
    public static bool deleteResources;
    public static bool xmlParsed;

    public void Awake()
    {
        // The static copy lets other scenes play the button sound without a reference to this
        // object.
        nextButtonAudio = aclip; //We will use it for all scenes.

        if (!FirstLoading)
        {
            // Keeps this object alive across scene loads unless FirstLoading is set.
            DontDestroyOnLoad(gameObject);
        }

        // Every Awake resets the mode to 5 and clears PassSelection, even on an object kept from
        // an earlier scene.
        GameMode = 5;
        PassSelection = false;
    }

    public void SetGameMode(int _GameMode)
    {
        GameMode = _GameMode;
    }

    public void PlayBackAudio()
    {
        // Needs an AudioSource on the same object; the shared button clip is assigned before each
        // play.
        GetComponent<AudioSource>().clip = nextButtonAudio;
        GetComponent<AudioSource>().Play();
    }

    public static void ParseXML()
    {
        // Parses only once per run; later calls do nothing once xmlParsed is true.
        if (!xmlParsed)
        {
            Debug.Log("PARSING XML");

            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser does not fetch any external resources the XML refers
            // to.
            doc.XmlResolver = null;
         
            /// PlayerPrefs XML //////  
            doc.LoadXml(PlayerPrefs.GetString("levelsxml"));

            XmlNodeList itemNodesPistol = doc.GetElementsByTagName("pistolLevel");
            XmlNodeList itemNodesRifle = doc.GetElementsByTagName("rifleLevel");
            XmlNodeList itemNodesSniper = doc.GetElementsByTagName("sniperLevel");




            // The table sizes are fixed at 50, 50 and 30. The XML must hold at least that many
            // elements of each kind, or the indexing below throws.
            pistolLevels = new PrecisionLevel[50];
            rifleLevels = new PrecisionLevel[50];
            sniperLevels = new PrecisionLevel[30];

            // Pistol and rifle tables are both 50 long, so one loop fills them side by side.
            for (int i = 0; i < pistolLevels.Length; i++)
            {
                // Fields are read by position: child nodes 1 to 5 hold distance, ammo, required
                // score, timer flag and time, and child 0 is not read.
                pistolLevels[i].targetDistance = int.Parse(itemNodesPistol[i].ChildNodes.Item(1).InnerText);
                pistolLevels[i].numberOfAmmo = int.Parse(itemNodesPistol[i].ChildNodes.Item(2).InnerText);
                pistolLevels[i].reqScore = int.Parse(itemNodesPistol[i].ChildNodes.Item(3).InnerText);
                // Convert.ToBoolean accepts "true" or "false" in any case; any other text throws a
                // FormatException.
                pistolLevels[i].useTimer = Convert.ToBoolean(itemNodesPistol[i].ChildNodes.Item(4).InnerText);
                pistolLevels[i].time = int.Parse(itemNodesPistol[i].ChildNodes.Item(5).InnerText);
                // The breath multiplier does not come from the XML; every level gets 1.
                pistolLevels[i].breathMultiplier = 1;

                rifleLevels[i].targetDistance = int.Parse(itemNodesRifle[i].ChildNodes.Item(1).InnerText);
                rifleLevels[i].numberOfAmmo = int.Parse(itemNodesRifle[i].ChildNodes.Item(2).InnerText);
                rifleLevels[i].reqScore = int.Parse(itemNodesRifle[i].ChildNodes.Item(3).InnerText);
                rifleLevels[i].useTimer = Convert.ToBoolean(itemNodesRifle[i].ChildNodes.Item(4).InnerText);
                rifleLevels[i].time = int.Parse(itemNodesRifle[i].ChildNodes.Item(5).InnerText);
                rifleLevels[i].breathMultiplier = 1;

            }

            for (int i = 0; i < sniperLevels.Length; i++)
            {
                sniperLevels[i].targetDistance = int.Parse(itemNodesSniper[i].ChildNodes.Item(1).InnerText);
                sniperLevels[i].numberOfAmmo = int.Parse(itemNodesSniper[i].ChildNodes.Item(2).InnerText);
                sniperLevels[i].reqScore = int.Parse(itemNodesSniper[i].ChildNodes.Item(3).InnerText);
                sniperLevels[i].useTimer = Convert.ToBoolean(itemNodesSniper[i].ChildNodes.Item(4).InnerText);
                sniperLevels[i].time = int.Parse(itemNodesSniper[i].ChildNodes.Item(5).InnerText);
                sniperLevels[i].breathMultiplier = 1;
            }
        }
        xmlParsed = true;
    }

    public static bool DaLiImaVideo()
    {
        Debug.Log("DaLiImaVideo");
        ////Class za android
        if (!Application.isEditor)
        {
            // Reaches the running Android activity through Unity's UnityPlayer class and releases
            // both Java handles when done.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("ImaLiVideoReward", string.Empty);
                }
            } 
        }
        
        // Returns the flag's current value, which is set by IzAS_statusRewardVideo. In the editor
        // no query is sent, so the stored value is returned unchanged.
        LevelManagerScript.Instance.hasRewardVideo = imaRewardVideo;
        return imaRewardVideo;

    }

    public static void PrikaziRewardVideo()
    {
        ////Class za android
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The method name must match the Java activity's method exactly.
                    jo.Call("ShowRewardVide0", string.Empty);
                }
            }
        }
    }


    ///============================

    /// POZIVANJE !! OD JAVE 
    /// NA ANDROIDU
    /// PROVERAVA DA LI IMA VIDEO
    public void IzAS_statusRewardVideo(string ima)
    {
        Debug.Log("IZ_AS_DaLiImaVideo");
        // Only the exact string "ima" marks a video as available; any other value clears the flag.
        if (ima.Equals("ima")) 
        { 
            Debug.Log("Udje li u IZ_AS_DaLiImaVideo then grana");
            imaRewardVideo = true;
            LevelManagerScript.Instance.hasRewardVideo = true;
            Debug.Log("IZ_AS_DaLiImaVideo u da grani imaVideo: " + imaRewardVideo);

        }
        else
        {
            Debug.Log("Udje li u IZ_AS_DaLiImaVideo else grana");
            imaRewardVideo = false;
            LevelManagerScript.Instance.hasRewardVideo = false;
            Debug.Log("IZ_AS_DaLiImaVideo u ne grani imaVideo: " + imaRewardVideo);
        }
    }

    public void IzAS_OdgledaoVideo(string ima)
    {
        // Shows the after-video object; the string argument is not used.
        LevelManagerScript.Instance.afterRewardVideo.SetActive(true);
        Debug.Log("IZ_AS_OdgledanVideo");
    }
}
