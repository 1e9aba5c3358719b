/*
 * Shows a splash with a progress bar, gets the weapon and background images and the level XML
 * ready, then loads the next scene without activating it until it is ready. Start picks one path
 * from static GameModeSelection flags and PlayerPrefs: load images already in the session, read
 * saved copies from persistentDataPath, or download them over the network and save them there.
 * Coroutines share instance flags (imagesDeleted, xmlDownloaded, waitForXML) and static
 * GameModeSelection state, and LoadScene polls these each frame. When an image or XML fetch fails,
 * PlayerPrefs are set so the next run downloads again, and scene 1 is reloaded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using UnityEngine.UI;

public class LevelAsyncLoading : MonoBehaviour {
	[HideInInspector]
	public bool deleteResources;

	/// <summary>
	/// Declared but not read in this class; the image source is chosen in Start.
	/// </summary>
	public bool downloadResources;
	public  GameObject splash;
	public  Image loadingBar;
	/// <summary>
	/// Held so that LoadScene can keep polling progress and then turn on activation.
	/// </summary>
	AsyncOperation asyncLoad; 


	private bool imagesDeleted;
	public Text beforeLoadingText;
	public GameObject loadingTextObj;
	bool waitForXML;
	bool xmlDownloaded;
	/// <summary>
	/// Holds one sprite per table row: the first weaponRenderers.Length slots are weapons and the
	/// last three are backgrounds.
	/// </summary>
	Sprite[] gameSprites;
	bool waitForPictures;
	string imgName;
	string imgUrl;
	public SpriteRenderer[] weaponRenderers;
	bool downloading;


	/// <summary>
	/// Rows pair a name, also used as the saved file name, with a download URL. The loops read rows
	/// 0 to weaponRenderers.Length+2, so there must be no more than 20 renderers. The three
	/// background rows have to come right after the weapon rows.
	/// </summary>
	string[,] weaponGrahphicsURLS = {
		{"Remington","https://ia601500.us.archive.org/1/items/17.WebleyMK1/1.Remington-ACR6.png"},
		{"M1911","https://ia601500.us.archive.org/1/items/17.WebleyMK1/2.M-1911.png"},
		{"SigP226","https://ia601500.us.archive.org/1/items/17.WebleyMK1/3.SIG-P226.png"},
		{"Stechkin","https://ia601500.us.archive.org/1/items/17.WebleyMK1/4.Stechkin-APS.png"},
		{"KrissVector","https://ia601500.us.archive.org/1/items/17.WebleyMK1/5.krissVector.png"},
		{"AK47","https://ia601500.us.archive.org/1/items/17.WebleyMK1/6.AK-47.png"},
		{"M60MG","https://ia801500.us.archive.org/1/items/17.WebleyMK1/7.M-60.png"},
		{"XM8","https://ia601500.us.archive.org/1/items/17.WebleyMK1/8.hkXm8.png"},
		{"SigSauerP250","https://ia601500.us.archive.org/1/items/17.WebleyMK1/9.SIG-P250.png"},
		{"M4A1","https://ia601500.us.archive.org/1/items/17.WebleyMK1/10.M4A1-M16.png"},
		{"Thompson","https://ia601500.us.archive.org/1/items/17.WebleyMK1/11.Thompson.png"},
		{"MP40","https://ia601500.us.archive.org/1/items/17.WebleyMK1/12.MP-40.png"},
		{"SIG556","https://ia601500.us.archive.org/1/items/17.WebleyMK1/13.SIG-556.png"},
		{"HKG36C","https://ia601500.us.archive.org/1/items/17.WebleyMK1/14.HK-g36.png"},
		{"MPX","https://ia601500.us.archive.org/1/items/17.WebleyMK1/15.MPX.png"},
		{"M1Carbine","https://ia601500.us.archive.org/1/items/17.WebleyMK1/16.M1-Carbine.png"},
		{"Webley","https://ia601500.us.archive.org/1/items/17.WebleyMK1/17.Webley-MK1.png"},
		{"Springfield","https://ia601500.us.archive.org/1/items/17.WebleyMK1/18.XDM9-Springfild.png"},
		{"Chiapa","https://ia601500.us.archive.org/1/items/17.WebleyMK1/19.Chiapa-M9-22.png"},
		{"BlackArrow","https://ia601500.us.archive.org/1/items/17.WebleyMK1/20.Sniper.png"},
		
		//Backgrounds
		{"Bridge","https://ia601200.us.archive.org/20/items/bckgrnds/background-1-2048x1024.jpg"},
		{"Road","https://ia601200.us.archive.org/20/items/bckgrnds/background-2-2048x1024.jpg"},
		{"Desert","https://ia601200.us.archive.org/20/items/bckgrnds/background-3-2048x1024.jpg"}
										};



	/// <summary>
	/// Copies the static flag so that Start, which runs after OnEnable, sees its value.
	/// </summary>
	void OnEnable(){ 
		deleteResources = GameModeSelection.deleteResources;
	}
	// Use this for initialization
	public void Start () {
		gameSprites = new Sprite[weaponRenderers.Length + 3];
		// FirstLoading is false only on the first pass in a session. That pass sets it and loads
		// straight away without fetching images.
		if (GameModeSelection.FirstLoading == false)
		{
			GameModeSelection.FirstLoading = true;
			beforeLoadingText.text = string.Empty;
			loadingTextObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-25f,0f);
			if (deleteResources == true)
				StartCoroutine(DeleteImages());
			ActivateSplashAndStartLoading();
		}
		else if (GameModeSelection.imagesLoaded == true)
		{
			beforeLoadingText.text = "RE";
			if (deleteResources == true)
				StartCoroutine(DeleteImages());
			ActivateSplashAndStartLoading();
		}
		else
		{
			// A value of 1 means saved copies should be in persistentDataPath, so they are read
			// from disk and not downloaded.
			if(PlayerPrefs.GetInt("ImagesDownloaded") == 1)
			{
				beforeLoadingText.text = "RE";
				//check for updates
				
				if (PlayerPrefs.GetInt("xmlUpdated") == 0)
				{
					if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
						Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
					{
						waitForXML = true;
						Debug.Log("QQQQ UPDATE");
						StartCoroutine(DownloadXML());
						
						PlayerPrefs.SetInt("xmlUpdated",1);
					}
				}
				if (PlayerPrefs.GetString("LastDayOfTheDownload") != System.DateTime.Today.ToString("yyyy-MM-dd"))
				{
					if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
						Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
					{
						//at least one check every day
						Debug.Log("its todaaaay");
						waitForXML = true;
						
						StartCoroutine(DownloadXML());
						
					}
				}
				StartCoroutine(setPicture());
			}
			else
			{
				beforeLoadingText.text = "DOWN";
				loadingTextObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(32f,0f);
				StartCoroutine(DownloadImages());
				
				
			}
			
			// A failed fetch left this flag set. Flipping 1↔2 here cancels the flip that LoadScene
			// makes, so the same scene is loaded again. Example: 1 becomes 2 here and then 1 again
			// in LoadScene.
			if (PlayerPrefs.GetInt("ErrorOccured") == 1)
			{
				if (GameModeSelection.sceneToLoadNext == 1) // pve
				{
					GameModeSelection.sceneToLoadNext = 2;//pvp
				}
				else if (GameModeSelection.sceneToLoadNext == 2)
				{
					GameModeSelection.sceneToLoadNext = 1;
				}
				PlayerPrefs.SetInt("ErrorOccured",0);
				PlayerPrefs.Save();
			}
			
			ActivateSplashAndStartLoading();
		}
		
	}
	
	IEnumerator LoadScene()
	{
		
		
		// Only a value of 1 makes loading wait for images. Any other value keeps the field's
		// default of false.
		if (GameModeSelection.sceneToLoadNext == 1) // pve
		{
			waitForPictures = true;
		}
		else if (GameModeSelection.sceneToLoadNext == 2)
		{
			waitForPictures = false;
		}
		//else he goes from the menu
		
		
		
		imagesDeleted = false;
		
		if (deleteResources == true)
		{
			while (!imagesDeleted)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		
		
		if (waitForPictures == true)
		{
			while (!GameModeSelection.imagesLoaded)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		
		// This is read after the image wait. DownloadImages sets waitForXML just before it marks
		// the images loaded, so a fresh download also waits for the XML.
		if (waitForXML == true)
		{
			while (!xmlDownloaded)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		
		
		// The value is flipped again here, so the scene that gets loaded is the other one from the
		// value held on entry.
		if (GameModeSelection.sceneToLoadNext == 1) // pve
		{
			GameModeSelection.sceneToLoadNext = 2;
		}
		else if (GameModeSelection.sceneToLoadNext == 2)//pvp
		{
			GameModeSelection.sceneToLoadNext = 1;
		}
		Debug.Log("LOAAAAAAADING LEVEEEEL   " + GameModeSelection.sceneToLoadNext.ToString());
		asyncLoad = Application.LoadLevelAsync(GameModeSelection.sceneToLoadNext);
		// While activation is off, progress stops at 0.9, so the loop below ends there and the
		// scene is then allowed to switch.
		asyncLoad.allowSceneActivation = false;
		
		while (asyncLoad.progress < 0.9f)
		{
			loadingBar.fillAmount = asyncLoad.progress;
			yield return null;
		}
		asyncLoad.allowSceneActivation = true;
	}
	
	public void ActivateSplashAndStartLoading()
	{
		splash.SetActive(true);
		loadingBar.fillAmount = 0;
		StartCoroutine(LoadScene());
	}
	
	/// <summary>
	/// Loads the sprites from the PNG files that SaveImg wrote earlier.
	/// </summary>
	public IEnumerator setPicture()
	{
		
		if (deleteResources == true)
		{
			StartCoroutine(DeleteImages());
			while (!imagesDeleted)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		
		// DownloadXML calls ParseXML itself when it finishes, so it is parsed here only when no
		// download is pending.
		if(waitForXML == false)
		{
			GameModeSelection.ParseXML();
		}
		
		
		
		loadingBar.fillAmount = 0;
		GameModeSelection.backgrounds = new Sprite[3];
		
		for (int i = 0; i < weaponRenderers.Length + 3; i++)
		{
			
			imgName = weaponGrahphicsURLS[i,0];
			imgUrl = weaponGrahphicsURLS[i,1];
			// The file name has to match the one SaveImg builds from the same table key.
			string filePath = "file:" + Application.persistentDataPath + "/" + imgName + ".png";
			WWW wwwImg = new WWW(filePath);
			yield return wwwImg;
			if (wwwImg.error == null)
			{
				//add the texture to the sprite
				Texture2D imgTexture = wwwImg.texture;
				gameSprites[i] = Sprite.Create(imgTexture, new Rect(0,0,imgTexture.width,imgTexture.height),new Vector2(0.5f,0.5f));
				if(i < weaponRenderers.Length)
				{
					weaponRenderers[i].sprite = gameSprites[i];
				}
				else
					GameModeSelection.backgrounds[i - weaponRenderers.Length] = gameSprites[i]; 
				// A later good row sets this back to 1, so only the last row's result stays
				// stored.
				PlayerPrefs.SetInt("ImagesDownloaded",1);
			}
			else
			{
				// Clears the flags so the next run downloads again, then reloads scene 1.
				PlayerPrefs.SetInt("ImagesDownloaded",0);//he deleted them
				PlayerPrefs.SetInt("ErrorOccured",1);
				PlayerPrefs.SetInt("PlayerNotNotified",1);
				PlayerPrefs.Save();
				
				
				StartCoroutine(DeleteImages());
				
				//restart
				Application.LoadLevel(1);//restart the application
				
			}
			// 0.04347826 is 1/23, one step per table row. For example, at i = 22 the bar is about
			// 0.957.
			loadingBar.fillAmount = 0.04347826f * i;
		}
		PlayerPrefs.Save();
		GameModeSelection.imagesLoaded = true;
	}
	
	
	private IEnumerator DownloadImages()
	{
		if (deleteResources == true)
		{
			StartCoroutine(DeleteImages());
			while (!imagesDeleted)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		
		loadingBar.fillAmount = 0;
		GameModeSelection.backgrounds = new Sprite[3];
		
		for (int i = 0; i < weaponRenderers.Length + 3; i++)
		{
			
			imgName = weaponGrahphicsURLS[i,0];
			imgUrl = weaponGrahphicsURLS[i,1];
			// The 1×1 size is replaced with the real image size by LoadImageIntoTexture.
			Texture2D imgTexture = new Texture2D(1,1);
			WWW wwwImg = new WWW(imgUrl);
			yield return wwwImg;
			wwwImg.LoadImageIntoTexture(imgTexture);
			if (wwwImg.error == null)
			{
				gameSprites[i] = Sprite.Create(imgTexture, new Rect(0,0,imgTexture.width,imgTexture.height),new Vector2(0.5f,0.5f));
				if(i < weaponRenderers.Length)
				{
					weaponRenderers[i].sprite = gameSprites[i];
				}
				else
					GameModeSelection.backgrounds[i - weaponRenderers.Length] = gameSprites[i];
				// Each file is written in its own coroutine, so the loop does not wait for the
				// write to finish.
				StartCoroutine(SaveImg(imgTexture,imgName));
				PlayerPrefs.SetInt("ImagesDownloaded",1);
			}
			else
			{
				PlayerPrefs.SetInt("ImagesDownloaded",0);//he deleted them
				PlayerPrefs.SetInt("ErrorOccured",1);
				PlayerPrefs.SetInt("PlayerNotNotified",1);
				PlayerPrefs.Save();
				
				
				StartCoroutine(DeleteImages());
				
				//restart
				
				Application.LoadLevel(1);//restart the application
				
				
			}
			loadingBar.fillAmount = 0.04347826f * i;
		}
		
		PlayerPrefs.Save();
		// Set before imagesLoaded, so LoadScene waits for the XML as well once it stops waiting
		// for images.
		waitForXML = true;
		xmlDownloaded = false;
		StartCoroutine(DownloadXML());
		GameModeSelection.imagesLoaded = true;
	}
	
	IEnumerator SaveImg(Texture2D _texture,string _imgName)
	{
		// Encoding is put off until the end of the frame, then the PNG bytes are written to
		// persistentDataPath under the table name.
		yield return new WaitForEndOfFrame();
		byte[] dataToSave = _texture.EncodeToPNG();
		string destination = System.IO.Path.Combine(Application.persistentDataPath, _imgName + ".png");
		System.IO.File.WriteAllBytes(destination, dataToSave);
	}
	
	
	private IEnumerator DeleteImages()
	{
		// If this read fails, nothing is deleted and deleteResources stays set for a later load.
		string url = "file:" + Application.persistentDataPath + "/";
		WWW www = new WWW(url);
		
		yield return www;
		// check for errors
		if (www.error == null)
		{
			// Deletes every file at the top level of persistentDataPath, one file per frame, then
			// clears the static request.
			DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + "/");
			FileInfo[] info = dir.GetFiles();
			foreach (FileInfo f in info)
			{ 
				Debug.Log("Deleting : " + f.Name);
				File.Delete(Application.persistentDataPath + "/" +f.Name);
				yield return null;
			}
			GameModeSelection.deleteResources = false;
			
		}
		// Set whether or not the read worked, so that every coroutine waiting on it can go on.
		imagesDeleted = true;
		
		
	}
	
	void OnDisable()
	{
		
		
	}
	
	private IEnumerator DownloadXML()
	{
		string xmlURL = "https://ia601507.us.archive.org/18/items/LevelInfo50LVLS/LevelInfo50LVLS.xml";
		WWW www = new WWW(xmlURL);
		yield return www;
		
		// On success the raw XML is kept in PlayerPrefs under levelsxml. On failure the same reset
		// and reload steps as the image loaders are done.
		if (www.error == null)
		{
			PlayerPrefs.SetString("levelsxml",www.text);
			
		}
		else
		{
			PlayerPrefs.SetInt("ImagesDownloaded",0);//he deleted them
			PlayerPrefs.SetInt("ErrorOccured",1);
			PlayerPrefs.SetInt("PlayerNotNotified",1);
			PlayerPrefs.Save();
			
			StartCoroutine(DeleteImages());
			//restart
			Application.LoadLevel(1);//restart the application
			
			
		}
		
		// The stamp is written even after a failure, so the daily check will not try again until
		// the date changes.
		PlayerPrefs.SetString("LastDayOfTheDownload",System.DateTime.Today.ToString("yyyy-MM-dd"));
		PlayerPrefs.Save();
		
		GameModeSelection.ParseXML();
		
		// Marks the XML as done after parsing, which lets LoadScene go past its XML wait.
		xmlDownloaded = true;
		downloading = false;
	}
}
