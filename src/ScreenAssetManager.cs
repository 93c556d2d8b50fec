/*
 * Redirects NGUI reference atlases and fonts to resolution-specific versions loaded from
 * Resources. Awake picks a resolution from the screen size and keeps the manager across scene
 * loads. LoadAssetsForScreen caches atlases per screen and atlas number, assigns their textures
 * and points each reference atlas at them. UnLoadAssetsForScreen releases only the textures, so a
 * later load reassigns them. LoadAllFonts redirects each ScreenFont the same way.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs one reference atlas, whose replacement gets redirected, with the resolution-specific
/// atlases already loaded for it, keyed by resolution name.
/// </summary>
public class UIScreenAtlas
{
	UIAtlas _referenceAtlas;	
	Dictionary<string, UIAtlas> _screenAtlasForResolution;

	public UIScreenAtlas ()
	{
	}

	public UIAtlas ReferenceAtlas {
		get {
			return _referenceAtlas;
		}
		set {
			_referenceAtlas = value;
		}
	}

	public Dictionary<string, UIAtlas> ScreenAtlasForResolution {
		get {
			return _screenAtlasForResolution;
		}
		set {
			_screenAtlasForResolution = value;
		}
	}
}

public class ScreenAssetManager : MonoBehaviour
{
		static ScreenAssetManager _sharedInstance;
		UIScreenResolution _deviceResolution = UIScreenResolution.iPad;
		/// <summary>
		/// Keyed by screen, then by atlas number as a string ("1", "2", ...), each entry a
		/// UIScreenAtlas.
		/// </summary>
		Dictionary<UIScreen,Dictionary <string, UIScreenAtlas>> _screenAssetList;	
		
		public static ScreenAssetManager GetSharedInstance ()
		{
			return _sharedInstance;		
		}
		
		void Awake ()
		{						
			// The manager and its cache survive level loads; any later instance that awakens
			// overwrites _sharedInstance.
			DontDestroyOnLoad (this);
			_screenAssetList = new Dictionary<UIScreen, Dictionary <string, UIScreenAtlas>>();
			_deviceResolution = GetDeviceResolution ();			
			_sharedInstance = this;
		}
		
		/// <summary>
		/// Loads the assets for screen.
		/// </summary>
		/// <param name="numberOfAtlases">Number of atlases. Cannot start at 0.</param>
		public void LoadAssetsForScreen (UIScreen uiScreen, int numberOfAtlases)
		{					
				Dictionary<string, UIScreenAtlas> uiScreenAtlases;
				if (_screenAssetList.ContainsKey (uiScreen)) {				
						uiScreenAtlases = _screenAssetList [uiScreen];
				} else {
						uiScreenAtlases = new Dictionary<string, UIScreenAtlas> ();
						_screenAssetList [uiScreen] = uiScreenAtlases;				
				}
				// Numbers start at 1, so numberOfAtlases 3 gives keys "1", "2" and "3"; zero adds
				// nothing but still refreshes any atlases already cached.
				for (int i = 0; i < numberOfAtlases; i++) {					
						string atlasNumber = (i + 1).ToString ("0");
					
						UIScreenAtlas uiScreenAtlas;
						if (uiScreenAtlases.ContainsKey (atlasNumber)) {
							uiScreenAtlas = uiScreenAtlases [atlasNumber];
						} else {																		
							string prefabName = uiScreen.ToString () + "ReferenceAtlas" + atlasNumber;
							
							GameObject atlasPrefab = (GameObject)Resources.Load (prefabName, typeof(GameObject));						
							UIAtlas atlas = (UIAtlas)atlasPrefab.GetComponent (typeof(UIAtlas));
	
							uiScreenAtlas = new UIScreenAtlas();
							uiScreenAtlas.ReferenceAtlas = atlas;
							uiScreenAtlas.ScreenAtlasForResolution = new Dictionary<string, UIAtlas>();
							uiScreenAtlases[atlasNumber] = uiScreenAtlas;
						}
				}
				
				//using string instead of UIScreenResolution enum for dictionary to work				
				foreach (string uiAtlasNumber in uiScreenAtlases.Keys) {										
						// Non-Splash screens load only iPad or iPadRetina atlases, so a GalaxyS3
						// device gets iPad there, while Splash keeps GalaxyS3.
						UIScreenResolution resolutionToUse = _deviceResolution;
						
						//if it is splash, use the device resolution
						if (uiScreen != UIScreen.Splash && resolutionToUse != UIScreenResolution.iPadRetina) {
								resolutionToUse = UIScreenResolution.iPad;
						}		
						
						string resolutionKey = resolutionToUse.ToString();
						
						// Splash on a GalaxyS3 with atlas "1" gives "SplashGalaxyS3Atlas1", used
						// as both the atlas prefab name and the texture name.
						string platformPrefabName = uiScreen.ToString () + resolutionToUse + "Atlas" + uiAtlasNumber;
						
						UIScreenAtlas uiScreenAtlas = uiScreenAtlases [uiAtlasNumber];
						UIAtlas screenAtlas;
						// A cached atlas for this resolution is reused, but its texture is
						// reloaded below every time, which restores textures released by
						// UnLoadAssetsForScreen.
						if (uiScreenAtlas.ScreenAtlasForResolution.ContainsKey (resolutionKey)) {
								screenAtlas = uiScreenAtlas.ScreenAtlasForResolution [resolutionKey];
						} else {
								GameObject atlasPrefab = (GameObject)Resources.Load (platformPrefabName, typeof(GameObject));						
								screenAtlas = (UIAtlas)atlasPrefab.GetComponent (typeof(UIAtlas));
								uiScreenAtlas.ScreenAtlasForResolution [resolutionKey] = screenAtlas;
						}

						Texture atlasTexture = (Texture)Resources.Load (platformPrefabName, typeof(Texture2D));						
						screenAtlas.spriteMaterial.mainTexture = atlasTexture;
						// Setting replacement makes everything using the reference atlas draw from
						// the resolution-specific atlas instead.
						uiScreenAtlas.ReferenceAtlas.replacement = screenAtlas;
				}
		}				
		
		public void UnLoadAssetsForScreen (UIScreen uiScreen)
		{						
				if(_screenAssetList.ContainsKey(uiScreen)){
						Dictionary<string, UIScreenAtlas> uiAtlasList = _screenAssetList[uiScreen];					
						foreach (UIScreenAtlas uiScreenAtlas in uiAtlasList.Values) {							
								foreach (UIAtlas uiAtlas in uiScreenAtlas.ScreenAtlasForResolution.Values) {
										// The UIScreenAtlas entries and their atlases stay cached,
										// and the null check keeps a second unload from releasing
										// a texture twice.
										if (uiAtlas.spriteMaterial.mainTexture != null) {
												Resources.UnloadAsset (uiAtlas.spriteMaterial.mainTexture);
												uiAtlas.spriteMaterial.mainTexture = null;
										}
								}
						}
				}
		}
			
		public void LoadAllFonts ()
		{
				UIScreenResolution resolutionToUse = _deviceResolution;
				if (resolutionToUse != UIScreenResolution.iPadRetina) {
						resolutionToUse = UIScreenResolution.iPad;
				}
		
				// Loops by integer value, so any ScreenFont whose number lies between
				// PropellerHead60 and PropellerHead86 is loaded too.
				for (int i = (int)ScreenFont.PropellerHead60; i <= (int)ScreenFont.PropellerHead86; i++) {
						ScreenFont currentFont = (ScreenFont)i;
						string referenceFontName = currentFont + "ReferenceFont";
						// For PropellerHead60 on iPadRetina this gives
						// "PropellerHead60iPadRetinaFont" and, below, texture
						// "PropellerHead60iPadRetinaAtlas".
						string fontName = currentFont.ToString () + resolutionToUse + "Font";
						string atlasName = currentFont.ToString () + resolutionToUse + "Atlas";
			
						GameObject fontPrefab = (GameObject)Resources.Load (referenceFontName, typeof(GameObject));						
						UIFont referenceFont = (UIFont)fontPrefab.GetComponent (typeof(UIFont));
			
						GameObject platformFontPrefab = (GameObject)Resources.Load (fontName, typeof(GameObject));						
						UIFont platformFont = (UIFont)platformFontPrefab.GetComponent (typeof(UIFont));
			
						Texture fontTexture = (Texture)Resources.Load (atlasName, typeof(Texture2D));
						platformFont.material.mainTexture = fontTexture;
			
						referenceFont.replacement = platformFont;
				}
		}
	
		/// <summary>
		/// Only height 640 also checks width, telling a 1136 width apart from others; heights 320,
		/// 768 and any unlisted value give iPad.
		/// </summary>
		UIScreenResolution GetDeviceResolution ()
		{
				UIScreenResolution deviceResolution = UIScreenResolution.iPad;
		
				switch (Screen.height) {
				case 320:
						deviceResolution = UIScreenResolution.iPad;
						break;
				
				case 640:
						if (Screen.width == 1136)
								deviceResolution = UIScreenResolution.iPhoneRetina5;
						else
								deviceResolution = UIScreenResolution.iPhoneRetina;
						break;
				
				case 768:
						deviceResolution = UIScreenResolution.iPad;
						break;
				
				case 1536:
						deviceResolution = UIScreenResolution.iPadRetina;
						break;
				
				case 800:
						deviceResolution = UIScreenResolution.GalaxyTab;						
						break;

				case 1600:
						deviceResolution = UIScreenResolution.GalaxyTab;						
						break;
				
				case 720:
						deviceResolution = UIScreenResolution.GalaxyS3;						
						break;

				
				case 480:
						deviceResolution = UIScreenResolution.GalaxyS2;						
						break;
				
				case 540:
						deviceResolution = UIScreenResolution.MotorolaRacer;						
						break;

				default:
						deviceResolution = UIScreenResolution.iPad;
						break;
				}
		
				return deviceResolution;
		}
}
